using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using System.Runtime.CompilerServices;
using System.CodeDom.Compiler;

namespace App5
{
	public class Logowanie : ContentPage
	{
        bool aktywny;
		[GeneratedCode ("Xamarin.Forms.Build.Tasks.XamlG", "0.0.0.0")]
		private Entry poleLoginu;

		[GeneratedCode ("Xamarin.Forms.Build.Tasks.XamlG", "0.0.0.0")]
		private Image przciskWyczysc;

		[GeneratedCode ("Xamarin.Forms.Build.Tasks.XamlG", "0.0.0.0")]
		private Entry poleHasla;

		[GeneratedCode ("Xamarin.Forms.Build.Tasks.XamlG", "0.0.0.0")]
		private Image przyciskWyczyscHaslo;

		[GeneratedCode ("Xamarin.Forms.Build.Tasks.XamlG", "0.0.0.0")]
		private Image przyciskPokaz;

        //stworzenie wyskakujacego komunikatu wyjscia z aplikacji po wcisnięciu przyciskutelefonu wstecz
        protected override bool OnBackButtonPressed()
        {
            wyjscie();
            return true;
        }
        //stworzenie komunikatu wyjscia po wcisnięciu przycisku wstecz
        async private void wyjscie()
        {
            bool answer = await DisplayAlert("Wyjście", "Czy na pewno opuścić aplikację?", "Tak", "Nie");
            if (answer)
            {
                var service = DependencyService.Get<Zakoncz>();
                service.zakoncz();
            }
        }
        public Logowanie ()
		{
			this.InitializeComponent ();
            NavigationPage.SetHasNavigationBar(this, false);
            //obsługa przchwycenia dotknięcia przycisu czyszczacego pole z loginem
            TapGestureRecognizer tap = new TapGestureRecognizer();
            tap.Tapped += wyczyscLogin;
            przciskWyczysc.GestureRecognizers.Add(tap);
            //obsługa przchwycenia dotknięcia przycisu czyszczacego pole z hasłem
            TapGestureRecognizer tap1 = new TapGestureRecognizer();
            tap1.Tapped += wyczyscHaslo;
            przyciskWyczyscHaslo.GestureRecognizers.Add(tap1);
            //obsługa przchwycenia dotknięcia przycisu przełaczającego miedzy miganiem a wyswietlanioen hasła
            TapGestureRecognizer tap2 = new TapGestureRecognizer();
            tap2.Tapped += pokazHaslo;
            przyciskPokaz.GestureRecognizers.Add(tap2);

            aktywny = true;
        }
        //metoda przełączająca wyswietlanie i miganie hasła
        private void pokazHaslo(object sender, EventArgs args)
        {
            this.poleHasla.IsPassword = !this.poleHasla.IsPassword;
        }
        //metoda czyszcząca wpisany login
        private void wyczyscLogin(object sender, EventArgs args)
        {
            this.poleLoginu.Text = "";
        }
        //metoda czyszcząca wpisane hasło
        private void wyczyscHaslo(object sender, EventArgs args)
        {
            this.poleHasla.Text = "";
        }
        //metoda przechwytująca dotknięcei na przycisku logowania i uruchamiająca wywołanie logowania na serwer
        async private void loguj(object sender, EventArgs args)
        {
            if (aktywny)
            {
                aktywny = false;
                try
                {
                    //skonstruowanie i wysłanie request'a z danymi uzytkownika do serwisu rest
                    HttpClient client = new HttpClient(new ModernHttpClient.NativeMessageHandler());
                    var basicValue = String.Format("{0}:{1}", poleLoginu.Text, poleHasla.Text);
                    var encodedValue = Convert.ToBase64String(Encoding.UTF8.GetBytes(basicValue));
                    client.Timeout = TimeSpan.FromMilliseconds(5000);
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", encodedValue);
                    client.DefaultRequestHeaders.CacheControl = new System.Net.Http.Headers.CacheControlHeaderValue { NoCache = true };
                    Task<HttpResponseMessage> response = client.PostAsync(App.ADRES + "login/", null); ;
                    var statusCode = (await response).StatusCode;
                    if (200 == (int)statusCode)
                    {
                        //jezeli się udało to następuje odczyt otrzymanej odpowiedzi coi powinna być tokenem
                        string content2 = await response.Result.Content.ReadAsStringAsync();
                        Odpowiedz odp =JsonConvert.DeserializeObject<Odpowiedz>(content2);
                        App.TOKEN = odp.auth_token;
                        //jezeli otrzymano żądanie zmiany hasła to takie jest otwierane
                        if (odp.reset_password)
                        {
                            await Navigation.PushModalAsync(new ZmianaHasla());
                        }
                        else
                        {
                            //otwiera się kontynuacja do głównego menu
                            await Navigation.PushModalAsync(new RootPage());
                        }
                    }
                    else
                    {
                        //jezeli kod wyślielnego requesta było błędny to otwiera się okno dialogowe z informacją o błedzie
                        await DisplayAlert("Błąd", "Błędny login lub hasło", "OK");
                    }
                }
                catch (Exception exc)
                {
                    if ((exc.InnerException != null) &&
                        (exc.InnerException.GetType() == typeof(System.Net.WebException)))
                    {
                        //jeżeli z jakiś powodów nie powiodło się wysłanie requesta to wysyłane jest okno dialogowe z informacją o problemach sieciowych
                        await DisplayAlert("Błąd", "Problem z połączeniem sieciowym", "OK");
                    }
                    else
                    {
                        await DisplayAlert("Błąd", "Problem z połączeniem sieciowym", "OK");
                    }
                }
                aktywny = true;
            }
        }
		[GeneratedCode ("Xamarin.Forms.Build.Tasks.XamlG", "0.0.0.0")]
		private void InitializeComponent()
		{
			this.LoadFromXaml(typeof(Logowanie));
			poleLoginu = this.FindByName<Entry>("poleLoginu");
			przciskWyczysc = this.FindByName<Image>("przciskWyczysc");
			poleHasla = this.FindByName<Entry>("poleHasla");
			przyciskWyczyscHaslo = this.FindByName<Image>("przyciskWyczyscHaslo");
			przyciskPokaz = this.FindByName<Image>("przyciskPokaz");
		}
        //klasa służąca do odczytu odpowiedzi otrzymywanej w formacie JSON
        class Odpowiedz
        {
            public string auth_token;
            public bool reset_password;
            public Odpowiedz(string auth_token, bool reset_password)
            {
                this.auth_token = auth_token;
                this.reset_password = reset_password;
            }
        }
    }
}
