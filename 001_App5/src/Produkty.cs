/*
 * Lists products as cards. The constructor renders whatever the local database holds. Each time
 * the page appears, OnAppearing downloads the product list with the app token, stores it in the
 * database and re-renders from the fresh list. If the download fails, the cached cards stay. Each
 * card is a CardProdukty titled with the product name, and the adapter's content becomes the page
 * body.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using App5;
using Cards;
using App5.Modele;
using App5.Baza;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace App5
{
	class Produkty : ContentPage
	{
		/// <summary>
		/// Filled from the database. Only the parameterless refresh renders it; the overload
		/// renders its argument and leaves this field unchanged.
		/// </summary>
		private List<Produkt> p;
		ProduktDataBase dataBase;

		protected override async void OnAppearing()
		{
			base.OnAppearing();

			// This sits outside the try, but pobierz2 catches its own exceptions and returns null
			// instead.
			var t = await pobierz2();

			try
			{
				// A null result means the request failed or returned something other than 200, so
				// the cached view is kept.
				if (t != null)
				{
					refresh(t);
				}


			}
			catch (Exception c)
			{

			}

		}

		public Produkty()
		{
			dataBase = new ProduktDataBase();

			p = new List<Produkt>();

			NavigationPage.SetHasBackButton(this, true);
			NavigationPage.SetHasNavigationBar(this, true);

			// Loading must come before refresh so the first render shows the stored products
			// rather than the empty list.
			zaladujZBazy();
			refresh();

		}

		private void refresh()
		{

			var glow = new List<CardProdukty>();

			//Uzupełnienie listy
			foreach (var c in p)
			{

				glow.Add(new CardProdukty(this, c) { Title = c.name});

			}



			var adapter = new CardAdapterProdukty();
			adapter.dodajKarty(glow);

			Content = adapter.content;
		}

        /// <summary>
        /// The parameter shadows the field p, so this renders only the given list.
        /// </summary>
        private void refresh(List<Produkt> p)
        {

            var glow = new List<CardProdukty>();

            //Uzupełnienie listy
            foreach (var c in p)
            {

                glow.Add(new CardProdukty(this, c) { Title = c.name });

            }



            var adapter = new CardAdapterProdukty();
            adapter.dodajKarty(glow);

            Content = adapter.content;
        }



		void utworz()
		{
			// pobierz is async void, so it returns at its first await and zaladujZBazy runs while
			// the request may still be pending.
			pobierz();

			zaladujZBazy();
		}


		/// <summary>
		/// The request is awaited, so the calling thread is not blocked until it completes.
		/// </summary>
		async void pobierz()
		{
			try
			{

				//Stworzenie klienta
				HttpClient client = new HttpClient(new ModernHttpClient.NativeMessageHandler())
				{
					Timeout = TimeSpan.FromMilliseconds(5000),
					DefaultRequestHeaders =
							 {
								  Authorization = new AuthenticationHeaderValue("Token", App.TOKEN),
								  CacheControl = new CacheControlHeaderValue { NoCache = true }


							 }

				};



				//Wykonanie zapytania
				Task<HttpResponseMessage> response = client.GetAsync(App.ADRES+"products/");

				//Sprawdzenie czy udało się
				HttpStatusCode status = (await response).StatusCode;
				// Only status 200 counts as success; any other code leaves the database untouched.
				if (200 == (int)status)
				{



					// response has already completed at this point, so Result does not block here.
					var result2 = await response.Result.Content.ReadAsStringAsync();

					//Parsowanie
					dataBase.saveProducts(JsonConvert.DeserializeObject<Produkt[]>(result2));



				}
				


			}
			catch (Exception e)
			{

			}

		}

        /// <summary>
        /// Sends the same token-authorized GET as pobierz, but also returns the parsed list. It
        /// returns null on a non-200 status or on any exception, such as the 5 second timeout, a
        /// network error or bad JSON.
        /// </summary>
        private async Task<List<Produkt>> pobierz2()
		{
			try
			{
				//Stworzenie klienta

				//Wykonanie zapytania
				HttpResponseMessage response = await new HttpClient(new ModernHttpClient.NativeMessageHandler())
				{
					Timeout = TimeSpan.FromMilliseconds(5000),
					DefaultRequestHeaders =
					 {
						  Authorization = new AuthenticationHeaderValue("Token", App.TOKEN),
						  CacheControl = new CacheControlHeaderValue { NoCache = true }

					 }
				}.GetAsync(App.ADRES + "products/");

				//Sprawdzenie czy udało się
				if (200 == (int)response.StatusCode)
				{



					var result2 = await response.Content.ReadAsStringAsync();

					//Parsowanie

					List<Produkt> l = new List<Produkt>();
					// If the body deserializes to null, AddRange throws, and the catch turns that
					// into a null result.
					l.AddRange(JsonConvert.DeserializeObject<Produkt[]>(result2));

					// The products are saved before returning so the next constructor load sees
					// the downloaded data.
					dataBase.saveProducts(l.ToArray());


					return l;

				}
				return null;


			}
			catch (Exception e)
			{
				return null;
			}

		}

		void zaladujZBazy()
		{
			// Replaces the list outright with whatever GetItems returns.
			p = dataBase.GetItems();
		}

		void L_ItemSelected(object sender, SelectedItemChangedEventArgs e)
		{
			// Assumes the sender is a ListView whose selected item is a Produkt.
			var element = (Produkt)((ListView)sender).SelectedItem;
			Navigation.PushAsync(new OpisProduktu(element));
		}
	}
}
