/*
 * Lists the children of the user whose id arrives in the "fromAc6" extra and lets that user delete
 * one after confirming. OnCreate loads the children through Cwep.aa.SelectUserChildren into the
 * TableItemChildren list that backs the adapter. OnListItemClick reads the same list by the tapped
 * position, so the list and the ListView must keep the same order. A confirmed delete shows the
 * reply from DeletChild, and the activity is recreated when that dialog closes so the list is
 * rebuilt.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;
using System.Data;

namespace App5
{
    [Activity(Label = "")]
    public class AcDeletChild : Activity
    {
        CUrl Cwep = new CUrl();
        DataSet ds1 = new DataSet();
        /// <summary>
        /// Shared between OnCreate and the click handler; a ListView position indexes directly into
        /// this list.
        /// </summary>
        List<TableItemChildren> TableItemChildren;
        int check_child; int user_id;
        protected override void OnCreate(Bundle savedInstanceState)
        {

            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.DeletChild);
            ListView lv = FindViewById<ListView>(Resource.Id.DcListViewChild);
            user_id = Convert.ToInt32(Intent.GetStringExtra("fromAc6"));
            var listview = FindViewById<ListView>(Resource.Id.DcListViewChild);
            ds1 = Cwep.aa.SelectUserChildren(user_id);

            TableItemChildren = new List<TableItemChildren>();
            // With no rows, a single placeholder item is added instead, so the list is never empty
            // and the click handler can recognise that item by its name.
            if (ds1.Tables["TableChildren"].Rows.Count > 0)
            {
                for (int i = 0; i < ds1.Tables[0].Rows.Count; i++)
                {
                    TableItemChildren.Add(new TableItemChildren(ds1.Tables["TableChildren"].Rows[i]["childName"].ToString(), ds1.Tables["TableChildren"].Rows[i]["childId"].ToString()));
                }
            }
            else { TableItemChildren.Add(new TableItemChildren("لا يوجد لديك طفل", "")); }

            listview.Adapter = new CsChildrenList(this, TableItemChildren);
            lv.ItemClick += OnListItemClick;

        }
        void OnListItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            var t = TableItemChildren[e.Position];

            // Tapping the placeholder does nothing, since its id is an empty string and would not
            // convert to a child id.
            if (t.childName != "لا يوجد لديك طفل")
            {
                var builder = new AlertDialog.Builder(this);
                builder.SetTitle("تنبيه"); builder.SetMessage(" هل تود حذف بيانات الطفل " + t.childName + " نهائيا ؟ ");
                builder.SetNeutralButton("لا", delegate
                {
                    return;


                });
                builder.SetPositiveButton("نعم", delegate
                {
                    var builder2 = new AlertDialog.Builder(this);
                    builder2.SetTitle("تنبيه");
                    // The deletion runs as soon as the user confirms, and whatever text DeletChild
                    // returns becomes the second dialog's message.
                    builder2.SetMessage(Cwep.aa.DeletChild(Convert.ToInt32(t.idChild)));
                    // Mend: Recreate ran right after Show and tore the reply down unseen; as in Acth7
                    // and Ddatecs it now runs on close, reloading the list without the deleted child.
                    builder2.SetPositiveButton("اغلاق", delegate
                    {
                        this.Recreate();
                    });
                    builder2.Show();

                });
                builder.Show();



            }


        }
    }
}
