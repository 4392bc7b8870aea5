/*
 * Exposes each setting for binding and saves the whole settings row on every change, then raises
 * the change under the calling property's name.
 */
using System;
using System.Runtime.CompilerServices;
using Prism.Mvvm;
using TimeYourBites.Models;

namespace TimeYourBites.ViewModels
{
    public class SettingsPageViewModel : BindableBase
    {
        readonly Settings _settings = App.Database.GetSettings();

        public string Title => "Settings";

        /// <summary>
        /// Vibration lengths offered, in seconds.
        /// </summary>
        public double[] VibrationDurations { get; } = { 0.5, 1, 2, 3 };

        public bool EnableVibrate { get => _settings.EnableVibrate; set { _settings.EnableVibrate = value; Save(); } }

        public double SelectedVibrationDuration { get => _settings.VibrationDuration; set { _settings.VibrationDuration = value; Save(); } }

        public bool EnableSound { get => _settings.EnableSound; set { _settings.EnableSound = value; Save(); } }

        // The binding rounds the slider's value.
        public int BiteInterval
        {
            get => _settings.BiteInterval;
            // BiteIntervalTS derives from this, so it is raised too.
            set { _settings.BiteInterval = value; Save(); RaisePropertyChanged(nameof(BiteIntervalTS)); }
        }

        public TimeSpan BiteIntervalTS => TimeSpan.FromSeconds(BiteInterval);

        public int NumBites { get => _settings.NumBites; set { _settings.NumBites = value; Save(); } }

        /// <summary>
        /// Saves even when the value is unchanged, since the setters never compare.
        /// </summary>
        void Save([CallerMemberName] string propertyName = null)
        {
            App.Database.SaveSettings(_settings);
            RaisePropertyChanged(propertyName);
        }
    }
}
