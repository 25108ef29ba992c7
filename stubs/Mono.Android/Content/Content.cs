// Stand-in for Android.Content: receivers, file-backed shared preferences (<data folder>/shared_prefs/<name>.xml, Android's own format) and small types.
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.Database;
using Android.Host;

namespace Android.Content
{
    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class BroadcastReceiverAttribute : Attribute
    {
        public bool Exported { get; set; }

        public string Label { get; set; }
    }

    public interface ISharedPreferences
    {
        string GetString(string key, string defValue);
    }

    class SharedPreferences : ISharedPreferences
    {
        readonly string file;

        public SharedPreferences(string name)
        {
            file = Path.Combine(Phone.DataFolder, "shared_prefs", name + ".xml");
        }

        public string GetString(string key, string defValue) => File.Exists(file)
            ? XDocument.Load(file).Root.Elements("string").FirstOrDefault(e => (string)e.Attribute("name") == key)?.Value ?? defValue
            : defValue;
    }

    public enum FileCreationMode
    {
        Private = 0
    }

    public enum TrimMemory
    {
        Complete = 80
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which)
        {
            Which = which;
        }

        public int Which { get; }
    }

    public class ContentResolver : Java.Lang.Object
    {
        /// <summary>No content provider answers here: an empty cursor.</summary>
        public ICursor Query(Android.Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder) => new EmptyCursor();

        class EmptyCursor : Java.Lang.Object, ICursor
        {
            public int Count => 0;

            public bool MoveToFirst() => false;

            public int GetInt(int columnIndex) => throw new InvalidOperationException("the cursor is empty");
        }
    }
}

namespace Android.Database
{
    public interface ICursor
    {
        int Count { get; }

        bool MoveToFirst();

        int GetInt(int columnIndex);
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges
    {
        Orientation = 0x80,
        ScreenSize = 0x400
    }

    public enum ScreenOrientation
    {
        Landscape = 0
    }
}
