// Stand-in for Android.App (Mono.Android): the Activity base class and the [Activity] attribute
// that marks the one Android starts (MainLauncher).
using System;
using Android.OS;

namespace Android.App
{
    public class Activity
    {
        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }

        public string Icon { get; set; }

        public string Theme { get; set; }

        public bool MainLauncher { get; set; }

        public Content.PM.ConfigChanges ConfigurationChanges { get; set; }
    }
}
