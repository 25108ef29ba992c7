namespace App5.Services
{
    public interface IDevice
    {
        /// <summary>
        /// An identifier of this device that stays the same across installs.
        /// </summary>
        string GetIdentifier();
    }
}
