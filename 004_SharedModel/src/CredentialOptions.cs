/*
 * Five settable strings with no logic; any left unset stay null.
 */
namespace SharedModel
{
    public class CredentialOptions
    {
        public string username { get; set; }
        public string password { get; set; }
        public string phoneId { get; set; }
        public string DeviceName { get; set; }
        public string firebaseToken { get; set; }
    }
}
