/*
 * Records a medicine for one child: a name, a daily start time, a number of days and a per-day
 * count, saved through Cwep.aa.InsertDrug. The time dialog fills hour1 and minute1 through
 * TimePickerCallback and UpdateDisplay. The save button adds them to today's date in timedrug.
 * After the reply is closed, the activity finishes and opens drugTimecs for the same child.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System.Data;

namespace App5
{
    [Activity(Label = "")]
    public class Acadd_drug : Activity
    {
        CUrl Cwep = new CUrl();
        int child_id;
        DateTime timedrug;
        /// <summary>
        /// Set only by TimePickerCallback; they stay 0 until a time is picked.
        /// </summary>
        int hour1, minute1;
        TextView time_display;
        DataSet ds2 = new DataSet();
        int idTimeDilog;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.add_drug);
            EditText edt1 = FindViewById<EditText>(Resource.Id.aded1);
            TextView textVname = FindViewById<TextView>(Resource.Id.tx8);
            EditText edtNtime = FindViewById<EditText>(Resource.Id.adztvd2);
            Button ibt = FindViewById<Button>(Resource.Id.ibt1);
            time_display = FindViewById<TextView>(Resource.Id.adztvd4); EditText edtnumDay = FindViewById<EditText>(Resource.Id.adztvd3);

            child_id = Convert.ToInt32(Intent.GetStringExtra("drugcs"));
            // Starts at midnight today, so the picked hour and minute can be added as offsets when
            // the form is saved.
            timedrug = DateTime.Now.Date;
            textVname.Text = Intent.GetStringExtra("ChildName");

            time_display.Click += delegate
            {
                {
                    ShowDialog(idTimeDilog);


                }

            };
            ibt.Click += delegate
            {
                // All four fields are required, and the day and dose counts must be whole numbers;
                // otherwise the fill-in message is shown.
                int numDay, nTime;
                if (edtnumDay.Text == "" || edt1.Text == "" || time_display.Text == "00:00" || edtNtime.Text == "" || !int.TryParse(edtnumDay.Text, out numDay) || !int.TryParse(edtNtime.Text, out nTime))
                {
                    var builder1 = new AlertDialog.Builder(this);
                    builder1.SetTitle("تنبيه");
                    builder1.SetMessage("الرجاء قم بملئ البيانات");
                    builder1.SetNeutralButton("اغلاق", delegate
                    {
                        return;


                    });
                    builder1.Show();
                }
                else
                {
                    // Example: picking 8:30 turns today's midnight into today at 08:30, the start
                    // time that is sent.
                    timedrug = timedrug.AddHours(hour1);
                    timedrug = timedrug.AddMinutes(minute1);

                    var builder = new AlertDialog.Builder(this);
                    // The end moment is now plus the entered number of days, for example seven
                    // days from now for an input of 7; nTime is passed as entered.
                    builder.SetTitle("تنبيه"); builder.SetMessage(Cwep.aa.InsertDrug(child_id, edt1.Text, timedrug, DateTime.Now.AddDays(numDay), nTime));
                    builder.SetNeutralButton("اغلاق", delegate
                    {
                        this.Finish();
                        Intent t = new Intent(this, typeof(drugTimecs));
                        t.PutExtra("from8cs", child_id.ToString());
                        t.PutExtra("ChildName", textVname.Text);
                        this.StartActivity(t);
                    });
                    builder.Show();
                }
            };

        }
        private void UpdateDisplay()
        {
            String aTime = String.Format("{0}:{1}", hour1, minute1.ToString().PadLeft(2, '0'));
            int compareValue = DateTime.Compare(DateTime.Now, Convert.ToDateTime(hour1.ToString() + ":" + minute1.ToString()));



            // The label always takes the picked time; no past-time check is applied here.
            time_display.Text = aTime;

        }
        void TimePickerCallback(object sender, TimePickerDialog.TimeSetEventArgs e)
        {

            hour1 = e.HourOfDay;

            minute1 = e.Minute;

            UpdateDisplay();

        }

        protected override Dialog OnCreateDialog(int id)
        {

            if (id == idTimeDilog)
            {


                // Reopens at the last picked time, 0:00 at first, in 12-hour mode.
                return new TimePickerDialog(this, TimePickerCallback, hour1, minute1, false);



            }

            return null;

        }

    }
}
