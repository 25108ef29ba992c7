// Stand-in for the event app's REST service (not reachable here): token sign-in, password change, the agenda, products and points, in memory.
using System.Net.Http.Headers;
using System.Text;

namespace Server
{
    public static class EventApi
    {
        public class User
        {
            public string username, password;
            public bool reset_password;
            public string Token;
            public List<Point> Points = new List<Point>();
        }

        public class Event
        {
            public int id;
            public string code, topic, room, time_duration, trainer, date;
            public bool reviewed;
        }

        public class Product
        {
            public string name, short_desc, description, file, contact_person, contact_mail, contact_phone;
        }

        public class Point
        {
            public int id, score;
            public string description, created;
        }

        public class NewPoint
        {
            public string username, description;
            public int score;
        }

        public class NewPassword
        {
            public string new_password;
        }

        /// <summary>
        /// The app's calls under eventapi/ (a user signs in with Basic auth and then sends "Authorization: Token ..."),
        /// and the organiser's calls under eventapi/admin/ that fill the users, agenda, products and points.
        /// </summary>
        public static void MapEventApp(this IEndpointRouteBuilder api)
        {
            var users = new List<User>();
            var events = new List<Event>();
            var products = new List<Product>();
            var g = api.MapGroup("eventapi");

            User SignedIn(HttpRequest request) =>
                AuthenticationHeaderValue.TryParse(request.Headers.Authorization, out var auth) && auth.Scheme == "Token" && !string.IsNullOrEmpty(auth.Parameter)
                    ? users.FirstOrDefault(u => u.Token == auth.Parameter) : null;
            IResult Authorized(HttpRequest request, Func<User, IResult> answer) =>
                SignedIn(request) is User user ? answer(user) : Results.Unauthorized();

            g.MapPost("login/", (HttpRequest request) =>
            {
                if (!AuthenticationHeaderValue.TryParse(request.Headers.Authorization, out var auth) || auth.Scheme != "Basic" || auth.Parameter == null)
                    return Results.Unauthorized();
                var pair = Encoding.UTF8.GetString(Convert.FromBase64String(auth.Parameter)).Split(':', 2);
                var user = users.FirstOrDefault(u => u.username == pair[0] && pair.Length == 2 && u.password == pair[1]);
                if (user == null)
                    return Results.Unauthorized();
                user.Token = Guid.NewGuid().ToString("N");
                return Results.Ok(new { auth_token = user.Token, user.reset_password });
            });
            g.MapPost("change_password/", (HttpRequest request, NewPassword body) => Authorized(request, user =>
            {
                if (string.IsNullOrEmpty(body?.new_password))
                    return Results.BadRequest();
                user.password = body.new_password;
                user.reset_password = false;
                return Results.Ok();
            }));
            g.MapPost("logout/", (HttpRequest request) => Authorized(request, user =>
            {
                user.Token = null;
                return Results.Ok();
            }));
            g.MapGet("events/", (HttpRequest request) => Authorized(request, user => Results.Ok(events)));
            g.MapGet("products/", (HttpRequest request) => Authorized(request, user => Results.Ok(products)));
            g.MapGet("score_list/", (HttpRequest request) => Authorized(request, user => Results.Ok(user.Points)));
            g.MapGet("score/", (HttpRequest request) => Authorized(request, user => Results.Ok(new { score = user.Points.Sum(p => p.score) })));

            var admin = g.MapGroup("admin");
            admin.MapPost("users/", (User user) =>
            {
                if (string.IsNullOrEmpty(user.username) || string.IsNullOrEmpty(user.password) || users.Any(u => u.username == user.username))
                    return Results.Conflict();
                users.Add(new User { username = user.username, password = user.password, reset_password = user.reset_password });
                return Results.Ok();
            });
            admin.MapPost("events/", (Event e) =>
            {
                e.id = events.Count + 1;
                events.Add(e);
                return e;
            });
            admin.MapPost("products/", (Product p) =>
            {
                products.Add(p);
                return p;
            });
            admin.MapPost("score/", (NewPoint p) =>
            {
                var user = users.FirstOrDefault(u => u.username == p.username);
                if (user == null)
                    return Results.NotFound();
                var point = new Point { id = user.Points.Count + 1, score = p.score, description = p.description, created = DateTime.Now.ToString("s") };
                user.Points.Add(point);
                return Results.Ok(point);
            });
        }
    }
}
