/*
 * Shell page with a side menu: it shows an embedded logo, keeps the menu open after navigation
 * except on phones, and turns the back button into navigation to the main page through its view
 * model.
 */
using Prism.Navigation;
using System.Reflection;
using TimeYourBites.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TimeYourBites.Views
{
    [XamlCompilation(XamlCompilationOptions.Skip)]
    public partial class PrismMasterDetailPage : MasterDetailPage, IMasterDetailPageOptions
    {
        public PrismMasterDetailPage()
        {
            InitializeComponent();

            // The logo is embedded in the assembly that holds App, so the resource name must match
            // that assembly's path.
            var assembly = typeof(App).GetTypeInfo().Assembly;
            LogoImage.Source = ImageSource.FromResource("TimeYourBites.Assets.logo.png", assembly);
        }

        public bool IsPresentedAfterNavigation => Device.Idiom != TargetIdiom.Phone;

        protected override bool OnBackButtonPressed()
        {
            (BindingContext as PrismMasterDetailPageViewModel)?.OnNavigateCommand.Execute("NavigationPage/MainPage");
            // Returning true stops the default back action, even when the binding context is not
            // that view model and nothing runs.
            return true;
        }
    }
}
