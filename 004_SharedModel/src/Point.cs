/*
 * Records one amount of points for a user at an action date, with the linked User.
 */
using System;

namespace SharedModel
{
    public class Point
    {
        public System.Guid ID { get; set; }
    public System.Guid UserID { get; set; }
    public int Amount { get; set; }
    public System.DateTime ActionDate { get; set; }
    
    public virtual User User { get; set; }
    }
}
