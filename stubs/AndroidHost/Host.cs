// The host's part: starts an app's launcher activity on the stand-in Android, runs typed commands, pumps the main loop and renders the screen as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using Android.App;
using Android.Content;
using Android.Host;
using Firebase.Messaging;
using Xamarin.Forms.Platform.Android;

namespace AndroidHost
{
    public class Host
    {
        static Host() => HttpWatch.Start();

        static readonly Dictionary<string, string> folders = new Dictionary<string, string>
        {
            ["001_App5"] = "App5",
            ["002_App5Droid"] = "App5.Droid"
        };

        public static TimeSpan Quiet { get; set; } = TimeSpan.FromMilliseconds(300);

        public static TimeSpan MaxPump { get; set; } = TimeSpan.FromSeconds(5);

        /// <summary>True once the app has no activity left.</summary>
        public bool Exited => Phone.Activities.Count == 0;

        /// <summary>Starts a project folder's [Activity(MainLauncher = true)] (e.g. "001_App5"; its MainActivity where it has several), an activity by full type name, or a Forms page by full type name
        /// (asDetail: as the Detail of a plain MasterDetailPage), on the calling thread; returns the screen.</summary>
        public string Start(string target, bool asDetail = false)
        {
            var type = folders.TryGetValue(target.TrimEnd('/'), out var assembly)
                ? Assembly.Load(assembly).GetTypes().Where(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true).MinBy(t => t.Name != "MainActivity")
                : folders.Values.Select(a => Assembly.Load(a).GetType(target)).FirstOrDefault(t => t != null);
            if (type != null && typeof(Xamarin.Forms.Page).IsAssignableFrom(type))
            {
                FormsPageActivity.Page = type;
                FormsPageActivity.AsDetail = asDetail;
                return Start(typeof(FormsPageActivity), Assembly.Load(folders["002_App5Droid"]));
            }
            return Start(type ?? throw new ArgumentException($"no activity or page {target} (or no MainLauncher in it) is in the build"));
        }

