/*
 * Shows a popup for picking today's mood from the shared mood list, then saving it and optionally
 * posting it. Tapping a mood runs MoodPicTapped, which stores the matching mood in _selectedMood
 * and switches every item's image so only the chosen one shows its selected variant. Tapping the
 * save area calls SaveChanges once a mood is chosen. SaveChanges shows a loading indicator,
 * updates the user's mood in the background and, if the post box is ticked, submits a post before
 * closing the popup.
 */
using System;
using System.Collections.Generic;
using Plugin.ImageEdit;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using SharedModel;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace App5.Views.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TodayMoodPage : PopupPage
    {
        public delegate void MoodSelected(MoodType selectedMood);
        public event MoodSelected MoodIsSelected;
        /// <summary>
        /// Stays null until a mood is tapped, and the save tap does nothing while it is null.
        /// </summary>
        MoodType _selectedMood;
        public TodayMoodPage()
        {
            try
            {
                InitializeComponent();

                // An alpha of 0.7 dims the page behind the popup.
                BackgroundColor = Color.FromRgba(0, 0, 0, .7);
                CvMoods.ItemsSource = AppHelper.BasicMoodsList;
                var tgrSave = new TapGestureRecognizer();
                tgrSave.Tapped += (s,e)=>
                {
                    if (_selectedMood != null)
                    {
                        SaveChanges();
                    }
                };
                LytSave.GestureRecognizers.Add(tgrSave);
                var tgr = new TapGestureRecognizer();
                tgr.Tapped += async (s, e) => await ClosePage();
                ImgClose.GestureRecognizers.Add(tgr);
            }
            catch (Exception ex)
            {

            }
        }
        void SaveChanges()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                ImgSelect.IsVisible = false;
                indLoading.IsVisible = true;
                // Sends the "TodayMood" message with an empty payload as soon as saving starts,
                // before the update below completes.
                MessagingCenter.Send(Application.Current, "TodayMood", "");
            });
            if (_selectedMood != null)
            {
                Task.Run(async ()=>
                {
                    // Runs on a worker task. The post and the close happen only when the update
                    // returns true, so on false the popup stays open with the loading indicator
                    // showing.
                    var result  = await App5.ViewModelOperations.UsersOperations.Instance.UpdateCurrentMood(App.CurrentUserId,_selectedMood.Type);
                    if (result)
                    {
                        if (CBoxPost.IsChecked)
                        {
                            // Links the post to the mood by its Id, while the update above sends
                            // its Type. PostTypeId goes as the string "2" and TopicId as null.
                            var betPostParameter = new Dictionary<string, object>()
                       {
                           { "Name", App.CurrentUserName},{ "UserId", App.CurrentUserId },{ "Content", "&" },{ "MoodId", _selectedMood.Id },
                           { "ImgBytes",string.Empty },{ "IsSelfie", false },{ "PostTypeId", 2.ToString() },{"TopicId",null}
                       };
                            await App5.ViewModelOperations.PostsOperations.Instance.SubmitPost(betPostParameter);
                        }
                        await ClosePage();
                    }
                });                
            }
        }
        public async Task ClosePage()
        {
            try 
            {
                // Pops only when the stack is non-empty, so closing twice does nothing, and any
                // exception from popping is swallowed.
                if(PopupNavigation.Instance.PopupStack.Any())
                    await PopupNavigation.Instance.PopAsync();
            }
            catch{}
        }

        void LoadMoods()
        {

        }
        void MoodPicTapped(object sender, EventArgs args)
        {
            try
            {
                var eArgs = args as TappedEventArgs;
                // The tap parameter is read as an integer rate. For example, a parameter of "3"
                // selects the item whose rate is 3.
                var rate = Int32.Parse(eArgs.Parameter.ToString());
                Device.BeginInvokeOnMainThread(()=> 
                {
                    ImgSelect.Source = "check.png";
                    LblUpdate.TextColor = Color.Black;                    
                    // Every item's image is reset, so only matches get the "_selected" suffix. For
                    // a Type of "calm" that gives "rate_calm_selected.png" instead of
                    // "rate_calm.png". If several items share the rate, the last one becomes
                    // _selectedMood.
                    for (int i = 0; i < AppHelper.BasicMoodsList.Count; i++)
                    {
                        if (AppHelper.BasicMoodsList[i].rate == rate)
                        {
                            _selectedMood = AppHelper.BasicMoodsList[i];
                            AppHelper.BasicMoodsList[i].MoodImage = "rate_" + AppHelper.BasicMoodsList[i].Type + "_selected.png";
                        }
                        else
                        {
                            AppHelper.BasicMoodsList[i].MoodImage = "rate_" + AppHelper.BasicMoodsList[i].Type + ".png";
                        }
                    }
                });
            }
            catch { }
        }        
        protected override void OnAppearing()
        {
            try
            {
                // Hour runs from 0 to 23, so the evening question appears from 19:00 onwards.
                // Earlier, the label keeps its XAML text.
                if(DateTime.Now.Hour>18)
                    LblQuestion.Text = "What is your mood tonight?";
            }
            catch { } 
        }
        private void CvMoods_BindingContextChanged(object sender, EventArgs e)
        {

        }
    }
}
