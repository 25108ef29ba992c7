using System;
using System.IO;
using SharedModel;
using SQLite;

namespace App5.LocalDB
{
    /// <summary>
    /// The app's SQLite file in its data folder. Each table keeps one row (ID 1), saved from the
    /// object App holds for it.
    /// </summary>
    public class LanberaDatabase
    {
        readonly SQLiteConnection _connection;

        public LanberaDatabase()
        {
            var folder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            Directory.CreateDirectory(folder);
            _connection = new SQLiteConnection(Path.Combine(folder, "Lanbera.db3"));
            // ID is the primary key of every table, so saving a row again replaces it.
            _connection.CreateTable<AndroidOptions>(CreateFlags.ImplicitPK);
            _connection.CreateTable<DeviceOptions>(CreateFlags.ImplicitPK);
            _connection.CreateTable<UserLocalNotification>(CreateFlags.ImplicitPK);
        }

        public AndroidOptions GetAndroidOptions()
        {
            return _connection.Table<AndroidOptions>().FirstOrDefault();
        }

        public DeviceOptions GetDeviceOptions()
        {
            return _connection.Table<DeviceOptions>().FirstOrDefault();
        }

        public void SaveChanges(LocalDBTables table)
        {
            switch (table)
            {
                case LocalDBTables.UserLocalInfo:
                    _connection.InsertOrReplace(App.CurrentAndroidOptions);
                    break;
                case LocalDBTables.DeviceLocalInfo:
                    _connection.InsertOrReplace(App.CurrentDeviceOptions);
                    break;
            }
        }

        /// <summary>
        /// Wipes the signed-in user from the table: the object App holds for it keeps only the
        /// device's values, so a later SaveChanges of that table (the sign-out queues one) does not
        /// bring the user back.
        /// </summary>
        public void DeleteData(LocalDBTables table)
        {
            if (table == LocalDBTables.UserLocalInfo)
                App.ClearUserSavedData();
        }

        /// <summary>
        /// The feedback notifications the user has not seen yet.
        /// </summary>
        public int GetLocalNotificationsCount()
        {
            return _connection.Table<UserLocalNotification>().Count(n => !n.IsSeen);
        }
    }
}
