// Stand-in for the platform services Xamarin.Forms' Android platform installs in
// Device.PlatformServices: the main thread, timers, named font sizes, hashes, and the rest of what
// Forms asks a platform for. Nothing is drawn, so native sizes are a fixed small box.
using System;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    sealed class ServicosPlataforma : IPlatformServices
    {
        static readonly HttpClient http = new HttpClient();
        readonly LinhaPrincipal linha;

        public ServicosPlataforma(LinhaPrincipal linha)
        {
            this.linha = linha;
        }

        public bool IsInvokeRequired => !linha.EmLinha;

        public string RuntimePlatform => Device.Android;

        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action) => linha.Enfileirar(action);

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => linha.Enfileirar(() =>
            {
                if (callback())
                    timer.Change(interval, Timeout.InfiniteTimeSpan);
                else
                    timer.Dispose();
            }), null, interval, Timeout.InfiniteTimeSpan);
        }

        public Ticker CreateTicker() => new Relogio(linha);

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input)
        {
            using (var md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(input));
                var texto = new StringBuilder();
                foreach (byte b in hash)
                    texto.Append(b.ToString("x2"));
                return texto.ToString();
            }
        }

        // Android's text sizes, in device-independent units.
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 14;
                case NamedSize.Medium: return 17;
                case NamedSize.Large: return 22;
                case NamedSize.Body: return 16;
                case NamedSize.Caption: return 12;
                case NamedSize.Header: return 96;
                case NamedSize.Title: return 24;
                case NamedSize.Subtitle: return 16;
                default: return 14;
            }
        }

        public Color GetNamedColor(string name) => Color.Default;

        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) =>
            http.GetStreamAsync(uri);

        // The app's private files (Forms keeps its image cache there): a folder of the temp dir.
        public IIsolatedStorageFile GetUserStoreForApplication() =>
            new Armazem(Path.Combine(Path.GetTempPath(), "selrivia-android-files"));

        public void OpenUriAction(Uri uri) => Plataforma.Avisar("(browser) opened " + uri + " [Device.OpenUri]");

        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) =>
            new SizeRequest(new Size(40, 20));

        public void QuitApplication() => Environment.Exit(0);
    }

    // The app's private storage on the phone: here a folder.
    sealed class Armazem : IIsolatedStorageFile
    {
        readonly string raiz;

        public Armazem(string raiz)
        {
            this.raiz = raiz;
            Directory.CreateDirectory(raiz);
        }

        string Caminho(string path) => Path.Combine(raiz, path);

        public Task CreateDirectoryAsync(string path)
        {
            Directory.CreateDirectory(Caminho(path));
            return Task.CompletedTask;
        }

        public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Caminho(path)));

        public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Caminho(path)));

        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) =>
            Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Caminho(path)), TimeSpan.Zero));

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) =>
            OpenFileAsync(path, mode, access, FileShare.Read);

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) =>
            Task.FromResult<Stream>(new FileStream(Caminho(path), mode, access, share));
    }

    // The animation clock: ticks on the main thread every 16 ms while Forms has animations running.
    sealed class Relogio : Ticker
    {
        readonly LinhaPrincipal linha;
        Timer timer;

        public Relogio(LinhaPrincipal linha)
        {
            this.linha = linha;
        }

        protected override void EnableTimer()
        {
            timer = new Timer(_ => linha.Enfileirar(() => SendSignals()), null, 16, 16);
        }

        protected override void DisableTimer()
        {
            timer?.Dispose();
            timer = null;
        }
    }

    // The phone the stand-in is: 1080 x 1920 pixels at density 3, upright.
    sealed class InfoDispositivo : DeviceInfo
    {
        public override Size PixelScreenSize => new Size(1080, 1920);

        public override Size ScaledScreenSize => new Size(360, 640);

        public override double ScalingFactor => 3;
    }

    // The platform's system resources (Device.Styles); Application asks for them when it is built.
    public sealed class RecursosSistema : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }
}
