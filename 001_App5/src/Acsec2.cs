/*
 * Handles sign-up from a form with a name, an access code and an optional email. A click with the
 * first two filled shows a confirmation whose wording depends on whether the email was given;
 * confirming passes the three texts to InsertUser on Cwep.aa. A result that parses as an integer
 * is saved as "idUser" in the "mycontact" preferences, which the reminder service polls, and Acth3
 * is opened with it; any other result is shown as the error text.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using System;
using static App5.Acth1;

namespace App5
{
    [Activity(Label = "")]
  public  class Acsec2 : Activity
    {
        /// <summary>
        /// x and y hold the two halves of the confirmation text and are rebuilt on each click.
        /// </summary>
        String x,y,x1;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            CUrl Cwep = new CUrl();
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.secu2);

            Button bt = FindViewById<Button>(Resource.Id.button1);
            EditText e1 = FindViewById<EditText>(Resource.Id.editText1);
            EditText e2 = FindViewById<EditText>(Resource.Id.editText3);
            EditText e3 = FindViewById<EditText>(Resource.Id.editText4);
            
            e1.RequestFocusFromTouch();

            bt.Click += delegate
            {

                // Only e1 and e2 are required; whitespace-only text counts as filled because the
                // test is against the empty string.
                if (e1.Text != "" && e2.Text != "")
                {
                    if (e3.Text == "") { x = "هل انت متأكد من رغبتك في استخدام هذا الاسم ورمزالدخول؟";
                        y = "\nملاحظة: عدم ادخالك للبريد الالكتروني سوف يحرمك من العديد من المميزات. \nاضغط موافق للاستمرار اواضغط كلا للمحاولة من جديد "; } else { x = "هل انت متأكد من رغبتك في استخدام هذا الاسم ورمزالدخول والبريد الالكتروني";
                        y = " \nاضغط موافق للاستمرار اواضغط كلا للمحاولة من جديد "; }
                    AlertDialog.Builder adb = new AlertDialog.Builder(this);
                    adb.SetTitle("تنبيه");
                    adb.SetMessage(x+y);

                    // Declining clears all three fields, the email included, so the user starts
                    // over.
                    adb.SetNeutralButton("كلا", (sender, ev) =>
                    {
                        
                        e1.Text = "";
                        e2.Text = "";
                       e3.Text = "";

                    });
                    adb.SetPositiveButton("موافق", (sender, ev) =>
                    {
                        string cs = Cwep.aa.InsertUser(e1.Text ,e2.Text,e3.Text).ToString();
                        // The result text itself is what gets stored and passed on; the parsed aa
                        // only tests that the call returned an id rather than a message.
                        if (Int32.TryParse(cs, out int aa))
                        {
                            // Commit writes synchronously, so the id is saved before Acth3 starts
                            // and before the service's next pass reads "idUser".
                            GetSharedPreferences("mycontact", FileCreationMode.Private).Edit().PutString("idUser", cs).Commit();
                            var second = new Intent(this, typeof(Acth3));
                            second.PutExtra("cs2_to3cs", cs);
                            StartActivity(second);
                            
                        }
                        else
                        {
                            AlertDialog.Builder adb1 = new AlertDialog.Builder(this);
                            adb1.SetTitle("تنبيه");
                            adb1.SetMessage(cs);
                            
                            adb1.SetNeutralButton("موافق", (sender1, ev1) =>
                            {

                            });
                            adb1.Show();
                        }

                    });
                    adb.Show();

                }
                else
                {

                    // Only the two required fields are cleared here; any email text stays.
                    e1.Text = "";
                    e2.Text = "";

                    AlertDialog.Builder adb = new AlertDialog.Builder(this);
                    adb.SetTitle("خطأ");
                    adb.SetMessage("يرجى كتابة اسم المستخدم ورمز الدخول على الاقل \nاضغط موافق للمحاولة من جديد ");
                    

                    adb.SetNeutralButton("موافق", (sender, ev) =>
                    {

                    });
                    adb.Show();

                }

            };
        }
        
    }
}
