using System;
using System.Collections.Generic; //strona to zajmowania się lewym menu i jego obsługą
using Xamarin.Forms;
using App5.Pages;

namespace App5
{
    public class MenuItem    //klasy dziedziczące jest to taki element w menu
    {
        public string Title { get; set; }
        public string IconSource { get; set; }
        public Type TargetType { get; set; }
        
    }
    /// <summary>
    /// Side-menu list. Each row shows only the Title and IconSource of a MenuItem.
    /// </summary>
    public class MenuListView : ListView //ta klasa jest dziedziczona po ListView i to wszystko jest w mainpage
    {
        public MenuListView()
        {
            var data = new MenuListData();  //nasza klasa przypisuje dane
            ItemsSource = data;
            VerticalOptions = LayoutOptions.FillAndExpand;
            BackgroundColor = Color.Transparent;
            SeparatorVisibility = SeparatorVisibility.None;

            var cell = new DataTemplate(typeof(ImageCell));
            cell.SetBinding(TextCell.TextProperty, "Title");
            cell.SetBinding(ImageCell.ImageSourceProperty, "IconSource");
            // The text colour is a fixed value, not a binding, so every row shows white text over
            // the transparent background.
            cell.SetValue(TextCell.TextColorProperty, Color.White);

            ItemTemplate = cell;    //to jak wygląda element listy
        }
    }
}
