/*
 * Shows a list of users found by a contact-interest search, plus a separate search over age, sex
 * and country. GetEvents posts the shared App.CurrentSearchFilters and uses the LastActiveTime of
 * the last new user as the cursor for the next request. It appends to MyEvents only users whose
 * UserNo is not yet in _loadedIds. The search button first fetches the current user's own record;
 * with none it opens a creation popup whose callback continues into SearchAsl. SearchAsl checks
 * the age entry, builds a filter from the chosen fields and replaces the list's ItemsSource with
 * mapped rows.
 */
using App5.ViewModelOperations;
using Rg.Plugins.Popup.Services;
using SharedModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ViewModelOperations;

namespace App5.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InterestsSearch : ContentPage
    {
        bool isLoading = false;
        bool noMore = false;
        /// <summary>
        /// UserNo values already shown, kept across GetEvents calls so that an overlapping page
        /// adds no duplicate rows.
        /// </summary>
        List<int> _loadedIds;
        /// <summary>
        /// Null or empty means no sex filter; the two tap handlers toggle it between "Male",
        /// "Female" and "".
        /// </summary>
        string gender;
        public InterestsSearch()
        {
            InitializeComponent();
            _loadedIds = new List<int>();
            // GetEvents only queues its work on the main thread, so MyEvents and BindingContext
            // are in place before any result arrives.
            MyEvents = new ObservableCollection<sp_SearchUsersDetails_Result>();
            // App.CurrentSearchFilters is shared: the first request starts from the top, not from the last visit's cursor.
            App.CurrentSearchFilters.LastActiveTime = null;
            GetEvents();
            BindingContext = this;
        }

        public ObservableCollection<sp_SearchUsersDetails_Result> MyEvents { get; set; }

        private void GetEvents(bool loadingMore = false)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                        App.CurrentSearchFilters.UserId = new Guid(App.CurrentUserId);
                        App.CurrentSearchFilters.SearchType = SearchType.ContactInterest;
                        // Already-loaded users are dropped before the cursor is read, so the
                        // cursor comes from the last new user.
                        var Users = (await LanberaApiClient.Instance.PostRequest<SearchFilters, List<sp_SearchUsersDetails_Result>>("users/SearchV2", App.CurrentSearchFilters, false)).Where(a => !_loadedIds.Contains(a.UserNo)).ToList();
                        if (Users.Any())
                        {
                            // Example: three new users come back; the third one's LastActiveTime
                            // becomes the cursor sent with the next request.
                            App.CurrentSearchFilters.LastActiveTime = Users[Users.Count - 1].LastActiveTime;
                        }
                        else
                        {
                            // When every returned user is already loaded, or none come back, the
                            // cursor stays where it was.
                            noMore = true;
                        }
                            foreach (var item in Users)
                        {
                            _loadedIds.Add(item.UserNo);
                            MyEvents.Add(item);
                        }
                    isLoading = false;
                    _isloading = false;
                }
                catch (Exception e)
                {
                }
            });
        }
        protected override void OnAppearing()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                await Flip(TxtAge);
                await Flip(TxtSex);
                await Flip(LblCountry);
                // Each flip is awaited in turn, so this fetch starts about 1.2 seconds after the
                // page appears; _loadedIds keeps rows that overlap the constructor's request out.
                GetEvents();
            });
        }
        private async Task Flip(VisualElement element)
        {
            // Starting edge-on makes the element turn into view over 400 ms.
            element.RotationY = -90;
            await element.RotateYTo(0, 400, Easing.BounceIn);
        }
        private void SelectMale_Tapped(object sender, EventArgs e)
        {
            // Tapping Male while it is selected clears the filter; otherwise it selects Male and
            // greys the Female label.
            if (gender == "Male")
            {
                LblMale.TextColor = Color.LightGray;
                gender = "";
            }
            else
            {
                LblMale.TextColor = Color.Black;
                LblFemale.TextColor = Color.LightGray;
                gender = "Male";
            }
        }
        private void SelectFemale_Tapped(object sender, EventArgs e)
        {
            if (gender == "Female")
            {
                LblFemale.TextColor = Color.LightGray;
                gender = "";
            }
            else
            {
                LblMale.TextColor = Color.LightGray;
                LblFemale.TextColor = Color.Black;
                gender = "Female";
            }
        }
        private bool _isloading = false;
        /// <summary>
        /// Repeated threshold events return at once until GetEvents clears the flag after a
        /// completed request.
        /// </summary>
        private void LvUsers_RemainingItemsThresholdReached(object sender, EventArgs e)
        {
            if (_isloading)
                return;

            _isloading = true;
        }
        private void BackButton_Tapped(object sender, EventArgs e)
        {
            if(Navigation.NavigationStack.Count > 1)
            {
                Navigation.PopAsync();
            }
        }
        protected override bool OnBackButtonPressed()
        {
            // Returning true marks the back press as handled; with one page left, false lets the
            // platform's default run.
            if (Navigation.NavigationStack.Count > 1)
            {
                Navigation.PopAsync();
                return true;
            }
            return false;
        }
        private void OpenCountries_Tapped(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    Views.Popups.CountriesPopup countriesPopup = new Views.Popups.CountriesPopup();
                    // Each opening creates a new popup and subscribes this handler to it.
                    countriesPopup.TopicIsSelected += CountriesPopup_TopicIsSelected;
                    PopupNavigation.Instance.PushAsync(countriesPopup, true);
                }
                catch
                {
                }
            });
        }
        private void CountriesPopup_TopicIsSelected(string country, bool countrySelected)
        {
            if (countrySelected)
            {
                LblCountry.Text = country;
                // "Worldwide" stays grey, and SearchAsl then sets no location filter.
                LblCountry.TextColor = country == "Worldwide" ? Color.Gray : Color.Black;
            }
        }
        private void Button_Clicked(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                // BtnSearch stays hidden until SearchAsl ends or the creation popup reports that
                // nothing was created.
                BtnSearch.IsVisible = false;
                LytLoading.IsVisible = true;
                // type={0} interpolates the number 0, matching the TypeId 0 that SearchAsl sends.
                var userHmu = await LanberaApiClient.Instance.GetRequest<UserHmu>($"hmu/GetUserHmu?userId={App.CurrentUserId}&type={0}", false);

                // A missing record, or one with an empty UserId, means the current user has no
                // profile yet.
                if(userHmu == null || userHmu.UserId == Guid.Empty)
                {
                    Views.Popups.UserAslCreate popup = new Views.Popups.UserAslCreate();
                    popup.AslIsCreated += CreateAslPage_AslIsCreated;
                    await PopupNavigation.Instance.PushAsync(popup, true);
                }
                else
                {
                    SearchAsl(userHmu);
                }
            });
        }
        private void TxtAge_TextChanged(object sender, TextChangedEventArgs e)
        {
            // "0" and "00" are shown grey, but SearchAsl skips only "00"; "0" parses and is
            // refused as under 13.
            if (TxtAge.Text == "00" || TxtAge.Text == "0")
                TxtAge.TextColor = Color.LightGray;
            else
                TxtAge.TextColor = Color.Black;
        }
        private void CreateAslPage_AslIsCreated(UserHmu userHmu, bool aslCreated)
        {
            if (aslCreated)
            {
                SearchAsl(userHmu);
            }
            else
            {
                BtnSearch.IsVisible = true;
                LytLoading.IsVisible = false;
            }
        }
        private void SearchAsl(UserHmu currentUserHmu)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                UserHmu userHmu = new UserHmu();
                // Example: if the current user's Asl_Age is 35 and the entry is 16, the second
                // rule warns; an entry of 25 becomes the filter; non-numeric text sets no age
                // filter.
                if (TxtAge.Text != "00")
                {
                    if (Int32.TryParse(TxtAge.Text, out int age))
                    {
                        if (age < 13)
                        {
                            await Application.Current.MainPage.DisplayAlert("Warning!", "Age can't be less than 13", "Ok");
                            BtnSearch.IsVisible = true;
                            LytLoading.IsVisible = false;
                            return;
                        }
                        else if (currentUserHmu.Asl_Age >= 30 && age < 18)
                        {
                            await Application.Current.MainPage.DisplayAlert("Warning!", "According to your age, you can search for at least 18 year old users.", "Ok");
                            BtnSearch.IsVisible = true;
                            LytLoading.IsVisible = false;
                            return;
                        }
                        else
                        {
                            userHmu.Asl_Age = age;
                        }
                    }
                }
                if (LblCountry.Text != "Worldwide")
                {
                    userHmu.Asl_Location = LblCountry.Text;
                }
                if (!string.IsNullOrEmpty(gender))
                {
                    userHmu.Asl_Sex = (gender == "Male");
                }
                // Each search asks for the first page only.
                userHmu.pageNo = 1;
                userHmu.UserId = new Guid(App.CurrentUserId);
                userHmu.TypeId = 0;
                var Users = await LanberaApiClient.Instance.PostRequest<UserHmu, List<UserHmuView>>("hmu/SearchUserHmu", userHmu, false);
                // A null result restores the button and leaves the list unchanged.
                if (Users == null)
                {
                    BtnSearch.IsVisible = true;
                    LytLoading.IsVisible = false;
                    return;
                }
                foreach (var item in Users)
                {
                    // The image is the user's own picture or a fallback chosen by sex.
                    item.ProfilePic = GetUserImageUrl(item.ImgName, item.Asl_Sex);
                    item.Username = item.Username?.Trim();
                }
                BtnSearch.IsVisible = true;
                LytLoading.IsVisible = false;
                // In the mapped rows, LastActive reads like "25 / Male / Canada", with null or
                // empty parts skipped, and UserIterests joins up to three interests with commas.
                LytResults.IsVisible = true;
                // This replaces the MyEvents binding with the search results, in the rows the cell binds.
                cVUsers.ItemsSource = Users.Select(a => new sp_SearchUsersDetails_Result { ID = a.UserId, IdStr = a.UserId.ToString(), Name = a.Username, ImgName = a.ProfilePic,
                    LastActive = string.Join(" / ", new[] { a.Asl_Age?.ToString(), a.Asl_SexText, a.Asl_Location }.Where(t => !string.IsNullOrEmpty(t))),
                    UserIterests = string.Join(", ", new[] { a.Interests_1, a.Interests_2, a.Interests_3 }.Where(t => !string.IsNullOrEmpty(t))) }).ToList();
            });
        }
        /// <summary>
        /// Example: a non-empty imgName gives that image's .jpg; with no image, false gives the
        /// female picture, true the male one and null the default picture.
        /// </summary>
        public string GetUserImageUrl(Guid? imgName, bool? gender)
        {
            // Null and Guid.Empty both count as having no image.
            if (imgName != null && imgName != Guid.Empty)
            {
                return ServerAddress.Resolve($"http://media.example/Images/{imgName}.jpg");
            }
            if (gender != null)
            {
                if (!gender.Value)
                {
                    return ServerAddress.Resolve("http://media.example/Images/female.png");
                }
                else
                {
                    return ServerAddress.Resolve("http://media.example/Images/male.png");
                }
            }
            return ServerAddress.Resolve("http://media.example/Images/default2.png");
        }
    }
}
