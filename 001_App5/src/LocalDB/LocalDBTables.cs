namespace App5.LocalDB
{
    /// <summary>
    /// The one-row tables of the local database: UserLocalInfo holds App.CurrentAndroidOptions,
    /// DeviceLocalInfo holds App.CurrentDeviceOptions.
    /// </summary>
    public enum LocalDBTables
    {
        UserLocalInfo,
        DeviceLocalInfo
    }
}
