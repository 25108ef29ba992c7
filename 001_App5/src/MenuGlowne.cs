using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using System.Runtime.CompilerServices;
using System.CodeDom.Compiler;
using System.Threading.Tasks;

namespace App5 //odpowiedzialny za główne menu apliaccji z wszystkimi przyciskami
{
	public class MenuGlowne : ContentPage
	{
        bool aktywnyInterfejs;
		[GeneratedCode ("Xamarin.Forms.Build.Tasks.XamlG", "0.0.0.0")]
		private Image przyciskProdukty;

		[GeneratedCode ("Xamarin.Forms.Build.Tasks.XamlG", "0.0.0.0")]
		private Image przyciskHarmonogram;

		[GeneratedCode ("Xamarin.Forms.Build.Tasks.XamlG", "0.0.0.0")]
		private Image przyciskAnkieta;

		[GeneratedCode ("Xamarin.Forms.Build.Tasks.XamlG", "0.0.0.0")]
		private Label tekstProdukty;

		[GeneratedCode ("Xamarin.Forms.Build.Tasks.XamlG", "0.0.0.0")]
		private Label tekstHarmonogram;

		[GeneratedCode ("Xamarin.Forms.Build.Tasks.XamlG", "0.0.0.0")]
		private Label tekstAnkieta;


        private ToolbarItem ikonaPowiadomien;
        //stworzenie menu na ikonie powiadomieniami
        public MenuGlowne ()
		{
			InitializeComponent ();
            //stworzenie komponentu w paskumenu od powiadomien
            ikonaPowiadomien = new ToolbarItem("", "icon_punkty_3.png", () => {
                if (aktywnyInterfejs)
                {
                    aktywnyInterfejs = false;
                    Navigation.PushAsync(new Powiadomienia());
                }
            }, ToolbarItemOrder.Default, 0);
            ToolbarItems.Add(ikonaPowiadomien);     //dodanie punktów do menu obsługa
            Title = "FENSAVEX Connect";

            //obsłóżenie przycisków przekierowojących do innych stron
            TapGestureRecognizer tap = new TapGestureRecognizer();
            tap.Tapped += produkty;
            przyciskProdukty.GestureRecognizers.Add(tap);
            tekstProdukty.GestureRecognizers.Add(tap);

            TapGestureRecognizer tap2 = new TapGestureRecognizer();
            tap2.Tapped += harmonogram;
            przyciskHarmonogram.GestureRecognizers.Add(tap2);
            tekstHarmonogram.GestureRecognizers.Add(tap2);

            TapGestureRecognizer tap3 = new TapGestureRecognizer();
            tap3.Tapped += ankieta;
            przyciskAnkieta.GestureRecognizers.Add(tap3);
            tekstAnkieta.GestureRecognizers.Add(tap3);

            aktywnyInterfejs = true;

        }
        protected override void OnAppearing()
        {
            aktywnyInterfejs = true;
        }
        //metoda pobierająca punkty z serwera REST
        async Task<int> pobierzPunkty()
        {
            try
            {
                var httpClient = new HttpClient()
                { Timeout = TimeSpan.FromMilliseconds(5000), DefaultRequestHeaders = { Authorization = new AuthenticationHeaderValue("Token", App.TOKEN), CacheControl = new CacheControlHeaderValue { NoCache = true } } };
                var response = httpClient.GetAsync(App.ADRES + "score/");
                var statuscode = (await response).StatusCode;
                if (200 == (int)statuscode)
                {
                    //odczyt odpowiedzi
                    string odp = await response.Result.Content.ReadAsStringAsync();
                    return JsonConvert.DeserializeObject<Wynik>(odp).score;
                }
                else
                {
                    return -1;
                }
            }
            catch (Exception e)
            {
                return -1;
            }
           
        }
        //stworzenie przejścia na stronę z harmonogramem event-ów
        private void OnButtonClicked(object sender, EventArgs args)
        {
            Navigation.PushAsync(new Harmonogram());
        }
        //stworzenie przejścia na stronę z harmonogramem event-ów
        async private void harmonogram(object sender, EventArgs args)
        {
            if (aktywnyInterfejs)
            {
                aktywnyInterfejs = false;
                await Navigation.PushAsync(new Harmonogram());
            }
        }
        //stworzenie przejścia na stronę z produktami event-ów
        private void produkty(object sender, EventArgs args)
        {
            if (aktywnyInterfejs)
            {
                aktywnyInterfejs = false;
                Navigation.PushAsync(new Produkty());
            }
        }
        //stworzenie przejścia na stronę z ankietą event-ów
        private void ankieta(object sender, EventArgs args)
        {
            if (aktywnyInterfejs)
            {
                aktywnyInterfejs = false;
                Navigation.PushAsync(new Pages.Ankieta());
            }
        }
        protected override bool OnBackButtonPressed()
        {
            if (aktywnyInterfejs)
            {
                wyloguj();
            }
            return true;
        }
        async private void wyloguj()
        {
            bool odp = await DisplayAlert("Wyjście", "Czy na pewno chcesz się wylogować?", "Tak", "Nie");
            if (odp)
            {
                await Navigation.PushAsync(new Wyloguj());
            }
        }
		[GeneratedCode ("Xamarin.Forms.Build.Tasks.XamlG", "0.0.0.0")]
		private void InitializeComponent()
		{
			this.LoadFromXaml(typeof(MenuGlowne));
			przyciskProdukty = this.FindByName<Image>("przyciskProdukty");
			przyciskHarmonogram = this.FindByName<Image>("przyciskHarmonogram");
			przyciskAnkieta = this.FindByName<Image>("przyciskAnkieta");
			tekstProdukty = this.FindByName<Label>("tekstProdukty");
			tekstHarmonogram = this.FindByName<Label>("tekstHarmonogram");
			tekstAnkieta = this.FindByName<Label>("tekstAnkieta");
		}

    }
}
