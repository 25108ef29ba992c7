// Stand-in for Android.Content: receivers, file-backed shared preferences (<data folder>/shared_prefs/<name>.xml, Android's own format), file content and small types.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.Database;
using Android.Host;
using SkiaSharp;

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

        ISharedPreferencesEditor Edit();
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutString(string key, string value);

        bool Commit();
    }

    class SharedPreferences : ISharedPreferences, ISharedPreferencesEditor
    {
        readonly Dictionary<string, string> edits = new Dictionary<string, string>();
        readonly string file;

        public SharedPreferences(string name)
        {
            file = Path.Combine(Phone.DataFolder, "shared_prefs", name + ".xml");
        }

        /// <summary>
        /// A key stored under another type, such as an int or a boolean, gives defValue here, where
        /// Android throws ClassCastException.
        /// </summary>
        public string GetString(string key, string defValue) => File.Exists(file)
            ? XDocument.Load(file).Root.Elements("string").FirstOrDefault(e => (string)e.Attribute("name") == key)?.Value ?? defValue
            : defValue;

        /// <summary>
        /// Edit returns the preferences object itself, so every editor taken from one instance
        /// shares a single pending set, unlike Android, where each edit() call gives a new editor.
        /// </summary>
        public ISharedPreferencesEditor Edit() => this;

        public ISharedPreferencesEditor PutString(string key, string value)
        {
            edits[key] = value;
            return this;
        }

        /// <summary>Writes the edits into the file at once (a new file moved into place), so readers on other threads never see half of it.</summary>
        public bool Commit()
        {
            lock (typeof(SharedPreferences))
            {
                var map = File.Exists(file) ? XDocument.Load(file).Root : new XElement("map");
                foreach (var (key, value) in edits)
                {
                    map.Elements("string").Where(e => (string)e.Attribute("name") == key).Remove();
                    // A null value is stored as an empty element and read back as an empty string,
                    // unlike Android, where putString with null removes the key.
                    map.Add(new XElement("string", new XAttribute("name", key), value));
                }
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                map.Save(file + ".new");
                File.Move(file + ".new", file, true);
                edits.Clear();
                return true;
            }
        }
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

    /// <summary>Serves file:// uris (what the host's gallery hands back); no other content provider answers here.</summary>
    public class ContentResolver : Java.Lang.Object
    {
        public Stream OpenInputStream(Android.Net.Uri uri) => File.OpenRead(LocalPath(uri) ?? throw new FileNotFoundException($"no content provider serves {uri}"));

        /// <summary>The media store's "orientation" of an image file: its EXIF orientation in degrees (0 when it has none); no row for anything else.</summary>
        public ICursor Query(Android.Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder)
        {
            string path = LocalPath(uri);
            using var codec = File.Exists(path) ? SKCodec.Create(path) : null;
            return new Cursor(codec?.EncodedOrigin switch
            {
                null => null,
                SKEncodedOrigin.BottomRight => 180,
                SKEncodedOrigin.RightTop => 90,
                SKEncodedOrigin.LeftBottom => 270,
                _ => 0
            });
        }

        static string LocalPath(Android.Net.Uri uri) => System.Uri.TryCreate(uri.ToString(), UriKind.Absolute, out var u) && u.IsFile ? u.LocalPath : null;

        class Cursor : Java.Lang.Object, ICursor
        {
            readonly int? orientation;

            public Cursor(int? orientation)
            {
                this.orientation = orientation;
            }

            public int Count => orientation.HasValue ? 1 : 0;

            public bool MoveToFirst() => orientation.HasValue;

            public int GetInt(int columnIndex) => orientation ?? throw new InvalidOperationException("the cursor is empty");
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
