// Stand-in for the social app's backend (not reachable here): sign-up, sign-in, device accounts, e-mail check.
using SharedModel;
using static Server.Store;

namespace Server
{
    public static class AccountApi
    {
        /// <summary>
        /// The answers of the adminauth calls. The app's own enum of this name (App5.Views.AuthStatus)
        /// must carry the same numbers.
        /// </summary>
        public enum AuthStatus { NotFound = 1, HasNoEmail, NotEmailVerified, EmailVerified, AlreadyVerified, InvalidCode, TryLater, EmailExist, Banned, AuthError }

        /// <summary>Wrong codes in a row after which a code is refused until a new one is sent.</summary>
        const int MaxWrongCodes = 5;

        public static void MapAccounts(this IEndpointRouteBuilder api, Store s)
        {
            var users = api.MapGroup("users");
            users.MapPost("Login", (CredentialOptions o) =>
            {
                var a = s.Find(o.username);
                var anonymousOnItsPhone = a != null && a.IsAnonymous && string.IsNullOrEmpty(o.password) && a.PhoneId == o.phoneId;
                if (a == null || !anonymousOnItsPhone && (string.IsNullOrEmpty(a.Password) || a.Password != o.password))
                    return Result(s, null, LoginMessages.WrongData);
                if (!string.IsNullOrEmpty(o.firebaseToken))
                    a.Token = o.firebaseToken;
                return SignIn(s, a);
            });
            users.MapPost("Register", (UserProfileEntity o) =>
            {
                if (string.IsNullOrWhiteSpace(o.Name) || string.IsNullOrEmpty(o.Password))
                    return (int)RegisterStatus.Failed;
                if (s.PhoneBanned(o.PhoneId))
                    return (int)RegisterStatus.Blocked;
                if (s.Find(o.Name) != null)
                    return (int)RegisterStatus.DuplicateName;
                if (EmailTaken(s, o.Email, null))
                    return -9;
                var a = s.Add(o.Name.Trim(), o.Password, o.Email, o.PhoneId, o.DeviceName, false);
                if (!string.IsNullOrEmpty(a.Email))
                    s.SendCode(a);
                return (int)RegisterStatus.Success;
            });

            var anon = api.MapGroup("Anon");
            anon.MapGet("GetDeviceUsers", (string phoneId) =>
                s.Accounts.Where(a => a.IsAnonymous && !a.Banned && !string.IsNullOrEmpty(phoneId) && a.PhoneId == phoneId)
                    .Select(a => new SimpleUser { ID = a.Id, Name = a.Name, ImgName = a.Photo?.ToString() ?? "" }).ToList());
            // A device account is named by its id until it takes a name with UpdateLoginData.
            anon.MapPost("AnonRegister", (UserProfileEntity o) =>
            {
                if (string.IsNullOrEmpty(o.PhoneId))
                    return new LoginResult { message = LoginMessages.Error, status = (int)RegisterStatus.Failed };
                if (s.PhoneBanned(o.PhoneId))
                    return new LoginResult { message = LoginMessages.Blocked, status = (int)RegisterStatus.Blocked };
                var result = Result(s, s.Add(null, null, null, o.PhoneId, o.DeviceName, true), LoginMessages.Success);
                result.status = (int)RegisterStatus.Success;
                return result;
            });
            anon.MapPost("AnonLogin", (CredentialOptions o) =>
            {
                var a = s.Find(o.username);
                if (a == null || !a.IsAnonymous || a.PhoneId != o.phoneId)
                    return Result(s, null, LoginMessages.WrongData);
                return SignIn(s, a);
            });
            anon.MapPost("UpdateLoginData", (UserProfileEntity o) =>
            {
                var a = s.Find(o.OldName);
                if (a == null || !a.IsAnonymous || a.PhoneId != o.PhoneId || string.IsNullOrWhiteSpace(o.Name) || string.IsNullOrEmpty(o.Password))
                    return (int)RegisterStatus.Failed;
                if (s.PhoneBanned(o.PhoneId))
                    return (int)RegisterStatus.Blocked;
                var other = s.Find(o.Name);
                if (other != null && other != a)
                    return (int)RegisterStatus.DuplicateName;
                if (EmailTaken(s, o.Email, a))
                    return (int)RegisterStatus.Failed;
                a.Name = o.Name.Trim();
                a.Password = o.Password;
                a.IsAnonymous = false;
                if (!string.IsNullOrEmpty(o.Email) && !string.Equals(o.Email, a.Email, StringComparison.OrdinalIgnoreCase))
                {
                    a.Email = o.Email;
                    a.EmailVerified = false;
                    s.SendCode(a);
                }
                return (int)RegisterStatus.Success;
            });

            var auth = api.MapGroup("AdminAuth");
            // Three different numbers and what to pick: 0 the largest, 1 the smallest; the app checks the answer.
            auth.MapGet("Getquestion", () =>
            {
                var numbers = new HashSet<int>();
                while (numbers.Count < 3)
                    numbers.Add(s.Random.Next(1, 100));
                return numbers.Append(s.Random.Next(0, 2)).ToArray();
            });
            auth.MapGet("CehckIfVerified", (string email) =>
            {
                var a = s.Accounts.FirstOrDefault(x => string.Equals(x.Email, email, StringComparison.OrdinalIgnoreCase));
                var status = a == null ? AuthStatus.NotFound : a.EmailVerified ? AuthStatus.EmailVerified : AuthStatus.NotEmailVerified;
                return Results.Json(status.ToString());
            });
            auth.MapGet("CehckIfVerifiedWithEmail", (string userid) =>
            {
                var a = s.Find(userid);
                var status = Check(a);
                if (status == AuthStatus.NotEmailVerified && a.Code == null)
                    s.SendCode(a);
                return new { Email = a?.Email, Message = status.ToString(), AuthStatus = status };
            });
            auth.MapGet("SaveEmail", (string userid, string email) =>
            {
                var a = s.Find(userid);
                var status = Check(a);
                if (status != AuthStatus.HasNoEmail && status != AuthStatus.NotEmailVerified && status != AuthStatus.TryLater)
                    return status;
                if (string.IsNullOrWhiteSpace(email) || !email.Contains('@'))
                    return AuthStatus.AuthError;
                if (EmailTaken(s, email, a))
                    return AuthStatus.EmailExist;
                a.Email = email.Trim();
                s.SendCode(a);
                return AuthStatus.NotEmailVerified;
            });
            auth.MapGet("Verifyuomail", (string userid, string code) =>
            {
                var a = s.Find(userid);
                var status = Check(a);
                if (status == AuthStatus.EmailVerified)
                    return AuthStatus.AlreadyVerified;
                if (status != AuthStatus.NotEmailVerified)
                    return status;
                if (code?.Trim() != a.Code)
                {
                    a.WrongCodes++;
                    return AuthStatus.InvalidCode;
                }
                a.EmailVerified = true;
                a.Code = null;
                return AuthStatus.EmailVerified;
            });
            auth.MapGet("DeleteEmail", (string userid) =>
            {
                var a = s.Find(userid);
                var status = Check(a);
                if (status != AuthStatus.NotEmailVerified && status != AuthStatus.TryLater)
                    return status;
                a.Email = null;
                a.Code = null;
                return AuthStatus.HasNoEmail;
            });
            auth.MapGet("Resend", (string userid) =>
            {
                var a = s.Find(userid);
                var status = Check(a);
                if (status == AuthStatus.EmailVerified)
                    return AuthStatus.AlreadyVerified;
                if (status != AuthStatus.NotEmailVerified && status != AuthStatus.TryLater)
                    return status;
                s.SendCode(a);
                return AuthStatus.NotEmailVerified;
            });

            // The mail stand-in's outbox, for tests and tries: the code last "mailed" to the address.
            api.MapGet("test/LastVerificationCode", (string email) =>
            {
                var a = s.Accounts.FirstOrDefault(x => x.Code != null && string.Equals(x.Email, email, StringComparison.OrdinalIgnoreCase));
                return a == null ? Results.NotFound() : Results.Json(a.Code);
            });
        }

