/*
 * Groups several plain data classes that have no behavior of their own: today and all-time counts
 * for three categories, two near-identical shapes of a user entry, a local notification row, a
 * common-interest result row, and the IDs passed for periodic chat data. Every class uses
 * auto-properties except ChatPeriodicData, which exposes public fields. UserHmu carries the entry
 * fields of UserHmuView plus pageNo, while UserHmuView instead adds Username, ProfilePic and
 * ImgName.
 */
using System;
using System.Runtime.CompilerServices;

namespace SharedModel
{
    /// <summary>
    /// Pairs a today count with an all-time count for each of the Asl, Interests and Social
    /// categories.
    /// </summary>
    public class HmuNumbers
    {
        public Int32 AslToday { get; set; }
        public Int32 AslAll { get; set; }

        public Int32 InterestsToday { get; set; }
        public Int32 InterestsAll { get; set; }

        public Int32 SocialToday { get; set; }
        public Int32 SocialAll { get; set; }
    }
    public class UserHmuView
    {
        public Guid ID { get; set; }
        public Guid UserId { get; set; }
        public Int32 TypeId { get; set; }
        public Nullable<Int32> Asl_Age { get; set; }
        /// <summary>
        /// Nullable, so an entry can leave sex unset. Asl_SexText is stored separately, and nothing
        /// here keeps the two values consistent.
        /// </summary>
        public Nullable<Boolean> Asl_Sex { get; set; }
        public string Asl_SexText { get; set; }
        public string Asl_Location { get; set; }
        public string Interests_1 { get; set; }
        public string Interests_2 { get; set; }
        public string Interests_3 { get; set; }
        public DateTime MsgTime { get; set; }

        public string Instagram { get; set; }
        public string Facebook { get; set; }
        public string Whatsapp { get; set; }
        public string Kik { get; set; }
        public string Snapchat { get; set; }

        public Nullable<Boolean> UnderAge { get; set; }
        /// <summary>
        /// Nullable Guid, so an entry may carry no image.
        /// </summary>
        public Nullable<Guid> ImgName { get; set; }
        public string Username { get; set; }
        public string ProfilePic { get; set; }


    }


    public class UserHmu
    {
       

        /// <summary>
        /// A page index travels alongside the entry data; nothing in this class bounds or
        /// interprets it.
        /// </summary>
        public int pageNo { get; set; }
        public Guid ID { get; set; }
        public Guid UserId { get; set; }
        public Nullable<Boolean> UnderAge { get; set; }
        public Int32 TypeId { get; set; }
        public Nullable<Int32> Asl_Age { get; set; }
        public Nullable<Boolean> Asl_Sex { get; set; }
        public string Asl_SexText { get; set; }
        public string Asl_Location { get; set; }
        public string Interests_1 { get; set; }
        public string Interests_2 { get; set; }
        public string Interests_3 { get; set; }
        public DateTime MsgTime { get; set; }

        public string Instagram { get; set; }
        public string Facebook { get; set; }
        public string Whatsapp { get; set; }
        public string Kik { get; set; }
        public string Snapchat { get; set; }
    }

    /// <summary>
    /// This notification row is keyed by a long rather than a Guid. Most of its fields are
    /// nullable, while IsSeen is a plain bool that defaults to false.
    /// </summary>
    public class UserLocalNotification
    {
        public long ID { get; set; }
        public Nullable<Guid> ActionTakerId { get; set; }
        public Nullable<Guid> ActionRecieverId { get; set; }
        public Nullable<Int32> ActionType { get; set; }
        public string ActionDescription { get; set; }
        public string ActionTakerName { get; set; }
        public string NotContent { get; set; }
        public Nullable<DateTime> NotTime { get; set; }
        /// <summary>
        /// Stored as its own string; nothing here derives it from NotTime or keeps the two in step.
        /// </summary>
        public string NotTimeAgo { get; set; }
        public Nullable<Guid> RelatedPostId { get; set; }
        public string RelatedPostPhoto { get; set; }
        public string ActionTakerPhoto { get; set; }
        public Boolean IsSeen { get; set; }
    }

    public class GetCommonInterestsForTwo_Result
    {
        public System.Guid ID { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Nullable, so a row can carry no common flag at all as well as true or false.
        /// </summary>
        public Nullable<bool> common { get; set; }
    }

    /// <summary>
    /// Carries the current user's ID, the other user's ID, a message ID and a last-message ID as
    /// public fields rather than properties.
    /// </summary>
    public class ChatPeriodicData
    {
        public Guid CurrentUserId;
         public Guid SecondUserId;
        public Guid MsgId;
        public Guid LastMsgId;
    }
}
