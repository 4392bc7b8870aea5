/*
 * One meal stored as an SQLite row with an auto-numbered Id, holding its start, duration and bite
 * count, plus display texts built from them.
 */
using System;
using SQLite;

namespace TimeYourBites.Models
{
    public class BitesHistory
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public DateTime DateTimeMealStarted { get; set; }
        public TimeSpan MealDuration { get; set; }
        public int NumBitesTaken { get; set; }

        // A day's total shows the date alone ("d").
        [Ignore]
        public string DateFormat { get; set; } = "g";
        public string DateTimeMealStartedFormatted => DateTimeMealStarted.ToString(DateFormat);
        /// <summary>
        /// A duration of 65 min 3 s shows as "1:05:03".
        /// </summary>
        public string MealDurationFormatted => MealDuration.ToString(@"h\:mm\:ss");
    }
}