        /// <summary>Starts the given activity as the app's first, on the calling thread (which becomes the main thread); returns the screen.</summary>
        public string Start(Type activity, Assembly app = null)
        {
            Overlays.Loading = () => Acr.UserDialogs.UserDialogs.Instance.LoadingTitle;
            // A new process shows no loading left by the last one.
            Acr.UserDialogs.UserDialogs.Instance.HideLoading();
            // Nor pages of the last one that still listen to MessagingCenter.
            typeof(Xamarin.Forms.MessagingCenter).GetMethod("ClearSubscribers", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            Phone.Launch(activity, app);
            Pump();
            return Screen();
        }

        /// <summary>Runs one command (show, tap, type, pick, back, wait), pumps the main loop until it is quiet, and returns the screen.</summary>
        public string Run(string command)
        {
            var words = command.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            string verb = words.FirstOrDefault(), target = words.ElementAtOrDefault(1), rest = words.ElementAtOrDefault(2);
            if (Exited && verb is "tap" or "type" or "pick" or "scroll" or "back" or "push")
            {
                throw new ArgumentException("the app has closed");
            }
            switch (verb)
            {
                case null:
                case "show":
                    break;
                case "tap":
                    Act(Find(command.Trim()[4..].Trim(), n => n.Tap != null)).Tap();
                    break;
                case "type":
                    Act(Find(target, n => n.Type != null)).Type(rest ?? "");
                    break;
                case "pick":
                    Act(Find(target, n => n.Pick != null)).Pick(int.Parse(rest ?? "", CultureInfo.InvariantCulture));
                    break;
                case "scroll":
                    Act(Find(target, n => n.Scroll != null)).Scroll(rest != "up");
                    break;
                case "back":
                    Back();
                    break;
                case "push":
                    Push(command.Trim()[4..].Split('|').Select(s => s.Trim()).ToArray());
                    break;
                case "wait":
                    var time = TimeSpan.FromSeconds(double.Parse(target ?? "", CultureInfo.InvariantCulture));
                    MainLoop.Pump(time, time);
                    break;
                default:
                    throw new ArgumentException("commands: show, tap <name|text> [item], type <name> <text>, pick <list> <index>, scroll <list> [up], back, push <title>|<body>|<tag>|<icon>, wait <seconds>, quit");
            }
            Pump();
            return Screen();
        }

        public static void Pump() => MainLoop.Pump(Quiet, MaxPump);

        /// <summary>The screen: the top activity (or its Forms pages), its dialogs, popups, notifications and toasts.</summary>
        public string Screen()
        {
            var screen = new StringBuilder();
            if (Exited)
            {
                return "(the app has closed)\n";
            }
            foreach (var node in Roots().SelectMany(r => r))
            {
                node.Write(screen, 0);
            }
            return screen.ToString();
        }

        /// <summary>The layers of the screen, bottom first: the activity, its dialogs, then the notification shade.</summary>
        List<List<Node>> Roots()
        {
            var top = Phone.Top;
            var layers = new List<List<Node>>();
            if (top is FormsAppCompatActivity forms && forms.FormsApplication != null)
            {
                layers.AddRange(FormsScreen.Layers(forms));
            }
            else
            {
                layers.Add(new List<Node> { AndroidScreen.Activity(top) });
            }
            layers.AddRange(Phone.Dialogs.Where(d => d.Context == top).Select(d => new List<Node> { AndroidScreen.Dialog(d) }));
            var shade = Phone.Notifications.Select(n => AndroidScreen.Notification(n.Key, n.Value)).Concat(Phone.Toasts.Select(t => new Node("toast", text: t)));
            layers.Add(shade.ToList());
            return layers;
        }

        /// <summary>Taps reach the top layer (a dialog or popup covers what is under it) and the notification shade.</summary>
        Node Find(string query, Func<Node, bool> can)
        {
            if (string.IsNullOrWhiteSpace(query))
            {
                throw new ArgumentException("say what to act on");
            }
            var item = Regex.Match(query, @"^(.+) (\d+)$");
            // As a user does, the host gives a page that is still coming up a few seconds to show the control.
            for (int tries = 0; ; tries++)
            {
                var roots = Roots();
                var top = roots[^2].Concat(roots[^1]).SelectMany(n => n.All()).ToList();
                var found = Match(top, query, can)
                    ?? (item.Success ? Match(top.Where(n => n.Kind == "item" && n.Name == item.Groups[2].Value).SelectMany(n => n.All()), item.Groups[1].Value, can) : null);
                if (found != null || tries == 40)
                {
                    return found ?? throw new ArgumentException($"nothing on the screen answers \"{query}\"");
                }
                MainLoop.Pump(TimeSpan.FromMilliseconds(250), TimeSpan.FromMilliseconds(250));
            }
        }

        /// <summary>The first node named so, else the first showing that text (as printed, or one of its lines or spans), else the last around such a text.</summary>
        static Node Match(IEnumerable<Node> nodes, string query, Func<Node, bool> can)
        {
            bool Shows(Node n) => n.Text != null && (n.Text.Trim().Replace("\n", "\\n") == query || n.Text.Split('\n').Concat(n.Parts ?? new string[0]).Any(part => part?.Trim() == query));
            var reachable = nodes.Where(can).ToList();
            // A touch on a text with no handler of its own reaches the nearest one around it.
            return reachable.FirstOrDefault(n => n.Name == query) ?? reachable.FirstOrDefault(Shows) ?? reachable.LastOrDefault(n => n.All().Any(Shows));
        }

        /// <summary>The push service: delivers a message with that notification to the app's service for com.google.firebase.MESSAGING_EVENT.</summary>
        static void Push(string[] parts)
        {
            var service = AppDomain.CurrentDomain.GetAssemblies().Where(a => a.GetReferencedAssemblies().Any(r => r.Name == "Mono.Android")).SelectMany(a => a.GetTypes())
                .FirstOrDefault(t => t.GetCustomAttributes<IntentFilterAttribute>().Any(f => f.Actions.Contains(FirebaseMessagingService.MessagingEvent)))
                ?? throw new ArgumentException("the app has no service for push messages");
            var intent = new Intent(Application.Context, service).SetAction(FirebaseMessagingService.MessagingEvent);
            string[] keys = { "title", "body", "tag", "icon" };
            for (int i = 0; i < keys.Length && i < parts.Length; i++)
            {
                intent.PutExtra("gcm.notification." + keys[i], parts[i]);
            }
            Application.Context.StartService(intent);
        }

        /// <summary>A touch on the activity's own window goes through its DispatchTouchEvent first.</summary>
        static Node Act(Node node)
        {
            if (!Phone.Dialogs.Any(d => d.Context == Phone.Top))
            {
                Phone.Top.PerformTouch();
            }
            return node;
        }

        static void Back()
        {
            var dialog = Phone.Dialogs.LastOrDefault(d => d.Context == Phone.Top);
            if (dialog != null)
            {
                dialog.Cancel();
            }
            else
            {
                Phone.Top.OnBackPressed();
            }
        }
    }
}
