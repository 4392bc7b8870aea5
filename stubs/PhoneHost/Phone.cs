// Stand-in for the phone and its Xamarin.Forms platform: shows the page in front as text and takes typed commands.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TimeYourBites;
using TimeYourBites.Utilities;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace PhoneHost;

public static class Phone
{
    // The main thread.
    public static readonly object UiLock = new object();
    static readonly List<View> Controls = new List<View>();

    public static void SetUp()
    {
        var platform = new Platform();
        Device.PlatformServices = platform;
        Device.SetIdiom(TargetIdiom.Phone);
        DependencyService.RegisterSingleton<ISystemResourcesProvider>(platform);
        DependencyService.RegisterSingleton<ISoundService>(platform);
        Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create);
    }

    public static void Main()
    {
        SetUp();
        App app;
        lock (UiLock) (app = new App()).SendStart();
        var line = "";
        do
            lock (UiLock)
            {
                Run(app, line.Split(' ', 2));
                Show(app);
            }
        while ((line = Console.ReadLine()?.Trim()) != null && line != "quit");
    }

    static void Run(App app, string[] command)
    {
        var master = (MasterDetailPage)app.MainPage;
        var value = command.Length > 1 ? command[1] : null;
        if (command[0] == "menu") master.IsPresented = !master.IsPresented;
        else if (command[0] == "back") master.SendBackButtonPressed();
        else if (command[0] == "sleep") app.SendSleep();
        else if (command[0] == "resume") app.SendResume();
        else if (command[0] == "tab" && Front(master) is TabbedPage tabs && int.TryParse(value, out var tab) && tabs.Children.ElementAtOrDefault(tab - 1) is Page chosen)
            tabs.CurrentPage = chosen;
        else if (int.TryParse(command[0], out var n) && n > 0 && n <= Controls.Count)
            switch (Controls[n - 1])
            {
                case Button button: button.SendClicked(); break;
                case Switch toggle: toggle.IsToggled = value == null ? !toggle.IsToggled : value == "on"; break;
                case Slider slider when double.TryParse(value, out var number): slider.Value = number; break;
                case Picker picker: picker.SelectedIndex = picker.Items.IndexOf(value); break;
            }
        else if (command[0] != "") Console.WriteLine("? n, n value, menu, back, tab n, sleep, resume, quit");
    }

    static Page Front(Page page) => page switch
    {
        MasterDetailPage master => Front(master.IsPresented ? master.Master : master.Detail),
        NavigationPage navigation => Front(navigation.CurrentPage),
        _ => page,
    };

    static void Show(App app)
    {
        Controls.Clear();
        var page = Front(app.MainPage);
        Console.WriteLine($"==== {page.Title}");
        if (page is TabbedPage tabs)
        {
            for (var i = 0; i < tabs.Children.Count; i++)
                Console.WriteLine($"tab {i + 1}{(tabs.Children[i] == tabs.CurrentPage ? "*" : "")}: {tabs.Children[i].Title}");
            page = tabs.CurrentPage;
        }
        foreach (var line in Lines(((ContentPage)page).Content)) Console.WriteLine(line);
        Console.WriteLine("====");
    }

    // A horizontal StackLayout shows on one line.
    static IEnumerable<string> Lines(Element element)
    {
        if (element is VisualElement { IsVisible: false }) return new string[0];
        var text = element switch
        {
            Label label => label.Text,
            Button button => $"[{Add(button)}] {button.Text}",
            Switch toggle => $"[{Add(toggle)}] {(toggle.IsToggled ? "on" : "off")}",
            Slider slider => $"[{Add(slider)}] {slider.Value} ({slider.Minimum}-{slider.Maximum})",
            Picker picker => $"[{Add(picker)}] {picker.SelectedItem} ({string.Join(", ", picker.Items)})",
            ProgressBar bar => $"{bar.Progress:P0}",
            ILayoutController => null,
            _ => element.GetType().Name,
        };
        if (text != null) return new[] { text };
        var lines = ((ILayoutController)element).Children.SelectMany(Lines).ToList();
        return element is StackLayout { Orientation: StackOrientation.Horizontal } ? new[] { string.Join(" ", lines) } : lines;
    }

    static int Add(View control)
    {
        Controls.Add(control);
        return Controls.Count;
    }

    class PhoneTicker : Ticker
    {
        Timer _timer;
        protected override void EnableTimer() => _timer = new Timer(_ => { lock (UiLock) SendSignals(); }, null, 0, 16);
        protected override void DisableTimer() => _timer?.Dispose();
    }

    class Platform : IPlatformServices, ISystemResourcesProvider, ISoundService
    {
        public void PlaySound() => Console.WriteLine("The phone plays the bite sound");
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        public bool IsInvokeRequired => !Monitor.IsEntered(UiLock);
        public string RuntimePlatform => "PhoneHost";
        public OSAppTheme RequestedTheme => OSAppTheme.Light;
        /// <summary>
        /// The action runs later on a pool thread holding UiLock, not on a platform UI thread as in
        /// Xamarin.Forms.
        /// </summary>
        public void BeginInvokeOnMainThread(Action action) => Task.Run(() => { lock (UiLock) action(); });
        public Ticker CreateTicker() => new PhoneTicker();
        public System.Reflection.Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
        /// <summary>
        /// Every named size gives 14, whatever the size or element, where a real platform returns a
        /// font size for each NamedSize.
        /// </summary>
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => 14;
        public Color GetNamedColor(string name) => Color.Default;
        /// <summary>
        /// Throws, where a real platform measures the native control.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => throw new NotSupportedException();
        public void OpenUriAction(Uri uri) => Console.WriteLine($"The phone opens {uri}");
        public void QuitApplication() => Environment.Exit(0);
        public string GetHash(string input) => throw new NotSupportedException();
        public string GetMD5Hash(string input) => throw new NotSupportedException();
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();
        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();

        /// <summary>
        /// As in Xamarin.Forms, the callback repeats each interval until it returns false, but here
        /// each call runs on a pool thread under UiLock rather than on the UI thread.
        /// </summary>
        public void StartTimer(TimeSpan interval, Func<bool> callback) => Task.Run(async () =>
        {
            var again = true;
            while (again)
            {
                await Task.Delay(interval);
                lock (UiLock) again = callback();
            }
        });
    }
}
