// Stand-in for Android.Content.Intent: the target activity or action, data, type, flags and string extras.
using System;
using Android.OS;

namespace Android.Content
{
    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionGetContent = "android.intent.action.GET_CONTENT";
        internal Type Component;
        internal ActivityFlags Flags;
        internal string MimeType;
        internal Intent Target;

        public Intent()
        {
        }

        public Intent(Context packageContext, Type type)
        {
            Component = type;
        }

        public Intent(string action, Android.Net.Uri uri)
        {
            Action = action;
            Data = uri;
        }

        public string Action { get; private set; }

        public Android.Net.Uri Data { get; private set; }

        public Bundle Extras { get; private set; }

        public Intent PutExtra(string name, string value)
        {
            (Extras ??= new Bundle()).PutString(name, value);
            return this;
        }

        public string GetStringExtra(string name) => Extras?.GetString(name);

        public Intent SetAction(string action)
        {
            Action = action;
            return this;
        }

        public Intent SetType(string type)
        {
            // Data stays set here, while Android's setType clears any data set before it.
            MimeType = type;
            return this;
        }

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

        /// <summary>
        /// The target goes in a field and not in the android.intent.extra.INTENT extra Android
        /// uses, so Extras holds only the title.
        /// </summary>
        public static Intent CreateChooser(Intent target, string title) =>
            new Intent("android.intent.action.CHOOSER", null) { Target = target }.PutExtra("android.intent.extra.TITLE", title);
    }

    [Flags]
    public enum ActivityFlags
    {
        ClearTop = 0x4000000
    }
}
