// Stand-in for Xamarin.Forms.Platform.Android.FormsAppCompatActivity: the activity that hosts a
// Forms application. LoadApplication makes the app current and shows it on the text screen, which
// then reads the typed commands from standard input until "quit" or the end of the input.
using System;
using System.Threading;
using Android.App;
using Android.OS;

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        protected void LoadApplication(Application application)
        {
            EcraTexto.Mostrar(application);
            // Commands are read on a thread of their own; the main thread stays free for the app.
            // (Tests drive the screen themselves and leave LerConsola off.)
            if (EcraTexto.LerConsola)
                new Thread(() => EcraTexto.Correr(Console.In, Console.Out)) { Name = "ecra" }.Start();
        }
    }
}
