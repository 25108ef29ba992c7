/*
 * Checks the event app's Polish-language pages on an Android host: login, forced password change,
 * catalogue, agenda, points, logout and offline fallback to cached data. The static constructor
 * seeds two events and two products once for the whole class. Each test then makes its own user
 * with NewUser, so users don't clash. Hosts start at Logowanie and take text commands. Each
 * command returns a screen dump that is matched against expected labels.
 */
using System.Net.Http;
using System.Text;
using Newtonsoft.Json;
using Xunit;

namespace App5.Tests
{
    /// <summary>The event app's pages, started on the host at Logowanie, against the test server's event service.</summary>
    public class EventAppTests
    {
        /// <summary>
        /// Admin always posts to this first NewDevice URL, whatever later NewDevice calls return.
        /// </summary>
        static readonly string server = TestServer.NewDevice();

        /// <summary>
        /// Runs once before the class is first used, so all tests share these records. The dates
        /// 2026-06-05 and 2026-06-06 become the agenda tabs 05-06-2026 and 06-06-2026.
        /// </summary>
        static EventAppTests()
        {
            Admin("events/", new { topic = "Otwarcie", room = "Sala 1", time_duration = "30 min", trainer = "Jan Kowalski", date = "2026-06-05T09:00:00" });
            Admin("events/", new { topic = "Warsztaty", room = "Sala 2", time_duration = "2 h", trainer = "Ewa Nowak", date = "2026-06-06T10:00:00" });
            Admin("products/", new { name = "Okno PCV", short_desc = "Okno trzyszybowe", description = "Energooszczędne okno.", file = "/files/okno.pdf", contact_person = "Piotr Zięba", contact_mail = "piotr@example.com", contact_phone = "123456789" });
            Admin("products/", new { name = "Drzwi", short_desc = "Drzwi wejściowe", description = "Stalowe drzwi.", file = "/files/drzwi.pdf", contact_person = "Ola Lis", contact_mail = "ola@example.com", contact_phone = "987654321" });
        }

