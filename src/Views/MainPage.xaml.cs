/*
 * Builds the main page from its XAML markup when it is constructed.
 */
using TimeYourBites.Utilities;
using Xamarin.Forms;

namespace TimeYourBites.Views
{
    public partial class MainPage
    {
        public MainPage()
        {
            InitializeComponent();
        }
    }
}
