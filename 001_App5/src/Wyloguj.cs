/*
 * Logs out as soon as the page is constructed. It fires a token-authorized POST to the logout
 * endpoint without waiting, clears the notification list and the token, then shows the login page
 * modally.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using Xamarin.Forms;
using App5.Modele;


namespace App5
{
    public class Wyloguj : ContentPage
    {
        public Wyloguj()
        {
            try
            {
                var client = 
    new HttpClient(){
        Timeout = TimeSpan.FromMilliseconds(5000),
        DefaultRequestHeaders =
                 {
                     Authorization = new AuthenticationHeaderValue("Token", App.TOKEN),
                     CacheControl = new CacheControlHeaderValue { NoCache =true }

                 }  
    };

                // The call is not awaited, so local state is cleared whatever the server answers,
                // and the catch sees only synchronous exceptions.
                client.PostAsync(App.ADRES + "logout/", null);

            }
            catch (Exception e)
            {

            }
            App.LISTAPOWIADOMIEN.Clear();

            // The Authorization header was built from the token above, so the pending logout call
            // still carries it after this line.
            App.TOKEN = null;

            Navigation.PushModalAsync(new Logowanie());
        }


    }

}
