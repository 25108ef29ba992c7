/*
 * Starts the Xamarin.Forms application and holds process-wide static state that other pages read
 * directly: the current user, local database records, search filters, service handles and the
 * SignalR client. The constructor that takes AndroidOptions runs startup in order: styles, ads,
 * notifications, local database and services. It then shows either a registration page or, when a
 * stored user id exists, sets up a SignalR client, syncs the push token, builds default search
 * filters and opens the verify page. Lifecycle hooks and a 10-minute timer call
 * UpdateSignalRClient, which polls every 5 seconds until the client is connected and then
 * broadcasts a status. Static helpers wrap Shell navigation, modal viewers, popups, Firebase token
 * storage and vibration, and push UI work onto the main thread.
 */
using System;
using Plugin.ImageEdit;
using SharedModel;
using Xamarin.CommunityToolkit.Core;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Linq;
using System.Threading.Tasks;
using App5.CustomControls;
using static App5.ViewModels.SignalRClient;
using App5.Code;
using App5.LocalDB;
using App5.ViewModels;
using App5.Views;
using App5.Views.Popups;
using App5.ViewModelOperations;
using Microsoft.AppCenter.Crashes;
using Rg.Plugins.Popup.Services;

namespace App5
{
    public partial class App : Application
    {
        /// <summary>
        /// Set once by LoadStyles during startup and left false when the parameterless constructor
        /// is used.
        /// </summary>
        public static bool IsSmallPhone;
        /// <summary>
        /// Both limits are compared with strict less-than against DeviceDisplay pixel sizes, so a
        /// 720-wide screen does not count as small.
        /// </summary>
        private const int smallWightResolution = 720;
        private const int smallHeightResolution = 1280;
        /// <summary>
        /// Starts as an empty string rather than null so the Trim call in ShowInAppNotification
        /// does not throw before any chat is opened.
        /// </summary>
        public static string CurrentChatWith = string.Empty;
        public static string CurrentUserId;
        public static string CurrentUserName;
        public static string CurrentUserImage;
        /// <summary>
        /// These handles are filled only by the AndroidOptions constructor and stay null if startup
        /// fails before reaching them.
        /// </summary>
        public static LanberaDatabase CurrentDb;
        public static IAdInterstitial NativeAdsManager;
        public static SearchFilters CurrentSearchFilters;
        public static IAnalyticsService CurrentAnalyticsService;
        public static SignalRClient CurrentSignalRClient;
        public static AndroidOptions CurrentAndroidOptions;
        public static DeviceOptions CurrentDeviceOptions;
        public static INotificationManager NotificationManager;
        public static IAudio AudioManager;
        public static string[] AdminUserNames = { "adminone", "admintwo", "appowner", "adminfour" };
        // The user and conversation the older pages (chat, profile tabs) are showing.
        public static string CurrentTargetedUserId;
        public static string CurrentTargetedUserName;
        public static string CurrentTargetedUserImg;
        public static string CurrentConversationId;
        public static ContentPageViewModel CurrentContentViewModel;

        /// <summary>
        /// Both dimensions must be below their limits. For example, 480x854 is small, 720x1280 is
        /// not because of the strict comparison, and 600x1920 is not because the height is too
        /// large.
        /// </summary>
        public static bool IsASmallDevice()
        {
            DisplayInfo displayInfo = DeviceDisplay.MainDisplayInfo;
            double width = displayInfo.Width;
            double height = displayInfo.Height;
            var IsSmall = width < smallWightResolution && height < smallHeightResolution;
            return IsSmall;
        }

        /// <summary>
        /// Merges exactly one of the two shared style dictionaries, chosen by screen size, and
        /// records the result in IsSmallPhone.
        /// </summary>
        private void LoadStyles()
        {
            IsSmallPhone = IsASmallDevice();
            if (IsSmallPhone)
                dictionary.MergedDictionaries.Add(Styles.SmallDevicesStyle.SharedInstance);
            else
                dictionary.MergedDictionaries.Add(Styles.GeneralDevicesStyle.SharedInstance);
        }

        public static bool IsChatting { get; set; }
        /// <summary>
        /// Starts true; InitializeDatabase sets it to false when there is no stored user record or
        /// the stored record has no UserId, and false sends the constructor to the registration
        /// page.
        /// </summary>
        private bool noEssentialDataFound = true;

