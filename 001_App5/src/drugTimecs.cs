/*
 * Lists a child's medicines with their dose time and an expiry status, and leads to the screens
 * for deleting or adding one. OnCreate reads the child id from "from8cs", loads the "TableDrug"
 * table and builds one TableItemDrug per row. Medicines whose stop date has passed are marked.
 * CsDrugList shows the name, time and status. A tap hands the row's id, name and raw stop-date
 * text to drugOpreation and finishes this screen. drugOpreation starts a fresh drugTimecs to come
 * back here.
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

namespace App5
{
    [Activity(Label = "")]			
    public class drugTimecs : Activity
    {
        /// <summary>
        /// Scratch status text, recomputed for each row inside the loop.
        /// </summary>
        string Dgcase;
        CUrl Cwep = new CUrl();
        DataSet ds2 = new DataSet();
        List<TableItemDrug> TableItemDrug;
        TextView textVname;
        int child_id;
        /// <summary>
        /// A field used as the loop counter. The click handler and the menu handler declare their
        /// own local i, which hides it.
        /// </summary>
        int i;
        
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.HaeedTimeChildDrugRecord);

             TextView textactivity = FindViewById<TextView>(Resource.Id.textactivity);
           
            textVname = FindViewById<TextView>(Resource.Id.TextChildname);

            // Convert.ToInt32 gives 0 when the "from8cs" extra is missing.
            child_id = Convert.ToInt32(Intent.GetStringExtra("from8cs"));
            ListView list1 = FindViewById<ListView>(Resource.Id.ListView3);
           
            textVname.Text = Intent.GetStringExtra("ChildName");
            
           
            

            TableItemDrug = new List<TableItemDrug>();
            ds2 = new DataSet();

               
                // Synchronous call on the UI thread. The table must have drugName, drugDate,
                // durgId and drugDateStopTaking columns.
                ds2 = Cwep.aa.SelectChildDrug(child_id);
                if (ds2.Tables["TableDrug"].Rows.Count != 0)
                {
                    
                    for (i = 0; i < ds2.Tables["TableDrug"].Rows.Count; i++)
                    {
                        // Compared with the current moment, so a stop time earlier today already
                        // counts as ended.
                        if (Convert.ToDateTime(ds2.Tables["TableDrug"].Rows[i]["drugDateStopTaking"])< DateTime.Now )
                        {
                            Dgcase = "انتهى موعد تناول الدواء";
                        }
                        else
                        {
                            Dgcase = "";
                        }
                         // Passes, in order, the name, the time-of-day part of drugDate, the id,
                         // the raw stop-date text and the status. drugOpreation later cuts the
                         // stop-date text to ten characters.
                         TableItemDrug.Add(new TableItemDrug(ds2.Tables["TableDrug"].Rows[i]["drugName"].ToString(),Convert.ToDateTime( ds2.Tables["TableDrug"].Rows[i]["drugDate"]).ToShortTimeString(), ds2.Tables["TableDrug"].Rows[i]["durgId"].ToString(),ds2.Tables["TableDrug"].Rows[i]["drugDateStopTaking"].ToString(),Dgcase));
                    }
                }
              
                    
                    list1.Adapter = new CsDrugList(this, TableItemDrug);
                
                list1.ItemClick += OnListItemClick;
              
        }
        
        void OnListItemClick(object sender, ListView.ItemClickEventArgs e)
        {
            var t = this.TableItemDrug[e.Position];

            // This local Intent named i hides the int field of the same name.
            Intent i = new Intent(this, typeof(drugOpreation));
            i.PutExtra("drugcs",  child_id.ToString());
            i.PutExtra("idDrug", (t.varidDrug ).ToString());
            i.PutExtra("Drugname", (t.varName).ToString());
            i.PutExtra("DrugEndDate", (t.varEndDate ).ToString());
            i.PutExtra("ChildName", textVname.Text);
            StartActivity(i);
            // Finishing removes this list from the back stack. drugOpreation opens a new one when
            // it is done.
            Finish();
        }
        ///////// items menu///
        public override bool OnCreateOptionsMenu(IMenu menu)
        {

            MenuInflater.Inflate(Resource.Menu.mainmenuchild, menu);
            return base.OnCreateOptionsMenu(menu);
        }
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            int i = item.ItemId;


            if (i == Resource.Id.Menulocation)
            {
                // Finishing before starting Acadd_drug means going back from there does not return
                // to this list.
                Finish();
                Intent ii = new Intent(this, typeof(Acadd_drug));
                ii.PutExtra("drugcs", child_id.ToString());
                ii.PutExtra("ChildName", textVname.Text);
                StartActivity(ii);
                return true;
            }
            return false;
        }
    }

    public class CsDrugList : BaseAdapter<TableItemDrug>
    {
        List<TableItemDrug> items;
        Activity context;
        public CsDrugList(Activity context, List<TableItemDrug> items)
            : base()
        {
            this.context = context;
            this.items = items;
        }
        public override long GetItemId(int position)
        {
            return position;
        }
        public override TableItemDrug this[int position]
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
                view = context.LayoutInflater.Inflate(Resource.Layout.rowchildpill, null);
            // Name, time and status are set on every bind, so a recycled row never keeps the
            // values of its previous item.
            view.FindViewById<TextView>(Resource.Id.txtcolumn2row1).Text = item.varName;
            view.FindViewById<TextView>(Resource.Id.txtcolumn3row1).Text = item.varTime;
            view.FindViewById<TextView>(Resource.Id.txtcolumn6row1).Text = item.varcase_Dgdate;

            return view;
        }
    }
}
