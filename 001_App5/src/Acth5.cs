/*
 * Shows feeding guidance for one child based on age in months and diabetes status. OnCreate reads
 * the child's row through SelectChidMonthAndDiabites. It either shows a fixed message or, for ages
 * 6 to 59 months, fetches the child's food rows and groups them into three meal texts. CsFoodList
 * renders the resulting TableItemFood list as alternating heading and content rows.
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
    public class Acth5 : Activity
    {

        CUrl Cwep = new CUrl();

        DataSet ds1 = new DataSet();
        DataSet ds2 = new DataSet();
        List<TableItemFood> TableItemFood;
        int child_id;
        string breakfast1; string lunch1; string diner1;

        protected override void OnCreate(Bundle savedInstanceState)
        {

            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.h5);
            var tv11 = FindViewById<TextView>(Resource.Id.tv11); var tv13 = FindViewById<TextView>(Resource.Id.tx13);
            var tv6 = FindViewById<TextView>(Resource.Id.tx8);
            // Create your application here
            child_id = Convert.ToInt32(Intent.GetStringExtra("from4cs"));
            tv6.Text = Intent.GetStringExtra("ChildName");
            var listview = FindViewById<ListView>(Resource.Id.humlistView1);

            ds1 = new DataSet();
            ds1 = Cwep.aa.SelectChidMonthAndDiabites(child_id);
            // Diabetes is checked first, so a diabetic child gets the doctor message at any age.
            // Only the first row of TableChildren is read.
            if (Convert.ToBoolean(ds1.Tables["TableChildren"].Rows[0]["childDiabetes"]) == true)
            {
                tv11.Text = "الطفل مصاب بمرض السكر \nيرجى مراجعة الطبيب لتحديد الغذاء المناسب ";

            }
            else
            {
                // Ages above 59 months return early with the family-food message, and no adapter
                // is set.
                if (Convert.ToInt32(ds1.Tables["TableChildren"].Rows[0]["childMonth"]) > 59)
                {
                    tv11.Text = "الان بامكان الطفل تناول طعام العائلة"; return;
                }
                else if (Convert.ToInt32(ds1.Tables["TableChildren"].Rows[0]["childMonth"]) < 6)
                {
                    tv11.Text = "الغذاءالوحيد للطفل سيكون هو الحليب \nويفضل ان تكون الرضاعة طبيعية\nوعددالوجبات يكون حسب الحاجة ";
                }
                else
                {
                    ds2 = new DataSet();
                    ds2 = Cwep.aa.SelectChildFood(child_id);
                    TableItemFood = new List<TableItemFood>();
                    TableItemFood.Add(new TableItemFood("الفطور"));
                    // Each meal text starts with a newline, so a meal with no rows still yields a
                    // blank content row.
                    breakfast1 = "\n";
                    lunch1 = "\n";
                    diner1 = "\n";

                    // Rows are grouped by foodTime: 1 goes to breakfast, 2 to lunch and any other
                    // value to dinner. Example: rows (1, A), (3, B), (1, C) give breakfast
                    // "\nA\nC\n" and dinner "\nB\n".
                    for (int i = 0; i < ds2.Tables["TableFood"].Rows.Count; i++)
                    {
                        if (Convert.ToInt32(ds2.Tables["TableFood"].Rows[i]["foodTime"]) == 1)
                        {
                            breakfast1 = breakfast1 + ds2.Tables["TableFood"].Rows[i]["foodDetail"].ToString() + "\n";

                        }
                        else if (Convert.ToInt32(ds2.Tables["TableFood"].Rows[i]["foodTime"]) == 2)
                        {
                            lunch1 = lunch1 + ds2.Tables["TableFood"].Rows[i]["foodDetail"].ToString() + "\n";
                        }
                        else
                        {
                            diner1 = diner1 + ds2.Tables["TableFood"].Rows[i]["foodDetail"].ToString() + "\n";
                        }

                    }
                    // The list ends up as six items in fixed order: heading, breakfast text,
                    // heading, lunch text, heading, dinner text.
                    TableItemFood.Add(new TableItemFood(breakfast1));
                    TableItemFood.Add(new TableItemFood("الغداء"));
                    TableItemFood.Add(new TableItemFood(lunch1));
                    TableItemFood.Add(new TableItemFood("العشاء"));
                    TableItemFood.Add(new TableItemFood(diner1));
                    listview.Adapter = new CsFoodList(this, TableItemFood);
                }
            }

        }
    }

    public class CsFoodList : BaseAdapter<TableItemFood>
    {
        List<TableItemFood> items;
        Activity context;
        public CsFoodList(Activity context, List<TableItemFood> items)
            : base()
        {
            this.context = context;
            this.items = items;
        }
        public override long GetItemId(int position)
        {
            // A row's position doubles as its id.
            return position;
        }
        public override TableItemFood this[int position]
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

            // A recycled view is reused as is and only its text is replaced, since every row uses
            // the same layout.
            if (view == null)
            {
                view = context.LayoutInflater.Inflate(Resource.Layout.humlistview1, null);
            }

            view.FindViewById<TextView>(Resource.Id.textView1).Text = item.varName;

            return view;
        }
    }

    public class TableItemFood
    {
        public string varName;

        public TableItemFood(string varName)
        {
            this.varName = varName;
        }
    }
}
