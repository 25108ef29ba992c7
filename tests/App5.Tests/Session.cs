using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace App5.Tests
{
    /// <summary>The social app started on the host as a user would, against the test server.</summary>
    class Session
    {
        public readonly AndroidHost.Host Host = new AndroidHost.Host();
        public string Screen;

        /// <summary>Starts the app; newDevice false keeps the data folder of the last session.</summary>
        public Session(bool newDevice = true)
        {
            if (newDevice)
                TestServer.NewDevice();
            // A new process: no user or hub connection of the last session (the hub client starts as soon as a user id is set).
            App.CurrentSignalRClient?.CloseConnection();
            App.CurrentSignalRClient = null;
            App.CurrentUserId = App.CurrentUserName = null;
            Screen = Host.Start("002_App5Droid");
        }

        public string Run(params string[] commands)
        {
            foreach (var command in commands)
                Screen = Host.Run(command);
            return Screen;
        }

        /// <summary>Answers the captcha popup on the screen: taps the largest or smallest number, as it asks.</summary>
        public string PassCaptcha()
        {
            var numbers = Enumerable.Range(1, 3).Select(i => int.Parse(Regex.Match(Screen, $"#Lbl{i} \"(\\d+)\"").Groups[1].Value)).ToList();
            var wanted = Screen.Contains("largest") ? numbers.Max() : numbers.Min();
            return Run("tap Frm" + (numbers.IndexOf(wanted) + 1));
        }

        public string Register(string name, string password, string email)
        {
            Run("tap SIGN UP", "tap cBox", "tap btnAgree", "type txtUsername " + name, "type txtPassword " + password,
                "type txtPasswordConfirm " + password, "type txtEmail " + email, "tap btnLogin");
            return PassCaptcha();
        }

        public string LogIn(string name, string password)
        {
            Run("tap LOGIN", "type txtUsername " + name, "type txtPassword " + password, "tap btnLogin");
            return PassCaptcha();
        }

        /// <summary>Registers through the pages and verifies the e-mail with the code the server would have mailed: the shell.</summary>
        public string RegisterVerified(string name)
        {
            Register(name, "secret1", name + "@example.com");
            return Run("type TxtCode " + TestServer.Get("test/LastVerificationCode?email=" + name + "@example.com").Trim('"'), "tap BtnRefresh");
        }

        /// <summary>The index of the list item that shows the text.</summary>
        public string ItemOf(string text) => Regex.Matches(Screen[..Screen.IndexOf(text)], @"item #(\d+)")[^1].Groups[1].Value;

        /// <summary>Runs a page's own handler, for controls that the host can't reach yet.</summary>
        public string Call(object page, string handler, params object[] args)
        {
            page.GetType().GetMethods(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public)
                .First(m => m.Name == handler && m.GetParameters().Length == args.Length).Invoke(page, args);
            return Run("show");
        }

        /// <summary>Waits (20 s at most) until the screen matches the pattern: what comes over the network may take longer than the host's quiet time.</summary>
        public string WaitFor(string pattern)
        {
            for (int i = 0; i < 40 && !Regex.IsMatch(Screen, pattern); i++)
                Run("wait 0.5");
            return Screen;
        }

        public static string NewName() => "u" + Guid.NewGuid().ToString("N").Substring(0, 10);
    }
}
