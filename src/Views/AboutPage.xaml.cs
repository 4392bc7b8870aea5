/*
 * Code-behind of the About page; InitializeComponent loads its XAML layout.
 */
using Xamarin.Forms;

namespace TimeYourBites.Views
{
    public partial class AboutPage : ContentPage
    {
        public AboutPage()
        {
            InitializeComponent();
        }
    }
}
