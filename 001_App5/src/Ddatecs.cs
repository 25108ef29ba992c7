/*
 * Lists a child's appointments and deletes one on request. OnCreate reads the child id from
 * "from8cs" and loads the "TableAttention" table. It splits each attentionDate into short date and
 * short time text and marks past appointments with a late status. CsDdateList then shows the
 * resulting TableItemDdates. A tap asks for confirmation, calls DeletChildAttention with that
 * row's id, shows the returned text and recreates the activity. The options menu closes this
 * screen and opens Acadd_Ddate with the child id and name.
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

    public class Ddatecs : Activity
    {
        CUrl Cwep = new CUrl();
        DataSet ds2 = new DataSet();
        List<TableItemDdates> TableItemDdates;
        TextView tv1;
        TextView textVname;
        int child_id;
        /// <summary>
        /// A field used as the loop counter in OnCreate. OnOptionsItemSelected declares its own
        /// local i, which hides this field there.
        /// </summary>
        int i;
        bool showAc;
        string Dcase;
        DateTime attentionDate;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            ds2 = new DataSet();
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.HaeedTimecs);
        
             tv1 = FindViewById<TextView>(Resource.Id.textactivity);
            textVname = FindViewById<TextView>(Resource.Id.TextChildname);
            // Convert.ToInt32 gives 0 when the "from8cs" extra is missing.
            child_id = Convert.ToInt32(Intent.GetStringExtra("from8cs"));
            textVname.Text = Intent.GetStringExtra("ChildName");

            ListView list1 = FindViewById<ListView>(Resource.Id.ListView3);
            TableItemDdates = new List<TableItemDdates>();
            ds2 = new DataSet();


                // Synchronous call on the UI thread. The table must have attentionDate,
                // attentionDetail and attentionId columns.
                ds2 = Cwep.aa.SelectChildAttention(child_id);
                if (ds2.Tables["TableAttention"].Rows.Count != 0)
                {
                    
                    for ( i = 0; i < ds2.Tables["TableAttention"].Rows.Count; ++i)
                    {
                        // Convert.ToDateTime throws on a DBNull value, so every row needs a date.
                        attentionDate = Convert.ToDateTime(ds2.Tables["TableAttention"].Rows[i]["attentionDate"]);

                        // Each row is compared with the current moment. An appointment earlier
                        // today counts as late, while one later today does not.
                        if (attentionDate < DateTime.Now)
                        {
                            Dcase = "تاخرت عن الموعد";
                        }
                        else
                        {
                            // Upcoming appointments get an empty status, which leaves the status
                            // column blank.
                            Dcase = "";
                        }

                        // Date and time use the current culture's short patterns. The id stays
                        // text until the delete call converts it.
                        TableItemDdates.Add(new TableItemDdates(attentionDate.ToShortDateString(), attentionDate.ToShortTimeString(), ds2.Tables["TableAttention"].Rows[i]["attentionDetail"].ToString(), ds2.Tables["TableAttention"].Rows[i]["attentionId"].ToString(), Dcase));
                    }
                  
                }
              

                    // With no rows, the adapter receives an empty list and nothing is shown.
                    list1.Adapter = new CsDdateList(this, TableItemDdates);
                
             list1.ItemClick += OnListItemClick;
        }
        

        void OnListItemClick(object sender, ListView.ItemClickEventArgs e)
        {
            
             var t = this.TableItemDdates[e.Position];


                     // The neutral button only dismisses the dialog. The negative button is the
                     // one that deletes.
                     AlertDialog.Builder alert = new AlertDialog.Builder(this);
                                alert.SetTitle("تنبيه");
                                alert.SetMessage("هل تود حذف الموعد");
                                alert.SetNeutralButton("لا", (a, b) =>
                                {
                                    return;
                                }
                                );
                                alert.SetNegativeButton("نعم", (a, b) =>
                                {
                                    showAc = true;
                                    AlertDialog.Builder alert2 = new AlertDialog.Builder(this);
                                    alert2.SetTitle("تنبيه");
                                    // The stored id text is converted to int here, and whatever
                                    // DeletChildAttention returns is shown as text.
                                    alert2.SetMessage(Cwep.aa.DeletChildAttention(Convert.ToInt32(t.varidDdate)).ToString());

                                    alert2.SetNeutralButton("اغلاق", (a1, b1) =>
                                    {
                                        // Recreate reruns OnCreate, which reloads from the service
                                        // so the deleted appointment no longer appears.
                                        this.Recreate();
                                        return;


                                    }
                                    );
                                    alert2.Show();
                                  


                                }
             );
                                alert.Show();
        }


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
                // Finishing before starting Acadd_Ddate removes this list from the back stack, so
                // going back from there does not land on it.
                Finish();
                Intent ii = new Intent(this, typeof(Acadd_Ddate));
                // The id and the displayed name are sent as string extras.
                ii.PutExtra("Ddatecs", child_id.ToString());
                ii.PutExtra("ChildName",textVname.Text);
                StartActivity(ii);
                return true;
            }
            return false;
        }
    }


   public class CsDdateList : BaseAdapter<TableItemDdates>
   {
       List<TableItemDdates> items;
        Activity context;
        public CsDdateList(Activity context, List<TableItemDdates> items)
            : base()
        {
            this.context = context;
            this.items = items;
        }
        public override long GetItemId(int position)
        {
            return position;
        }
        public override TableItemDdates this[int position]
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
                view = context.LayoutInflater.Inflate(Resource.Layout.rovchildhaeed, null);
            view.FindViewById<TextView>(Resource.Id.txtcolumn2row1).Text = item.varDate;
            // Date, time, detail and status are all set on every bind, so a recycled row never
            // keeps old values.
            view.FindViewById<TextView>(Resource.Id.txtcolumn4row1).Text = item.varTime;
            view.FindViewById<TextView>(Resource.Id.txtcolumn3row1).Text = item.varName;
            view.FindViewById<TextView>(Resource.Id.txtcolumn5row1).Text = item.varCase;
            return view;
        }
    }


    /// <summary>
    /// Holds text that is already formatted. varName carries attentionDetail and varidDdate carries
    /// attentionId.
    /// </summary>
    public class TableItemDdates
    {
        public string varDate { get; set; }
        public string varTime { get; set; }
        public string varName { get; set; }
        public string varidDdate { get; set; }
        public string varCase { get; set; }

        
        public TableItemDdates(string varDate, string varTime, string varName,string varidDdate,string varCase)
        {
            this.varDate = varDate;
            this.varTime = varTime;
            this.varName = varName;
            this.varidDdate = varidDdate;
            this.varCase = varCase;
        }

    }
}
