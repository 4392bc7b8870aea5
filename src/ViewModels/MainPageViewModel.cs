/*
 * Runs the meal timer: a one-second tick advances CurrentTime, and each full bite interval resets
 * it, counts a bite and alerts by vibration or sound as the settings allow. Start, pause and stop
 * move the timer between running, paused and idle, and stopping saves any meal that has bites.
 * Sleep pauses a running timer and resume restarts it.
 */
using System;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Navigation;
using TimeYourBites.Models;
using TimeYourBites.Utilities;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace TimeYourBites.ViewModels
{
    public class MainPageViewModel : BindableBase, IDestructible
    {
        /// <summary>
        /// Read once, so changes saved later on the settings page reach only a newly built view
        /// model.
        /// </summary>
        readonly Settings _settings = App.Database.GetSettings();
        DateTime _mealStarted;
        TimeSpan _currentTime;
        int _currentBites;
        bool _isTimerStarted, _isTimerPaused, _pausedBySleep;
        // Only the latest started timer ticks, while the meal runs.
        int _timerRun;

        public MainPageViewModel()
        {
            ApplicationService.Instance.EventAggregator.GetEvent<OnSleepEvent>().Subscribe(OnSleep);
            ApplicationService.Instance.EventAggregator.GetEvent<OnResumeEvent>().Subscribe(OnResume);
        }

        public string Title => "Time Your Bites!";
        public int BiteInterval => _settings.BiteInterval;
        public TimeSpan BiteIntervalTS => TimeSpan.FromSeconds(BiteInterval);
        public int NumBites => _settings.NumBites;
        /// <summary>
        /// Share of the bite interval elapsed, as a percent: 15 s of a 30 s interval gives 50.
        /// </summary>
        public double BitePercent => CurrentTime.TotalSeconds * 100 / BiteInterval;
        /// <summary>
        /// A fraction, not a percent: 5 of 20 bites gives 0.25.
        /// </summary>
        public double PercentComplete => (double)CurrentBites / NumBites;

        public TimeSpan CurrentTime
        {
            get => _currentTime;
            set { if (SetProperty(ref _currentTime, value)) RaisePropertyChanged(nameof(BitePercent)); }
        }

        public int CurrentBites
        {
            get => _currentBites;
            set { if (SetProperty(ref _currentBites, value)) RaisePropertyChanged(nameof(PercentComplete)); }
        }

        public bool IsTimerStarted { get => _isTimerStarted; set => SetProperty(ref _isTimerStarted, value); }
        public bool IsTimerPaused { get => _isTimerPaused; set => SetProperty(ref _isTimerPaused, value); }

        public DelegateCommand StartTimerCommand => new DelegateCommand(StartTimer);
        public DelegateCommand PauseTimerCommand => new DelegateCommand(PauseTimer);
        public DelegateCommand StopTimerCommand => new DelegateCommand(StopTimer);

        void StartTimer()
        {
            if (IsTimerStarted) return;
            // Resuming from a pause keeps the first start time, so the saved duration includes the
            // pauses.
            if (!IsTimerPaused) _mealStarted = DateTime.Now;
            IsTimerPaused = false;
            IsTimerStarted = true;
            // Device.StartTimer has no cancel, so the callback ends its own loop by returning
            // false once paused, stopped or superseded; pause then start within a second leaves
            // runs 1 and 2 alive, and run 1 ends on its next tick.
            var run = ++_timerRun;
            Device.StartTimer(TimeSpan.FromSeconds(1), () => run == _timerRun && IsTimerStarted && Tick());
        }

        bool Tick()
        {
            CurrentTime += TimeSpan.FromSeconds(1);
            // With a 30 s interval, ticks 1 to 29 only advance the clock, and the 30th resets it
            // and counts a bite.
            if (CurrentTime.TotalSeconds < BiteInterval) return true;
            CurrentTime = TimeSpan.Zero;
            CurrentBites++;
            if (_settings.EnableVibrate) Vibration.Vibrate(TimeSpan.FromSeconds(_settings.VibrationDuration));
            if (_settings.EnableSound) DependencyService.Get<ISoundService>().PlaySound();
            if (CurrentBites < NumBites) return true;
            StopTimer();
            return false;
        }

        void PauseTimer()
        {
            if (!IsTimerStarted) return;
            IsTimerStarted = false;
            IsTimerPaused = true;
        }

        void StopTimer()
        {
            // From idle nothing happens; otherwise a meal with at least one bite is saved, its
            // duration measured from the first start.
            if (!IsTimerStarted && !IsTimerPaused) return;
            if (CurrentBites > 0)
                App.Database.SaveBitesHistory(new BitesHistory { DateTimeMealStarted = _mealStarted, MealDuration = DateTime.Now - _mealStarted, NumBitesTaken = CurrentBites });
            IsTimerStarted = IsTimerPaused = false;
            CurrentTime = TimeSpan.Zero;
            CurrentBites = 0;
        }

        void OnSleep()
        {
            // Recorded before pausing, since PauseTimer clears IsTimerStarted.
            _pausedBySleep = IsTimerStarted;
            PauseTimer();
        }

        void OnResume()
        {
            // A timer the user paused stays paused after resume.
            if (_pausedBySleep) StartTimer();
            _pausedBySleep = false;
        }

        public void Destroy() => StopTimer();
    }
}
