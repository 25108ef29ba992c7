/*
 * Lets the user edit one child's stored height, weight, feeding type and diabetes flag. OnCreate
 * loads the child by the id passed from the previous screen, fills the fields and radio buttons,
 * and records their combined text. The button handler rebuilds that text from the current form and
 * sends an update only when it has changed and height and weight parse as integers, reporting the
 * outcome in a dialog.
 */
using System;
using System.Data;
using Android.App;
using Android.OS;
using Android.Widget;

namespace App5
{

    [Activity(Label = "")]
    public class UpdateChild : Activity
    {
        CUrl Cwep =new CUrl();
        DataSet ds1 = new DataSet();
        Button button1;
        TextView txname;
        EditText edh;
        EditText edw;
        RadioButton rd1, rd2, rd3,rd4,rd5;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.upchild);

            button1 = FindViewById<Button>(Resource.Id.button1);
            txname = FindViewById<TextView>(Resource.Id.textView1);
            edh = FindViewById<EditText>(Resource.Id.editText4);
            edw = FindViewById<EditText>(Resource.Id.editText5);
            rd1 = FindViewById<RadioButton>(Resource.Id.radioButton1);
            rd2 = FindViewById<RadioButton>(Resource.Id.radioButton2);
            rd3 = FindViewById<RadioButton>(Resource.Id.radioButton3);
            rd4 = FindViewById<RadioButton>(Resource.Id.radioButton4);
            rd5 = FindViewById<RadioButton>(Resource.Id.radioButton5);

            // A missing extra gives null, which Convert.ToInt32 turns into 0; non-numeric text
            // throws here.
            int child_id = System.Convert.ToInt32(Intent.GetStringExtra("from4cs"));
            string checkUpdate = "",checkUpdate1="";
            ds1 = Cwep.aa.SelectChildData(child_id);

            // At least one row is expected in TableChildren; only the first row is read.
            txname.Text = ds1.Tables["TableChildren"].Rows[0]["childName"].ToString();
            edh.Text = ds1.Tables["TableChildren"].Rows[0]["childHeight"].ToString();
            edw.Text = ds1.Tables["TableChildren"].Rows[0]["childWeight"].ToString();
            // Snapshot of the loaded form: height 75 and weight 9 give "759", followed by the
            // feeding and diabetes labels; the click handler compares against it.
            checkUpdate = edh.Text + edw.Text;
            // A stored type matching none of the three labels leaves every feeding button
            // unchecked and adds nothing to the snapshot.
            switch (ds1.Tables["TableChildren"].Rows[0]["childNutitionType"].ToString())
                {case "رضاعة طبيعية": rd1.Checked = true;checkUpdate += rd1.Text; break;
                case "رضاعة صناعية": rd2.Checked = true; checkUpdate += rd2.Text; break;
                case "رضاعة مختلطة": rd3.Checked = true; checkUpdate += rd3.Text; break;

            }
            if (Convert.ToBoolean(ds1.Tables["TableChildren"].Rows[0]["childDiabetes"])) {
                rd4.Checked = true;checkUpdate += rd4.Text;

            }
            else {
                rd5.Checked = true; checkUpdate += rd5.Text;
            }

            button1.Click += (e, i) =>
            {
                checkUpdate1 = edh.Text + edw.Text;
                string food;bool diabete;
                 // With neither rd1 nor rd2 checked, rd3's label is used, so the rebuilt text then
                 // differs from a snapshot that had no feeding label.
                 if (rd1.Checked) {food = rd1.Text;checkUpdate1 += rd1.Text; }
                else if (rd2.Checked) { food = rd2.Text; checkUpdate1 += rd2.Text; }
                else { food = rd3.Text; checkUpdate1 += rd3.Text; }
                 if (rd4.Checked) { diabete =true; checkUpdate1 += rd4.Text; }
                else { diabete = false; checkUpdate1 += rd5.Text; }

               string  x;
                // The values are sent only if they differ from the loaded ones and both height and
                // weight are filled in; height and weight must be whole numbers, otherwise the
                // fill-in message is shown.
                int h, w;
                // Single & evaluates every operand, so both TryParse calls always run and h and w
                // are definitely assigned inside the block.
                if (checkUpdate != checkUpdate1 & edh.Text!="" &edw.Text!="" & int.TryParse(edh.Text, out h) & int.TryParse(edw.Text, out w))
                {
                    // Whatever UpdateChild returns is shown as text in the dialog below.
                    x = Cwep.aa.UpdateChild(child_id, h, w, food, diabete).ToString();
                }
                else if (checkUpdate == checkUpdate1 & edh.Text != "" & edw.Text != "") { x = "لم تقم بتغيير اي بيانات! "; }
                else { x = "الرجاء ملئ جميع البيانات"; }

                AlertDialog.Builder adb = new AlertDialog.Builder(this);
                adb.SetTitle("تنبيه");
                adb.SetMessage(x);
                 adb.SetNeutralButton("اغلاق", (sender, ev) =>
                {
                
                });
                adb.Show();

            };
        }
        public UpdateChild() { }
    }
}
