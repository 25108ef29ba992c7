/*
 * Holds a chat group and its members as plain auto-properties with no validation or logic. Member
 * data appears both as text fields and as a list of JsonUser objects, and nothing here keeps the
 * two in step.
 */
using System;
using System.Collections.Generic;

namespace SharedModel
{
    public class ChatGroup
    {
        public int ID { get; set; }
        public string GroupName { get; set; }
        public Guid InterestID { get; set; }
        public Guid CreatedByID { get; set; }
        public string CreatedByName { get; set; }
        public DateTime CreatedOn { get; set; }
        public int NumOfUsers { get; set; }
        public string GroupPhoto { get; set; }
        public string LastMsg { get; set; }
        public string GroupUsers { get; set; }
        public string UsersIDs { get; set; }
        public string SignalRIDs { get; set; }
        public string FirebaseIDs { get; set; }
        public string InterestName { get; set; }
        public JsonUser GroupCreator { get; set; }
        /// <summary>
        /// The constructor does not create this list, so it stays null until a caller sets it.
        /// </summary>
        public List<JsonUser> GroupJsonUsers { get; set; }
        public ChatGroup() { }
    }
    public class JsonUser
    {
        public int groupid { get; set; }
        public string userid { get; set; }
        public string username { get; set; }
        public string UserImage { get; set; }
        public JsonUser() { }
    }
}
