// Stand-in for the child-health app's SOAP web service (not reachable here): parents, children, vaccines, appointments and medicines in memory, served by SoapCore.
using System.Data;
using System.Globalization;
using System.ServiceModel;
using System.Xml.Serialization;
using SoapCore;

namespace Server.Children
{
    /// <summary>The service's operations; a DataSet answer is named as the other answers are (SoapCore would name it after DataSet's own root).</summary>
    [ServiceContract(Namespace = "http://tempuri.org/")]
    public interface WebServiceChildren1114Soap
    {
        [OperationContract] string InsertUser(string userName, string userPass, string userEmail);
        [OperationContract] string InsertChild(int userId, string childName, int childHeight, int childWeight, DateTime childBrithday, string childNutitionType, bool childDiabetes);
        [OperationContract] void InsertVaccineChild(int childId);
        [OperationContract] string SelectChildName(int childId);
        [OperationContract] [return: XmlElement("SelectChidMonthAndDiabitesResult")] DataSet SelectChidMonthAndDiabites(int childId);
        [OperationContract] [return: XmlElement("SelectChildFoodResult")] DataSet SelectChildFood(int childId);
        [OperationContract] [return: XmlElement("SelectUserChildrenResult")] DataSet SelectUserChildren(int userId);
        [OperationContract] [return: XmlElement("SelectChildDataResult")] DataSet SelectChildData(int childId);
        [OperationContract] string UpdateChild(int childId, int childHeight, int childWeight, string childNutitionType, bool childDiabetes);
        [OperationContract] string DeletChild(int childId);
        [OperationContract] [return: XmlElement("SelectChildVaccineResult")] DataSet SelectChildVaccine(int childId);
        [OperationContract] string UpdateVaccineChild(int vaccineChildId, DateTime vaccineChildDate);
        [OperationContract] [return: XmlElement("SelectChildAttentionResult")] DataSet SelectChildAttention(int childId);
        [OperationContract] string InsertAttention(int childId, string attentionDetail, DateTime attentionDate);
        [OperationContract] string DeletChildAttention(int attentionId);
        [OperationContract] [return: XmlElement("SelectChildDrugResult")] DataSet SelectChildDrug(int childId);
        [OperationContract] string InsertDrug(int childId, string drugName, DateTime drugDate, DateTime drugDateStopTaking, int drugDoses);
        [OperationContract] string DeletDrug(int drugId);
        [OperationContract] void UpdateDrugTimeChildren(int userId);
        [OperationContract] [return: XmlElement("SelectBrodcastDrugResult")] DataSet SelectBrodcastDrug(int userId);
        [OperationContract] void ReseveNotificationDrug(int drugId);
        [OperationContract] [return: XmlElement("SelectBrodcastAttentionResult")] DataSet SelectBrodcastAttention(int userId);
        [OperationContract] void ReseveNotificationAttention(int attentionId);
        [OperationContract] [return: XmlElement("SelectBrodcastVaccineResult")] DataSet SelectBrodcastVaccine(int userId);
    }

    /// <summary>
    /// The service's rules. Dates go out as text "yyyy/MM/dd HH:mm:ss", which the app cuts by
    /// position; a reminder is due within the hour before its time and is answered until it is
    /// marked sent.
    /// </summary>
    public class ChildrenService : WebServiceChildren1114Soap
    {
        public const string Given = "تم", NotYet = "ليس الان", Expired = "انتهت المدة", Due = "حان الموعد";

        /// <summary>The vaccine schedule: each vaccine's due age in months; it can be given until a month later.</summary>
        static readonly (int Month, string Name)[] vaccines =
        {
            (0, "السل BCG"), (0, "التهاب الكبد ب - الجرعة الاولى"), (2, "الخماسي - الجرعة الاولى"), (2, "شلل الاطفال - الجرعة الاولى"),
            (4, "الخماسي - الجرعة الثانية"), (4, "شلل الاطفال - الجرعة الثانية"), (6, "الخماسي - الجرعة الثالثة"), (9, "الحصبة"),
            (12, "الحصبة والنكاف والحصبة الالمانية MMR"), (18, "الثلاثي وشلل الاطفال - جرعة منشطة")
        };

