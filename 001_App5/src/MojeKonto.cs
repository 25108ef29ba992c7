/*
 * Page whose back button asks the user to confirm logging out before leaving.
 */
using System;
using Xamarin.Forms;

namespace App5
{
	public partial class MojeKonto : ContentPage
	{
		public MojeKonto()
		{
			InitializeComponent();
		}
		protected override bool OnBackButtonPressed()
		{
			wyloguj ();
			// Returning true stops the default back navigation, so the page only changes through
			// the Wyloguj push.
			return true;
		}

		private async void wyloguj()
		{
			var answer = await DisplayAlert ("Wyjście", "Czy na pewno chcesz się wylogować?", "Tak", "Nie");
			if (answer)
			{
				await Navigation.PushAsync (new Wyloguj () );
			}
		}
}
}
