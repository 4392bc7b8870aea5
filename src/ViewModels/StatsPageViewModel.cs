/*
 * Loads the whole meal history once when built and offers it in two ways, per meal and summed per
 * calendar day, each as a list and as a bar chart.
 */
using System.Collections.Generic;
using System.Linq;
using Microcharts;
using Prism.Mvvm;
using TimeYourBites.Models;

namespace TimeYourBites.ViewModels
{
    public class StatsPageViewModel : BindableBase
    {
        public StatsPageViewModel()
        {
            BitesHistoryPerMeal = App.Database.GetBitesHistory();
            // Meals already come oldest first, so the days come out in date order; for example, 3
            // and 4 bites on one day give one row of 7, shown with the date alone.
            BitesHistoryPerDay = BitesHistoryPerMeal.GroupBy(meal => meal.DateTimeMealStarted.Date)
                .Select(day => new BitesHistory { DateTimeMealStarted = day.Key, DateFormat = "d", NumBitesTaken = day.Sum(meal => meal.NumBitesTaken) })
                .ToList();
            BitesPerMealChart = BitesChart(BitesHistoryPerMeal);
            BitesPerDayChart = BitesChart(BitesHistoryPerDay);
        }

        public List<BitesHistory> BitesHistoryPerMeal { get; }
        public List<BitesHistory> BitesHistoryPerDay { get; }
        public Chart BitesPerMealChart { get; }
        public Chart BitesPerDayChart { get; }

        static Chart BitesChart(IEnumerable<BitesHistory> rows) => new BarChart
        {
            Entries = rows.Select(row => new ChartEntry(row.NumBitesTaken) { Label = row.DateTimeMealStartedFormatted, ValueLabel = row.NumBitesTaken.ToString() }).ToList()
        };
    }
}
