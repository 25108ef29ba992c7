/*
 * Lists a child's vaccines with each vaccine's date, status and name, and records the date a
 * vaccine was given. OnCreate loads the "TableVaccineChild" table for the child id from the
 * "from4cs" extra, and CsVaccineList shows one TableItemVaccine per row. A tap picks a dialog
 * based on the row's status text. Confirming opens a DatePickerFragment whose callback rejects a
 * date later than now1, earlier than the birthday, or earlier than the vaccine's own date.
 * Otherwise it sends the date to UpdateVaccineChild, shows the returned text and recreates the
 * activity to reload the list.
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
	
     public class Acth7 : Activity
    {
         CUrl Cwep = new CUrl();
         DataSet ds2 = new DataSet();
         string dailogstr;
         /// <summary>
         /// Captured once when the activity is created, so the future-date check compares against
         /// this moment rather than the time of the pick. Recreate sets it again.
         /// </summary>
         DateTime now1 = DateTime.Now;

         List<TableItemVaccine> TableItemVaccine;
         int child_id;
         /// <summary>
         /// Lower bound for every date the user picks. It is read from the first row only.
         /// </summary>
         DateTime childBrithday;
         TextView tx1;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.viewVaccineChildRecord);
            tx1 = FindViewById<TextView>(Resource.Id.TextChildname);
            Button btnbk = FindViewById<Button>(Resource.Id.btnbk7);
            TextView txtchildname = FindViewById<TextView>(Resource.Id.textChildname3);
            // Convert.ToInt32 gives 0 if the "from4cs" extra is absent.
            child_id = Convert.ToInt32(Intent.GetStringExtra("from4cs"));
            txtchildname.Text = Intent.GetStringExtra("ChildName");
            ListView list1 = FindViewById<ListView>(Resource.Id.ListView3);

            TableItemVaccine = new List<TableItemVaccine>();
            ds2 = new DataSet();


                // Synchronous call on the UI thread. The table must have childBrithday,
                // vaccineChildDate, vaccineCase, vaccineName and vaccineChildId columns.
                ds2 = Cwep.aa.SelectChildVaccine(child_id);
                if (ds2.Tables["TableVaccineChild"].Rows.Count > 0)
                {
                    // Only the first row's childBrithday is read, so the same bound applies to
                    // every vaccine in the list.
                    childBrithday = Convert.ToDateTime(ds2.Tables["TableVaccineChild"].Rows[0]["childBrithday"]);
                    for (int i = 0; i < ds2.Tables["TableVaccineChild"].Rows.Count; ++i)
                    {
                        // Substring(0,10) keeps the leading ten characters of the
                        // culture-formatted date text, for example the date part of a 19-character
                        // date-time. Text shorter than ten characters throws. Arguments go in the
                        // order date, status, name, id.
                        TableItemVaccine.Add(new TableItemVaccine(ds2.Tables["TableVaccineChild"].Rows[i]["vaccineChildDate"].ToString().Substring(0,10), ds2.Tables["TableVaccineChild"].Rows[i]["vaccineCase"].ToString(),ds2.Tables["TableVaccineChild"].Rows[i]["vaccineName"].ToString(),ds2.Tables["TableVaccineChild"].Rows[i]["vaccineChildId"].ToString()));
                    }
                }
              
                    // When the table is empty, the adapter gets an empty list and nothing is
                    // shown.
                    list1.Adapter = new CsVaccineList(this, TableItemVaccine);

            list1.ItemClick += OnListItemClick;

        }

        void OnListItemClick(object sender, ListView.ItemClickEventArgs e)
        {
            var t = TableItemVaccine[e.Position];
            // A vaccine whose date lies in the future only gets an informational dialog. No date
            // can be recorded for it.
            if (t.varCase == "ليس الان")
            {
            dailogstr = "لايمكن تلقي اللقاح لان تاريخه يقع في المستقبل  ";
            AlertDialog.Builder alert1 = new AlertDialog.Builder(this);
            alert1.SetTitle("تنبيه");
            alert1.SetMessage(dailogstr);
            alert1.SetNeutralButton("اغلاق", (a, b) =>
            {
                return;
            }
            );
            alert1.Show();
            return;
            }
            else { 
            // The remaining branches only choose the message text. All of them lead to the same
            // yes/no dialog and the same recording path.
            if(t.varCase== "انتهت المدة"){
             dailogstr = "لا يمكن تلقي هذا اللقاح بعد الان \nهل تلقى الطفل لقاحه في الوقت المناسب";
            }
            else if(t.varCase== "تم"){
                dailogstr = "تم اعطاء هذا اللقاح للطفل \nهل تود تعديل تاريخ اللقاح";
            }
            else
            {
                dailogstr = "اضغط نعم اذا تم اعطاء اللقاح للطفل ";
                	
            }
            AlertDialog.Builder alert = new AlertDialog.Builder(this);
            alert.SetTitle("تنبيه");
            alert.SetMessage(dailogstr);
            alert.SetNeutralButton("لا", (a, b) =>
            {
                return;
            }
            );
            alert.SetPositiveButton("نعم", (a, b) =>
            {
                // The trimmed display text is parsed back into a date, which depends on
                // Convert.ToDateTime reading it with the current culture.
                DateTime vaccineChildDate =Convert.ToDateTime(t.varDate );
                DatePickerFragment pikeDate1 = DatePickerFragment.instance1((time1) =>
                {
                    // The checks run in order: future, before birthday, before the vaccine's date.
                    // The first one that fails shows an error and returns, so nothing is sent. Its
                    // button only closes the dialog, so the user has to tap the row again to pick
                    // another date.
                    if (time1 > now1)
                    {
                        AlertDialog.Builder alert1 = new AlertDialog.Builder(this);
                        alert1.SetTitle("خطأ");
                        alert1.SetMessage("لقد قمت باختيار تاريخا في المستقبل  ");
                        alert1.SetNeutralButton("حاول من جديد", (a1, b1) =>
                        {
                            return;
                        }
                        );
                        alert1.Show();
                        return;
                    }
                    if (time1 < childBrithday)
                    {
                        AlertDialog.Builder alert1 = new AlertDialog.Builder(this);
                        alert1.SetTitle("خطأ");
                        alert1.SetMessage("لقد قمت باختيار تاريخا قبل ميلادالطفل  ");
                        alert1.SetNeutralButton("حاول من جديد", (a1, b1) =>
                        {
                            return;
                        }
                        );
                        alert1.Show();
                        return;
                    }
                    if (time1 < vaccineChildDate)
                    {
                        AlertDialog.Builder alert1 = new AlertDialog.Builder(this);
                        alert1.SetTitle("خطأ");
                        alert1.SetMessage("لقد قمت باختيار تاريخا قبل بداية وقت تلقي اللقاح  ");
                        alert1.SetNeutralButton("حاول من جديد", (a1, b1) =>
                        {
                            return;
                        }
                        );
                        alert1.Show();
                        return;
                    }
                    AlertDialog.Builder alert11 = new AlertDialog.Builder(this);
                    alert11.SetTitle("تنبيه");
                    // The vaccine row id is converted from text to int. Whatever
                    // UpdateVaccineChild returns is turned into text and shown unchanged.
                    alert11.SetMessage(Cwep.aa.UpdateVaccineChild(Convert.ToInt32(t.varVaccine_id), time1).ToString());
                    alert11.SetNeutralButton("اغلاق", (a2, b2) =>
                    {
                        // Recreate reruns OnCreate, so the list and now1 are reloaded and show the
                        // updated status.
                        Recreate();
                        return;
                    }
                    );
                    alert11.Show();

                    return;
                });
                pikeDate1.Show(FragmentManager, DatePickerFragment.tag1);

                return;
            }
            );

                alert.Show();
            }
            
        }

    }

   public class CsVaccineList : BaseAdapter<TableItemVaccine>
   {
       List<TableItemVaccine> items;
        Activity context;
        public CsVaccineList(Activity context, List<TableItemVaccine> items)
            : base()
        {
            this.context = context;
            this.items = items;
        }
        public override long GetItemId(int position)
        {
            return position;
        }
        public override TableItemVaccine this[int position]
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
                view = context.LayoutInflater.Inflate(Resource.Layout.rovDate, null);
            // All three texts are set on every call, so a recycled row never keeps values from its
            // previous item.
            view.FindViewById<TextView>(Resource.Id.txtcolumn2row1).Text = item.varDate;
            view.FindViewById<TextView>(Resource.Id.txtcolumn7row1).Text = item.varCase;
            view.FindViewById<TextView>(Resource.Id.TextChildname).Text = item.varName;

            return view;
        }
    }


    /// <summary>
    /// Every field is text. varDate holds the ten-character date, varCase holds the status text the
    /// click handler matches on, and varVaccine_id is converted to int only when the update is
    /// sent.
    /// </summary>
    public class TableItemVaccine
    {
        public string varDate { get; set; }
        public string varCase { get; set; }
        public string varName { get; set; }
        public string varVaccine_id { get; set; }
        
        public TableItemVaccine(string varDate, string varCase, string varName,string varVaccine_id)
        {
            this.varDate = varDate;
            this.varCase = varCase;
            this.varName = varName;
            this.varVaccine_id = varVaccine_id;
        }

    }
}
