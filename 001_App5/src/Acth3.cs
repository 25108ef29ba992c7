/*
 * Registers a new child for the user whose id arrives in the "cs2_to3cs" extra. The user enters a
 * name, height and weight, picks a birth date through DatePickerFragment, picks a food type from
 * three radio buttons, and answers the diabetes question with two more. On confirmation the child
 * is sent to Cwep.aa.InsertChild. A numeric reply is taken as the new child id, which is given its
 * vaccines through InsertVaccineChild and then opened in Acth4. Any other reply is shown as the
 * message text.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace App5
{
    [Activity(Label = "")]			
    public class Acth3 : Activity
    {
        CUrl Cwep = new CUrl();
        /// <summary>
        /// Captured once when the activity is built, so every birth-date check compares against
        /// that moment rather than the current time.
        /// </summary>
        DateTime now1 = DateTime.Now;
        /// <summary>
        /// Written by the date callback even for a rejected date; only the cleared label stops such
        /// a date from being submitted.
        /// </summary>
        DateTime databirth11;
        Button button1; EditText edn; TextView time_display;
        TextView tvmilk; EditText edh;
        EditText edw; RadioGroup rdg1; RadioButton rd1; RadioButton rd2;
        RadioButton rd3;
        RadioButton rd4; RadioButton rd5;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.h3);
            // Create your application here  
            button1 = FindViewById<Button>(Resource.Id.ibt1);
            edn = FindViewById<EditText>(Resource.Id.aded1);
            time_display = FindViewById<TextView>(Resource.Id.h3tx10);
            tvmilk = FindViewById<TextView>(Resource.Id.h3tx11);
            edh = FindViewById<EditText>(Resource.Id.h3ed3);
            edw = FindViewById<EditText>(Resource.Id.h3ed4);
            rdg1 = FindViewById<RadioGroup>(Resource.Id.h3radg1);
            rd1 = FindViewById<RadioButton>(Resource.Id.rd1);
            rd2 = FindViewById<RadioButton>(Resource.Id.rd2);
            rd3 = FindViewById<RadioButton>(Resource.Id.rd3);
            rd4 = FindViewById<RadioButton>(Resource.Id.r1);
            rd5 = FindViewById<RadioButton>(Resource.Id.r2);
            int user_id = Convert.ToInt32(Intent.GetStringExtra("cs2_to3cs"));
            
            time_display.Click += delegate
            {
                var datePicker =
                    DatePickerFragment
                    .instance1(time1 =>
                    {

                        time_display.Text = time1.ToShortDateString();

                        databirth11 = time1;

                        // Accepts birth dates from five years ago up to now1. Example: a date six
                        // years back plus five years still lies before now1, so it is rejected; a
                        // future date fails the first test.
                        if ((time1 > now1) || (time1.AddYears(5) < now1))
                        {
                            string dilog;
                            if (time1 > now1) { dilog = "لقد قمت باختيار تاريخا في المستقبل  "; }
                            else { dilog = "لقد قمت باختيار تاريخ يشير الى ان عمر طفلك اكبر من 5 سنوات  "; }
                            // Clearing the label makes the save button refuse the form, because
                            // the button requires non-empty date text.
                            time_display.Text = "";
                            var builder1 = new AlertDialog.Builder(this);
                            builder1.SetTitle("خطأ");
                            builder1.SetMessage(dilog);
                            builder1.SetNeutralButton("حاول من جديد", delegate
                            {
                                return;


                            });
                            builder1.Show();
                        }

                    });

                datePicker.Show(FragmentManager, DatePickerFragment.tag1);
            };

            button1.Click += delegate
            {
                // The nested checks return only after showing the confirmation. If any field, the
                // food choice or the diabetes choice is missing, control falls through to the
                // error block below.
                if (edn.Text != "" && edh.Text != "" && edw.Text != "" && time_display.Text != "")
                {
                    if (rd1.Checked == true || rd2.Checked == true || rd3.Checked == true)
                    {
                        if (rd4.Checked == true || rd5.Checked == true)
                        {
                            var builder1 = new AlertDialog.Builder(this);
                            builder1.SetTitle("تنبيه");
                            builder1.SetMessage("هل انت متأكد من صحة البيانات \nاضغط موافق للاستمرار اواضغط كلا للمحاولة من جديد ");
                            builder1.SetNeutralButton("كلا", delegate
                            {
                                return;


                            });
                            builder1.SetPositiveButton("موافق", delegate
                            {
                                bool diabete;



                                // The earlier check guarantees that rd4 or rd5 is set, so false
                                // here means rd5 was chosen.
                                if (rd4.Checked == true)
                                {
                                    diabete = true;
                                }
                                else
                                {
                                    diabete = false;
                                }
                                string food;
                                // The food value sent is the visible text of the chosen radio
                                // button, not an index.
                                if (rd1.Checked == true)
                                {
                                    food = rd1.Text;
                                }
                                else if (rd2.Checked == true)
                                {
                                    food = rd2.Text;
                                }
                                else
                                {
                                    food = rd3.Text;
                                }
                                string child_name;
                                
                                    child_name = edn.Text;
                                  

                                    // Height and weight must be whole numbers; anything else
                                    // shows the error dialog instead.
                                    int height, weight;
                                    if (!int.TryParse(edh.Text, out height) || !int.TryParse(edw.Text, out weight))
                                    {
                                        var builder3 = new AlertDialog.Builder(this);
                                        builder3.SetTitle("خطأ");
                                        builder3.SetMessage("يرجى ادخال بيانات الطفل كاملة \nاضغط موافق للمحاولة من جديد ");
                                        builder3.SetNeutralButton("موافق", delegate { return; });
                                        builder3.Show();
                                        return;
                                    }
                                    string result = Cwep.aa.InsertChild(user_id, child_name, height, weight, databirth11, food.ToString(), diabete);

                                    int n;
                                    // InsertChild reports success by returning the new id as a
                                    // string; any reply that parses as an int is treated as that
                                    // id.
                                    bool isNumeric = int.TryParse(result, out n);
                                    if (isNumeric)
                                    {
                                        int child_id = Convert.ToInt32(result);
                                        // The vaccine records are created with the same id right
                                        // after the child, before Acth4 opens.
                                        Cwep.aa.InsertVaccineChild(child_id);
                                        Intent t21 = new Intent(this, typeof(Acth4));
                                        // Acth4 reads this id under the "from6cs" key.
                                        t21.PutExtra("from6cs", child_id.ToString());
                                        this.StartActivity(t21);
                                    }
                                    else
                                    {
                                        var builder2 = new AlertDialog.Builder(this); builder2.SetTitle("تنبيه");
                                        builder2.SetMessage(result); builder2.SetNeutralButton("اغلاق", delegate
                                        {
                                            return;

                                        });
                                        builder2.Show();

                                    }

                                

                            });
                            builder1.Show();
                            return;
                        }
                    }
                }

                {

                    // One shared error dialog covers every missing input on the form.
                    var builder1 = new AlertDialog.Builder(this);
                    builder1.SetTitle("خطأ");
                    builder1.SetMessage("يرجى ادخال بيانات الطفل كاملة \nاضغط موافق للمحاولة من جديد ");
                    builder1.SetNeutralButton("موافق", delegate
                    {
                        return;


                    });
                    builder1.Show();
                }

            };

        }


    }

}
