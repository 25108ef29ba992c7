// Stand-in for the licence checker's verification service (SQLRest restcontrol, not reachable here): professions, licence holders and exam results in memory, added over POST licences/*.
namespace Server
{
    public static class LicenceApi
    {
        public class Profession
        {
            public string description, code;
        }

        public class Holder
        {
            public string code, license, fname, lname, mname = "", legal, photo;
            public DateTime birth_dt, reg_dt, dateEXP;
        }

        public class Rating
        {
            public string code, applic_no, f_name, l_name, m_name = "", gen_ave, remarks;
            public DateTime exam_dt, birth_dt;
            public Grade[] grades = new Grade[0];
        }

        public class Grade
        {
            public string description, grade;
        }

        const string NotFound = "No record found.";

        public static void MapLicences(this IEndpointRouteBuilder app)
        {
            var professions = new List<Profession>();
            var holders = new List<Holder>();
            var ratings = new List<Rating>();
            var gate = new object();

            var admin = app.MapGroup("licences");
            admin.MapPost("professions", (Profession p) => Add(gate, professions, p));
            admin.MapPost("holders", (Holder h) => Add(gate, holders, h));
            admin.MapPost("ratings", (Rating r) => Add(gate, ratings, r));

            var rest = app.MapGroup("SQLRest/index.php/restcontrol");
            Form(rest, gate, "loadProfession", f => professions.ToList());
            Form(rest, gate, "loadExamDate", f =>
            {
                var dates = ratings.Where(r => r.code == f["Pcode"]).Select(r => r.exam_dt).Distinct().OrderBy(d => d).Select(d => (object)new { exam_dt = d }).ToList();
                return dates.Count > 0 ? dates : new List<object> { new { message = NotFound } };
            });
            Form(rest, gate, "byName", f => Card(holders.FirstOrDefault(h => h.code == f["Pcode"] && Same(h.fname, f["FName"]) && Same(h.lname, f["LName"])), professions));
            // The barcode's search sends no birth date.
            Form(rest, gate, "byLicense", f => Card(holders.FirstOrDefault(h => h.code == f["Pcode"] && h.license == f["License"]
                && (!f.ContainsKey("BDate") || $"{h.birth_dt:yyyy-MM-dd}" == f["BDate"])), professions));
            Form(rest, gate, "byRating", f =>
            {
                var r = ratings.FirstOrDefault(r => r.code == f["Pcode"] && r.applic_no == f["AppNo"] && Same(r.f_name, f["FName"]) && Same(r.l_name, f["LName"])
                    && $"{r.exam_dt:yyyy-MM}-01" == f["ExamDate"] && $"{r.birth_dt:yyyy-MM-dd}" == f["BDate"]);
                return r == null ? new { message = NotFound } : new { id = ratings.IndexOf(r).ToString(), r.f_name, r.l_name, r.m_name, r.applic_no, r.gen_ave, r.remarks, r.grades };
            });
        }

        static int Add<T>(object gate, List<T> list, T item)
        {
            lock (gate)
            {
                list.Add(item);
                return list.Count;
            }
        }

        /// <summary>A form post of the service: without mykey it is refused.</summary>
        static void Form(RouteGroupBuilder rest, object gate, string name, Func<IFormCollection, object> answer)
        {
            rest.MapPost(name, async (HttpRequest request) =>
            {
                var form = request.HasFormContentType ? await request.ReadFormAsync() : FormCollection.Empty;
                if (string.IsNullOrEmpty(form["mykey"]))
                    return Results.StatusCode(403);
                lock (gate)
                    return Results.Json(answer(form));
            });
        }

        static bool Same(string a, string b) => string.Equals(a?.Trim(), b?.Trim(), StringComparison.OrdinalIgnoreCase);

        static object Card(Holder h, List<Profession> professions) => h == null ? new { message = NotFound } : new
        {
            h.photo, h.fname, h.lname, h.mname, h.legal, h.birth_dt,
            description = professions.FirstOrDefault(p => p.code == h.code)?.description,
            h.reg_dt, renew_yr = h.dateEXP.Year.ToString(), h.dateEXP,
            status = h.dateEXP < DateTime.Today ? "Expired" : "Active"
        };
    }
}
