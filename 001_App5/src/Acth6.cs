/*
 * Shows the signed-in user's children in a list and opens the record of the child the user taps.
 * OnCreate reads the user id from the "maincs" extra and asks Cwep.aa for the "TableChildren"
 * table. It wraps each row in a TableItemChildren, and CsChildrenList binds each one to a row
 * view. When the table has no rows, a single placeholder item is shown instead. Tapping a real
 * child sends its id to Acth4. The options menu opens the location, chart and delete screens and
 * passes the same user id as text.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System.Data;
using App5.WebRefChild;
using Java.Net;

namespace App5
{
	[Activity (Label = "")]			
    public class Acth6 : Activity
    {
      /// <summary>
      /// Every read of Cwep.aa sets the service address again and then returns the same
      /// WebServiceChildren1114 instance.
      /// </summary>
      CUrl Cwep=new CUrl();
        /// <summary>
        /// The adapter and the click handler share this list, so a tap's position indexes straight
        /// into it.
        /// </summary>
        List<TableItemChildren> TableItemChildren;
        DataSet ds1= new DataSet();
        int check_child;
        int user_id;
        protected override void OnCreate(Bundle savedInstanceState)
        {
             base.OnCreate(savedInstanceState);

             SetContentView(Resource.Layout.viewChildrenRecord);
                  
              // The id arrives as a string extra. Convert.ToInt32 gives 0 when the extra is
              // missing (null) and throws on non-numeric text.
              user_id =Convert.ToInt32( Intent.GetStringExtra("maincs"));

            ListView list1 = FindViewById<ListView>(Resource.Id.listView1);
            TableItemChildren = new List<TableItemChildren>();

               
               
                // This service call runs synchronously on the UI thread inside OnCreate. The
                // returned DataSet must hold a "TableChildren" table with childName and childId
                // columns, or the indexing below throws.
                ds1 = Cwep.aa.SelectUserChildren(user_id);
                if (ds1.Tables["TableChildren"].Rows.Count != 0)
                {
                    for (int i = 0; i < ds1.Tables["TableChildren"].Rows.Count; ++i)
                    {
                         TableItemChildren.Add(new TableItemChildren(ds1.Tables["TableChildren"].Rows[i]["childName"].ToString(), ds1.Tables["TableChildren"].Rows[i]["childId"].ToString()));
                    }
                }
                else
                {
                    // The placeholder row has an empty id. OnListItemClick recognises it only by
                    // this exact text, so the two strings must stay identical.
                    TableItemChildren.Add(new TableItemChildren("لا يوجد لديك طفل", ""));
                }
              
                    list1.Adapter = new CsChildrenList(this, TableItemChildren);
           
            list1.ItemClick += OnListItemClick;
        }

        void OnListItemClick(object sender, ListView.ItemClickEventArgs e)
        {
             var _child = TableItemChildren[e.Position];
             // Skipping the placeholder row keeps Acth4 from being started with an empty id.
             if (_child.childName != "لا يوجد لديك طفل")
             {
                 Intent i1 = new Intent(this, typeof(Acth4));
                 // The id is passed as the text read from the childId column, under the key
                 // "from6cs".
                 i1.PutExtra("from6cs", _child.idChild);
                 StartActivity(i1);
             }
      
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            
            MenuInflater.Inflate(Resource.Menu.mainmenu4, menu);
            return base.OnCreateOptionsMenu(menu);
        }
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            int i = item.ItemId;
           
            // Each matched branch returns true to mark the item as handled. Any other id falls
            // through to false.
            if (i == Resource.Id.Menulocation4)
            {
                Intent ii = new Intent(this, typeof(Applocationcs));
                StartActivity(ii);
                return true;
            }

            if (i == Resource.Id.MenuChildCurve)
            {
                Intent ii = new Intent(this, typeof(Acth3));
                // The user id goes back to text because it is sent as a string extra.
                ii.PutExtra("cs2_to3cs", user_id.ToString());
                StartActivity(ii);
                return true;
            }
            if (i == Resource.Id.testmenu1)
            {
                Intent ii = new Intent(this, typeof(AcDeletChild));
                ii.PutExtra("fromAc6", user_id.ToString());
                StartActivity(ii);
                return true;
            }
           
            return false;
        }


    }

   public class CsChildrenList : BaseAdapter<TableItemChildren>
    {
        List<TableItemChildren> items;
        Activity context;
        public CsChildrenList(Activity context, List<TableItemChildren> items)
            : base()
        {
            this.context = context;
            this.items = items;
        }
        public override long GetItemId(int position)
        {
            // The row position doubles as the item id, because the items carry no numeric key.
            return position;
        }
        public override TableItemChildren this[int position]
        {
            get { return items[position]; }
        }
        public override int Count
        {
            get { return items.Count; }
        }
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var item = items[position];
            View view = convertView;
            if (view == null) // no view to re-use, create new
                view = context.LayoutInflater.Inflate(Resource.Layout.RowchildrenFor6, null);
            // The name is set on every call, because a recycled row still shows the name it held
            // before.
            view.FindViewById<TextView>(Resource.Id.txtcolumn3row1).Text = item.childName;
            return view;
        }
    }


    /// <summary>
    /// Pairs the display name with the child id, which is kept as the text read from the row.
    /// </summary>
    public class TableItemChildren
    {
        public string childName { get; set; }
        public string idChild { get; set; }
        public TableItemChildren(string childName, string idChild)
        {
            this.childName = childName;
            this.idChild = idChild;
        }

    }
}
