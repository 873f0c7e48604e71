// Stand-in for Xamarin.Forms.Forms of the Android platform: Init installs the platform once, as
// Forms.Init does on a phone (here: the main thread, Device.PlatformServices, Device.Info, the
// system resources, and the alert and action-sheet messages, see Plataforma).
using Android.App;
using Android.OS;
using Xamarin.Forms.Platform.Android;

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static void Init(Activity activity, Bundle bundle) => Plataforma.Iniciar();
    }
}
