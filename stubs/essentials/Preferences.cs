// Stand-in for Xamarin.Essentials' Preferences: kept in memory for the life of the process.
using System.Collections.Generic;

namespace Xamarin.Essentials
{
    public static class Preferences
    {
        static readonly Dictionary<string, object> valores = new Dictionary<string, object>();

        public static void Set(string key, int value)
        {
            lock (valores)
                valores[key] = value;
        }
    }
}
