/*
 * Sets up the app's root: it registers pages for Prism navigation and opens a single shared
 * database file in local app data on first access. On startup it takes the event aggregator from
 * ApplicationService, registers the Syncfusion license, loads the XAML and navigates to the first
 * page. Sleep and resume are then passed on as published events.
 */
using Prism;
using Prism.Ioc;
using TimeYourBites.ViewModels;
using TimeYourBites.Views;
using Prism.DryIoc;
using System.IO;
using System;
using TimeYourBites.Utilities;
using Syncfusion.Licensing;
using Prism.Events;
using Xamarin.Forms;
using System.Reflection;

namespace TimeYourBites
{
    public partial class App : PrismApplication
    {
        IEventAggregator _eventAggregator;
        static TYBDatabase database;
        public static TYBDatabase Database
        {
            get
            {
                // The database is built on first access and the same instance is returned after
                // that.
                if (database == null)
                {
                    database = new TYBDatabase(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TimeYourBites.db3"));
                }
                return database;
            }
        }
        public App () : this (null)
        {
            
        }
        public App(IPlatformInitializer initializer) : base(initializer)
        {

        }

        protected override async void OnInitialized()
        {
            // OnSleep and OnResume publish through this field, so it must be set here first.
            _eventAggregator = ApplicationService.Instance.EventAggregator;      
            SyncfusionLicenseProvider.RegisterLicense("SYNCFUSION_LICENSE_KEY");
            InitializeComponent();
            // Each segment of this URI must be registered in RegisterTypes. The result is a
            // master-detail page that hosts a NavigationPage, with MainPage at its root.
            await NavigationService.NavigateAsync("PrismMasterDetailPage/NavigationPage/MainPage");
        }


        protected override void RegisterTypes(IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterForNavigation<MainPage, MainPageViewModel>();
            containerRegistry.RegisterForNavigation<SettingsPage, SettingsPageViewModel>();
            containerRegistry.RegisterForNavigation<StatsPage, StatsPageViewModel>();
            containerRegistry.RegisterForNavigation<AboutPage, AboutPageViewModel>();
            containerRegistry.RegisterForNavigation<PrismMasterDetailPage, PrismMasterDetailPageViewModel>();
            // NavigationPage has no view model. It is registered only so it can be the middle
            // segment of the startup URI.
            containerRegistry.RegisterForNavigation<NavigationPage>();
        }

        protected override void OnStart()
        {
            base.OnStart();
        }

        protected override void OnSleep()
        {
            // Subscribers can react here when the app goes to the background.
            _eventAggregator.GetEvent<OnSleepEvent>().Publish();
            base.OnSleep();
        }

        protected override void OnResume()
        {
            _eventAggregator.GetEvent<OnResumeEvent>().Publish();
            base.OnResume();
        }

    }
}
