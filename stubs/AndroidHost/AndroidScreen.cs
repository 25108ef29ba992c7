// The host's text view of Android windows: an activity's or dialog's view tree named by Resource.Id, its menu, notifications.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Gms.Ads;
using Android.Host;
using Android.Views;
using Android.Widget;

namespace AndroidHost
{
    static class AndroidScreen
    {
        public static Node Activity(Activity activity)
        {
            if (activity is Phone.OtherApp)
            {
                var intent = activity.Intent;
                var other = new Node("activity", text: $"(another app) {intent.Action} {intent.Data} {intent.GetStringExtra("android.intent.extra.TITLE")}".Trim());
                other.Children.AddRange(Views(activity.Window.DecorView));
                return other;
            }
            var node = new Node("activity", activity.GetType().FullName, activity.GetType().GetCustomAttribute<ActivityAttribute>()?.Label);
            foreach (var item in activity.OptionsMenu?.Items ?? new List<Android.Views.MenuItem>())
            {
                node.Children.Add(new Node("menu", AppResources.Name(activity.ResourceAssembly, "Id", item.ItemId), item.Title)
                {
                    Tap = () => activity.OnOptionsItemSelected(item)
                });
            }
            node.Children.AddRange(Views(activity.Window.DecorView));
            return node;
        }

        public static Node Dialog(Dialog dialog)
        {
            var node = new Node("dialog", text: dialog.GetType().Name);
            node.Children.AddRange(Views(dialog.Window.DecorView));
            return node;
        }

        public static Node Notification(int id, Notification notification) => new Node("notification", id.ToString(), notification.Title, notification.Text)
        {
            Tap = () =>
            {
                if (notification.AutoCancel)
                {
                    Phone.Notifications.Remove(id);
                }
                notification.ContentIntent?.Send();
            }
        };

        /// <summary>A view and what it holds; a layout without an id is left out, its children stand in its place.</summary>
        static IEnumerable<Node> Views(View view)
        {
            if (view == null)
            {
                return Enumerable.Empty<Node>();
            }
            string name = (view.Id != 0 ? AppResources.Name(view.Context.ResourceAssembly, "Id", view.Id) : null) ?? view.ContentDescription;
            var children = view is ViewGroup group && view is not AdapterView ? Enumerable.Range(0, group.ChildCount).SelectMany(i => Views(group.GetChildAt(i))).ToList() : new List<Node>();
            if (name == null && (view.GetType() == typeof(LinearLayout) || view.GetType() == typeof(ViewGroup)))
            {
                return children;
            }
            var node = new Node(view.GetType().Name, name) { Tap = () => view.PerformClick() };
            node.Children.AddRange(children);
            switch (view)
            {
                case RadioButton radio:
                    node.State = radio.Checked ? "x" : " ";
                    break;
                case AdView:
                    node.State = "no ad";
                    break;
                case ListView list when list.Adapter != null:
                    node.Pick = i => list.PerformItemClick(null, i, list.Adapter.GetItemId(i));
                    for (int i = 0; i < list.Adapter.Count; i++)
                    {
                        int position = i;
                        var item = new Node("item", i.ToString()) { Tap = () => node.Pick(position) };
                        item.Children.AddRange(Views(list.Adapter.GetView(i, null, list)));
                        // A touch anywhere on a row is a tap on the row.
                        item.All().ToList().ForEach(n => n.Tap = item.Tap);
                        node.Children.Add(item);
                    }
                    break;
            }
            if (view is TextView text)
            {
                node.Text = text.Text;
            }
            if (view is EditText edit)
            {
                node.Type = s => edit.Text = s;
            }
            return new[] { node };
        }
    }
}
