using System;
using System.IO;
using App5.Baza;
using SQLite;

[assembly: Xamarin.Forms.Dependency(typeof(App5.Droid.SQLite_Android))]
namespace App5.Droid
{
    /// <summary>
    /// The local SQLite database of the shared code's ISQLite callers, a file in the app's data folder.
    /// </summary>
    public class SQLite_Android : ISQLite
    {
        public SQLiteConnection GetConnection()
        {
            var folder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create);
            return new SQLiteConnection(Path.Combine(folder, "App5.db3"));
        }
    }
}
