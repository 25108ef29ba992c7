/*
 * Blinks the coins image when the popup appears, then closes it: OnAppearing starts a 200 ms
 * timer, and each tick, run on the main thread, toggles the image until the count passes
 * blinkTimes, then stops the timer, shows the image and pops the top popup.
 */
using FFImageLoading.Forms;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.Views.Popups
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class PointsAlert : PopupPage
	{
		private int blinkTimes = 4;
		int currentBlinkTimes;
		System.Timers.Timer timer;
		public PointsAlert ()
		{
			try {
				InitializeComponent ();
			} catch (Exception e) {
			}
		}

		private void SoftBlink()
		{
			currentBlinkTimes = 0;
			timer = new System.Timers.Timer();
			timer.Interval = 200;
			timer.Elapsed += Timer_Elapsed;
			timer.Start();
		}

		void Timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			Device.BeginInvokeOnMainThread(() =>
			{
				// The old count is compared: counts 0 to 4 give five toggles, and the sixth tick
				// ends the blink.
				if (currentBlinkTimes++ > blinkTimes)
				{
					timer.Stop();
					ImgCoins.IsVisible = true;
					ClosePage();
					return;
				}

				ImgCoins.IsVisible = !ImgCoins.IsVisible;
			});
		}

		protected override void OnAppearing()
		{
			SoftBlink();
		}

		public async Task ClosePage()
		{
			await PopupNavigation.Instance.PopAsync();
		}
	}
}
