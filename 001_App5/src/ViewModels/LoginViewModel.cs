/*
 * Backs a login form whose user name, password, result texts and result colour live in a
 * string-keyed dictionary, with every setter raising PropertyChanged. SubmitCommand runs OnSubmit,
 * which ignores empty input, sets IsLoading and starts a background task that calls
 * UsersOperations.Instance.LoginUser. Depending on the returned message, the task saves the
 * credentials to app properties and raises LoginDone, asks on the main thread whether to
 * reactivate the account, or sets red failure text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;
using System.Threading.Tasks;

using Xamarin.Forms;
using App5.ViewModelOperations;
using App5.Code;

namespace App5.ViewModels
{
    public class LoginViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Raised with the user name and user id after a confirmed login or a successful
        /// reactivation.
        /// </summary>
        public event LoginSucceeded LoginDone;
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        bool _isLoading;
        /// <summary>
        /// Backing store for the bindable properties. Each getter casts the entry by key, so every
        /// key must already exist; the constructor adds all five.
        /// </summary>
        IDictionary<string, object> Properties { get; }

        public ICommand SubmitCommand { get; protected set; }
        public bool IsLoading
        {
            get { return _isLoading; }
            set
            {
                _isLoading = value;
                PropertyChanged(this, new PropertyChangedEventArgs(nameof(IsLoading)));
            }
        }
        public string UserName
        {
            get { return (string)Properties["UserName"]; }
            set
            {
                Properties["UserName"] = value;
                PropertyChanged(this, new PropertyChangedEventArgs(nameof(UserName)));
            }
        }

        public string Password
        {
            get { return (string)Properties["Password"]; }
            set
            {
                Properties["Password"] = value;
                PropertyChanged(this, new PropertyChangedEventArgs(nameof(Password)));
            }
        }

        public string MsgResult
        {
            get { return (string)Properties["MsgResult"]; }
            set
            {
                Properties["MsgResult"] = value;
                PropertyChanged(this, new PropertyChangedEventArgs(nameof(MsgResult)));
            }
        }

        public string MsgResultTitle
        {
            get { return (string)Properties["MsgResultTitle"]; }
            set
            {
                Properties["MsgResultTitle"] = value;
                PropertyChanged(this, new PropertyChangedEventArgs(nameof(MsgResultTitle)));
            }
        }

        public Color ResultColor
        {
            get { return (Color)Properties["ResultColor"]; }
            set
            {
                Properties["ResultColor"] = value;
                PropertyChanged(this, new PropertyChangedEventArgs(nameof(ResultColor)));
            }
        }

        public LoginViewModel()
        {
            // Seeding every key means the getters never miss a key, the strings start empty rather
            // than null, and the colour stays transparent until a failure sets it.
            Properties = new Dictionary<string, Object>();
            Properties.Add("UserName", string.Empty);
            Properties.Add("Password", string.Empty);
            Properties.Add("MsgResult", string.Empty);
            Properties.Add("MsgResultTitle", string.Empty);
            Properties.Add("ResultColor", Color.Transparent);

            SubmitCommand = new Command(OnSubmit);
        }

        public void OnSubmit()
        {
            try
            {
                // The check reads the dictionary directly. When either field is empty it returns
                // without a message, and IsLoading stays unchanged.
                if(String.IsNullOrEmpty((string)Properties["UserName"]) || String.IsNullOrEmpty((string)Properties["Password"]))
                {
                    return;
                }
                IsLoading = true;
                SharedModel.CredentialOptions options = new SharedModel.CredentialOptions()
                {
                    username = (string)Properties["UserName"],
                    password = (string)Properties["Password"],
                    phoneId = App.CurrentAndroidOptions.PhoneID
                };

                // The task is discarded, so OnSubmit returns at once. The catch below sees only
                // exceptions thrown before the task starts.
                var _ = Task.Run(async () =>
                {
                    var loginResult =  await UsersOperations.Instance.LoginUser(options);
                    // A null result sets no message; only IsLoading is cleared below.
                    if (loginResult != null)
                    {
                        switch (loginResult.message)
                        {
                            case SharedModel.LoginMessages.Confirmed:
                                AppProperties.UpdateAppProperty("UserName", UserName);
                                AppProperties.UpdateAppProperty("UserId", loginResult.UserId);
                                AppProperties.UpdateAppProperty("Password", Password);
                                // Resetting "Msgs" to 0 gives ContentPageViewModel's constructor a
                                // boxed int to load as its starting count.
                                AppProperties.UpdateAppProperty("Msgs", 0);
                                AppProperties.UpdateAppProperty("JoinDate", DateTime.Now);
                                LoginDone(UserName, loginResult.UserId);
                                break;
                            case SharedModel.LoginMessages.UserInctivated:
                                // The alert has to run on the main thread. The callback is queued,
                                // so the task continues to the break and clears IsLoading without
                                // waiting for the answer.
                                Device.BeginInvokeOnMainThread(async () => {
                                    bool result = await Application.Current.MainPage
                                        .DisplayAlert("Error!", "This account has been deactivated. Do you want to reactivate it?", "Yes", "No");
                                    // Choosing "No" leaves the messages and stored properties
                                    // unchanged.
                                    if (result)
                                    {
                                        bool reactivate = await UsersOperations.Instance.ReactivateUser(loginResult.UserId);
                                        if (reactivate)
                                        {
                                            // Saves the same values as a confirmed login, except
                                            // that JoinDate is not updated.
                                            AppProperties.UpdateAppProperty("UserName", UserName);
                                            AppProperties.UpdateAppProperty("UserId", loginResult.UserId);
                                            AppProperties.UpdateAppProperty("Password", Password);
                                            AppProperties.UpdateAppProperty("Msgs", 0);
                                            LoginDone(UserName, loginResult.UserId);
                                        }
                                        else
                                        {
                                            ResultColor = Color.Red;
                                            MsgResultTitle = "Login Failed!!";
                                            MsgResult = "There's connection issue, try again later.";
                                        }
                                    }

                                });
                                break;
                            // Each failure case sets red, the same title and its own text. A
                            // message with no matching case changes nothing.
                            case SharedModel.LoginMessages.UserIncorrect:
                                ResultColor = Color.Red;
                                MsgResultTitle = "Login Failed!!";
                                MsgResult = "You entered wrong credentials.";
                                break;
                            case SharedModel.LoginMessages.UserBlocked:
                                ResultColor = Color.Red;
                                MsgResultTitle = "Login Failed!!";
                                MsgResult = "Your account is blocked";
                                break;
                            case SharedModel.LoginMessages.ConnectionError:
                                ResultColor = Color.Red;
                                MsgResultTitle = "Login Failed!!";
                                MsgResult = "There's connection issue, try again later.";
                                break;
                        }
                    }
                    // Runs on the background thread after every outcome, including a null result.
                    IsLoading = false;
                });

            }
            catch (Exception)
            {
                ResultColor = Color.Red;
                MsgResultTitle = "Login Failed!!";
                MsgResult = "There's connection issue, try again later.";
            }

        }
        /// <summary>
        /// Handlers receive the user name first and then the user id.
        /// </summary>
        public delegate void LoginSucceeded(string username, string userId);
    }
}
