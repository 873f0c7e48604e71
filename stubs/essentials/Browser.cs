// Stand-in for Xamarin.Essentials' Browser and its option types. The browser is another program:
// opening a URL only tells whoever listens to Aberto (the text screen prints it).
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public enum BrowserLaunchMode
    {
        SystemPreferred,
        External
    }

    public enum BrowserTitleMode
    {
        Default,
        Show,
        Hide
    }

    public class BrowserLaunchOptions
    {
        public BrowserLaunchMode LaunchMode { get; set; }

        public BrowserTitleMode TitleMode { get; set; }
    }

    public static class Browser
    {
        // Raised with each URL the app asks the browser to open, and the launch mode it asked for.
        public static event Action<Uri, BrowserLaunchMode> Aberto;

        public static Task<bool> OpenAsync(Uri uri, BrowserLaunchOptions options)
        {
            Aberto?.Invoke(uri, options.LaunchMode);
            return Task.FromResult(true);
        }
    }
}