        /// <summary>
        /// Serialises body as UTF-8 JSON and posts it to /eventapi/admin/ plus path, blocking on
        /// .Result. EnsureSuccessStatusCode throws on a non-success reply, which fails the caller.
        /// </summary>
        static void Admin(string path, object body)
        {
            using (var client = new HttpClient())
                client.PostAsync(server + "/eventapi/admin/" + path, new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json")).Result.EnsureSuccessStatusCode();
        }

        /// <summary>
        /// resetPassword true makes an account that must pick a new password after its first login,
        /// as AUserToResetThePasswordSetsANewOneFirst expects.
        /// </summary>
        static string NewUser(string password, bool resetPassword = false)
        {
            var name = Session.NewName();
            Admin("users/", new { username = name, password, reset_password = resetPassword });
            return name;
        }

        /// <summary>
        /// Returns only the screen after tapping Zaloguj, which tests match for MenuGlowne,
        /// ZmianaHasla or the error dialog.
        /// </summary>
        static string LogIn(AndroidHost.Host host, string name, string password)
        {
            host.Run("type poleLoginu " + name);
            host.Run("type poleHasla " + password);
            return host.Run("tap Zaloguj");
        }

        /// <summary>A new device started at Logowanie, signed in as a new user.</summary>
        static AndroidHost.Host SignedIn(string name = null, bool newDevice = true)
        {
            // With newDevice false the earlier device is kept, which the cache test needs to find
            // data stored by its first sign-in.
            if (newDevice)
                TestServer.NewDevice();
            var host = new AndroidHost.Host();
            host.Start("App5.Logowanie");
            LogIn(host, name ?? NewUser("tajne1"), "tajne1");
            return host;
        }

        [Fact]
        public void LogInRefusesAWrongPasswordThenOpensTheMenu()
        {
            var name = NewUser("tajne1");
            TestServer.NewDevice();
            var host = new AndroidHost.Host();
            host.Start("App5.Logowanie");
            Assert.Contains("Błędny login lub hasło", LogIn(host, name, "zle"));
            // The error dialog must be closed with OK before the fields take a second attempt.
            host.Run("tap OK");
            Assert.Contains("MenuGlowne", LogIn(host, name, "tajne1"));
            Assert.NotNull(App.TOKEN);
        }

        [Fact]
        public void AUserToResetThePasswordSetsANewOneFirst()
        {
            var name = NewUser("start1", resetPassword: true);
            TestServer.NewDevice();
            var host = new AndroidHost.Host();
            host.Start("App5.Logowanie");
            Assert.Contains("ZmianaHasla", LogIn(host, name, "start1"));
            // Two different passwords must first be refused with a dialog; only matching ones
            // change it.
            host.Run("type pole1 nowe123");
            host.Run("type pole2 nowe124");
            Assert.Contains("Hasła muszą być takie same", host.Run("tap Potwierdź"));
            host.Run("tap OK");
            host.Run("type pole2 nowe123");
            Assert.Contains("Hasło zostało zmienione!", host.Run("tap Potwierdź"));
            Assert.Contains("MenuGlowne", host.Run("tap OK"));

            // A second host, with no NewDevice call, checks that the new password is the one the
            // server now accepts.
            host = new AndroidHost.Host();
            host.Start("App5.Logowanie");
            Assert.Contains("MenuGlowne", LogIn(host, name, "nowe123"));
        }

        [Fact]
        public void TheCatalogueListsTheProductsAndOpensOne()
        {
            var host = SignedIn();
            var screen = host.Run("tap tekstProdukty");
            Assert.Contains("Label \"Okno PCV\"", screen);
            Assert.Contains("Label \"Drzwi\"", screen);

            screen = host.Run("tap Drzwi");
            Assert.Contains("Label #short_desc \"Drzwi wejściowe\"", screen);
            Assert.Contains("Label #opis \"Stalowe drzwi.\"", screen);
            Assert.Contains("Label #nazwisko \"Ola Lis\"", screen);
            Assert.Contains("Label #numer \"987654321\"", screen);
            Assert.Contains("Label #mail \"ola@example.com\"", screen);
            // Tapping the phone number shows a VIEW intent with a tel: URI in the dump; back
            // returns to the product page before the download.
            Assert.Contains("android.intent.action.VIEW tel:987654321", host.Run("tap 987654321"));
            host.Run("back");
            // The seeded file path /files/drzwi.pdf is expected under the /eventapi prefix of the
            // server.
            Assert.Contains("/eventapi/files/drzwi.pdf", host.Run("tap Pobierz plik"));
        }

        [Fact]
        public void TheAgendaHasATabADay()
        {
            var host = SignedIn();
            var screen = host.Run("tap tekstHarmonogram");
            // The first day's tab is selected, marked [x], and shows its event; tapping the second
            // day shows the other one.
            Assert.Contains("tab [x] \"05-06-2026\"", screen);
            Assert.Contains("WebView \"09:00 Otwarcie Jan Kowalski Sala 1 30 min\"", screen);
            Assert.Contains("WebView \"10:00 Warsztaty Ewa Nowak Sala 2 2 h\"", host.Run("tap 06-06-2026"));
        }

        [Fact]
        public void ThePointsPageListsThePointsAndTheirTotal()
        {
            var name = NewUser("tajne1");
            // Two entries of 10 and 5 points give the expected total of 15 in the header.
            Admin("score/", new { username = name, score = 10, description = "Wizyta na stoisku" });
            Admin("score/", new { username = name, score = 5, description = "Ankieta" });
            var screen = SignedIn(name).Run("tap ikonaPowiadomien");
            Assert.Contains("Powiadomienia \"Masz 15 punktów\"", screen);
            // The trailing \n checks that the label's text ends after the description.
            Assert.Contains("Label \"Wizyta na stoisku\"\n", screen);
            Assert.Contains("Label \"10 pkt\"", screen);
            Assert.Contains("Label \"5 pkt\"", screen);
        }

        [Fact]
        public void LogoutClearsTheTokenAndBackOnTheLoginLeavesTheApp()
        {
            var host = SignedIn();
            host.Run("tap flyout");
            var screen = host.Run("tap Wyloguj");
            Assert.StartsWith("activity #AndroidHost.FormsPageActivity\n  Logowanie", screen);
            Assert.Null(App.TOKEN);

            // Back on the login page asks before leaving; Tak closes the app, which Exited
            // reports.
            Assert.Contains("Czy na pewno opuścić aplikację?", host.Run("back"));
            host.Run("tap Tak");
            Assert.True(host.Exited);
        }

        [Fact]
        public void WithoutTheServiceTheAgendaAndProductsComeFromTheCache()
        {
            var name = NewUser("tajne1");
            var host = SignedIn(name);
            // The first sign-in opens the agenda and the products while the service answers, so
            // both are stored locally.
            host.Run("tap tekstHarmonogram");
            host.Run("back");
            host.Run("tap tekstProdukty");

            host = SignedIn(name, newDevice: false);
            // Set after the second login, so only the agenda and product loads meet loopback port
            // 1, where no service is expected to listen.
            System.Environment.SetEnvironmentVariable("APP5_SERVER_URL", "http://127.0.0.1:1");
            var screen = host.Run("tap tekstHarmonogram");
            Assert.Contains("tab \"06-06-2026\"", screen);
            Assert.Contains("WebView \"09:00 Otwarcie", screen);
            host.Run("back");
            Assert.Contains("Label \"Drzwi\"", host.Run("tap tekstProdukty"));
        }
    }
}
