// Stand-in for the social app's backend database (not reachable here): its data, in memory.
using SharedModel;

namespace Server
{
    /// <summary>
    /// All state of the server. Requests take the lock on the store while they run; a caller from
    /// outside a request (the SignalR hub) takes it too, as the presence methods below do.
    /// </summary>
    public class Store
    {
        public class Account
        {
            public Guid Id = Guid.NewGuid();
            public int No;
            public string Name, Password, Email, PhoneId, DeviceName, Token;
            public string Mood, About, Age, Gender, Country, Facebook, Whatsapp, Kik, Instagram, Snapchat;
            public bool IsAnonymous, EmailVerified, Banned, Deactivated, Online;
            /// <summary>The e-mail code last "sent" (see Store.SendCode) and the wrong tries since.</summary>
            public string Code;
            public int WrongCodes;
            public DateTime JoinDate = DateTime.UtcNow, LastActiveTime = DateTime.UtcNow;
            public Guid? Photo;
            public List<Guid> Photos = new List<Guid>();
            public HashSet<Guid> Following = new HashSet<Guid>(), Blocked = new HashSet<Guid>(), Stalkers = new HashSet<Guid>(), Interests = new HashSet<Guid>();
            public HashSet<string> FlaggedBy = new HashSet<string>();
            /// <summary>The user this one is typing to, if any.</summary>
            public Guid? TypingTo;
            public List<UserPoint> PointItems = new List<UserPoint>();
            public int Points => (int)PointItems.Sum(p => p.PointsValue);
        }

        public class Post
        {
            public Guid Id = Guid.NewGuid();
            public Account Author;
            public string Text, MediaUrl, MoodId, InterestId;
            /// <summary>0 a picture, 1 a video link, null no media.</summary>
            public int? MediaType;
            public bool IsSelfie, IsFake, RemovedFromTop;
            public DateTime Time = DateTime.UtcNow;
            public HashSet<string> ReportedBy = new HashSet<string>();
            /// <summary>Likes (1) and hugs (2), one per user.</summary>
            public Dictionary<Guid, (int Action, DateTime Time)> Feedbacks = new Dictionary<Guid, (int, DateTime)>();
            public List<PostComment> Comments = new List<PostComment>();
        }

        public class PostComment
        {
            public Guid Id = Guid.NewGuid();
            public Account User;
            public string Text;
            public DateTime Time = DateTime.UtcNow;
        }

        public class Convo
        {
            public Guid Id = Guid.NewGuid();
            /// <summary>First wrote the first message; the conversation is a request to Second until Second answers.</summary>
            public Account First, Second;
            public bool Accepted;
            /// <summary>Per user, the time before which the user deleted the messages.</summary>
            public Dictionary<Guid, DateTime> ClearedAt = new Dictionary<Guid, DateTime>();
            public List<ChatMessage> Messages = new List<ChatMessage>();

            public Account Other(Account user) => user == First ? Second : First;
            public IEnumerable<ChatMessage> VisibleTo(Account user) =>
                Messages.Where(m => !ClearedAt.TryGetValue(user.Id, out var t) || m.Time > t);
        }

        public class ChatMessage
        {
            public Guid Id = Guid.NewGuid();
            public Account From, To;
            public string Text, ImageUrl;
            public DateTime Time = DateTime.UtcNow;
            public bool Read;
        }

        /// <summary>
        /// A notification. NotType: 1 like or hug, 5 comment, 6 mention in a comment (RelatedItemId
        /// the post), 3 follow (RelatedItemId the follower), 4 a stalked user came online.
        /// </summary>
        public class Activity
        {
            public long Id;
            public Account To, From;
            public int NotType;
            public Guid RelatedItemId;
            public string Content;
            public DateTime Time = DateTime.UtcNow;
        }

