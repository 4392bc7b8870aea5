// Stand-in for the device side of Xamarin.Essentials: writes what the phone does.
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Launcher
    {
        public static Task<bool> TryOpenAsync(Uri uri)
        {
            Console.WriteLine($"The phone opens {uri}");
            return Task.FromResult(true);
        }
    }

    public static class Vibration
    {
        public static void Vibrate(TimeSpan duration) => Console.WriteLine($"The phone vibrates for {duration.TotalSeconds} s");
    }
}
