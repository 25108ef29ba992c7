/*
 * Keeps Event records in a SQLite table, using a connection obtained from DependencyService, and
 * turns them into a schedule grouped by day and then by hour. The constructor gets the connection
 * and creates the table, and the other methods assume both exist. Reads and writes lock on one
 * object held by this instance. getSchedule reads through GetItems, and updateItems replaces the
 * whole table by dropping it and calling SaveItems.
 */
using System;
using System.Collections.Generic;

using System.Linq;
using SQLite;
using App5.Modele;
using Xamarin.Forms;

namespace App5.Baza
{
    public class EventDataBase
    {
        SQLiteConnection database;
        object locker;
        public EventDataBase()
        {

           
                locker = new object();
               
                    database = DependencyService.Get<ISQLite>().GetConnection();
                  
                    database.CreateTable<Event>();

               
           
        }
        
        public void deleteSavedEvents()
        {
            lock (locker)
            {
            }
        }

        public IEnumerable<Event> GetItems()
        {
            lock (locker)
            {
                return (from i in database.Table<Event>() select i).ToList();

            }
        }
        /// <summary>
        /// Scans a fresh copy of all rows one by one and returns null when no event has the given
        /// id.
        /// </summary>
        public Event Getitem(int id)
        {
            foreach (Event i in GetItems())
            {
                if (i.id == id)
                {
                    return i;
                }
            }
            return null;
        }

        /// <summary>
        /// Creates the table first, so an insert still works after updateItems has dropped it; each
        /// call adds a new row.
        /// </summary>
        public void SaveItem(Event e)
        {
            database.CreateTable<Event>();
            lock (locker)
            {
                database.Insert(e);
            }
        }
        /// <summary>
        /// Returns the number of rows Update changed, which is 0 when no stored row has this
        /// event's key.
        /// </summary>
        public int UpdateItem(Event e)
        {

            lock (locker)
            {
                return database.Update(e);
            }
        }
        public void SaveItems(Event[] lista)
        {
            lock (locker)
            {
                database.CreateTable<Event>();
                foreach (Event e in lista)
                {
                    database.Insert(e);
                }
            }
        }

        /// <summary>
        /// Builds one Plan per calendar date, each holding one Godzina per distinct time of day. It
        /// walks the sorted list and closes a group whenever the date or time changes, so only
        /// adjacent events are merged. Example: 10:00, 10:00 and 12:00 on one day plus 09:00 the
        /// next give two Plans: the first has "10:00" with two events and "12:00" with one, the
        /// second has "09:00". No stored events give an empty array.
        /// </summary>
        public Plan[] getSchedule()
        {
            List<Event> wszystko = (List<Event>)GetItems();
            wszystko.Sort(new Event.EventComparer());
            List<Plan> plan = new List<Plan>();
            List<Godzina> godziny = new List<Godzina>();
            List<Event> zdarzenia = new List<Event>();
            if (wszystko.Count > 0)
            {
                DateTime date = wszystko.ElementAt(0).dateT.Date;
                TimeSpan time = wszystko.ElementAt(0).dateT.TimeOfDay;
                for (int i = 0; i < wszystko.Count; i++)
                {
                    // A new date closes both the open hour group and the open day.
                    if (date != wszystko.ElementAt(i).dateT.Date)
                    {
                        godziny.Add(new Godzina(zdarzenia.ToArray(), time.ToString(@"hh\:mm")));
                        plan.Add(new Plan(date.ToString(@"dd\-MM\-yyyy"), godziny.ToArray()));
                        godziny = new List<Godzina>();
                        zdarzenia = new List<Event>();
                        date = wszystko.ElementAt(i).dateT.Date;
                        time = wszystko.ElementAt(i).dateT.TimeOfDay;
                    }
                    else if (time != wszystko.ElementAt(i).dateT.TimeOfDay)
                    {

                        godziny.Add(new Godzina(zdarzenia.ToArray(), time.ToString(@"hh\:mm")));
                        zdarzenia = new List<Event>();
                        time = wszystko.ElementAt(i).dateT.TimeOfDay;
                    }
                    zdarzenia.Add(wszystko.ElementAt(i));

                }
                // Flushes the last open hour and day, which the loop never closes.
                godziny.Add(new Godzina(zdarzenia.ToArray(), time.ToString(@"hh\:mm")));
                plan.Add(new Plan(date.ToString(@"dd\-MM\-yyyy"), godziny.ToArray()));
            }
            return plan.ToArray();

        }

        /// <summary>
        /// Copies each incoming event's reviewed flag from the stored row with the same id, then
        /// replaces the whole table with the given list. When the lookup throws
        /// InvalidOperationException, that event keeps the flag it came with.
        /// </summary>
        public void updateItems(Event[] lista)
        {
            foreach (Event e in lista)
            {
                try
                {
                    Event ev;
                    lock (locker)
                    {
                        ev = database.Get<Event>(e.id);
                    }
                    e.reviewed = ev.reviewed;

                }
                catch (InvalidOperationException)
                { }

            }
            // SaveItems recreates the dropped table before it inserts the rows.
            database.DropTable<Event>();
            SaveItems(lista);


        }
    }
}
