/*
 * Links a user to a stalker by two optional Guids, with a long id and the User.
 */
using System;

namespace SharedModel
{
    public class Stalker
    {
        public long ID { get; set; }
    public Nullable<System.Guid> UserID { get; set; }
    public Nullable<System.Guid> StalkerID { get; set; }
    
    public virtual User User { get; set; }
    }
}
