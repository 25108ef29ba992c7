using Xamarin.Forms;

namespace App5
{
    /// <summary>
    /// The selected job (Constants.Contact_Selected): one entry per further label that
    /// Constants.LabelsRecord names, a preview of a photo label's files (a tap on its caption), and
    /// Save, which stores the job and goes back to the job list. A changed value is sent again on
    /// the next upload.
    /// </summary>
    public class JobProcessPage : ContentPage
    {
        public JobProcessPage()
        {
            var job = Constants.Contact_Selected;
            Title = job.Label1;
            var layout = new StackLayout { Padding = 10 };
            for (int n = 2; n <= 12; n++)
            {
                var label = typeof(Contacts).GetProperty("Label" + n);
                var caption = (string)label.GetValue(Constants.LabelsRecord);
                if (string.IsNullOrEmpty(caption))
                {
                    continue;
                }
                var entry = new Entry { StyleId = label.Name, Placeholder = caption, Text = (string)label.GetValue(job) };
                entry.TextChanged += (sender, e) =>
                {
                    label.SetValue(job, e.NewTextValue);
                    typeof(Contacts).GetProperty(label.Name + "_Upload").SetValue(job, false);
                };
                var captionLabel = new Label { Text = caption };
                if ((string)typeof(Contacts).GetProperty(label.Name + "_Type").GetValue(Constants.LabelsRecord) == "Photo")
                {
                    var preview = new TapGestureRecognizer();
                    preview.Tapped += (sender, e) => Navigation.PushAsync(new JobPreviewPage(entry.Text));
                    captionLabel.GestureRecognizers.Add(preview);
                }
                layout.Children.Add(captionLabel);
                layout.Children.Add(entry);
            }
            var save = new Button { Text = "Save" };
            save.Clicked += (sender, e) =>
            {
                App.Database.Modify_Contacts(job);
                ((MasterDetailPage)Application.Current.MainPage).Detail = new NavigationPage(new JobListPage());
            };
            layout.Children.Add(save);
            Content = new ScrollView { Content = layout };
        }
    }
}
