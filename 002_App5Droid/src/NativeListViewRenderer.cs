/*
 * Renders NativeListView as a native ListView and installs a new NativeListViewAdapter each time
 * ItemsSource changes, so the native list reflects the element's current Items. The context passed
 * to the constructor is kept and cast to an Activity for the adapter's row inflation.
 */
using Android.Content;
using App5.Code;
using App5.Droid;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(NativeListView), typeof(NativeListViewRenderer))]
namespace App5.Droid
{
    public class NativeListViewRenderer : ListViewRenderer
    {
        Context _context;

        public NativeListViewRenderer(Context context) : base(context)
        {
            _context = context;
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            // Only ItemsSource changes rebuild the adapter; every other property change is handled
            // by the base renderer alone.
            if (e.PropertyName == ItemsView<Cell>.ItemsSourceProperty.PropertyName)
            {
                Control.Adapter = new NativeListViewAdapter(_context as Android.App.Activity, Element as NativeListView);
            }
        }
    }
}
