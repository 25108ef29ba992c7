/*
 * Plain holder with no logic. It nests two lists, UserFollowers of UserFollower and CommonLikes of
 * UserCommonLike, and both are null until assigned.
 */
using System;
using System.Collections.Generic;

namespace SharedModel
{
    /// <summary>
    /// A profile as read, and the body of register, rename and profile updates. Unset text fields
    /// are read as "Not Specified".
    /// </summary>
    public class UserProfileEntity
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string OldName { get; set; }
        public string Password { get; set; }
        public string PhoneId { get; set; }
        public string DeviceName { get; set; }
        public string Email { get; set; }
        public bool IsAnonymous { get; set; }
        public string ImgUrl { get; set; }
        /// <summary>
        /// Json.NET, which LanberaApiClient uses for request bodies, writes a byte array as one
        /// base64 string, so an image here enlarges the whole body.
        /// </summary>
        public byte[] ImgBytes { get; set; }
        /// <summary>
        /// Age and Latitude are strings, so no numeric range is kept here.
        /// </summary>
        public string Age { get; set; }
        public string Gender { get; set; }
        public string Latitude { get; set; }
        public string Interests { get; set; }
        public string LastMood { get; set; }
        public string LastOnlineTime { get; set; }
        /// <summary>
        /// This is the only date typed as a nullable DateTime; LastOnlineTime and the other time
        /// fields are strings.
        /// </summary>
        public Nullable<DateTime> JoinDate { get; set; }
        public int NumOfPosts { get; set; }
        public int NumOfFollowers { get; set; }
        public int Points { get; set; }
        public bool IsFollowed { get; set; }
        public int NumOfStalkers { get; set; }
        public List<UserFollower> UserFollowers { get; set; }
        public string Facebook { get; set; }
        public string Whatsapp { get; set; }
        public string Kik { get; set; }
        public string Instagram { get; set; }
        public string Snapchat { get; set; }
        /// <summary>
        /// The Has flags are set independently of the matching strings above; nothing here derives
        /// one from the other.
        /// </summary>
        public bool HasFacebook { get; set; }
        public bool HasWhatsapp { get; set; }
        public bool HasKik { get; set; }
        public bool HasInstagram { get; set; }
        public bool HasSnapchat { get; set; }
        public List<UserCommonLike> CommonLikes { get; set; }
    }
}
