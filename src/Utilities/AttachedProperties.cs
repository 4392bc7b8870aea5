/*
 * An attached double that, whenever it changes, animates the ProgressBar it sits on to the new
 * value, linearly over 500 ms; it must be attached to a ProgressBar.
 */
using Xamarin.Forms;

namespace TimeYourBites.Utilities
{
    public static class AttachedProperties
    {
        public static readonly BindableProperty AnimatedProgressProperty = BindableProperty.CreateAttached("AnimatedProgress",
            typeof(double), typeof(AttachedProperties), 0.0,
            propertyChanged: (bar, _, progress) => ((ProgressBar)bar).ProgressTo((double)progress, 500, Easing.Linear));

        public static double GetAnimatedProgress(BindableObject view) => (double)view.GetValue(AnimatedProgressProperty);
    }
}
