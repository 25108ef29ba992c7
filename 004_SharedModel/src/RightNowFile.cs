/*
 * Holds an uploaded file's raw bytes, a string code, the owner's id and name, a public flag,
 * upload time and optional type code.
 */
using System;

namespace SharedModel
{
    public class RightNowFile
    {
        public string FileCode { get; set; }
    public System.Guid UserID { get; set; }
    public byte[] FileContent { get; set; }
    public bool IsPublic { get; set; }
    public System.DateTime UploadingTime { get; set; }
    public Nullable<byte> TypeCode { get; set; }
    public string UserName { get; set; }
    }
}