        public readonly List<Account> Accounts = new List<Account>();
        public readonly List<Post> Posts = new List<Post>();
        public readonly List<Convo> Convos = new List<Convo>();
        public readonly List<Activity> Activities = new List<Activity>();
        public readonly Dictionary<Guid, byte[]> Photos = new Dictionary<Guid, byte[]>();
        public readonly List<UserHmu> Hmus = new List<UserHmu>();
        public readonly List<UserDetail> Details = new List<UserDetail>();
        public readonly List<(Guid UserId, string Text)> AppFeedback = new List<(Guid, string)>();
        public readonly List<GetInterests_Result> Interests = new[]
        {
            "Music", "Movies", "Sports", "Travel", "Games", "Books", "Food", "Art", "Fashion", "Technology", "Fitness", "Photography"
        }.Select(name => new GetInterests_Result { ID = Guid.NewGuid(), CommonLikeName = name }).ToList();
        public readonly List<AutomaticNew> News = new List<AutomaticNew>();
        /// <summary>The moods that the app offers for a post, by id (the app's list of moods).</summary>
        public static readonly Dictionary<string, string> Moods = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            ["21849D1C-6CFC-4C57-AB68-B9BB22291900"] = "happy", ["37D43E06-29ED-4169-8152-E7BE739FE84C"] = "good",
            ["A1B12B8E-D80B-4FBC-98DE-F94350726E4B"] = "bored", ["66674A52-2EAC-40A3-B3CA-5319EF4AE5C1"] = "normal",
            ["26B72B77-50E7-4429-A61F-87E4753612B4"] = "lonely", ["18A9C7D1-F307-41F9-B899-4E9AEC09E272"] = "sad",
            ["FDE8644C-B6F8-4684-8858-E3AE73AFBC6D"] = "verysad", ["5F9B93F3-E523-4D09-8B8A-B2410D47F5CC"] = "missingsomeone",
            ["C5A75A38-A450-49DB-A3A4-2B28607AF4A9"] = "wanttocuddle", ["710BFAF2-D6D8-4860-8342-AF6D0631291A"] = "sleepy",
            ["0C299D25-5477-4BEC-9CCF-3B392AE5E1C4"] = "tired", ["A0ECEB47-7424-4711-AAFF-F01560745296"] = "confused",
            ["655DEF8C-4BA7-4D88-AF4B-38CC18A5894E"] = "sleepless", ["70B550C2-029D-42EA-A37A-D78C67F0394F"] = "indescribable",
            ["A14F12B6-A1A1-40F6-9529-E37BD4C02D60"] = "crazy", ["A550C46A-6EBE-484E-A8A1-2207A8275710"] = "depressed",
            ["405FC1F9-32E2-46A5-9F00-058B02A14D45"] = "calm", ["5F3BDBFA-F2BB-48E7-85FC-7147AC194E89"] = "inpain",
            ["5989D315-C6CF-4E30-B016-15B0F37784E7"] = "cold", ["72D21C88-4BCD-49C3-965F-5BE7A4684F6E"] = "lazy",
            ["55AB1DF5-26F3-4CAA-BC73-E7C25E3FC8C6"] = "stressed", ["893B599A-7AB6-46F7-943A-67F5BD8900CE"] = "hungry",
            ["2FE3B3D4-9B47-4C85-90BB-064FEDA8CCB0"] = "exhausted", ["04763F78-2482-4415-8B1B-6DDABE0C9495"] = "nothing",
            ["A6E42A5B-A8FC-4CAB-AC80-C7CF13F4B856"] = "angry", ["1FFD853B-0D0E-49C4-9FB0-ABA69E41D48A"] = "annoyed",
            ["6A0D827F-FF04-432E-AD7D-81A8FB54803A"] = "worried", ["0F2A1F00-83F1-4F7C-96E3-74225E5323C9"] = "down",
            ["D33C81B4-E1AF-4C9E-8E96-96C82DE80F12"] = "jealous"
        };
        public string AppVersion = "";
        /// <summary>This server's address as the current request reached it; image links point at it.</summary>
        public string Root;
        public readonly Random Random = new Random();

        /// <summary>A user by id or by name (names compare without case and outer spaces).</summary>
        public Account Find(string idOrName)
        {
            if (string.IsNullOrWhiteSpace(idOrName))
                return null;
            if (Guid.TryParse(idOrName, out var id))
                return Accounts.FirstOrDefault(a => a.Id == id);
            return Accounts.FirstOrDefault(a => string.Equals(a.Name, idOrName.Trim(), StringComparison.OrdinalIgnoreCase));
        }

        public Account Add(string name, string password, string email, string phoneId, string deviceName, bool isAnonymous)
        {
            var account = new Account { No = Accounts.Count + 1, Password = password, Email = email, PhoneId = phoneId, DeviceName = deviceName, IsAnonymous = isAnonymous };
            account.Name = name ?? account.Id.ToString();
            Accounts.Add(account);
            return account;
        }

