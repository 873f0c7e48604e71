// Stand-in for Android starting the app: the program's Main (this file is linked into the head).
// It starts the activity marked [Activity(MainLauncher = true)] as Android does (Lancador), and
// lives until the text screen's command loop, which LoadApplication starts, ends.
using System;
using Xamarin.Forms.Platform.Android;

static class Arranque
{
    static int Main()
    {
        EcraTexto.LerConsola = true;
        try
        {
            Lancador.Arrancar(typeof(Arranque).Assembly);
        }
        catch (Exception e)
        {
            Console.Error.WriteLine(e);
            return 1;
        }
        EcraTexto.EsperarFim();
        return 0;
    }
}
