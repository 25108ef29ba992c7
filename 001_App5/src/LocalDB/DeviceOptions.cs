namespace App5.LocalDB
{
    /// <summary>
    /// The device's own row; it outlives a sign-out, so a ban stays with the device.
    /// </summary>
    public class DeviceOptions
    {
        public int ID { get; set; }
        public bool IsBanned { get; set; }
    }
}
