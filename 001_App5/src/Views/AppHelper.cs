/*
 * Static helpers and shared state for the views. InitInstances fills the character list and both
 * mood lists, which GetCurrentCharacter and GetMoodId then read, so it must run first.
 * VerifyUserStatusAsync logs in with the credentials held in App.CurrentAndroidOptions. It then
 * either copies the returned counters into local storage, or, for a banned account, clears the
 * session and opens RegisterOptions. UpdateUserDetailsAsync sends device details, partly built by
 * GetDeviceName, until the server accepts them once. Exceptions in SendActivity,
 * UpdateUserDetailsAsync, GetDeviceName, GetMoodId and ResizePhotoAsync are caught rather than
 * thrown.
 */
using App5.Code;
using App5.LocalDB;
using App5.Services;
using App5.ViewModelOperations;
using App5.Views.Popups;
using Lottie.Forms;
using Microsoft.AppCenter.Crashes;
using Plugin.ImageEdit;
using Rg.Plugins.Popup.Services;
using SharedModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace App5.Views
{
    public static class AppHelper
    {
        public static int LanberaBarIndex = 0;
        public static ObservableCollection<MoodType> BasicMoodsList { get; set; }
        public static List<MoodType> AllMoodsList { get; set; }
        public static List<HomePageCharacter> CharactersList { get; set; }
        /// <summary>
        /// The fixed seed 2 gives the same sequence of character picks on every run of the app.
        /// </summary>
        public static Random characterRandomIndex = new Random(2);
        public static bool IsShowingPhoto = false;


        /// <summary>
        /// True only when the current user name, trimmed and lower-cased, equals one of the names
        /// below, so " Admin_One " matches "admin_one". A null or empty name returns false before
        /// the lookup.
        /// </summary>
        public static bool IsAdmin()
        {
            string[] admins = new string[] { "admin_one", "admin_two", "admin_three" };
            if (String.IsNullOrEmpty(App.CurrentUserName))
                return false;
            if (admins.Contains(App.CurrentUserName.Trim().ToLower()))
                return true;
            else
                return false;
        }

        public static HomePageCharacter GetCurrentCharacter()
        {
            // Next(0, 5) returns 0 to 4, so the pick is always among the first five entries of
            // CharactersList, which InitInstances must have filled.
            int rndIndex = characterRandomIndex.Next(0, 5);
            return CharactersList[rndIndex];
        }

        /// <summary>
        /// Rebuilds all three lists and replaces any earlier instances. App.CurrentAndroidOptions
        /// must already be set, because its CurrentScreenWidth is read without a null check on the
        /// options object.
        /// </summary>
        public static void InitInstances()
        {
            CharactersList = new List<HomePageCharacter>();
            CharactersList.Add(new HomePageCharacter() { FileName = "halloween.json", IsMoving = true, IsFromRtl = true });
            CharactersList.Add(new HomePageCharacter() { FileName = "dog.json", IsMoving = true, IsFromRtl = false });
            CharactersList.Add(new HomePageCharacter() { FileName = "duck.json", IsMoving = true, IsFromRtl = false });
            CharactersList.Add(new HomePageCharacter() { FileName = "santa.json", IsMoving = true, IsFromRtl = false });
            CharactersList.Add(new HomePageCharacter() { FileName = "mask.json", IsMoving = false, IsFromRtl = false });
            CharactersList.Add(new HomePageCharacter() { FileName = "wash.json", IsMoving = false, IsFromRtl = false });

            // The cell width is 30 when no screen width is known. Otherwise it is a fifth of the
            // width minus 30: 1080 gives 1080 / 5 - 30 = 186, with corners of 93.
            decimal w = 30;
            if (App.CurrentAndroidOptions.CurrentScreenWidth != null)
                w = (decimal)(App.CurrentAndroidOptions.CurrentScreenWidth.Value / 5 - 30);

            decimal corners = w / 2;
            // The five basic moods carry rate 1 to 5 and reuse the Ids of the matching
            // '#'-prefixed entries in AllMoodsList, so an Id picked here is also found there.
            BasicMoodsList = new ObservableCollection<MoodType>();
            BasicMoodsList.Add(new MoodType() { CornerWidth = corners, CellWidth = w, rate = 1, Id = "FDE8644C-B6F8-4684-8858-E3AE73AFBC6D", Type = "verySad", MoodImage = "rate_verysad.png", IsSelected = false });
            BasicMoodsList.Add(new MoodType() { CornerWidth = corners, CellWidth = w, rate = 2, Id = "18A9C7D1-F307-41F9-B899-4E9AEC09E272", Type = "sad", MoodImage = "rate_sad.png", IsSelected = false });
            BasicMoodsList.Add(new MoodType() { CornerWidth = corners, CellWidth = w, rate = 3, Id = "66674A52-2EAC-40A3-B3CA-5319EF4AE5C1", Type = "normal", MoodImage = "rate_normal.png", IsSelected = false });
            BasicMoodsList.Add(new MoodType() { CornerWidth = corners, CellWidth = w, rate = 4, Id = "37D43E06-29ED-4169-8152-E7BE739FE84C", Type = "good", MoodImage = "rate_good.png", IsSelected = false });
            BasicMoodsList.Add(new MoodType() { CornerWidth = corners, CellWidth = w, rate = 5, Id = "21849D1C-6CFC-4C57-AB68-B9BB22291900", Type = "happy", MoodImage = "rate_happy.png", IsSelected = false });

            // Each Type here starts with '#'; GetMoodId finds an entry by putting '#' in front of
            // a bare name.
            AllMoodsList = new List<MoodType>()
            {
                 new MoodType { Id="21849D1C-6CFC-4C57-AB68-B9BB22291900",Type="#happy"},
                 new MoodType { Id="37D43E06-29ED-4169-8152-E7BE739FE84C",Type="#good"},
                 new MoodType { Id="A1B12B8E-D80B-4FBC-98DE-F94350726E4B",Type="#bored" },
                 new MoodType { Id="66674A52-2EAC-40A3-B3CA-5319EF4AE5C1",Type="#normal"},
                 new MoodType { Id="26B72B77-50E7-4429-A61F-87E4753612B4",Type="#lonely"},
                 new MoodType { Id="18A9C7D1-F307-41F9-B899-4E9AEC09E272", Type="#sad" },
                 new MoodType { Id="FDE8644C-B6F8-4684-8858-E3AE73AFBC6D"  ,Type="#verysad" },
                 new MoodType { Id="5F9B93F3-E523-4D09-8B8A-B2410D47F5CC", Type="#missingsomeone"},
                 new MoodType { Id="C5A75A38-A450-49DB-A3A4-2B28607AF4A9", Type="#wanttocuddle" },
                 new MoodType { Id="710BFAF2-D6D8-4860-8342-AF6D0631291A",Type="#sleepy" },
                 new MoodType { Id="0C299D25-5477-4BEC-9CCF-3B392AE5E1C4",Type="#tired" },
                 new MoodType { Id="A0ECEB47-7424-4711-AAFF-F01560745296",Type="#confused" },
                 new MoodType { Id="655DEF8C-4BA7-4D88-AF4B-38CC18A5894E"  ,Type="#sleepless" },
                 new MoodType { Id="70B550C2-029D-42EA-A37A-D78C67F0394F",Type="#indescribable" },
                 new MoodType { Id="A14F12B6-A1A1-40F6-9529-E37BD4C02D60",Type="#crazy"},
                 new MoodType { Id="A550C46A-6EBE-484E-A8A1-2207A8275710",Type="#depressed"},
                 new MoodType { Id="405FC1F9-32E2-46A5-9F00-058B02A14D45" ,Type="#calm" },
                 new MoodType { Id="5F3BDBFA-F2BB-48E7-85FC-7147AC194E89" ,Type="#inpain" },
                 new MoodType { Id="5989D315-C6CF-4E30-B016-15B0F37784E7",Type="#cold"},
                 new MoodType { Id="72D21C88-4BCD-49C3-965F-5BE7A4684F6E",Type="#lazy"},
                 new MoodType { Id="55AB1DF5-26F3-4CAA-BC73-E7C25E3FC8C6",Type="#stressed"},
                 new MoodType { Id="893B599A-7AB6-46F7-943A-67F5BD8900CE",Type="#hungry"},
                 new MoodType { Id="2FE3B3D4-9B47-4C85-90BB-064FEDA8CCB0",Type="#exhausted" },
                 new MoodType { Id="04763F78-2482-4415-8B1B-6DDABE0C9495",Type="#nothing"},
                 new MoodType { Id="A6E42A5B-A8FC-4CAB-AC80-C7CF13F4B856" ,Type="#angry" },
                 new MoodType { Id="1FFD853B-0D0E-49C4-9FB0-ABA69E41D48A",Type="#annoyed" },
                 new MoodType { Id="6A0D827F-FF04-432E-AD7D-81A8FB54803A" ,Type="#worried" },
                 new MoodType { Id="0F2A1F00-83F1-4F7C-96E3-74225E5323C9" ,Type="#down" },
                 new MoodType { Id="D33C81B4-E1AF-4C9E-8E96-96C82DE80F12" ,Type="#jealous"}
            };
        }

        /// <summary>
        /// Logs the event with one UserName property, set to "Anonymous" when no user name is set.
        /// Any exception, such as a null analytics service, is reported to App Center Crashes and
        /// swallowed, so the caller carries on.
        /// </summary>
        public static void SendActivity(string activityName)
        {
            try
            {
                App.CurrentAnalyticsService.LogEvent(activityName, "UserName", String.IsNullOrEmpty(App.CurrentUserName) == true ? "Anonymous" : App.CurrentUserName);
            }
            catch (Exception ex)
            { Crashes.TrackError(ex); }
        }

        /// <summary>
        /// Returns the raw string reply of a GET to the verification endpoint, with the email
        /// placed in the query as given.
        /// </summary>
        public static async Task<string> CheckAuthUserStatus(string email)
        {
            var result = await LanberaApiClient.Instance.GetRequest<string>($"AdminAuth/CehckIfVerified?email={email}", false);

            return result;
        }

        /// <summary>
        /// The result starts at Error and stays there when the login call returns null. Any other
        /// response whose message is not banned counts as success.
        /// </summary>
        public static async Task<LoginMessages> VerifyUserStatusAsync()
        {
            var result = LoginMessages.Error;

            var objData = new CredentialOptions() { username = App.CurrentAndroidOptions.UserName, password = App.CurrentAndroidOptions.Password, phoneId = App.CurrentAndroidOptions.PhoneID };

            LoginResult responseResult = await LanberaApiClient.Instance.PostRequest<CredentialOptions, LoginResult>("users/Login", objData, false);
            if (responseResult == null)
                result = LoginMessages.Error;
            else if (responseResult.message == LoginMessages.banned)
            {
                // Banned: the push token, current user fields, local user table and both stored
                // markers are reset, with LastTimeTokenUpdated set to DateTime.MinValue rather
                // than null.
                App.StoreFireBaseTokenInPhone(null, false);
                App.CurrentUserName = null; App.CurrentUserId = null;
                App.CurrentDb.DeleteData(LocalDBTables.UserLocalInfo);
                Application.Current.Properties["LastTimeTokenUpdated"] = DateTime.MinValue;
                Application.Current.Properties["ProfileUpdated"] = null;

                // The device table, unlike the user table, is kept: it is saved with IsBanned set,
                // so the flag remains after the user data is deleted.
                App.CurrentSignalRClient.CloseConnection();
                App.CurrentDeviceOptions.IsBanned = true;
                App.CurrentDb.SaveChanges(LocalDBTables.DeviceLocalInfo);
                // A failure to show the blocked popup is ignored, so the main page is still
                // replaced with RegisterOptions below.
                try { await PopupNavigation.Instance.PushAsync(new AccountBlockedPopup()); } catch { }
                Application.Current.MainPage = new RegisterOptions();

                result = LoginMessages.banned;
            }
            else
            {
                // Copies unread messages, image and points into the stored options, and saves the
                // user table before updating the in-app points value.
                App.CurrentAndroidOptions.Msgs = responseResult.UnreadMsgs;
                App.CurrentAndroidOptions.UserImg = responseResult.UserImg;
                App.CurrentAndroidOptions.Points = responseResult.Points;
                App.CurrentUserImage = responseResult.UserImg;
                App.CurrentDb.SaveChanges(LocalDBTables.UserLocalInfo);

                App.UpdatePoints(Convert.ToInt32(responseResult.Points));

                result = LoginMessages.success;

            }

            return result;
        }

        /// <summary>
        /// Returns early when the options are missing or UserDetailsSent is already true. Only a
        /// true reply from the server sets that flag, so a failed send is tried again on the next
        /// call.
        /// </summary>
        public static async Task UpdateUserDetailsAsync(string currentVersion)
        {
            try
            {
                if (App.CurrentAndroidOptions == null) return;
                if (App.CurrentAndroidOptions.UserDetailsSent == true) return;

                var userDetails = new UserDetail();
                userDetails.AppVerion = currentVersion;
                userDetails.CountryName = RegionInfo.CurrentRegion.EnglishName;
                // Only the whole-hour part of the UTC offset is sent: +05:30 gives "5" and -03:30
                // gives "-3".
                userDetails.TimeDifference = TimeZoneInfo.Local.GetUtcOffset(DateTime.UtcNow).Hours.ToString();
                userDetails.DeviceLanguage = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
                userDetails.DeviceId = App.CurrentAndroidOptions.PhoneID;
                userDetails.AndroidVersion = Xamarin.Essentials.DeviceInfo.VersionString;
                userDetails.DeviceName = GetDeviceName();
                // UserId and UserName are sent only when a user Id is set. An Id that is not a
                // valid GUID makes new Guid throw; the catch below reports it and leaves the flag
                // false.
                if (!String.IsNullOrEmpty(App.CurrentUserId))
                {
                    userDetails.UserId = new Guid(App.CurrentUserId);
                    userDetails.UserName = App.CurrentUserName;
                }
                var valid = await LanberaApiClient.Instance.PostRequest<UserDetail, bool>("UserDetails/UpUm", userDetails, false);

                if (valid == true)
                    App.CurrentAndroidOptions.UserDetailsSent = true;
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }
        }

        /// <summary>
        /// Builds the IDevice identifier followed by eleven device fields, all joined with '#'. A
        /// null string becomes empty so each field keeps its position; a missing Name, for example,
        /// yields two adjacent '#'. Any exception, including a null IDevice service, is reported
        /// and gives an empty string.
        /// </summary>
        public static string GetDeviceName()
        {
            try
            {
                var infos = new List<string>();
                infos.Add(Xamarin.Essentials.DeviceInfo.DeviceType.ToString());
                infos.Add(Xamarin.Essentials.DeviceInfo.Idiom.ToString());
                infos.Add(Xamarin.Essentials.DeviceInfo.Manufacturer == null ? "" : Xamarin.Essentials.DeviceInfo.Manufacturer);
                infos.Add(Xamarin.Essentials.DeviceInfo.Model == null ? "" : Xamarin.Essentials.DeviceInfo.Model);
                infos.Add(Xamarin.Essentials.DeviceInfo.Name == null ? "" : Xamarin.Essentials.DeviceInfo.Name);
                infos.Add(Xamarin.Essentials.DeviceInfo.Platform.ToString());
                infos.Add(Xamarin.Essentials.DeviceInfo.Version.Major.ToString());
                infos.Add(Xamarin.Essentials.DeviceInfo.Version.Minor.ToString());
                infos.Add(Xamarin.Essentials.DeviceInfo.Version.Build.ToString());
                infos.Add(Xamarin.Essentials.DeviceInfo.Version.Revision.ToString());
                infos.Add(Xamarin.Essentials.DeviceInfo.VersionString);

                var deviceInformation = String.Join("#", infos);
                return Xamarin.Forms.DependencyService.Get<IDevice>().GetIdentifier()
                                        + "#" + deviceInformation;

            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                return String.Empty;
            }
        }

        /// <summary>
        /// Maps a bare mood name to its Id by matching "#" + name, so "sad" finds "#sad". The match
        /// is case-sensitive, so "verySad" does not find "#verysad". No match, a null name, or an
        /// exception such as AllMoodsList not yet being built, all return the Id of the #normal
        /// entry.
        /// </summary>
        private static string GetMoodId(string moodName)
        {
            try
            {
                var result = AllMoodsList.FirstOrDefault(a => a.Type == "#" + moodName);
                if (result != null)
                    return result.Id;
                else
                    return "66674A52-2EAC-40A3-B3CA-5319EF4AE5C1";
            }
            catch
            {
                return "66674A52-2EAC-40A3-B3CA-5319EF4AE5C1";
            }
        }

        /// <summary>
        /// Resizes to size and re-encodes as JPEG at quality 100. If loading, resizing or encoding
        /// fails, the original bytes come back unchanged, so the result is not always JPEG.
        /// </summary>
        public static async Task<byte[]> ResizePhotoAsync(byte[] original, int size)
        {
            try
            {
                var iImage = await CrossImageEdit.Current.CreateImageAsync(original);
                iImage.Resize(size);
                var data = iImage.ToJpeg(100);
                return data;
            }
            catch { return original; }
        }

        /// <summary>
        /// Returns at once. The posted work runs on the UI thread and opens the gallery only after
        /// the warning alert is dismissed.
        /// </summary>
        public static void PickPhoto()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                await Application.Current.MainPage.DisplayAlert("Warning!", "Photos containing nudity or violence are not allowed. Otherwise your account will be banned.", "OK");
                DependencyService.Get<PhotoGalleryInterface>().BringUpPhotoGallery();
            });
        }

    }
}
