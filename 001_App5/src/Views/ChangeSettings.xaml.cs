/*
 * A settings page that sends the username box's text to UsersOperations.Instance.UpdateAppVersion
 * and reports the outcome in a coloured label. A loading indicator is visible while the update
 * call runs.
 */
using App5.ViewModelOperations;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChangeSettings : ContentPage
    {
        public ChangeSettings()
        {
            try
            {
                InitializeComponent();

                Title = "Edit App Settings";

                NavigationPage.SetHasNavigationBar(this, true);
            }
            catch (Exception ex)
            {
            }
        }

        private void BtnSave_Clicked(object sender, EventArgs e)
        {
            try
            {
                // The work is queued on the main thread, so the async lambda can update controls
                // after the await.
                Device.BeginInvokeOnMainThread(async () =>
                {

                    // A null or empty entry returns early, with no update call and no message.
                    if (string.IsNullOrEmpty(txtUsername.Text))
                    {
                        return;
                    }

                    indLoading.IsVisible = true;

                    bool result = await UsersOperations.Instance.UpdateAppVersion(txtUsername.Text);

                    indLoading.IsVisible = false;
                    // A true result shows a green success message, and false shows a red error.
                    if (result)
                    {
                        lblResultTitle.Text = "Saved successfully!!";
                        lblResultTitle.TextColor = Color.Green;
                    }
                    else
                    {
                        lblResultTitle.Text = $"Error occured!!";
                        lblResultTitle.TextColor = Color.Red;
                    }
                });

            }
            catch (Exception ex)
            {
                lblResultTitle.Text = $"Error occured!!";
                lblResultTitle.TextColor = Color.Red;
            }
        }
    }
}
