/*
 * Builds the master-detail shell. When an item is chosen in the menu, NavigateTo creates a page of
 * that item's TargetType by reflection, wraps it in a NavigationPage with fixed bar colours and
 * closes the menu.
 */
using System;
using Xamarin.Forms;

namespace App5
{
	public class RootPage : MasterDetailPage
	{
		public RootPage()
		{

			NavigationPage.SetHasNavigationBar(this, false);

			var menu = new MenuPage();

			menu.Menu.ItemSelected += (sender, e) => NavigateTo(e.SelectedItem as MenuItem);

			Master = menu;

			// The start page uses the same bar colours as every page opened later from the menu.
			Detail = new NavigationPage(new MenuGlowne()) { BarTextColor = Color.FromHex("f3f3f3"), BarBackgroundColor = Color.FromHex("126374") };
		}

		void NavigateTo(MenuItem menu)
		{
			// TargetType must have a public parameterless constructor for CreateInstance to
			// succeed.
			Page page = (Page)Activator.CreateInstance(menu.TargetType);
			Detail = new NavigationPage(page) { BarTextColor = Color.FromHex("f3f3f3"), BarBackgroundColor = Color.FromHex("126374") };
			// Closes the master menu so the newly chosen page is visible.
			IsPresented = false;
		}

		void ds(object sender, SelectedItemChangedEventArgs e)
		{
			NavigateTo(e.SelectedItem as MenuItem);
		}
	}
}
