/*
 * A wellness item with title, description and number, plus the WellnessUser rows that join it to
 * users.
 */
using System;
using System.Collections.Generic;

namespace SharedModel
{
    public class Wellness
    {
        public Wellness()
        {
            this.WellnessUsers = new HashSet<WellnessUser>();
        }

        public System.Guid ID { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public int WellnessNo { get; set; }
        /// <summary>
        /// NumOfUsers is a stored number, and nothing here keeps it equal to WellnessUsers.Count.
        /// </summary>
        public int NumOfUsers { get; set; }
    
        public virtual ICollection<WellnessUser> WellnessUsers { get; set; }
    }
}
