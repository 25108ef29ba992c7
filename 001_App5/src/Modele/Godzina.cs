/*
 * Groups the events that share one start time string, forming one section of a day plan.
 */
namespace App5.Modele
{
    public class Godzina
    {
        
        public Event[] events;
        public string time_start;

        public Godzina(Event[] events, string time_start){
            this.events = events;
            this.time_start = time_start;
        }
    }
}
