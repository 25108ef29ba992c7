/*
 * Collects a future date, a time and a text for one child and saves them as an appointment through
 * Cwep.aa.InsertAttention. The date fragment writes dtime and the date label, the time dialog
 * writes hour1 and minute1 and the time label, and the save button combines them. A date must be
 * picked before the time dialog opens, because UpdateDisplay checks the time against dtime's day.
 * After the reply is closed, the activity finishes and opens Ddatecs for the same child.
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
    public class Acadd_Ddate : Activity
    {
        CUrl Cwep = new CUrl();
        /// <summary>
        /// Read from the "Ddatecs" extra and passed on to both the insert and the next activity.
        /// </summary>
        int child_id;
        TextView time_display;
        /// <summary>
        /// Its text doubles as state: the placeholder "dd/MM/yyyy" means no valid date has been
        /// chosen yet.
        /// </summary>
        TextView tvd;
        int hour1, minute1;
        DataSet ds2 = new DataSet();
        DateTime dtime;
        /// <summary>
        /// The same field is passed to ShowDialog and checked in OnCreateDialog, so the two always
        /// match.
        /// </summary>
        int idTimeDilog;
        string xdilog;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.add_Ddate);

            time_display = FindViewById<TextView>(Resource.Id.tx11); tvd = FindViewById<TextView>(Resource.Id.adtx12);
            EditText edt1 = FindViewById<EditText>(Resource.Id.aded1);
            Button ibt = FindViewById<Button>(Resource.Id.ibt1);
            TextView textVname = FindViewById<TextView>(Resource.Id.tx6);
            child_id = Convert.ToInt32(Intent.GetStringExtra("Ddatecs"));
            textVname.Text = Intent.GetStringExtra("ChildName");
            tvd.Text = "dd/MM/yyyy";
            hour1 = 0; minute1 = 0;


            time_display.Click += delegate
            {
                // A date is required first; otherwise UpdateDisplay would compare the time against
                // a dtime that was never set.
                if (tvd.Text != "dd/MM/yyyy")
                { ShowDialog(idTimeDilog); }
                else
                {
                    var builder = new AlertDialog.Builder(this);
                    builder.SetTitle("خطأ"); builder.SetMessage("الرجاء قم بادخال التاريخ اولا");
                    builder.SetNeutralButton("حاول من جديد", delegate
                    {
                        return;


                    });
                    builder.Show();
                }

            };


            tvd.Click += delegate
            {
                var datePicker =
                    DatePickerFragment
                         .instance1(delegate (DateTime time1)
                         {


                             // Only the date parts are compared, so today is accepted and any
                             // earlier day resets the label to the placeholder.
                             if (time1.Date < DateTime.Now.Date)
                             {
                                 tvd.Text = "dd/MM/yyyy";
                                 var builder1 = new AlertDialog.Builder(this);
                                 builder1.SetTitle("خطأ");
                                 builder1.SetMessage("لقد قمت باختيار تاريخا مضى  ");
                                 builder1.SetNeutralButton("حاول من جديد", delegate
                                 {
                                     return;


                                 });
                                 builder1.Show();
                             }
                             else
                             {
                                 tvd.Text = time1.ToShortDateString();

                                 // dtime holds midnight of the chosen day here; the hours and
                                 // minutes are added only when the form is saved.
                                 dtime = time1;
                             }
                         });

                datePicker.Show(FragmentManager, DatePickerFragment.tag1);
            };
            ibt.Click += delegate
            {
                // "00:00" is what UpdateDisplay writes when it rejects a time, so that text counts
                // as no time chosen.
                if (time_display.Text == "00:00" || tvd.Text == "dd/MM/yyyy" || edt1.Text == "")
                {
                    var builder1 = new AlertDialog.Builder(this);
                    builder1.SetTitle("تنبيه");
                    builder1.SetMessage("الرجاء قم بادخال جميع البيانات");
                    builder1.SetNeutralButton("اغلاق", delegate
                    {
                        return;


                    });
                    builder1.Show();

                    return;
                }
                // Example: the chosen day at midnight plus hour1 15 and minute1 40 gives that day
                // at 15:40, which is the moment sent to InsertAttention.
                dtime = dtime.AddHours(hour1);
                dtime = dtime.AddMinutes(minute1);
                var builder = new AlertDialog.Builder(this);
                builder.SetTitle("تنبيه"); builder.SetMessage(Cwep.aa.InsertAttention(child_id, edt1.Text, dtime));
                builder.SetNeutralButton("اغلاق", delegate
                {
                    // Finish removes this form before Ddatecs starts, so going back from Ddatecs
                    // does not return to the filled form.
                    this.Finish();
                    Intent t = new Intent(this, typeof(Ddatecs));
                    t.PutExtra("from8cs", child_id.ToString());
                    t.PutExtra("ChildName", textVname.Text);
                    this.StartActivity(t);

                });
                builder.Show();


            };


        }
        private void UpdateDisplay()
        {
            // Only the minutes are padded, so 9 hours and 5 minutes display as "9:05".
            String aTime = String.Format("{0}:{1}", hour1, minute1.ToString().PadLeft(2, '0'));



            // The hour and minute are parsed as a time-only string, which yields today at that
            // time, and compared with now. A past time is rejected only when the chosen day is
            // today; for a later day any time is shown.
            if (DateTime.Compare(Convert.ToDateTime(hour1.ToString() + ":" + minute1.ToString()), DateTime.Now) < 0)
            {
                if (dtime.Date == DateTime.Now.Date)
                {
                    time_display.Text = "00:00";
                    var builder1 = new AlertDialog.Builder(this);
                    builder1.SetTitle("خطأ");
                    builder1.SetMessage("لقد قمت باختيار وقت مضى");
                    builder1.SetNeutralButton("حاول من جديد", delegate
                    {
                        return;
                    });
                    builder1.Show();
                }
                else
                {
                    time_display.Text = aTime;



                }



            }

            else
            {

                time_display.Text = aTime;


            }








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


                // Opens at the last picked hour and minute, 0 and 0 at first, in 12-hour mode (the
                // false argument).
                return new TimePickerDialog(this, TimePickerCallback, hour1, minute1, false);



            }

            return null;

        }

    }
}
