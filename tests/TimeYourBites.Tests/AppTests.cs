/*
 * Drives the app without a screen on the PhoneHost platform: tests reach pages by clicking menu
 * buttons, read the view model of the page in front, and wait on real one-second ticks for the
 * timer. The class also serves as the sound service, counting plays in a static field. All tests
 * share one database in a temporary folder, so they compare against counts taken before acting.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using PhoneHost;
using TimeYourBites.Models;
using TimeYourBites.Utilities;
using TimeYourBites.ViewModels;
using Xamarin.Forms;
using Xunit;

namespace TimeYourBites.Tests;

public class AppTests : ISoundService
{
    static int sounds;
    void ISoundService.PlaySound() => sounds++;

    static AppTests()
    {
        // On Linux, .NET takes LocalApplicationData from XDG_DATA_HOME, so local app data goes to
        // a fresh temporary folder.
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateTempSubdirectory().FullName);
        Phone.SetUp();
        // Registered after SetUp so the timer's plays land in sounds, which the timer test
        // asserts.
        DependencyService.RegisterSingleton<ISoundService>(new AppTests());
        Start();
    }

    static MasterDetailPage menu;

    static void Start()
    {
        lock (Phone.UiLock) menu = (MasterDetailPage)new App().MainPage;
    }

    /// <summary>
    /// A null button presses Back, otherwise the one menu button with that exact text is clicked;
    /// either way it returns the view model of the page on top of the detail navigation stack.
    /// </summary>
    static T Go<T>(string button)
    {
        lock (Phone.UiLock)
        {
            if (button == null) menu.SendBackButtonPressed();
            else ((StackLayout)((ContentPage)menu.Master).Content).Children.OfType<Button>().Single(b => b.Text == button).SendClicked();
            return (T)((NavigationPage)menu.Detail).CurrentPage.BindingContext;
        }
    }

    static void Run(params object[] steps)
    {
        foreach (var step in steps)
            lock (Phone.UiLock) if (step is Action action) action(); else ((ICommand)step).Execute(null);
    }

    static MainPageViewModel Timer(int biteInterval)
    {
        // Two bites with sound on, so a run ends after two intervals; the freshly built Home page
        // reads these settings.
        App.Database.SaveSettings(new Settings { BiteInterval = biteInterval, NumBites = 2, EnableSound = true });
        return Go<MainPageViewModel>("Home");
    }

    [Fact]
    public void MenuShowsEachPageAndBackTheMainPage()
    {
        Go<SettingsPageViewModel>("Settings");
        Go<StatsPageViewModel>("Stats");
        Go<AboutPageViewModel>("About");
        Go<MainPageViewModel>(null);
    }

    [Fact]
    public void TimerAlertsEachBiteThenSavesTheMeal()
    {
        var timer = Timer(1);
        var meals = App.Database.GetBitesHistory().Count;
        Run(timer.StartTimerCommand);
        // With a 1 s interval and 2 bites the meal ends after about 2 s, giving two sounds, bites
        // back at 0 and one more saved meal.
        SpinWait.SpinUntil(() => sounds == 2 && timer.CurrentBites == 0, 5000);
        Assert.Equal((2, 0, meals + 1), (sounds, timer.CurrentBites, App.Database.GetBitesHistory().Count));
        Run(timer.StartTimerCommand);
        SpinWait.SpinUntil(() => timer.CurrentBites > 0, 5000);
        // Leaving Home destroys its view model, which stops the timer and saves the partial meal:
        // a third sound and a second meal.
        Go<AboutPageViewModel>("About");
        Assert.Equal((3, meals + 2), (sounds, App.Database.GetBitesHistory().Count));
    }

    [Fact]
    public void PauseHoldsStopWithoutBitesSavesNothingSleepPausesAndResumeContinues()
    {
        var timer = Timer(100);
        var meals = App.Database.GetBitesHistory().Count;
        Run(timer.StopTimerCommand, timer.StartTimerCommand, timer.PauseTimerCommand, timer.StartTimerCommand);
        SpinWait.SpinUntil(() => timer.CurrentTime > TimeSpan.Zero, 5000);
        Thread.Sleep(300);
        Run(timer.PauseTimerCommand);
        Thread.Sleep(1500);
        // About 1.3 s ran before the pause, so exactly one tick counted, and the 1.5 s wait shows
        // that a paused timer does not tick.
        Assert.Equal(TimeSpan.FromSeconds(1), timer.CurrentTime);
        Run(timer.StartTimerCommand, (Action)Application.Current.SendSleep);
        Assert.True(timer.IsTimerPaused);
        Run((Action)Application.Current.SendResume);
        Assert.True(timer.IsTimerStarted);
        Run(timer.StopTimerCommand);
        Assert.Equal((TimeSpan.Zero, meals), (timer.CurrentTime, App.Database.GetBitesHistory().Count));
    }

    [Fact]
    public void SettingsAreKeptAndUsedByTheTimer()
    {
        var settings = Go<SettingsPageViewModel>("Settings");
        settings.BiteInterval = 45;
        settings.NumBites = 12;
        var timer = Go<MainPageViewModel>("Home");
        Assert.Equal((TimeSpan.FromSeconds(45), 12), (timer.BiteIntervalTS, timer.NumBites));
        Start();
        Assert.Equal(45, Go<SettingsPageViewModel>("Settings").BiteInterval);
    }

    [Fact]
    public void StatsGiveEachMealAndEachDay()
    {
        // Meals in 2001 sort before any saved later, so Take picks these: day 1 has 3 and 4 bites,
        // summing to 7, then day 2 has 5.
        foreach (var (day, hour, bites) in new[] { (2, 12, 5), (1, 8, 3), (1, 18, 4) })
            App.Database.SaveBitesHistory(new BitesHistory { DateTimeMealStarted = new DateTime(2001, 1, day, hour, 0, 0), NumBitesTaken = bites });
        var stats = Go<StatsPageViewModel>("Stats");
        Assert.Equal(new[] { 3f, 4, 5 }, stats.BitesPerMealChart.Entries.Take(3).Select(entry => entry.Value));
        Assert.Equal(new[] { 3, 4, 5 }, stats.BitesHistoryPerMeal.Take(3).Select(meal => meal.NumBitesTaken));
        Assert.Equal(new[] { 7f, 5 }, stats.BitesPerDayChart.Entries.Take(2).Select(entry => entry.Value));
        Assert.Equal(new[] { 7, 5 }, stats.BitesHistoryPerDay.Take(2).Select(day => day.NumBitesTaken));
        // Expects the current culture's short date for 1 Jan 2001 to read 01/01/2001, as the
        // invariant culture gives.
        Assert.Equal("01/01/2001", stats.BitesHistoryPerDay[0].DateTimeMealStartedFormatted);
    }
}