        /// <summary>Meals by the age (in months) they start at; foodTime 1 breakfast, 2 lunch, 3 dinner.</summary>
        static readonly (int FromMonth, int Time, string Detail)[] foods =
        {
            (6, 1, "حليب الام او الحليب الصناعي"), (6, 2, "هريس الخضار المسلوقة"), (6, 3, "هريس الفواكه"),
            (9, 1, "حليب مع حبوب الاطفال"), (9, 2, "خضار مهروسة مع اللحم او الدجاج"), (9, 3, "زبادي مع فاكهة مهروسة"),
            (12, 1, "بيضة مسلوقة مع خبز وحليب"), (12, 2, "ارز مع خضار ولحم مقطع"), (12, 3, "لبنة او جبنة مع خبز"),
            (24, 1, "حليب مع خبز وبيض او فول"), (24, 2, "طعام العائلة بقطع صغيرة"), (24, 3, "زبادي او حليب مع فاكهة")
        };

        static readonly TimeSpan Lead = TimeSpan.FromHours(1);

        class User { public int Id; public string Name, Pass, Email; }
        class Child { public int Id, UserId, Height, Weight; public string Name, Food; public DateTime Birth; public bool Diabetes; }
        class Vaccine { public int Id, ChildId; public string Name; public DateTime DueDate; public DateTime? GivenDate; }
        class Attention { public int Id, ChildId; public string Detail; public DateTime Date; public bool Sent; }
        class Drug { public int Id, ChildId, Doses; public string Name; public DateTime Next, Stop; public bool Sent; }

        readonly List<User> users = new List<User>();
        readonly List<Child> children = new List<Child>();
        readonly List<Vaccine> vaccineRows = new List<Vaccine>();
        readonly List<Attention> attentions = new List<Attention>();
        readonly List<Drug> drugs = new List<Drug>();
        int lastId;

        public static void Add(IServiceCollection services)
        {
            services.AddSoapCore();
            services.AddSingleton<WebServiceChildren1114Soap, ChildrenService>();
        }

        public static void Map(IApplicationBuilder app) =>
            app.UseSoapEndpoint<WebServiceChildren1114Soap>("/WebServiceChildren1114.asmx", new SoapEncoderOptions(), SoapSerializer.XmlSerializer);

        public string InsertUser(string userName, string userPass, string userEmail)
        {
            lock (this)
            {
                if (string.IsNullOrWhiteSpace(userName) || string.IsNullOrWhiteSpace(userPass))
                    return "يرجى كتابة اسم المستخدم ورمز الدخول";
                if (users.Any(u => u.Name == userName))
                    return "اسم المستخدم موجود مسبقا، اختر اسما اخر";
                var user = new User { Id = ++lastId, Name = userName, Pass = userPass, Email = userEmail };
                users.Add(user);
                return user.Id.ToString(CultureInfo.InvariantCulture);
            }
        }

