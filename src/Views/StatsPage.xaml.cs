/*
 * Code-behind for a tabbed stats page whose XAML is compiled at build time and loaded by
 * InitializeComponent.
 */
using TimeYourBites.ViewModels;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TimeYourBites.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StatsPage : TabbedPage
    {
        public StatsPage()
        {
            InitializeComponent();
        }
    }
}
