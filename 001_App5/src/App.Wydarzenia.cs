using System.Collections.Generic;
using App5.Baza;
using ViewModelOperations;

namespace App5
{
    /// <summary>
    /// What the event app's pages (Logowanie, MenuGlowne, Harmonogram ...) keep on the App.
    /// </summary>
    public partial class App
    {
        /// <summary>The event service's base address, ending in "/".</summary>
        public static string ADRES => ServerAddress.Resolve("https://wydarzenia.example/eventapi/");
        public static string TOKEN;
        public static List<Punkt> LISTAPOWIADOMIEN = new List<Punkt>();
        static EventDataBase bazaEventow;
        public static EventDataBase BazaEventow => bazaEventow ??= new EventDataBase();
    }
}
