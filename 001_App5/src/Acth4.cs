/*
 * Shows one child's name and routes to four screens for that child. The id comes in the "from6cs"
 * extra, and the name is fetched once through Cwep.aa.SelectChildName. Each button passes the id
 * as "from4cs" and the name as "ChildName" to Acth5, Acth7, acth8 or UpdateChild.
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
    public class Acth4 : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            CUrl Cwep = new CUrl();
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.h4);
            var tx1 = FindViewById<TextView>(Resource.Id.tx9); var bt1 = FindViewById<Button>(Resource.Id.ibt1);
            var bt2 = FindViewById<Button>(Resource.Id.h3tx12); var bt3 = FindViewById<Button>(Resource.Id.h4tx13); var bt4 = FindViewById<Button>(Resource.Id.h4tx14);
            // Create your application here
            string child_id = Intent.GetStringExtra("from6cs");
            // The fetched name is reused as the ChildName extra on every button, so the next
            // screens receive it without querying it again.
            tx1.Text = Cwep.aa.SelectChildName(Convert.ToInt32(child_id));
            // bt2 leads to Acth5, which reads the id from "from4cs".
            bt2.Click += delegate
            {
                Intent t4 = new Intent(this, typeof(Acth5));
                t4.PutExtra("from4cs",child_id);
                t4.PutExtra("ChildName", tx1.Text);
                this.StartActivity(t4);
            };
            bt1.Click += delegate
            {
                Intent t5 = new Intent(this, typeof(Acth7));
                t5.PutExtra("from4cs", child_id);
                t5.PutExtra("ChildName", tx1.Text);
                this.StartActivity(t5);
                
            };
            bt3.Click += delegate
            {
                Intent t6 = new Intent(this, typeof(acth8));
                t6.PutExtra("from4cs", child_id);
                t6.PutExtra("ChildName", tx1.Text);
                this.StartActivity(t6);
                
            };
            bt4.Click += delegate
            {
                Intent t4 = new Intent(this, typeof(UpdateChild));
                t4.PutExtra("from4cs", child_id);
                t4.PutExtra("ChildName", tx1.Text);
                this.StartActivity(t4);
                
            };



        }
    }
}
