// Stand-in for Xamarin.Essentials' Platform on Android: Init takes the activity and its saved
// state (Android.App.Activity and Android.OS.Bundle there; this netstandard assembly cannot name
// stubs/android's types, so they come as objects). The stand-ins need nothing from them.
namespace Xamarin.Essentials
{
    public static class Platform
    {
        public static void Init(object activity, object bundle)
        {
        }
    }
}
