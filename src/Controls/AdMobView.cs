using Xamarin.Forms;

namespace TimeYourBites.Controls
{
    // The ad network behind it is not part of this app.
    public class AdMobView : View
    {
    }
}
