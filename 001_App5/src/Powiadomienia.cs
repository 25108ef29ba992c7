/*
 * Shows the user's point entries as cards and their point total in the page title. Both come from
 * the server over token-authenticated GET requests. The constructor sets up an empty card view,
 * then starts two async void loads that run side by side. The list load rebuilds the cards, or
 * shows an alert and pops the page if it fails. The total load only changes the title, and its
 * failures are ignored.
 */
using Cards;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using ModernHttpClient;
using System.Threading;
using Xamarin.Forms;

namespace App5
{
	public partial class Powiadomienia : ContentPage
	{
		private List<Punkt> punkty;
		private CardAdapterPowiadomienia c;

		public Powiadomienia()
		{
            this.Content = new StackLayout();
			this.Title = "Moje Punkty";
            
			punkty = new List<Punkt> ();
			
			List<Cards.CardPowiadomienia> cards = new List<Cards.CardPowiadomienia> ();
			// punkty was just created empty, so this loop adds no cards, and the first adapter
			// shows nothing.
			foreach(Punkt p in punkty)
			{
				
				cards.Add(new Cards.CardPowiadomienia {
					punkty = p.score,
					Title = p.description,
					id = p.id,
					Czas = DateTime.Parse(p.created).ToString("dd\\-MM\\-yyyy HH\\:mm")
				});
			}
			c = new CardAdapterPowiadomienia ();
			c.dodajKarty (cards);
			this.Content = (View)c.content;
			// Neither call is awaited. The constructor returns before any data arrives, and each
			// method handles its own exceptions.
			liczbaPunktow ();
			ilePunktów ();
		}

		private async void liczbaPunktow()
		{
			try
			{
				HttpClient client = new HttpClient (new NativeMessageHandler ()) 
				{ Timeout = TimeSpan.FromMilliseconds(5000),
					DefaultRequestHeaders =
					{
						Authorization = new AuthenticationHeaderValue("Token", App.TOKEN),
						CacheControl  = new CacheControlHeaderValue{ NoCache = true }
					}
				};
				// The response is awaited; a 5 s timeout or
				// network error throws and lands in the catch.
				var response = await client.GetAsync(App.ADRES + "score_list/");
				var statusCode = response.StatusCode;
				if (HttpStatusCode.OK == statusCode)
				{
					var t = await response.Content.ReadAsStringAsync();
					// A JSON body of null makes AddRange throw, and that goes to the catch below.
					punkty.AddRange(JsonConvert.DeserializeObject<Punkt[]>(t));
					List<Cards.CardPowiadomienia> cards = new List<Cards.CardPowiadomienia> ();
					foreach (Punkt p in punkty)
						cards.Add(new Cards.CardPowiadomienia { punkty = p.score, Title = p.description, id = p.id, Czas = DateTime.Parse(p.created).ToString("dd\\-MM\\-yyyy HH\\:mm") });
					// A new adapter replaces the page content instead of adding to the old one.
					c = new CardAdapterPowiadomienia ();
					c.dodajKarty (cards);
					this.Content = (View)c.content;

				}
				else
				{
					await DisplayAlert("Błąd", "Nie można pobrać punktów", "OK");
					await Navigation.PopAsync();

				}
			}
			catch (Exception)
			{
				await DisplayAlert("Błąd", "Nie można pobrać punktów", "OK");
				await Navigation.PopAsync();
			}

		}

		private async void ilePunktów()
		{
			// Any failure here, and any non-OK status, leaves the title as "Moje Punkty".
			try
			{
				HttpClient client = new HttpClient () 
				{ Timeout = TimeSpan.FromMilliseconds(5000),
					DefaultRequestHeaders =
					{
						Authorization = new AuthenticationHeaderValue("Token", App.TOKEN),
						CacheControl  = new CacheControlHeaderValue{ NoCache = true }
					}
				};
				var response = client.GetAsync(App.ADRES + "score/");
				var statusCode = (await response).StatusCode;
				if (HttpStatusCode.OK == statusCode)
				{
					// The task was already awaited above, so reading Result here does not block.
					var t = await response.Result.Content.ReadAsStringAsync();
					Wynik wynik = JsonConvert.DeserializeObject<Wynik>(t);
					this.Title = "Masz "+wynik.score +" punktów";

				}
			}
			catch (Exception) { }

		}

	}
}
