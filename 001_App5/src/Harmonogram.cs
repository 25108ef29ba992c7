/*
 * Shows the event schedule as a tabbed page with one PlanDnia tab per day. The constructor fills
 * the tabs from the local database at once. OnAppearing then calls pobierz, which fetches events
 * from the server, saves them to the database and groups them with getSchedule. When that
 * succeeds, the tabs are rebuilt. Any failure gives null and leaves the existing tabs in place.
 */
using System;
using Xamarin.Forms;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using Cards;
using System.Collections.Generic;

using System.Runtime.CompilerServices;
using System.CodeDom.Compiler;
using App5.Modele;
using System.Threading.Tasks;
using App5.Baza;

namespace App5 
{
	public class Harmonogram : TabbedPage
	{
        public Plan[] plan;
        private EventDataBase Database;
        private PlanDnia[] planDnia;
		public Harmonogram ()
		{
            // Must be set before zaladuj runs, because zaladuj reads the schedule from it.
            Database = App.BazaEventow;
            BarTextColor = Color.FromHex("126374");
            BarBackgroundColor = Color.FromHex("f3f3f3");
            Title = "Harmonogram";
            plan = zaladuj();
            planDnia = new PlanDnia[plan.Length];
            for (int i = 0; i < plan.Length; i++)
            { 
                planDnia[i] = new PlanDnia(plan[i]);
                Children.Add(planDnia[i]);
            }
            NavigationPage.SetHasNavigationBar(this, true);
            NavigationPage.SetHasBackButton(this, true);
        }
        protected async override void OnAppearing()
        {
            base.OnAppearing();

            // pobierz catches its own exceptions and returns null, so awaiting it outside the try
            // does not throw from the request.
            Plan[] temp = await pobierz();
            try
            {
                if (temp!=null)
                {
                    plan = temp;
                    // The old tabs are removed first, or every appearance would add a second copy
                    // of each day.
                    Children.Clear();
                    planDnia = new PlanDnia[plan.Length];
                    for (int i = 0; i < plan.Length; i++)
                    {
                        planDnia[i] = new PlanDnia(plan[i]);
                        Children.Add(planDnia[i]);
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        public Plan[] zaladuj()
        {
            return Database.getSchedule();
        }
        public async Task<Plan[]> pobierz()
        {
           try{
           // The token header authorises the request, the no-cache header asks for fresh data, and
           // the request gives up after 5 seconds.
           var httpClient = new HttpClient(new ModernHttpClient.NativeMessageHandler())
            { Timeout = TimeSpan.FromMilliseconds(5000), DefaultRequestHeaders = { Authorization = new AuthenticationHeaderValue("Token", App.TOKEN), CacheControl = new CacheControlHeaderValue { NoCache = true } } };
            var response = await httpClient.GetAsync(new Uri(App.ADRES + "events/"));
            var statusCode = response.StatusCode;
            // Only status 200 counts as success; any other code returns null, like an exception
            // does.
            if (200 == (int)statusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                Event[] events = JsonConvert.DeserializeObject<Event[]>(content);
                // The fetched events are saved to the database before the schedule is built from
                // them.
                Database.updateItems(events);
                return getSchedule(events);
            }
            else
                return null;
            }
            catch(Exception e)
            {
                return null;
            }
        }
        public Plan[] getSchedule(Event[] eventss)
        {
            List<Event> events = new List<Event>();
            events.AddRange(eventss);
            // Grouping depends on this sort. The loop only compares each event with the group
            // still open, so events with the same date and time must sit next to each other.
            events.Sort(new Event.EventComparer());
            List<Plan> plany = new List<Plan>();
            List<Godzina> godziny = new List<Godzina>();
            List<Event> eventy = new List<Event>();
            // An empty input returns an empty array, since reading events[0] would otherwise
            // throw.
            if (events.Count>0)
            {
                DateTime tempDate = events[0].dateT.Date;
                TimeSpan tempTime = events[0].dateT.TimeOfDay;
                for (int i = 0; i < events.Count; i++)
                {
                    // A new date closes both the open time group and the day.
                    if (tempDate != events[i].dateT.Date)
                    {
                        godziny.Add(new Godzina(eventy.ToArray(), tempTime.ToString("hh\\:mm")));
                        plany.Add(new Plan(tempDate.ToString("dd\\-MM\\-yyyy"), godziny.ToArray()));
                        godziny = new List<Godzina>();
                        eventy = new List<Event>();
                        tempDate = events[i].dateT.Date;
                        tempTime = events[i].dateT.TimeOfDay;
                    }
                    else if (tempTime != events[i].dateT.TimeOfDay)
                    {
                        godziny.Add(new Godzina(eventy.ToArray(), tempTime.ToString("hh\\:mm")));
                        eventy = new List<Event>();
                        tempTime = events[i].dateT.TimeOfDay;
                    }
                    // The current event always goes into the group that is now open, so it starts
                    // any new group.
                    eventy.Add(events[i]);

                }
                // The last group is still open after the loop and is added here. For example, day
                // A at 10:00, 10:00 and 12:00 plus day B at 09:00 gives a Plan for A with groups
                // "10:00" (two events) and "12:00", and a Plan for B with "09:00".
                godziny.Add(new Godzina(eventy.ToArray(), tempTime.ToString("hh\\:mm")));
                plany.Add(new Plan(tempDate.ToString("dd\\-MM\\-yyyy"), godziny.ToArray()));
            }
            return plany.ToArray();
        }
	}
}
