/*
 * Holds one mood entry with its counters, optional media, location and news fields, and its linked
 * comments and mood type. The class only stores values and runs no checks.
 */
using System;
using System.Collections.Generic;

namespace SharedModel
{
    public class MoodBase
    {
        /// <summary>
        /// Starts Comments as an empty set, so callers can add to it at once without a null check.
        /// </summary>
        public MoodBase()
        {
            this.Comments = new HashSet<Comment>();
        }

        public System.Guid ID { get; set; }
        public string Name { get; set; }
        public System.Guid MoodTypeID { get; set; }
        public Nullable<System.DateTime> MoodTime { get; set; }
        public string Comment { get; set; }
        public int MoodNo { get; set; }
        public Nullable<int> NumOfComments { get; set; }
        public int GrowUps { get; set; }
        public int Likes { get; set; }
        public int Hugs { get; set; }
        public string MediaUrl { get; set; }
        public Nullable<int> MediaType { get; set; }
        public string Location { get; set; }
        public Nullable<double> PostRate { get; set; }
        public Nullable<bool> IsSelfie { get; set; }
        public Nullable<bool> IsVisible { get; set; }
        public Nullable<bool> IsNews { get; set; }
        public string NewsSource { get; set; }
        public string NewsUrl { get; set; }
        public string NewsTitle { get; set; }
    
        /// <summary>
        /// Comments is a collection kept apart from the single Comment string, and nothing here
        /// updates NumOfComments from it.
        /// </summary>
        public virtual ICollection<Comment> Comments { get; set; }
        public virtual MoodType MoodType { get; set; }
    }
}
