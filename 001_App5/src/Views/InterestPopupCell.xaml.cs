/*
 * Toggles whether the interest bound to this view is selected, adding it to or removing it from
 * the topics popup's shared selection list, recoloring it to match, then refreshing the popup
 * title.
 */
using Xamarin.Forms.Xaml;

namespace App5.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InterestPopupCell : Xamarin.Forms.ContentView
    {
        public InterestPopupCell()
        {
            InitializeComponent();
        }

        private void TapGestureRecognizer_Tapped(object sender, System.EventArgs e)
        {
            // The work is queued on the main thread because it awaits an alert and changes bound
            // properties the UI shows; any exception is swallowed.
            Xamarin.Forms.Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    // Any other binding context shows a warning and leaves the selection
                    // unchanged.
                    if (!(this.BindingContext is SharedModel.GetInterests_Result Model))
                    {
                        await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Warning!", "An error occured, please try again later", "OK");
                        return;
                    }
                    
                    if(!Model.IsSelected)
                    {
                        // Only adds while fewer than four are selected, so a fifth tap changes
                        // nothing; a null list also blocks selection.
                        if (PagesInstances.TopicsPopup.SelectedInterests != null && PagesInstances.TopicsPopup.SelectedInterests.Count < 4)
                        {
                            PagesInstances.TopicsPopup.SelectedInterests.Add(Model);
                            Model.InterestColor = "#A3ffb961";
                            Model.IsSelected = true;
                        }
                    }
                    else
                    {
                        if (PagesInstances.TopicsPopup.SelectedInterests != null)
                        {
                            // Removes by ID, not reference, so every entry sharing that ID goes.
                            PagesInstances.TopicsPopup.SelectedInterests.RemoveAll(a => a.ID == Model.ID);
                            Model.InterestColor = "White";
                            Model.IsSelected = false;
                        }
                    }

                    // Runs after every tap, even a refused one.
                    PagesInstances.TopicsPopup.UpdateTitle();
                }
                catch { }
            });

            
        }
    }
}
