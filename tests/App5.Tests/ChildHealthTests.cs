/*
 * Drives the child-health activities on an AndroidHost.Host with text commands and checks the
 * screen text each one returns, from a parent registering through children, nutrition, vaccines,
 * appointments, medicines and notifications. The last two tests call WebServiceChildren1114
 * directly instead. The screen field keeps the last result, so assertions can read it again.
 * Restart swaps in a new Host without calling NewDevice, so the second host must find what the
 * first stored.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using App5.WebRefChild;
using Xunit;

namespace App5.Tests
{
    /// <summary>The child-health app from its first screen Acth1, against the service replacement.</summary>
    public class ChildHealthTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test starts with its own Host.
        /// </summary>
        AndroidHost.Host host = new AndroidHost.Host();
        string screen;

        /// <summary>
        /// Runs the commands in order and keeps only the last screen; given no commands, it returns
        /// the previous screen unchanged.
        /// </summary>
        string Run(params string[] commands)
        {
            foreach (var command in commands)
                screen = host.Run(command);
            return screen;
        }

        /// <summary>A new device starts on Acsec2; a parent registers and Acth3 opens.</summary>
        string StartAndRegister()
        {
            TestServer.NewDevice();
            Assert.StartsWith("activity #App5.Acsec2", host.Start("App5.Acth1"));
            // Enters a name and the code 1234, taps button1, then confirms the dialog; callers
            // expect Acth3 after it.
            return Run("type editText1 " + Session.NewName(), "type editText3 1234", "tap button1", "tap موافق");
        }

        /// <summary>
        /// Fills Acth3's child form: whole numbers in h3ed3 and h3ed4, a yyyy-MM-dd birth date
        /// picked in the dialog that h3tx10 opens, and the choices rd1 and r2. It then saves with
        /// ibt1 and confirms.
        /// </summary>
        string AddChild(string name, DateTime birth) =>
            Run("type aded1 " + name, "tap h3tx10", "type date " + birth.ToString("yyyy-MM-dd"), "tap OK", "type h3ed3 60", "type h3ed4 6", "tap rd1", "tap r2", "tap ibt1", "tap موافق");

        string Restart()
        {
            host = new AndroidHost.Host();
            return screen = host.Start("App5.Acth1");
        }

        [Fact]
        public void AParentRegistersAndAddsAChildWhoseHomeShowsItsName()
        {
            TestServer.NewDevice();
            host.Start("App5.Acth1");
            // A name with no code is refused with a message, and its dialog must be confirmed
            // before StartAndRegister begins again on a new device.
            Assert.Contains("يرجى كتابة اسم المستخدم ورمز الدخول", Run("type editText1 " + Session.NewName(), "tap button1"));
            Run("tap موافق");
            Assert.StartsWith("activity #App5.Acth3", StartAndRegister());

            // A birth date three days ahead is refused; the retry button returns to the form with
            // h3tx10 showing.
            Run("type aded1 Sara", "tap h3tx10", "type date " + DateTime.Today.AddDays(3).ToString("yyyy-MM-dd"), "tap OK");
            Assert.Contains("لقد قمت باختيار تاريخا في المستقبل", screen);
            Assert.Contains("TextView #h3tx10\n", Run("tap حاول من جديد"));

            // With 60.5 in h3ed3 the form stays on Acth3 and shows its error, while AddChild's 60
            // goes through.
            Run("type aded1 Sara", "tap h3tx10", "type date " + DateTime.Today.AddDays(-20).ToString("yyyy-MM-dd"), "tap OK", "type h3ed3 60.5", "type h3ed4 6", "tap rd1", "tap r2", "tap ibt1", "tap موافق");
            Assert.StartsWith("activity #App5.Acth3", screen);
            Assert.Contains("يرجى ادخال بيانات الطفل كاملة", screen);
            Run("tap موافق");
            Assert.StartsWith("activity #App5.Acth4", AddChild("Sara", DateTime.Today.AddDays(-20)));
            Assert.Contains("TextView #tx9 \"Sara\"", screen);
        }

        [Fact]
        public void TheChildrenListOpensEditsAndDeletesAChild()
        {
            // Back leaves Sara's Acth4 for the form again; after Restart both children must be
            // listed.
            StartAndRegister();
            AddChild("Sara", DateTime.Today.AddDays(-20));
            Run("back");
            AddChild("Omar", DateTime.Today.AddMonths(-18));
            Restart();
            Assert.Contains("\"Sara\"", screen);
            Assert.Contains("\"Omar\"", screen);

            Assert.Contains("TextView #tx9 \"Omar\"", Run("tap Omar"));
            Assert.Contains("EditText #editText4 \"60\"", Run("tap h4tx14"));
            // 75.5 in editText4 is refused, as 60.5 was at registration; 75 is saved and shows
            // again when the edit screen is reopened.
            Assert.Contains("الرجاء ملئ جميع البيانات", Run("type editText4 75.5", "tap button1"));
            Assert.Contains("تم تعديل بيانات الطفل", Run("tap اغلاق", "type editText4 75", "tap button1"));
            Assert.Contains("EditText #editText4 \"75\"", Run("tap اغلاق", "back", "tap h4tx14"));

            Run("back", "back", "tap testmenu1", "tap Omar");
            Assert.Contains("تم حذف بيانات الطفل", Run("tap نعم"));
            Assert.DoesNotContain("txtcolumn3row1 \"Omar\"", Run("tap اغلاق"));
            Assert.Contains("\"Sara\"", screen);
        }

        [Fact]
        public void NutritionAdviceIsMilkUnderSixMonthsAndMealsAtOneToTwoYears()
        {
            // At 20 days old the nutrition screen shows only a milk message and no list items; at
            // 18 months it lists meals from item 0 to at least item 5.
            StartAndRegister();
            AddChild("Sara", DateTime.Today.AddDays(-20));
            Assert.Contains("الغذاءالوحيد للطفل سيكون هو الحليب", Run("tap h3tx12"));
            Assert.DoesNotContain("item #", screen);

            Run("back", "back");
            AddChild("Omar", DateTime.Today.AddMonths(-18));
            Run("tap h3tx12");
            Assert.DoesNotContain("الحليب \\n", screen);
            Assert.Contains("item #0\n      TextView #textView1 \"الفطور\"", screen);
            Assert.Contains("ارز مع خضار ولحم مقطع", screen);
            Assert.Contains("item #5", screen);
        }

        [Fact]
        public void AVaccineRecordedAsGivenChangesItsState()
        {
            StartAndRegister();
            AddChild("Sara", DateTime.Today.AddDays(-20));
            // ibt1 on Acth4 leads to the vaccine table, where the BCG row's state cell
            // txtcolumn7row1 must hold one text before the vaccine is recorded and another after.
            Run("tap ibt1");
            Assert.Matches("\"السل BCG\"\n.*\n *TextView #txtcolumn7row1 \"حان الموعد\"", screen);
            Assert.Contains("لايمكن تلقي اللقاح", Run("tap الحصبة"));

            Run("tap اغلاق", "tap السل BCG", "tap نعم", "type date " + DateTime.Today.ToString("yyyy-MM-dd"), "tap OK");
            Assert.Contains("تم تسجيل اللقاح", screen);
            Assert.Matches("\"السل BCG\"\n.*\n *TextView #txtcolumn7row1 \"تم\"", Run("tap اغلاق"));
        }

        [Fact]
        public void AppointmentsAreAddedListedAndDeleted()
        {
            StartAndRegister();
            AddChild("Sara", DateTime.Today.AddDays(-20));
            // btnSet1 reaches the appointment list Ddatecs. Each appointment is added through
            // Menulocation with a date 2 or 3 days ahead, the time 9:15 and a note, and saving
            // returns to that list.
            Run("tap h4tx13", "tap btnSet1");
            foreach (var (day, note) in new[] { (2, "doctor"), (3, "dentist") })
            {
                Run("tap Menulocation", "tap adtx12", "type date " + DateTime.Today.AddDays(day).ToString("yyyy-MM-dd"), "tap OK");
                Run("tap tx11", "type time 9:15", "tap OK", "type aded1 " + note, "tap ibt1");
                Assert.Contains("تم حفظ الموعد", screen);
                Assert.StartsWith("activity #App5.Ddatecs", Run("tap اغلاق"));
            }
            Assert.Contains("\"doctor\"", screen);
            Assert.Contains("\"09:15\"", screen);

            Assert.Contains("تم حذف الموعد", Run("tap dentist", "tap نعم"));
            Assert.DoesNotContain("dentist", Run("tap اغلاق"));
            Assert.Contains("\"doctor\"", screen);
        }

        [Fact]
        public void MedicinesAreAddedListedOpenedAndDeleted()
        {
            StartAndRegister();
            AddChild("Sara", DateTime.Today.AddDays(-20));
            // btnSet11 reaches the medicine list drugTimecs; each medicine gets the time 20:00, 2
            // in adztvd3 and 3 in adztvd2.
            Run("tap h4tx13", "tap btnSet11");
            foreach (var drug in new[] { "Panadol", "Zinc" })
            {
                Run("tap Menulocation", "type aded1 " + drug, "tap adztvd4", "type time 20:00", "tap OK", "type adztvd3 2", "type adztvd2 3", "tap ibt1");
                Assert.Contains("تم حفظ الدواء", screen);
                Assert.StartsWith("activity #App5.drugTimecs", Run("tap اغلاق"));
            }
            Assert.Contains("\"Panadol\"", screen);

            Assert.Contains("TextView #textactivity122 \"Zinc\"", Run("tap Zinc"));
            // Opening Zinc must show the date two days from now in textactivity23, in yyyy/MM/dd.
            Assert.Contains("TextView #textactivity23 \"" + DateTime.Now.AddDays(2).ToString("yyyy/MM/dd"), screen);
            Assert.Contains("تم حذف الدواء", Run("tap btn122", "tap نعم"));
            Assert.DoesNotContain("Zinc", Run("tap اغلاق"));
            Assert.Contains("\"Panadol\"", screen);
        }

        [Fact]
        public void ARestartOpensTheStoredParentsChildrenAndADueVaccineRemindsWithANotification()
        {
            StartAndRegister();
            AddChild("Sara", DateTime.Today.AddDays(-20));

            // A restart on the same device skips registration and opens Acth6 with the stored
            // child.
            Assert.StartsWith("activity #App5.Acth6", Restart());
            Assert.Contains("\"Sara\"", screen);
            // Polls up to 20 times, half a second apart, 10 s in all; if the reminder never shows,
            // the assertion below fails with the screen as its message.
            for (int i = 0; i < 20 && !screen.Contains("[ السل BCG ]"); i++)
                Run("wait 0.5");
            var notification = Regex.Match(screen, "notification #(\\d+) \\[ السل BCG \\] \" الطفل Sara\"");
            Assert.True(notification.Success, screen);

            Assert.StartsWith("activity #App5.Acth7", Run("tap " + notification.Groups[1].Value));
            Assert.Contains("\"التهاب الكبد ب - الجرعة الاولى\"", screen);
            Assert.DoesNotContain("[ السل BCG ]", screen);
        }

        /// <summary>
        /// Starts a new device on the test server, then builds the client with an explicit Url.
        /// </summary>
        static WebServiceChildren1114 Service()
        {
            TestServer.NewDevice();
            return new WebServiceChildren1114 { Url = "http://service.example/WebServiceChildren1114.asmx" };
        }

        /// <summary>
        /// Reads one cell as text; a missing table or column throws and fails the test.
        /// </summary>
        static string Cell(System.Data.DataSet set, string table, int row, string column) => set.Tables[table].Rows[row][column].ToString();

        [Fact]
        public void TheServiceRefusesBadUsersAndDatesVaccinesFromBirth()
        {
            var service = Service();
            string name = Session.NewName();
            // InsertUser answers with the new id as text; anything that does not parse as an int
            // is a refusal, as for an empty password, a taken name, or a child for user -1.
            Assert.False(int.TryParse(service.InsertUser(name, "", ""), out _));
            int user = int.Parse(service.InsertUser(name, "1234", ""));
            Assert.False(int.TryParse(service.InsertUser(name, "5678", ""), out _));
            Assert.False(int.TryParse(service.InsertChild(-1, "Sara", 50, 4, DateTime.Today, "رضاعة طبيعية", false), out _));

            // Birth is today minus 2 months and 3 days, so 2 months after birth is today minus 3
            // days, the date row 2 must carry. Inserting the schedule twice must still leave 10
            // rows.
            int child = int.Parse(service.InsertChild(user, "Sara", 50, 4, DateTime.Today.AddMonths(-2).AddDays(-3), "رضاعة طبيعية", false));
            service.InsertVaccineChild(child);
            service.InsertVaccineChild(child);
            var vaccines = service.SelectChildVaccine(child);
            Assert.Equal(10, vaccines.Tables["TableVaccineChild"].Rows.Count);
            var cases = Enumerable.Range(0, 10).Select(i => Cell(vaccines, "TableVaccineChild", i, "vaccineCase")).ToList();
            Assert.Equal(new[] { "انتهت المدة", "انتهت المدة", "حان الموعد", "حان الموعد", "ليس الان" }, cases.Take(5));
            Assert.Equal(DateTime.Today.AddDays(-3).ToString("yyyy/MM/dd"), Cell(vaccines, "TableVaccineChild", 2, "vaccineChildDate").Substring(0, 10));
            // The broadcast query must return 2 rows, as many as the due states among the first
            // five.
            Assert.Equal(2, service.SelectBrodcastVaccine(user).Tables["TableVaccineChild"].Rows.Count);

            // Recording row 2 as given turns its state to the done text; the child counts as 2
            // months old and has no food rows yet.
            service.UpdateVaccineChild(int.Parse(Cell(vaccines, "TableVaccineChild", 2, "vaccineChildId")), DateTime.Today);
            Assert.Equal("تم", Cell(service.SelectChildVaccine(child), "TableVaccineChild", 2, "vaccineCase"));
            Assert.Equal("2", Cell(service.SelectChidMonthAndDiabites(child), "TableChildren", 0, "childMonth"));
            Assert.Equal(0, service.SelectChildFood(child).Tables["TableFood"].Rows.Count);
        }

        [Fact]
        public void RemindersFallDueWithinTheHourAndAreMarkedSentAndDosesMoveOn()
        {
            var service = Service();
            int user = int.Parse(service.InsertUser(Session.NewName(), "1234", ""));
            int child = int.Parse(service.InsertChild(user, "Sara", 50, 4, DateTime.Today.AddDays(-20), "رضاعة طبيعية", false));
            // Only the appointment 30 minutes ahead is due, not the one 3 hours ahead, and marking
            // it sent clears the list.
            var soon = DateTime.Now.AddMinutes(30);
            service.InsertAttention(child, "doctor", soon);
            service.InsertAttention(child, "dentist", DateTime.Now.AddHours(3));
            var due = service.SelectBrodcastAttention(user);
            Assert.Equal(1, due.Tables["TableAttention"].Rows.Count);
            // The date text holds the time at characters 11 to 15, after a 10-character date and a
            // space.
            Assert.Equal(soon.ToString("HH:mm"), Cell(due, "TableAttention", 0, "attentionDate").Substring(11, 5));
            service.ReseveNotificationAttention(int.Parse(Cell(due, "TableAttention", 0, "attentionId")));
            Assert.Equal(0, service.SelectBrodcastAttention(user).Tables["TableAttention"].Rows.Count);

            // The first dose was 5.5 h ago. Nothing is due until UpdateDrugTimeChildren runs;
            // after it the due dose is first plus 6 h, which is 30 minutes from now.
            var first = DateTime.Now.AddHours(-5.5);
            service.InsertDrug(child, "Panadol", first, DateTime.Now.AddDays(2), 4);
            Assert.Equal(0, service.SelectBrodcastDrug(user).Tables["TableDrug"].Rows.Count);
            service.UpdateDrugTimeChildren(user);
            var dose = service.SelectBrodcastDrug(user);
            Assert.Equal(first.AddHours(6).ToString("HH:mm"), Cell(dose, "TableDrug", 0, "drugDate").Substring(11, 5));
            service.ReseveNotificationDrug(int.Parse(Cell(dose, "TableDrug", 0, "durgId")));
            service.UpdateDrugTimeChildren(user);
            Assert.Equal(0, service.SelectBrodcastDrug(user).Tables["TableDrug"].Rows.Count);
        }
    }
}
