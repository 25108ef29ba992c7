/*
 * Runs background polling that, while a user id is stored, looks up due reminders and broadcasts
 * each one. Every call to OnStartCommand starts three endless tasks, for drugs, attentions and
 * vaccines; each reads "idUser" from the "mycontact" preferences saved at sign-up, queries its
 * table and sends one "children" broadcast per row with the child name, message, child id, a
 * notification id and an "active" code of 1, 2 or 3 for the kind. Drug and attention rows are
 * reported back after broadcasting; vaccine rows are not.
 */
using Android.App;
using Android.Content;
using System;
using Android.Text;
using System.Data;
using Android.OS;
using System.Threading;
using System.Threading.Tasks;
using static App5.TableItemDrug;

namespace App5
{
    [Service]
    class serveBrodcast11 : IntentService
    {
        /// <summary>
        /// Shared by all three loops; each broadcast takes the current value and then increments
        /// it, so the first reminder carries "100" and the next "101", whichever loop sends it.
        /// </summary>
        int notifi_id = 100;
        CUrl Cwep = new CUrl();
        DataSet ds1 = new DataSet();
        DataSet ds2 = new DataSet();
        int user_id;
        int i;
        /// <summary>
        /// OnStartCommand below is overridden without calling the base, so the IntentService queue
        /// that would call this method is never fed.
        /// </summary>
        protected override void OnHandleIntent(Intent intent)
        {
        }
       public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            new Task(() =>
            {
                // Mend: the loops had no pause and flooded the service and the shade; each pass now waits a minute.
                while (true)
                {
                    
                    // Preferences are re-read on every pass, so an id saved after the service
                    // started is picked up.
                    ISharedPreferences savedata = Application.Context.GetSharedPreferences("mycontact", FileCreationMode.Private);
                    // GetString gives null until sign-up saves an id, and Convert.ToInt32(null) is
                    // 0, so the loop idles; this line is outside the try, so non-numeric text
                    // would end the task, though Acsec2 only stores text that parsed as an
                    // integer.
                    int user_id = Convert.ToInt32(savedata.GetString("idUser", null));
                    if (user_id > 0)
                    {
                        try
                        {
                        Cwep.aa.UpdateDrugTimeChildren(user_id);
                       
                        DataSet ds1 = Cwep.aa.SelectBrodcastDrug(user_id);
                        
                        if (ds1.Tables["TableDrug"].Rows.Count > 0)
                        {
                    
                            for (int i = 0; i < ds1.Tables["TableDrug"].Rows.Count; i++)
                            {


                                // No component is set, so only receivers registered for the
                                // "children" action get it.
                                Intent br = new Intent();
                                br.SetAction("children");
                                br.PutExtra("ChildName", ds1.Tables["TableDrug"].Rows[i]["childName"].ToString());
                                // Substring(11, 5) takes the hour and minute from a date text such
                                // as "2020/01/05 08:30:00" giving "08:30"; a shorter text throws
                                // and ends this pass.
                                br.PutExtra("MyData", " موعد " + ds1.Tables["TableDrug"].Rows[i]["drugName"].ToString() + " في " + ds1.Tables["TableDrug"].Rows[i]["drugDate"].ToString().Substring(11, 5));
                                br.PutExtra("idChild", ds1.Tables["TableDrug"].Rows[i]["childId"].ToString());
                                br.PutExtra("notifi_id", notifi_id++.ToString());
                                br.PutExtra("active", "1");
                                SendBroadcast(br);

                                // Runs after SendBroadcast for each row; if this call throws, the
                                // catch ends the pass and the remaining rows wait for the next
                                // pass.
                                Cwep.aa.ReseveNotificationDrug(Convert.ToInt32(ds1.Tables["TableDrug"].Rows[i]["durgId"]));
                            }



                        }
                        }
                        catch (Exception)
                        {
                        }
                    }
                    // Sleeps a minute whether or not an id was found or the pass failed.
                    Thread.Sleep(TimeSpan.FromMinutes(1));
                }
            }).Start();

            new Task(() =>
            {
                while (true)
                {

                    ISharedPreferences savedata = Application.Context.GetSharedPreferences("mycontact", FileCreationMode.Private);
                    int user_id = Convert.ToInt32(savedata.GetString("idUser", null));
                    if (user_id > 0)
                    {

                        try
                        {
                        // Same pattern as the drug loop, without a call before the select.
                        DataSet ds1 = Cwep.aa.SelectBrodcastAttention(user_id);

                        if (ds1.Tables["TableAttention"].Rows.Count > 0)
                        {

                            for (int i = 0; i < ds1.Tables["TableAttention"].Rows.Count; i++)
                            {


                                Intent br = new Intent();
                                br.SetAction("children");
                                br.PutExtra("ChildName", ds1.Tables["TableAttention"].Rows[i]["childName"].ToString());
                                br.PutExtra("MyData", " موعد " + ds1.Tables["TableAttention"].Rows[i]["attentionDetail"].ToString() + " في " + ds1.Tables["TableAttention"].Rows[i]["attentionDate"].ToString().Substring(11, 5));
                                br.PutExtra("idChild", ds1.Tables["TableAttention"].Rows[i]["childId"].ToString());
                                br.PutExtra("notifi_id", notifi_id++.ToString());
                                // "2" tells the receiver this is an attention reminder, as "1"
                                // marks a drug one.
                                br.PutExtra("active", "2");
                                SendBroadcast(br);

                                // Reported by attentionId, as drug rows are reported by durgId.
                                Cwep.aa.ReseveNotificationAttention(Convert.ToInt32(ds1.Tables["TableAttention"].Rows[i]["attentionId"]));
                            }



                        }
                        }
                        catch (Exception)
                        {
                        }
                    }
                    Thread.Sleep(TimeSpan.FromMinutes(1));
                }
            }).Start();




            new Task(() =>
            {
                while (true)
                {

                    ISharedPreferences savedata = Application.Context.GetSharedPreferences("mycontact", FileCreationMode.Private);
                    int user_id = Convert.ToInt32(savedata.GetString("idUser", null));
                    if (user_id > 0)
                    {
                        
                        try
                        {
                        DataSet ds1 = Cwep.aa.SelectBrodcastVaccine(user_id);

                        if (ds1.Tables["TableVaccineChild"].Rows.Count > 0)
                        {

                            for (int i = 0; i < ds1.Tables["TableVaccineChild"].Rows.Count; i++)
                            {


                                Intent br = new Intent();
                                br.SetAction("children");
                                br.PutExtra("ChildName", ds1.Tables["TableVaccineChild"].Rows[i]["childName"].ToString());
                                // Only the vaccine name is sent, with no time, so this text needs
                                // no Substring and cannot fail on a short date.
                                br.PutExtra("MyData", ds1.Tables["TableVaccineChild"].Rows[i]["vaccineName"].ToString());
                                br.PutExtra("idChild", ds1.Tables["TableVaccineChild"].Rows[i]["childId"].ToString());
                                br.PutExtra("notifi_id", notifi_id++.ToString());
                                br.PutExtra("active", "3");
                                SendBroadcast(br);

                            }



                        }
                        }
                        catch (Exception)
                        {
                        }
                    }
                    // Vaccines are never marked sent: a due one is reminded once a day, not on every pass.
                    Thread.Sleep(user_id > 0 ? TimeSpan.FromDays(1) : TimeSpan.FromMinutes(1));
                }



            }).Start();




            // Sticky lets the system restart the service after killing it and call OnStartCommand
            // again, with a null intent when none is pending, which is harmless since the intent
            // is not read; that call starts three new loops.
            return StartCommandResult.Sticky;
        }

    }
}
