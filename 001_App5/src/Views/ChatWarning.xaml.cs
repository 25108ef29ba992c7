/*
 * Defines a chat warning panel with a collapsible section and a report button. An arrow label
 * shows one of two glyphs depending on the expander's state. The report handler runs on the main
 * thread and only acts while a NewChatPage is current. It asks for confirmation, blocks the
 * targeted user, sends a flag request and then reacts to the server's status string.
 */
using App5.ViewModelOperations;
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChatWarning : ContentView
    {
        public ChatWarning()
        {
            InitializeComponent();
            // This must follow InitializeComponent, because the XAML-named controls only exist
            // after it runs.
            LblWarningArrow.Text = ExpWarning.IsExpanded ? "\uF106" : "\uF107";

        }
        private void ImgWatch_Tapped(object sender, EventArgs e)
        {
        }

        private void LytWatch_Tapped(object sender, EventArgs e)
        {
        }

        private void GestOpenWarning_Tapped(object sender, EventArgs e)
        {

        }
        private void Expander_Tapped(object sender, EventArgs e)
        {
            // The mapping is the reverse of the constructor's, so the label gets the glyph the
            // constructor would pick for the toggled state.
            LblWarningArrow.Text = ExpWarning.IsExpanded ? "\uF107" : "\uF106";


        }

        public delegate void VideoWatched(bool watched);
        public event VideoWatched VideoIsWatched;

        private void BtnReport_Clicked(object sender, EventArgs e)
        {
            // The handler returns at once; the alerts, requests and navigation all run later as
            // one async block on the UI thread.
            Device.BeginInvokeOnMainThread(async () =>
            {
                // Any exception from blocking, the request or navigation ends the handler with an
                // error alert.
                try
                {
                    //if user is currently on the chat page
                    if (PagesInstances.CurrentPage != null &&
                        PagesInstances.CurrentPage.GetType() == typeof(NewChatPage))
                    {

                        //prompt alert
                        var result = await App.Current.MainPage.DisplayAlert("Warning!", "You won't be able to chat with " +
                            ((NewChatPage)PagesInstances.CurrentPage).CurrentTargetedUserName + " anymore." +
                            "", "Ok better", "No Cancel");

                        //if user chooses ok
                        if (result)
                        {

                            //block that user
                            await UsersOperations.Instance.BlockUser(App.CurrentUserId,
                                ((NewChatPage)PagesInstances.CurrentPage).CurrentTargetedUserId);

                            //retrieve result from server
                            var Report = await LanberaApiClient.Instance.GetRequest<string>("Posts/FlagPost" +
                                "?userId=" + ((NewChatPage)PagesInstances.CurrentPage).CurrentTargetedUserId +
                                "&phoneId=" + App.CurrentAndroidOptions.PhoneID, false);

                            //0 mean error
                            if (Report == "0")
                            {
                                // The block call has already completed by this point, so a failed
                                // flag still leaves the user blocked.
                                await App.Current.MainPage.DisplayAlert("Error!", "Process failed please try again ", "OK");

                            }

                            //1 means success
                            else if (Report == "1")
                            {

                                await App.Current.MainPage.DisplayAlert("Done!", "This user has been reported and blocked!", "OK");
                                // The panel collapses before the half-second pause and the
                                // PopAsync that leaves the chat page.
                                this.ExpWarning.IsExpanded = false;

                                await System.Threading.Tasks.Task.Delay(500);
                                await Application.Current.MainPage.Navigation.PopAsync();

                            }

                            //2 for already reported
                            else if (Report == "2")
                            {
                                // Any reply other than "0", "1" or "2" falls through without an
                                // alert.
                                await App.Current.MainPage.DisplayAlert("Error!", "You have already reported this user.", "OK");
                            }

                        }
                    }
                }

                catch { await App.Current.MainPage.DisplayAlert("Error!", "Process failed please try again ", "OK"); }
            });
        }
    }
}
