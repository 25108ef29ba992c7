/*
 * Lets the user set a new password. potwierdz checks that the two fields match and have at least 4
 * characters, then POSTs {"new_password": ...} with the token. It reports the result in alerts and
 * opens RootPage modally on success. The aktywnosc flag blocks repeated taps while an earlier one
 * is still awaiting.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;

namespace App5
{
    public partial class ZmianaHasla : ContentPage
    {
        /// <summary>
        /// True when no confirmation is in progress.
        /// </summary>
        bool aktywnosc;

        public ZmianaHasla()
        {
            aktywnosc = true;
            InitializeComponent();
        }

        async void potwierdz(object sender, EventArgs args)
        {
            if (aktywnosc)
            {
                // The flag is cleared before the first await, so a second tap during an alert or
                // the request skips the whole body.
                aktywnosc = false;

                // A field that was never typed into has null Text. A value such as "abc" fails the
                // 4-character minimum.
                if (pole1.Text == null || pole1.Text.Length < 4)
                {

                    await DisplayAlert("Błąd", "Hasło musi się składać z co najmniej 4 znaków", "OK");

                }
                else
                {
                    #region jeżeli wpisane hasła są takie same

                    //jeżeli hasło jest takie samo
                    if (pole1.Text == pole2.Text)
                    {

                        try
                        {

                            var client = new HttpClient()
                            {
                                Timeout = TimeSpan.FromMilliseconds(5000),
                                DefaultRequestHeaders =
                    {
                        Authorization = new AuthenticationHeaderValue("Token", App.TOKEN)
                    }
                            };

                            // Adds no-cache alongside the Authorization header set in the
                            // initializer.
                            client.DefaultRequestHeaders.CacheControl = new CacheControlHeaderValue { NoCache = true };

                            // The body is a single-property JSON object, for example
                            // {"new_password": "abcd"}.
                            var json = new JObject(new JProperty("new_password", pole1.Text)).ToString();

                            var response = client.PostAsync(App.ADRES + "change_password/",
                                new StringContent(json, Encoding.UTF8, "application/json"));

                            // The POST is awaited until it completes or the 5 second timeout
                            // throws.
                            HttpStatusCode status = (await response).StatusCode;

                            // Only status 200 counts as success; every other status goes to the
                            // error alert.
                            if (200 == (int)status)
                            {
                                await DisplayAlert("Hasło zostało zmienione!", "", "OK");

                                // On success the app moves on to the main shell.
                                await Navigation.PushModalAsync(new RootPage());

                           
                            }
                            else
                            {
                                // Concatenating the status prints its enum name, for example
                                // "Unauthorized" for 401, or the number if it has no name.
                                await DisplayAlert("Błąd", "" + status, "OK");

                            }





                        }
                        catch (Exception e)
                        {
                            //Problem z połączeniem
                            if (e.InnerException != null && e.InnerException.GetType() == typeof(WebException))
                            {
                                await DisplayAlert("Błąd", "Problem z połączeniem sieciowym", "OK");


                            }
                            else
                            {

                                // Both branches show the same alert, so a WebException and any
                                // other failure, including the timeout, are reported alike.
                                await DisplayAlert("Błąd", "Problem z połączeniem sieciowym", "OK");

                            }
                        }
                    }

                    else
                    {

                        await DisplayAlert("Błąd", "Hasła muszą być takie same", "OK");
                    }
                    #endregion
                }

                // Re-enables the button only after every await of this tap has finished.
                aktywnosc = true;
            }
        }


    }
}
