/*
 * Joins one user to one wellness item by both ids and both references, and tracks that user's
 * to-do and done counts, totals, end date and notify flag.
 */
using System;

namespace SharedModel
{
    public class WellnessUser
    {
        public System.Guid ID { get; set; }
        public System.Guid WellnessID { get; set; }
        public System.Guid UserID { get; set; }
        public Nullable<int> ToDoNum { get; set; }
        public Nullable<int> DoneNum { get; set; }
        public Nullable<System.DateTime> EndDate { get; set; }
        public Nullable<int> TotalToDo { get; set; }
        public Nullable<int> TotalDone { get; set; }
        public Nullable<bool> GetNotified { get; set; }
    
        public virtual Wellness Wellness { get; set; }
        public virtual User User { get; set; }
    }
}
