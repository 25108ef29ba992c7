using System.Net.Http.Headers;
using System.Net.Http;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace App5
{
    /// <summary>
    /// The order of the Add calls is the order of the rows in the side menu.
    /// </summary>
    public class MenuListData : List<MenuItem>  //to jest tworzonelisty eleemntów menu
    {                                           //elementy są takie same w każąym menu jak klasa jest aktywny czy np harmonogram
        public MenuListData()                   //klasa odpowiedzialna za dane które się znajdują w elementach menu
        {
            // TargetType gives the page type for the entry, and IconSource is an image file name.
            Add(new MenuItem()
            {
                Title = "Start",
                IconSource = "icon_home.png",
                TargetType = typeof(MenuGlowne)
            });
            Add(new MenuItem()
            {
                Title = "Dojazd",
                IconSource = "icon_dojazd.png",
                TargetType = typeof(Pages.PiatkowyDojazd)
            });
            Add(new MenuItem()
            {
                Title = "Wyloguj",
                IconSource = "icon_wyloguj.png",
                TargetType = typeof(Wyloguj)
            });
        }
            
        
    }
}
