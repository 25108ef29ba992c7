/*
 * Shows a child's name with two buttons: one opens the child's medicine list (drugTimecs) and the
 * other the appointment list (Ddatecs). The child id from "from4cs" is forwarded unchanged as
 * "from8cs", together with the displayed name. Both targets read the id and name under these keys.
 */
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
    public class acth8 : Activity
    {
        string child_id;
        CUrl Cwep = new CUrl();
        DataSet ds2 = new DataSet();
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.acHead8);
            TextView tx1 = FindViewById<TextView>(Resource.Id.TextChildname);
            Button btnSet1 = FindViewById<Button>(Resource.Id.btnSet1);
            Button btnSet2 = FindViewById<Button>(Resource.Id.btnSet11);
            // Kept as a string, because it is only passed on and never parsed here.
            child_id = Intent.GetStringExtra("from4cs");
           

            tx1.Text = Intent.GetStringExtra("ChildName");
            btnSet2.Click += delegate {
                Intent intent = new Intent(this, typeof(drugTimecs));
                intent.PutExtra("from8cs", child_id);
                intent.PutExtra("ChildName", tx1.Text);
                StartActivity(intent);
            };
            btnSet1.Click += delegate {
                Intent intent = new Intent(this, typeof(Ddatecs));
                intent.PutExtra("from8cs", child_id);
                intent.PutExtra("ChildName", tx1.Text);
                StartActivity(intent);
            };

        }




    }
}