        /// <summary>
        /// Loads only the XAML; no services, database or statics are set up on this path.
        /// </summary>
        public App()
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception e)
            {
                Crashes.TrackError(e);
            }
        }

        /// <summary>
        /// Any exception in the startup sequence is reported to App Center and swallowed, so a
        /// failure partway leaves every later static unset and MainPage possibly unassigned.
        /// </summary>
        public App(AndroidOptions options)
        {
            try
            {
                InitializeComponent();
                
                LoadStyles();

                Device.SetFlags(new[] { "Expander_Experimental" });

                InitializeAds();

                InitializeNotifications();

                // Must run before the noEssentialDataFound check and before CurrentAndroidOptions
                // is read below.
                InitializeDatabase(options);

                AudioManager = DependencyService.Get<IAudio>();

                CurrentAnalyticsService = DependencyService.Get<IAnalyticsService>();

                AppHelper.InitInstances();

                PagesInstances.InitInstances();
                
                PervertsFighter.InitPervertsFighter();

                // When there is no usable stored user, the early return skips the SignalR client,
                // token sync, search filters, connection check and the 10-minute timer.
                if (!noEssentialDataFound)
                {
                    MainPage = new RegisterOptions();
                    return;
                }
                CurrentUserName = CurrentAndroidOptions.UserName;
                CurrentUserId = CurrentAndroidOptions.UserId;

                CurrentSignalRClient = new SignalRClient("http://app-server.example/signalr");
                CurrentSignalRClient.OnMessageReceived += SignalRClient_OnMessageReceived;

                // The platform passes in the current push token; the stored record is updated and
                // persisted only when the two tokens differ.
                if (CurrentAndroidOptions.FireBaseToken != options.FireBaseToken)
                {
                    CurrentAndroidOptions.FireBaseToken = options.FireBaseToken;
                    CurrentDb.SaveChanges(LocalDBTables.UserLocalInfo);
                }

                // Defaults apply no gender, photo or activity filter. new Guid throws if
                // CurrentUserId is not a GUID string, and the outer catch then ends startup before
                // MainPage is set.
                CurrentSearchFilters = new SearchFilters
                {
                    LastActiveTime = null,
                    OnlyFemale = false,
                    OnlyMale = false,
                    WithPic = false,
                    SearchType = SearchType.Regular,
                    UserId = new Guid(CurrentUserId),
                    SearchId = "1"
                };

                MainPage = new VerifyPage();

                // Runs on a background task so the verify page appears without waiting for the
                // network test.
                CheckConnection();

                // Returning true keeps this timer running for the app's lifetime; each tick starts
                // a fresh 5-second poll through UpdateSignalRClient.
                Device.StartTimer(TimeSpan.FromMinutes(10), () =>
                {
                    UpdateSignalRClient();

                    return true;
                });
            }
            catch (Exception e)
            {
                Crashes.TrackError(e);
            }
        }

        /// <summary>
        /// Loads the two single-row local records and creates each one with ID 1 when it is
        /// missing. Each static is assigned before SaveChanges is called with that record's table.
        /// </summary>
        private void InitializeDatabase(AndroidOptions options)
        {    
            CurrentDb = new LanberaDatabase();

            CurrentAndroidOptions = CurrentDb.GetAndroidOptions();
            CurrentDeviceOptions = CurrentDb.GetDeviceOptions();

            if (CurrentDeviceOptions == null)
            {
                CurrentDeviceOptions = new DeviceOptions();
                CurrentDeviceOptions.ID = 1;
                CurrentDeviceOptions.IsBanned = false;
                CurrentDb.SaveChanges(LocalDBTables.DeviceLocalInfo);
            }
            if (CurrentAndroidOptions == null)
            {
                // On first run the options object passed in by the platform becomes the stored
                // user record itself.
                CurrentAndroidOptions = options;
                CurrentAndroidOptions.ID = 1;
                CurrentDb.SaveChanges(LocalDBTables.UserLocalInfo);
                noEssentialDataFound = false;
            }
            else if (string.IsNullOrEmpty(CurrentAndroidOptions.UserId))
            {
                noEssentialDataFound = false;
            }
        }

        /// <summary>
        /// Clears pending notifications and subscribes to "HomeNot" messages; each message is shown
        /// from the main thread.
        /// </summary>
        private void InitializeNotifications()
        {
            DependencyService.Get<INotificationManager>().Initialize();

            NotificationManager = DependencyService.Get<INotificationManager>();
            NotificationManager?.ClearAll();

            MessagingCenter.Subscribe<NotificationEventArgs>(this, "HomeNot", (NotificationEventArgs notificationEventArgs) =>
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    ShowInAppNotification(notificationEventArgs);
                });
            });
        }

        private void InitializeAds()
        {
            // GlobalInstance returns one shared instance. The rewarded ad is started only when the
            // platform registered an implementation.
            NativeAdsManager = DependencyService.Get<IAdInterstitial>(DependencyFetchTarget.GlobalInstance);

            if (NativeAdsManager != null)
                NativeAdsManager.InitiateRewardedAd();
        }

        /// <summary>
        /// Sends the given status code for the current user to the server from the main thread;
        /// this file passes "2" on connect and "3" on sleep.
        /// </summary>
        public void NotifyAll(string status)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                await MessagesOperations.Instance.NotifyAll(CurrentUserName, status);
            });
        }

        /// <summary>
        /// Skips the alert when the notification tag matches the open chat partner or the current
        /// user, compared after trimming and lowercasing; for example, CurrentChatWith "Sam "
        /// suppresses tag "sam". Any exception, such as one from a null CurrentUserName, is
        /// swallowed and nothing is shown.
        /// </summary>
        void ShowInAppNotification(NotificationEventArgs notificationEventArgs)
        {
            try
            {
                if (!string.IsNullOrEmpty(notificationEventArgs.Tag))
                {
                    if (CurrentChatWith.Trim().ToLower() == notificationEventArgs.Tag.Trim().ToLower())
                        return;
                    if (CurrentUserName.Trim().ToLower() == notificationEventArgs.Tag.Trim().ToLower())
                        return;
                }
                NotificationManager.ScheduleNotification(notificationEventArgs);
                Vibrate();
            }
            catch
            {
                // ignored
            }
        }

        private void CheckConnection()
        {
            Task.Run(async () =>
            {
                var isTestConnectionSucceed = await UsersOperations.Instance.TestConnection();
                if (!isTestConnectionSucceed)
                    Device.BeginInvokeOnMainThread(async () => { await Application.Current.MainPage.DisplayAlert("No Connection", "There is no Internet connection", "OK"); });
            });
        }

        /// <summary>
        /// Starts the 5-second connection poll; on the registration path it keeps ticking until a
        /// user id appears.
        /// </summary>
        protected override void OnStart()
        {
            UpdateSignalRClient();
        }

        /// <summary>
        /// Broadcasts status "3" before closing the connection; the null-conditional covers the
        /// registration path, where no client was created.
        /// </summary>
        protected override void OnSleep()
        {
            NotifyAll("3");
            CurrentSignalRClient?.CloseConnection();
        }

        protected override void OnResume()
        {
            // Start is called directly, and the poll then confirms the connection and broadcasts
            // status "2".
            CurrentSignalRClient?.Start();
            UpdateSignalRClient();
        }
       
        /// <summary>
        /// Each call starts its own 5-second timer. Each tick creates the client lazily once
        /// CurrentUserId is set, keeps ticking while the client is null, and calls Start on every
        /// tick that finds it disconnected. It stops on the first tick that finds a connection and
        /// broadcasts "2". Trace: tick 1 is disconnected, so Start runs and the timer continues;
        /// tick 2 is connected, so NotifyAll("2") runs and the timer ends.
        /// </summary>
        public void UpdateSignalRClient()
        {
            Device.StartTimer(TimeSpan.FromSeconds(5), () =>
            {
                if (CurrentSignalRClient == null && !string.IsNullOrEmpty(CurrentUserId))
                {
                    CurrentSignalRClient = new SignalRClient("http://app-server.example/signalr");
                    CurrentSignalRClient.OnMessageReceived += SignalRClient_OnMessageReceived;
                }

                if (CurrentSignalRClient == null)
                    return true;

                if (!CurrentSignalRClient.IsConnectedOrConnecting)
                {
                    CurrentSignalRClient.Start();
                    return true;
                }
                NotifyAll("2");
                return false;
            });
        }

        public static void ShowPoints()
        {
        }

        public static void UpdateFirebaseToken()
        {
            NotificationManager.UpdateToken();
        }

        /// <summary>
        /// With retry, it checks every 5 seconds until CurrentUserId is set, then saves the token
        /// locally and sends it to the server once. Without retry, it saves locally right away and
        /// sends to the server only if a user id is already known.
        /// </summary>
        public static void StoreFireBaseTokenInPhone(string token, bool withRetry)
        {
            if (withRetry)
                Device.StartTimer(TimeSpan.FromSeconds(5), () =>
                {
                    if (CurrentUserId == null)
                        return true;
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        if (CurrentAndroidOptions != null)
                        {
                            CurrentAndroidOptions.FireBaseToken = token;
                            CurrentDb.SaveChanges(LocalDBTables.UserLocalInfo);
                        }
                        await UsersOperations.Instance.UpdateUserToken(CurrentUserId, token);
                    });
                    return false;
                });
            else
                Device.BeginInvokeOnMainThread(async () =>
                {
                    if (CurrentAndroidOptions != null)
                    {
                        CurrentAndroidOptions.FireBaseToken = token;
                        CurrentDb.SaveChanges(LocalDBTables.UserLocalInfo);
                    }
                    if (CurrentUserId != null)
                        await UsersOperations.Instance.UpdateUserToken(CurrentUserId, token);
                });
        }

        /// <summary>
        /// Does nothing without a user id; otherwise it clears the token in the local record and
        /// sends null to the server for this user.
        /// </summary>
        public static void RemoveFireBaseToken()
        {
            if (CurrentUserId == null) return;
            Device.BeginInvokeOnMainThread(async () =>
            {
                if (CurrentAndroidOptions != null)
                {
                    CurrentAndroidOptions.FireBaseToken = null;
                    CurrentDb.SaveChanges(LocalDBTables.UserLocalInfo);
                }

                await UsersOperations.Instance.UpdateUserToken(CurrentUserId, null);
            });
        }

        /// <summary>
        /// Message "7" becomes a "2" broadcast plus a "2" message; any other message string is used
        /// as the MessagingCenter key. The sender is App and the argument is the username, so
        /// subscribers must use those types.
        /// </summary>
        private void SignalRClient_OnMessageReceived(string username, string message)
        {
            if (message == "7")
            {
                NotifyAll("2");
                MessagingCenter.Send(this, "2", (string)username);
            }
            else
            {
                MessagingCenter.Send(this, message, (string)username);
            }
        }

        /// <summary>
        /// The period is in milliseconds. Devices without vibration are ignored silently, and other
        /// errors are reported to App Center.
        /// </summary>
        public static void Vibrate(double period = 200)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    Vibration.Vibrate(TimeSpan.FromMilliseconds(period));
                }
                catch (FeatureNotSupportedException)
                {
                    // Feature not supported on device
                }
                catch (Exception ex)
                {
                    Crashes.TrackError(ex);
                    // Other error has occurred.
                }
            });
        }

        public static bool CheckProfilePic(string profilePic)
        {
            return true;
        }

        /// <summary>
        /// Pops only the top popup, and only when the popup stack is not empty.
        /// </summary>
        public static async Task HidePopup()
        {
            try
            {
                if (PopupNavigation.Instance.PopupStack.Any())
                    await PopupNavigation.Instance.PopAsync();
            }
            catch (Exception e)
            {
                Crashes.TrackError(e);
            }
        }

        /// <summary>
        /// Blanks the credentials and user fields in place, resets counters, and persists the
        /// record. The empty UserId makes the next startup take the registration path. Errors are
        /// swallowed.
        /// </summary>
        public static void ClearUserSavedData()
        {
            try
            {
                if (CurrentAndroidOptions != null)
                {
                    CurrentAndroidOptions.UserName = string.Empty;
                    CurrentAndroidOptions.Password = string.Empty;
                    CurrentAndroidOptions.UserId = string.Empty;
                    CurrentAndroidOptions.UserImg = string.Empty;
                    CurrentAndroidOptions.UpdatedProfile = true;
                    CurrentAndroidOptions.JoinDate = DateTime.MinValue;
                    CurrentAndroidOptions.Msgs = 0;
                    CurrentDb.SaveChanges(LocalDBTables.UserLocalInfo);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Reuses the single shared viewer page from PagesInstances and sets its properties before
        /// pushing it modally; navigation errors are swallowed.
        /// </summary>
        public static void OpenPhotoViewer(string imageUrl, bool IsProfile = false)
        {
            Device.BeginInvokeOnMainThread( async () =>
            {
                try
                {
                    PagesInstances.PhotoViewer.IsProfile = IsProfile;
                    PagesInstances.PhotoViewer.ImageUrl = imageUrl;
                    await Current.MainPage.Navigation.PushModalAsync(PagesInstances.PhotoViewer);
                }
                catch (Exception)
                {
                }
            });
        }

        /// <summary>
        /// Same flow as the URL overload, but it sets ImageSrc instead of ImageUrl on the shared
        /// viewer.
        /// </summary>
        public static void OpenPhotoViewer(ImageSource imageSrc, bool IsProfile = false)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    PagesInstances.PhotoViewer.IsProfile = IsProfile;
                    PagesInstances.PhotoViewer.ImageSrc = imageSrc;
                    await Current.MainPage.Navigation.PushModalAsync(PagesInstances.PhotoViewer);
                }
                catch
                {
                    //ignore
                }
            });
        }

        /// <summary>
        /// Sets the shared checker page's image URL before pushing it modally.
        /// </summary>
        public static void OpenPhotoChecker(string imageUrl)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    PagesInstances.PhotoChecker.ImageUrl = imageUrl;
                    await Current.MainPage.Navigation.PushModalAsync(PagesInstances.PhotoChecker);
                }
                catch
                {
                    //ignore
                }
            });
        }

        /// <summary>
        /// videoUrl must be an absolute URI; otherwise the Uri constructor throws, and no handler
        /// here catches it.
        /// </summary>
        public static void OpenVideoViewer(string videoUrl)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                await Launcher.OpenAsync(new Uri(videoUrl, UriKind.Absolute));
            });
        }

        /// <summary>
        /// Builds the ChatPage route with id and name query values. When checkPoints is set and
        /// Points is below 5 (for example, 4), it shows a NotEnoughPoints popup carrying the route
        /// instead of navigating; 5 or more navigates directly.
        /// </summary>
        public static async Task OpenChatPage(object userId, string userName, bool checkPoints = true)
        {
            var url = $"ChatPage?id={userId}&name={userName}";
            if (checkPoints && (CurrentAndroidOptions.Points < 5))
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    try
                    {
                        await PopupNavigation.Instance.PushAsync(new NotEnoughPoints(url));
                    }
                    catch
                    {
                        // ignored
                    }
                });
            }
            else
                await Shell.Current.GoToAsync(url);
        }

        public static async Task OpenUserProfile(string username, string userid)
        {
            var url = $"ViewProfile?id={userid}&name={username}";
            await Shell.Current.GoToAsync(url);
        }

        public static async Task OpenUserPosts(string username, string userid)
        {
            // Also stores the target id in CurrentTargetedUserId for pages that read the static
            // instead of the query.
            CurrentTargetedUserId = userid;
            var url = $"UserPosts?id={userid}&name={username}";
            await Shell.Current.GoToAsync(url);
        }

        public static async Task OpenUserFollowers(string username, string userid)
        {
            var url = $"UserFollowers?id={userid}&name={username}";
            await Shell.Current.GoToAsync(url);
        }

        public static async Task OpenPostPage(Guid id, int type, string writerId)
        {
            // The route carries the post id, its type number and the writer id as query values.
            var url = "PostPage" + $"?id={id}&type={type}&writerid={writerId}";
            await Shell.Current.GoToAsync(url);
        }

        public static async Task UpdatePoints(int? points = null)
        {
            // Broadcasts "RewardPoints" with argument "2" from the current App instance;
            // subscribers listen with App as the sender type.
            MessagingCenter.Send((App)Application.Current, "RewardPoints", "2");
        }

        public static void PlayFeedbackSound()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                // Plays a bundled sound through the platform audio service on the main thread.
                AudioManager.PlayAudioFile("graceful.mp3");
            });
        }

        public static void NativeAdsClicked()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                Current.MainPage.DisplayAlert("Bravoooo", "Ads Clicked", "Ok");
            });
        }
    }
}
