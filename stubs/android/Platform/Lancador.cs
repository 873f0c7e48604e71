// Stand-in for Android starting an app: it finds the activity marked
// [Activity(MainLauncher = true)], creates it on the main thread and calls its OnCreate there, with
// no saved state. The head's Main (launcher/Arranque.cs) and the tests start the app through it.
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using Android.App;

namespace Xamarin.Forms.Platform.Android
{
    public static class Lancador
    {
        public static Activity Arrancar(Assembly app)
        {
            Type tipo = app.GetTypes().Single(t =>
                typeof(Activity).IsAssignableFrom(t) && t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            MethodInfo onCreate = tipo.GetMethod("OnCreate", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            Activity atividade = null;
            Plataforma.Linha.Executar(() =>
            {
                atividade = (Activity)Activator.CreateInstance(tipo);
                try
                {
                    onCreate.Invoke(atividade, new object[] { null });
                }
                catch (TargetInvocationException e)
                {
                    ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
            });
            EcraTexto.EsperarOcioso();
            return atividade;
        }
    }
}
