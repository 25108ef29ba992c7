/*
 * Maps one event row of the local SQLite "Event" table and turns its text date into a DateTime for
 * sorting. The parsed value is cached in a private field on first read. EventComparer orders
 * events by that parsed date and then by id.
 */
using System;
using System.Collections.Generic;
using SQLite;

namespace App5.Modele
{

    [Table("Event")]
    public class Event
    {
        /// <summary>
        /// DateTime.MinValue marks "not parsed yet". After the first read of dateT, later changes
        /// to date are not picked up.
        /// </summary>
        private DateTime dateTTemp = DateTime.MinValue;

        [PrimaryKey]
        public int id { get; set; }
        public string code { get; set; }
        public string topic { get; set; }
        public string room { get; set; }
        public string time_duration { get; set; }
        public string trainer { get; set; }
        public string date{get;set;}
        public bool reviewed { get; set; }

        public DateTime dateT { 
            get
            {
                if (dateTTemp == DateTime.MinValue)
                {
                    // DateTime.Parse throws if date is null or not parseable, so reading dateT
                    // needs date to be set first.
                    dateTTemp = DateTime.Parse(date);
                }
                return dateTTemp;
            }
            // Assigned values are discarded, so dateT always reflects the first parse of date.
            set
            {
                
            }
        }

		public Event () { }



        public class EventComparer : IComparer<Event>
        {
            public int Compare(Event x, Event y)
            {
                // When the dates are equal the id breaks the tie, so the order stays stable
                // between calls.
                int t = x.dateT.CompareTo(y.dateT);
                if (t == 0)
                    return x.id.CompareTo(y.id);
                else
                    return t;
            }
        }

        public Event (int id, string topic, string room, string time_duration, string trainer, string date)
        {
            this.date = date;
            reviewed = false;
            this.id = id;
            this.topic = topic;
            this.room = room;
            this.time_duration = time_duration;
            this.trainer = trainer;
        }
    }
}
