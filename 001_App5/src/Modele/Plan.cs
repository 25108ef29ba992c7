/*
 * Pairs a day's date string with its ordered hour groups, which PlanDnia renders.
 */
namespace App5.Modele
{
    public class Plan
    {
        public string date;
        public Godzina[] hours;

        public Plan(string date, Godzina[] hours){
            this.date = date;
            this.hours = hours;
        }
    }
}
