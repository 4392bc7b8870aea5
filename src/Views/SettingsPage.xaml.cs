/*
 * Code-behind for a Xamarin.Forms settings page whose XAML layout is compiled at build time.
 */
using Prism.Mvvm;
using Prism.Navigation;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TimeYourBites.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingsPage : ContentPage
    {
        public SettingsPage()
        {
            // Builds the XAML-declared controls; named elements are null until this call runs.
            InitializeComponent();
        }
    }
}
