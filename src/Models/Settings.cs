/*
 * Timer settings stored as one SQLite row with the fixed Id 1, so each save replaces it; both
 * durations are in seconds.
 */
using SQLite;

namespace TimeYourBites.Models
{
    // One row; with none saved, these defaults.
    public class Settings
    {
        [PrimaryKey]
        public int Id { get; set; } = 1;
        public bool EnableVibrate { get; set; } = true;
        public double VibrationDuration { get; set; } = 1;
        public bool EnableSound { get; set; }
        public int BiteInterval { get; set; } = 30;
        public int NumBites { get; set; } = 20;
    }
}
