/*
 * Generates sample body-weight data: MainViewModel's constructor calls LoadData, which fills Data1
 * and Data2 with two separately built lists of six random entries each.
 */
using System.Collections;

namespace App5
{
    public class BodyWeight
    {
        public System.DateTime EntryDateTime { get; set; }

        public double Weight { get; set; }

        /// <summary>
        /// Entries run newest first, from now back five days; Random.Next excludes its upper bound,
        /// so each weight is a whole number from 10 to 39 stored as a double.
        /// </summary>
        public static System.Collections.Generic.List<BodyWeight> GetWeightList()
        {
            return new System.Collections.Generic.List<BodyWeight>
            {
                new BodyWeight{ EntryDateTime = System.DateTime.Now, Weight = r.Next(10, 40)},
                new BodyWeight{ EntryDateTime = System.DateTime.Now.AddDays(-1), Weight = r.Next(10, 40)},
                new BodyWeight{ EntryDateTime = System.DateTime.Now.AddDays(-2), Weight = r.Next(10, 40)},
                new BodyWeight{ EntryDateTime = System.DateTime.Now.AddDays(-3), Weight = r.Next(10, 40)},
                new BodyWeight{ EntryDateTime = System.DateTime.Now.AddDays(-4), Weight = r.Next(10, 40)},
                new BodyWeight{ EntryDateTime = System.DateTime.Now.AddDays(-5), Weight = r.Next(10, 40)}
            };
        }

        /// <summary>
        /// Shared by every call, so successive lists draw further values instead of reseeding.
        /// </summary>
        private static System.Random r = new System.Random();
    }

    public class MainViewModel
    {
        public MainViewModel()
        {
            LoadData();
        }

        void LoadData()
        {
            Data1 = BodyWeight.GetWeightList();
            Data2 = BodyWeight.GetWeightList();
        }

        public IEnumerable Data1 { get; set; }

        public IEnumerable Data2 { get; set; }
    }
}
