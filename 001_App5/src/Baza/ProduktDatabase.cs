/*
 * Stores Produkt records in a SQLite table that is created on construction, using a connection
 * from DependencyService. Reads and writes lock on one shared object. saveProducts replaces every
 * row, while SaveProduct appends one.
 */
using System.Collections.Generic;

using System.Linq;
using SQLite;
using App5.Modele;
using Xamarin.Forms;

namespace App5.Baza
{
    class ProduktDataBase
    {
        SQLiteConnection database;
        object locker;
        public ProduktDataBase()
        {

           
                locker = new object();
               
                    database = DependencyService.Get<ISQLite>().GetConnection();
                  
                    database.CreateTable<Produkt>();
           
        }
        public List<Produkt> GetItems()
        {
            lock (locker)
            {
                return (from i in database.Table<Produkt>() select i).ToList();

            }
        }
        /// <summary>
        /// Returns the count that Insert reports for the added row.
        /// </summary>
        public int SaveProduct(Produkt p)
        {
            lock (locker)
            {
                return database.Insert(p);
            }
        }

        /// <summary>
        /// Drops and recreates the table so the stored products become exactly the given list.
        /// </summary>
        public void saveProducts(Produkt[] lista)
        {
            lock (locker)
            {
                database.DropTable<Produkt>();
                database.CreateTable<Produkt>();
                foreach (Produkt p in lista)
                {
                    database.Insert(p);
                }
            }
        }
        /// <summary>
        /// Gives the same result as GetItems: a new list of every stored product.
        /// </summary>
        public List<Produkt> getProducts()
        {
            return GetItems();
        }

    }
}