        static AuthStatus Check(Account a)
        {
            if (a == null)
                return AuthStatus.NotFound;
            if (a.Banned)
                return AuthStatus.Banned;
            if (string.IsNullOrEmpty(a.Email))
                return AuthStatus.HasNoEmail;
            if (a.EmailVerified)
                return AuthStatus.EmailVerified;
            return a.WrongCodes >= MaxWrongCodes ? AuthStatus.TryLater : AuthStatus.NotEmailVerified;
        }

        static bool EmailTaken(Store s, string email, Account owner) =>
            !string.IsNullOrEmpty(email) && s.Accounts.Any(x => x != owner && string.Equals(x.Email, email.Trim(), StringComparison.OrdinalIgnoreCase));

        static LoginResult SignIn(Store s, Account a)
        {
            if (a.Banned)
                return Result(s, a, LoginMessages.Blocked);
            if (a.Deactivated)
                return Result(s, a, LoginMessages.Deactivated);
            a.LastActiveTime = DateTime.UtcNow;
            return Result(s, a, LoginMessages.Success);
        }

        static LoginResult Result(Store s, Account a, LoginMessages message)
        {
            return new LoginResult
            {
                message = message,
                UserId = a?.Id.ToString(),
                UserImg = s.ImgUrl(a?.Photo),
                UnreadMsgs = a == null ? 0 : s.Convos.Sum(c => c.VisibleTo(a).Count(m => m.To == a && !m.Read)),
                Points = a?.Points ?? 0,
                ProfileUpdated = a?.Photo != null && !string.IsNullOrEmpty(a.Gender)
            };
        }
    }
}