        public string InsertChild(int userId, string childName, int childHeight, int childWeight, DateTime childBrithday, string childNutitionType, bool childDiabetes)
        {
            lock (this)
            {
                if (!users.Any(u => u.Id == userId))
                    return "المستخدم غير موجود";
                if (string.IsNullOrWhiteSpace(childName))
                    return "يرجى كتابة اسم الطفل";
                var child = new Child { Id = ++lastId, UserId = userId, Name = childName, Height = childHeight, Weight = childWeight, Birth = childBrithday, Food = childNutitionType, Diabetes = childDiabetes };
                children.Add(child);
                return child.Id.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>Makes the child's vaccine schedule from the reference list, once.</summary>
        public void InsertVaccineChild(int childId)
        {
            lock (this)
            {
                var child = children.FirstOrDefault(c => c.Id == childId);
                if (child != null && !vaccineRows.Any(v => v.ChildId == childId))
                    vaccineRows.AddRange(vaccines.Select(v => new Vaccine { Id = ++lastId, ChildId = childId, Name = v.Name, DueDate = child.Birth.Date.AddMonths(v.Month) }));
            }
        }

        public string SelectChildName(int childId)
        {
            lock (this)
                return children.FirstOrDefault(c => c.Id == childId)?.Name ?? "";
        }

        public DataSet SelectChidMonthAndDiabites(int childId)
        {
            lock (this)
                return Set("TableChildren", "childDiabetes childMonth", children.Where(c => c.Id == childId).Select(c => new object[] { c.Diabetes, Months(c.Birth) }));
        }

        /// <summary>The meals of the child's age band (the last band that started at or before its age).</summary>
        public DataSet SelectChildFood(int childId)
        {
            lock (this)
            {
                var child = children.FirstOrDefault(c => c.Id == childId);
                int band = child == null ? -1 : foods.Where(f => f.FromMonth <= Months(child.Birth)).Select(f => f.FromMonth).DefaultIfEmpty(-1).Max();
                return Set("TableFood", "foodTime foodDetail", foods.Where(f => f.FromMonth == band).Select(f => new object[] { f.Time, f.Detail }));
            }
        }

        public DataSet SelectUserChildren(int userId)
        {
            lock (this)
                return Set("TableChildren", "childName childId", children.Where(c => c.UserId == userId).Select(c => new object[] { c.Name, c.Id }));
        }

        public DataSet SelectChildData(int childId)
        {
            lock (this)
                return Set("TableChildren", "childName childHeight childWeight childNutitionType childDiabetes",
                    children.Where(c => c.Id == childId).Select(c => new object[] { c.Name, c.Height, c.Weight, c.Food, c.Diabetes }));
        }

        public string UpdateChild(int childId, int childHeight, int childWeight, string childNutitionType, bool childDiabetes)
        {
            lock (this)
            {
                var child = children.FirstOrDefault(c => c.Id == childId);
                if (child == null)
                    return "الطفل غير موجود";
                (child.Height, child.Weight, child.Food, child.Diabetes) = (childHeight, childWeight, childNutitionType, childDiabetes);
                return "تم تعديل بيانات الطفل";
            }
        }

        /// <summary>Deletes the child with its vaccines, appointments and medicines.</summary>
        public string DeletChild(int childId)
        {
            lock (this)
            {
                if (children.RemoveAll(c => c.Id == childId) == 0)
                    return "الطفل غير موجود";
                vaccineRows.RemoveAll(v => v.ChildId == childId);
                attentions.RemoveAll(a => a.ChildId == childId);
                drugs.RemoveAll(d => d.ChildId == childId);
                return "تم حذف بيانات الطفل";
            }
        }

        public DataSet SelectChildVaccine(int childId)
        {
            lock (this)
                return Set("TableVaccineChild", "childBrithday vaccineChildDate vaccineCase vaccineName vaccineChildId",
                    from v in vaccineRows join c in children on v.ChildId equals c.Id where c.Id == childId orderby v.DueDate, v.Id
                    select new object[] { c.Birth, v.DueDate, Case(v), v.Name, v.Id });
        }

        /// <summary>Given, else not yet due, else past the month it can be given in, else due now.</summary>
        static string Case(Vaccine v) =>
            v.GivenDate != null ? Given : v.DueDate > DateTime.Now ? NotYet : v.DueDate.AddMonths(1) < DateTime.Now ? Expired : Due;

        public string UpdateVaccineChild(int vaccineChildId, DateTime vaccineChildDate)
        {
            lock (this)
            {
                var vaccine = vaccineRows.FirstOrDefault(v => v.Id == vaccineChildId);
                if (vaccine == null)
                    return "اللقاح غير موجود";
                vaccine.GivenDate = vaccineChildDate;
                return "تم تسجيل اللقاح";
            }
        }

        public DataSet SelectChildAttention(int childId)
        {
            lock (this)
                return Set("TableAttention", "attentionDate attentionDetail attentionId",
                    attentions.Where(a => a.ChildId == childId).OrderBy(a => a.Date).Select(a => new object[] { a.Date, a.Detail, a.Id }));
        }

        public string InsertAttention(int childId, string attentionDetail, DateTime attentionDate)
        {
            lock (this)
            {
                if (!children.Any(c => c.Id == childId))
                    return "الطفل غير موجود";
                attentions.Add(new Attention { Id = ++lastId, ChildId = childId, Detail = attentionDetail, Date = attentionDate });
                return "تم حفظ الموعد";
            }
        }

        public string DeletChildAttention(int attentionId)
        {
            lock (this)
                return attentions.RemoveAll(a => a.Id == attentionId) == 0 ? "الموعد غير موجود" : "تم حذف الموعد";
        }

        public DataSet SelectChildDrug(int childId)
        {
            lock (this)
                return Set("TableDrug", "drugName drugDate durgId drugDateStopTaking",
                    drugs.Where(d => d.ChildId == childId).Select(d => new object[] { d.Name, d.Next, d.Id, d.Stop }));
        }

        /// <summary>drugDate is the first dose; the doses are spread over each day until drugDateStopTaking.</summary>
        public string InsertDrug(int childId, string drugName, DateTime drugDate, DateTime drugDateStopTaking, int drugDoses)
        {
            lock (this)
            {
                if (!children.Any(c => c.Id == childId))
                    return "الطفل غير موجود";
                if (drugDoses < 1)
                    return "عدد الجرعات يجب ان يكون واحدا على الاقل";
                drugs.Add(new Drug { Id = ++lastId, ChildId = childId, Name = drugName, Next = drugDate, Stop = drugDateStopTaking, Doses = drugDoses });
                return "تم حفظ الدواء";
            }
        }

        public string DeletDrug(int drugId)
        {
            lock (this)
                return drugs.RemoveAll(d => d.Id == drugId) == 0 ? "الدواء غير موجود" : "تم حذف الدواء";
        }

        /// <summary>Moves each passed dose of the parent's medicines on to the next one, until the last day; the next dose is to be reminded again.</summary>
        public void UpdateDrugTimeChildren(int userId)
        {
            lock (this)
                foreach (var drug in DrugsOf(userId))
                    while (drug.Next < DateTime.Now && drug.Next < drug.Stop)
                        (drug.Next, drug.Sent) = (drug.Next.AddHours(24.0 / drug.Doses), false);
        }

        public DataSet SelectBrodcastDrug(int userId)
        {
            lock (this)
                return Set("TableDrug", "childName drugName drugDate childId durgId",
                    from d in DrugsOf(userId) join c in children on d.ChildId equals c.Id where !d.Sent && d.Next <= d.Stop && IsDue(d.Next)
                    select new object[] { c.Name, d.Name, d.Next, c.Id, d.Id });
        }

        public void ReseveNotificationDrug(int drugId)
        {
            lock (this)
                drugs.Where(d => d.Id == drugId).ToList().ForEach(d => d.Sent = true);
        }

        public DataSet SelectBrodcastAttention(int userId)
        {
            lock (this)
                return Set("TableAttention", "childName attentionDetail attentionDate childId attentionId",
                    from a in attentions join c in children on a.ChildId equals c.Id where c.UserId == userId && !a.Sent && IsDue(a.Date)
                    select new object[] { c.Name, a.Detail, a.Date, c.Id, a.Id });
        }

        public void ReseveNotificationAttention(int attentionId)
        {
            lock (this)
                attentions.Where(a => a.Id == attentionId).ToList().ForEach(a => a.Sent = true);
        }

        public DataSet SelectBrodcastVaccine(int userId)
        {
            lock (this)
                return Set("TableVaccineChild", "childName vaccineName childId",
                    from v in vaccineRows join c in children on v.ChildId equals c.Id where c.UserId == userId && Case(v) == Due
                    select new object[] { c.Name, v.Name, c.Id });
        }

        IEnumerable<Drug> DrugsOf(int userId) => drugs.Where(d => children.Any(c => c.Id == d.ChildId && c.UserId == userId));

        static bool IsDue(DateTime time) => time >= DateTime.Now && time <= DateTime.Now + Lead;

        static int Months(DateTime birth)
        {
            var now = DateTime.Now;
            return (now.Year - birth.Year) * 12 + now.Month - birth.Month - (now.Day < birth.Day ? 1 : 0);
        }

        /// <summary>One table of text columns, as the app reads them by name.</summary>
        static DataSet Set(string table, string columns, IEnumerable<object[]> rows)
        {
            var data = new DataTable(table);
            foreach (var column in columns.Split(' '))
                data.Columns.Add(column);
            foreach (var row in rows)
                data.Rows.Add(row.Select(v => (object)(v is DateTime d ? d.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture) : Convert.ToString(v, CultureInfo.InvariantCulture))).ToArray());
            var set = new DataSet();
            set.Tables.Add(data);
            return set;
        }
    }
}
