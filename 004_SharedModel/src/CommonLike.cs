/*
 * Describes one named common like with a usage count and its set of user link rows.
 */
namespace SharedModel
{
    using System;
    using System.Collections.Generic;
    
    public class CommonLike
    {
        public CommonLike()
        {
            // Starts the collection empty rather than null, so links can be added to a new
            // instance without a null check.
            this.UserCommonLikes = new HashSet<UserCommonLike>();
        }
    
        public System.Guid ID { get; set; }
        public string CommonLikeName { get; set; }
        public int NumOfUse { get; set; }
    
        public virtual ICollection<UserCommonLike> UserCommonLikes { get; set; }
    }
}
