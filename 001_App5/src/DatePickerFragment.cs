/*
 * Shows a date picker that opens on today and passes the chosen date to a callback set through
 * instance1.
 */
using System;

using Android.App;

namespace App5
{
    public class DatePickerFragment : DialogFragment, DatePickerDialog.IOnDateSetListener
    {

        public static readonly string tag1 = "X:" + typeof(DatePickerFragment).Name.ToUpper();



        /// <summary>
        /// Defaults to a no-op, so OnDateSet can invoke it even when the fragment is created
        /// without instance1.
        /// </summary>
        Action<DateTime> dsh = delegate (DateTime e) { return; };


        public static DatePickerFragment instance1(Action<DateTime> odsted)
        {
            return new DatePickerFragment
            {
                dsh = odsted
            };
        }




        public override Dialog OnCreateDialog(Android.OS.Bundle savedInstanceState)
        {


            DateTime currently = DateTime.Now;
            return new DatePickerDialog(Activity,
                                        this,
                                        currently.Year,
                                        currently.Month - 1,
                                        currently.Day);
        }
        public void OnDateSet(Android.Widget.DatePicker view, int year1, int month1, int day1)
        {
            // Android months are zero-based, so month1 + 1 gives the .NET month; for example,
            // March arrives as 2 and becomes 3. The resulting date is at midnight.
            DateTime selectedDate = new DateTime(year1, month1 + 1, day1);
            Android.Util.Log.Debug(tag1, selectedDate.ToLongDateString());
            dsh(selectedDate);

        }


    }
}
