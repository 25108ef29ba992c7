/*
 * Supplies rows for NativeListView from a copied list of PostFinalEntity items. It inflates a
 * layout for each new row and fills the row's ImageView with the post's media bitmap. Bitmaps load
 * asynchronously through ResourceManager.GetBitmapAsync. Each view is tagged with its row
 * position, so a result that arrives after the view has been recycled for another row is dropped.
 * Row ids are simply positions.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using App5.Code;
using SharedModel;
using Xamarin.Forms.Platform.Android;

namespace App5.Droid
{
    public class NativeListViewAdapter : BaseAdapter<PostFinalEntity>
    {
        private readonly Activity context;
        private IList<PostFinalEntity> tableItems = new List<PostFinalEntity>();
        /// <summary>
        /// Assigning Items copies the sequence into a new list; this adapter never calls
        /// NotifyDataSetChanged itself.
        /// </summary>
        public IEnumerable<PostFinalEntity> Items { set => tableItems = value.ToList(); }

        public NativeListViewAdapter(Activity context, NativeListView view)
        {
            this.context = context;
            // Copied with ToList, so later changes to view.Items are not seen until Items is
            // reassigned or a new adapter is built.
            tableItems = view.Items.ToList();
        }

        public override PostFinalEntity this[int position]
        {
            get { return tableItems[position]; }

        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var item = tableItems[position];
            View view = convertView;
            // A null convertView means no recycled row is available, so a new one is inflated;
            // otherwise the recycled view is refilled in place.
            if (view == null)
            {
                view = context.LayoutInflater.Inflate(2131427452, null);
            }

            // Disposes the wrapper of the bitmap a recycled view still shows before the row is
            // refilled.
            if (view.FindViewById<ImageView>(2131230729).Drawable != null)
            {
                using (var bitmapDrawable = view.FindViewById<ImageView>(2131230729).Drawable as BitmapDrawable)
                {
                    if (bitmapDrawable?.Bitmap != null)
                    {
                        bitmapDrawable.Bitmap.Dispose();
                    }
                }
            }

            if (!string.IsNullOrWhiteSpace(item.MediaUrl))
            {
                // A new Integer is created for each call, and Equals compares values. For example,
                // if a view tagged 3 is reused for row 10 before row 3's image arrives, the tag
                // becomes 10, the check fails, and row 3's bitmap is not set.
                var token = new Java.Lang.Integer(position);
                view.Tag = token;
                view.FindViewById<ImageView>(2131230729).SetImageBitmap(null);
                // The continuation runs on the synchronization context captured here, which is the
                // UI thread's when GetView is called by the ListView, so the ImageView is touched
                // on that thread.
                ResourceManager.GetBitmapAsync(context.Resources, item.MediaUrl).ContinueWith(t =>
                {
                    Bitmap bitmap = t.Result;

                    if (bitmap != null)
                    {
                        if (token.Equals(view.Tag))
                        {
                            view.FindViewById<ImageView>(2131230729).SetImageBitmap(bitmap);
                        }
                        bitmap.Dispose();
                    }
                }, TaskScheduler.FromCurrentSynchronizationContext());
            }
            else
            {
                // Clearing the tag makes any load still pending for this view's previous row fail
                // the tag check, because Equals against null is false.
                view.Tag = null;
                view.FindViewById<ImageView>(2131230729).SetImageBitmap(null);
            }

            return view;
        }
        public override int Count
        {
            get { return tableItems.Count; }
        }
    }
}
