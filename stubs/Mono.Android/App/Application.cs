// Stand-in for Android.App: the application object, the action bar, the activity attribute and activity results.
using System;
using Android.Content.PM;

namespace Android.App
{
    public class Application : Content.Context
    {
        public static Content.Context Context { get; internal set; }
    }

    public class ActionBar : Java.Lang.Object
    {
        public bool IsShowing { get; private set; } = true;

        public void Hide() => IsShowing = false;
    }

    public enum Result
    {
        Canceled = 0,
        Ok = -1
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }

        public bool MainLauncher { get; set; }

        public ConfigChanges ConfigurationChanges { get; set; }

        public ScreenOrientation ScreenOrientation { get; set; }

        public string Icon { get; set; }

        public string Theme { get; set; }
    }
}
