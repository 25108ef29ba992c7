/*
 * Shows one medicine's name and end date for a child and lets the user delete it. Extras from
 * drugTimecs supply the child id, medicine id, name and end date. The button asks for
 * confirmation. "No" goes back to drugTimecs. "Yes" calls DeletDrug, shows its result and then
 * goes back to drugTimecs. Both paths pass the child id and name again, because drugTimecs
 * finished itself when it opened this screen.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using App5.WebRefChild;

namespace App5
{
    [Activity(Label = "")]			
    public class drugOpreation : Activity
    {
        CUrl Cwep = new CUrl();


        int child_id;
        int drug_id;
        string drugdi;
        string dtdrug;
        
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.HaeedDrugUp);
            Button btnbk = FindViewById<Button>(Resource.Id.btn122);
           
            TextView txtName = FindViewById<TextView>(Resource.Id.textactivity122);
            TextView txtdrugend = FindViewById<TextView>(Resource.Id.textactivity23);
            TextView textVname = FindViewById<TextView>(Resource.Id.TextChildname);

            // Convert.ToInt32 gives 0 for a missing extra, and the same holds for idDrug below.
            child_id = Convert.ToInt32(Intent.GetStringExtra("drugcs"));
            drug_id = Convert.ToInt32(Intent.GetStringExtra("idDrug"));
            drugdi = Intent.GetStringExtra("Drugname");
            // Keeps the leading ten characters of the end-date text, which must be at least that
            // long or Substring throws.
            dtdrug = (Intent.GetStringExtra("DrugEndDate")).ToString().Substring(0, 10);
            
            txtName.Text = drugdi;
            txtdrugend.Text = dtdrug ;
            textVname.Text = Intent.GetStringExtra("ChildName");

            

            btnbk.Click += delegate {
                AlertDialog.Builder alert = new AlertDialog.Builder(this);
                alert.SetTitle("تنبيه");
                alert.SetMessage("هل تود حذف وقت الدواء");
                alert.SetNeutralButton("لا", (a, b) =>
                {
                    // Finishing first keeps this screen from staying beneath the new list.
                    Finish();
                    Intent intent1 = new Intent(this, typeof(drugTimecs));
                    intent1.PutExtra("from8cs", child_id.ToString());
                    intent1.PutExtra("ChildName", textVname.Text);
                    StartActivity(intent1);
                    return;
                }
                );
                alert.SetNegativeButton("نعم", delegate
                {

                    AlertDialog.Builder a = new AlertDialog.Builder(this);
                    a.SetTitle("تنبيه");
                    a.SetMessage(Cwep.aa.DeletDrug(Convert.ToInt32(drug_id)));
                    a.SetNeutralButton("اغلاق", (c, b) =>
                    {
                        Finish();
                        // A new drugTimecs reruns its service query, so the deleted medicine is
                        // gone from the list.
                        Intent intent11 = new Intent(this, typeof(drugTimecs));
                        intent11.PutExtra("from8cs", child_id.ToString());
                        intent11.PutExtra("ChildName", textVname.Text);
                        StartActivity(intent11);
                        return;
                    }
                    );
                    a.Show();
                    
                });
                alert.Show();
            };

           



        }


    }
}
