using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace App5.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class AddPostsTabbedPage : TabbedPage
	{
		public AddPostsTabbedPage()
		{
			try
			{
				InitializeComponent();
				// Hides the bar a hosting NavigationPage would show above the tabs.
				NavigationPage.SetHasNavigationBar(this, false);
				UnselectedTabColor = Color.LightGray;
			}
			catch(Exception e)
			{

			}
		}


		void TabbedPage_CurrentPageChanged(object sender, EventArgs e)
		{

		}
		
		protected override void OnAppearing()
		{
		}

		public void ReloadNewPostPage()
		{
			// Fresh page instances replace the first two tabs, discarding whatever those pages
			// held; the icons are set again because new pages start without them.
			Children[0] = new NewTextPost();
			Children[0].IconImageSource = "tab_post.png";
			Children[1] = new NewMoodPost();
			Children[1].IconImageSource = "tab_mood.png";
		}

	}
}
