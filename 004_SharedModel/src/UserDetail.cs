/*
 * Plain data record of a user and their device: country, device name and language, OS and app
 * version strings, a time difference and a device identifier.
 */
namespace SharedModel
{
    public class UserDetail
    {
        public System.Guid ID { get; set; }
        public System.Guid UserId { get; set; }

        public string UserName { get; set; }
        public string CountryName { get; set; }
        public string DeviceName { get; set; }
        public string DeviceLanguage { get; set; }
        public string AndroidVersion { get; set; }
        public string AppVerion { get; set; }
        public string TimeDifference { get; set; }
        public string DeviceId { get; set; }
    }
}