        /// <summary>Whether an account of this phone is banned.</summary>
        public bool PhoneBanned(string phoneId) =>
            !string.IsNullOrEmpty(phoneId) && Accounts.Any(a => a.Banned && a.PhoneId == phoneId);

        /// <summary>Whether the viewer may see the other user: not banned, deactivated or blocked by the viewer.</summary>
        public bool Visible(Account viewer, Account other) =>
            !other.Banned && !other.Deactivated && (viewer == null || !viewer.Blocked.Contains(other.Id));

        /// <summary>
        /// Stand-in for the mail service: makes the verification code that would be mailed to the
        /// user's address and keeps it on the account (GET test/LastVerificationCode reads it).
        /// </summary>
        public void SendCode(Account account)
        {
            account.Code = Random.Next(1000, 10000).ToString();
            account.WrongCodes = 0;
        }

        public Guid AddPhoto(byte[] bytes)
        {
            var id = Guid.NewGuid();
            Photos[id] = bytes;
            return id;
        }

        // A user without a photo has the default picture, as the app stores it for such a user.
        public string ImgUrl(Guid? photo) => photo == null ? $"{Root}/Images/default.png" : $"{Root}/Images/{photo}.jpg";

        public void AddPoints(Account account, int amount, string activity)
        {
            account.PointItems.Insert(0, new UserPoint { PointActivity = activity, PointsValue = amount });
        }

        public void Notify(Account to, Account from, int notType, Guid relatedItemId, string content)
        {
            if (to == null || to == from)
                return;
            Activities.Add(new Activity { Id = Activities.Count + 1, To = to, From = from, NotType = notType, RelatedItemId = relatedItemId, Content = content });
            SignalR.ClassicHub.SendToUser(to.Id.ToString(), from?.Id.ToString(), "Feedback");
        }

        public static string Ago(DateTime time)
        {
            var span = DateTime.UtcNow - time;
            if (span.TotalMinutes < 1)
                return "just now";
            if (span.TotalHours < 1)
                return $"{(int)span.TotalMinutes} min ago";
            if (span.TotalDays < 1)
                return $"{(int)span.TotalHours} hours ago";
            if (span.TotalDays < 30)
                return $"{(int)span.TotalDays} days ago";
            return time.ToString("dd MMM yyyy");
        }

        /// <summary>Page pageNo of the items; firstPage is the number the callers give the first page.</summary>
        public static List<T> Page<T>(IEnumerable<T> items, int pageNo, int size, int firstPage)
        {
            return items.Skip(Math.Max(pageNo - firstPage, 0) * size).Take(size).ToList();
        }

        /// <summary>
        /// Presence: status "2" the user is in the app, "3" the user left it. A user coming online
        /// is reported to the users stalking them.
        /// </summary>
        public bool NotifyAll(string userName, string status)
        {
            lock (this)
            {
                var user = Find(userName);
                if (user == null)
                    return false;
                var cameOnline = status == "2" && !user.Online;
                user.Online = status == "2";
                user.LastActiveTime = DateTime.UtcNow;
                if (!user.Online)
                    user.TypingTo = null;
                if (cameOnline)
                {
                    SignalR.ClassicHub.SendToAll(user.Name, "7");
                    foreach (var stalker in user.Stalkers.Select(id => Find(id.ToString())))
                        Notify(stalker, user, 4, user.Id, "is online now");
                }
                return true;
            }
        }

        /// <summary>Typing: whether userName is typing to targetUserName.</summary>
        public bool SetUserChatStatus(string userName, string targetUserName, bool isTyping)
        {
            lock (this)
            {
                var user = Find(userName);
                var target = Find(targetUserName);
                if (user == null || target == null)
                    return false;
                user.TypingTo = isTyping ? target.Id : null;
                SignalR.ClassicHub.SendToUser(target.Id.ToString(), user.Id.ToString(), isTyping ? "Typing1" : "Typing0");
                return true;
            }
        }

        /// <summary>{ the target is online, the target is typing to userName }.</summary>
        public bool[] GetUserChatStatus(string targetUserName, string userName)
        {
            lock (this)
            {
                var target = Find(targetUserName);
                var user = Find(userName);
                if (target == null || user == null)
                    return new[] { false, false };
                return new[] { target.Online, target.Online && target.TypingTo == user.Id };
            }
        }
    }
}
