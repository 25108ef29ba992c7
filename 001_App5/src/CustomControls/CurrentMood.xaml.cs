using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SharedModel;
using Microsoft.AppCenter.Crashes;

namespace App5.CustomControls
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class CurrentMood : ContentView
	{
		/// <summary>
		/// Registers tap handlers on LyNewPost and LyNewMood; any exception raised while building
		/// the view or wiring the handlers is reported through Crashes.TrackError.
		/// </summary>
		public CurrentMood ()
		{
			try
            {
				InitializeComponent();

                var animationTapGestureRecognizerEvent = new TapGestureRecognizer();
                animationTapGestureRecognizerEvent.Tapped += (s, e) => {
					Device.BeginInvokeOnMainThread(() =>
					{
					});
				};
				LyNewPost.GestureRecognizers.Add(animationTapGestureRecognizerEvent);

				var TapEventOfAddNewMood = new TapGestureRecognizer();
                TapEventOfAddNewMood.Tapped += async (s, e) => 
                {
                    try
                    {
						// The handler is subscribed on each tap before the shared popup instance
						// is pushed, so it is in place when a mood is chosen.
						Views.PagesInstances.MoodsPopup.MoodIsSelected += MoodsPopup_MoodIsSelected;
						await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(Views.PagesInstances.MoodsPopup);
					}
					catch { }
				};
				LyNewMood.GestureRecognizers.Add(TapEventOfAddNewMood);
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }
		}

		private void MoodsPopup_MoodIsSelected(MoodType selectedMood)
		{
			try
			{
				// Only moods whose Id parses as a Guid trigger an update; the parsed value itself
				// is discarded.
				if (Guid.TryParse(selectedMood.Id, out Guid _))
				{
					// The task is not awaited, so the surrounding catch does not see exceptions
					// thrown inside it.
					_ = Task.Run(async () =>
					{

						// Every "#" is stripped from Type before sending, e.g. "#a#b" becomes
						// "ab".
						if (await ViewModelOperations.UsersOperations.Instance.UpdateCurrentMood(App.CurrentUserId, selectedMood.Type.Replace("#", "")))
                        {
                            // Runs only when the update reports true, and runs on the Task.Run
                            // thread rather than the UI thread.
                            GetMainPageData();
						}
					});
				}
			}
			catch { }
		}


		void GetMainPageData()
        {

        }
	}
}
