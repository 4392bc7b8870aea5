// Stand-in for Microcharts: ChartView shows the entries as text rows.
using System.Collections.Generic;
using System.Linq;
using Microcharts;
using Xamarin.Forms;

namespace Microcharts
{
    public class ChartEntry
    {
        public ChartEntry(float value) => Value = value;
        public float Value { get; }
        public string Label { get; set; }
        public string ValueLabel { get; set; }
    }

    public abstract class Chart
    {
        public IEnumerable<ChartEntry> Entries { get; set; } = Enumerable.Empty<ChartEntry>();
    }

    public class BarChart : Chart { }
}

namespace Microcharts.Forms
{
    public class ChartView : StackLayout
    {
        public static readonly BindableProperty ChartProperty = BindableProperty.Create(nameof(Chart), typeof(Chart), typeof(ChartView),
            propertyChanged: (view, _, chart) =>
            {
                var rows = ((ChartView)view).Children;
                rows.Clear();
                foreach (var entry in ((Chart)chart)?.Entries ?? Enumerable.Empty<ChartEntry>())
                    rows.Add(new Label { Text = $"{entry.Label}: {entry.ValueLabel}" });
            });

        public Chart Chart { get => (Chart)GetValue(ChartProperty); set => SetValue(ChartProperty, value); }
    }
}
