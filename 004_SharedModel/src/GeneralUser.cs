/*
 * Holds a general user's ID, password, name, note and join date as plain settable properties.
 */
namespace SharedModel
{
    using System;
    
    public class GeneralUser
    {
        public System.Guid ID { get; set; }
        public string Password { get; set; }
        public string Name { get; set; }
        public string Note { get; set; }
        public System.DateTime JoinDate { get; set; }
    }
}
