/*
 * Shows a popup that lists interests fetched from the API and lets the user pick from them. It
 * tells subscribers through TopicIsSelected, then closes. Construction and each appearance empty
 * SelectedInterests and reload the list, so picks do not carry over between openings. IsMultiple
 * only picks the subtitle text.
 */
using App5.Code;
using App5.ViewModelOperations;
using Rg.Plugins.Popup.Services;
using SharedModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.Views.Popups
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class InterestsPopup : Rg.Plugins.Popup.Pages.PopupPage
	{
		public delegate void TopicSelected();
		public event TopicSelected TopicIsSelected;

		/// <summary>
		/// Emptied on every appearance. Its count drives the title and button color in UpdateTitle.
		/// </summary>
		public List<GetInterests_Result> SelectedInterests;

		public bool IsMultiple { get; set; }

		public InterestsPopup()
		{
			try
			{
				InitializeComponent();

				this.SelectedInterests = new List<GetInterests_Result>();
				this.IsMultiple = false;
				SearchInterests();
			}
			catch (Exception e)
			{

			}
		}

		public void UpdateTitle()
		{
			Device.BeginInvokeOnMainThread(() =>
			{
				// For example, three selected interests give the title "Interests (3)" and a
				// colored save button. With none, the plain title and a transparent button return.
				if(this.SelectedInterests.Any())
				{
					LblTitle.Text = $"Interests ({this.SelectedInterests.Count})";
					BtnSave.BackgroundColor = Color.FromHex("#f3826f");
				}
				else
				{
					LblTitle.Text = "Interests";
					BtnSave.BackgroundColor = Color.Transparent;
				}
			});
		}

		void TxtKeyword_TextChanged(object sender, TextChangedEventArgs e)
		{
			SearchInterests();
		}

		public async Task ClosePage()
		{
			await App.HidePopup();
		}

		void SearchInterests()
		{
			// Marshalled to the main thread because ItemsSource is set after the await. Every
			// fetch resets each item to unselected and white.
			Device.BeginInvokeOnMainThread(async () =>
			{
				try
				{
					var userList = await LanberaApiClient.Instance.GetRequest<List<GetInterests_Result>>("Interests/GetInterests",false);
					foreach (var user in userList)
					{
						user.IsSelected = false;
						user.InterestColor = "White";
					}
					CvInterests.ItemsSource = userList;
				}
				catch (Exception e1)
				{

				}
			});
		}

		void LoadInterests(List<SearchInterests_Result> interestsList)
		{
			CvInterests.ItemsSource = interestsList;
		}

		/// <summary>
		/// Returns early on a null topic or a blocked word, so the event fires and the popup closes
		/// only for an accepted topic.
		/// </summary>
		async Task SelectMood(SearchInterests_Result topic)
		{
			if (topic == null)
				return;

			if(PervertsFighter.ContainsBadWord(topic.CommonLikeName))
			{
				await Application.Current.MainPage.DisplayAlert("Warning!", "You're using some bad words which are not allowed here", "OK");
				return;
			}

			if (this.TopicIsSelected != null)
				this.TopicIsSelected();

			await this.ClosePage();
		}

		protected override void OnAppearing()
		{
			this.SelectedInterests = new List<GetInterests_Result>();
			if(this.IsMultiple)
			{
				LblSubTitle.Text = "Pick up to 4 Interests";
			}
			else
			{
				LblSubTitle.Text = "Select a topic";

			}
			SearchInterests();
		}

		private void Save_Tapped(object sender, EventArgs e)
		{
			// The event is raised before closing, so handlers can read SelectedInterests while the
			// popup is still shown.
			Device.BeginInvokeOnMainThread(async () =>
			{
				if(this.TopicIsSelected != null)
				this.TopicIsSelected();
				await this.ClosePage();
			});
		}
	}
}
