using System.Collections.Generic;
using System.Linq;
using SQLite;
using Xamarin.Forms;

namespace App5.Baza
{
    /// <summary>
    /// The job pages' table of jobs over a connection from the platform ISQLite service, guarded
    /// by one lock.
    /// </summary>
    public class ContactDataBase
    {
        SQLiteConnection database;
        object locker = new object();

        public ContactDataBase()
        {
            database = DependencyService.Get<ISQLite>().GetConnection();
            database.CreateTable<Contacts>();
        }

        /// <summary>
        /// Every stored job, by id (newest first when descending).
        /// </summary>
        public IEnumerable<Contacts> Get_Contacts(bool descending)
        {
            lock (locker)
            {
                var table = database.Table<Contacts>();
                return (descending ? table.OrderByDescending(c => c.Id) : table.OrderBy(c => c.Id)).ToList();
            }
        }

        public Contacts Get_ContactById(int id)
        {
            lock (locker)
            {
                return database.Find<Contacts>(id);
            }
        }

        /// <summary>
        /// Stores the job, a new one or over the stored one of the same id.
        /// </summary>
        public int Modify_Contacts(Contacts contact)
        {
            lock (locker)
            {
                return database.InsertOrReplace(contact);
            }
        }
    }
}
