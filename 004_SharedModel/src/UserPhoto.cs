/*
 * Posted as JSON by SendUserPhoto; Json.NET writes FileContent as a base64 string.
 */
namespace SharedModel
{
    public class UserPhoto
    {
        public byte[] FileContent { get; set; }
        public System.Guid UserID { get; set; }
    }
}
