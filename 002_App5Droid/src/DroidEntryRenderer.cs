/*
 * Android renderer for CustomEntry that lets shared code raise the soft keyboard or switch the IME
 * action to Next. When an element is attached, it subscribes to the entry's two events and puts
 * the activity window in resize mode. The handlers forward to ShowKeyboard and ChangeIme, which
 * act on the native EditText.
 */
using Android.Content;
using Android.OS;
using Android.Renderscripts;
using Android.Views.InputMethods;
using Android.Widget;
using App5.Code;
using App5.CustomControls;
using App5.Droid;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Activity = Android.App.Activity;

[assembly: ExportRenderer(typeof(CustomEntry), typeof(DroidEntryRenderer))]
namespace App5.Droid
{
    public class DroidEntryRenderer : EntryRenderer
    {
        bool _inititialized = false;
        EditText editText;
        public DroidEntryRenderer(Context context) : base(context)
        { }

        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            base.OnElementChanged(e);

            if (e.NewElement != null)
            {
                editText = Control;

                var element = e.NewElement;
                (e.NewElement as CustomEntry).OnShowKeyboard += DroidEntryRenderer_showKeyboard;
                (e.NewElement as CustomEntry).OnChangeIme += DroidEntryRenderer_changeIme;
                (Context as Activity).Window.SetSoftInputMode(Android.Views.SoftInput.AdjustResize);
            }
        }

        private void DroidEntryRenderer_showKeyboard()
        {
            ShowKeyboard();
        }

        private void DroidEntryRenderer_changeIme()
        {
            ChangeIme();
        }

        public void ChangeIme()
        {
            Control.ImeOptions = ImeAction.Next;
            Control.SetImeActionLabel("Next", Android.Views.InputMethods.ImeAction.Next);
          
        }
        public void ShowKeyboard()
        {

            // Queued on the main thread, since Android views and the input method must be handled
            // there.
            Device.BeginInvokeOnMainThread(() => {

                Control.RequestFocus();

                var inputMethodManager = Control.Context.GetSystemService(Android.Content.Context.InputMethodService) as InputMethodManager;
                // ShowSoftInput targets the focused view, which is why focus is requested first.
                inputMethodManager.ShowSoftInput(Control, ShowFlags.Forced);
                inputMethodManager.ToggleSoftInput(ShowFlags.Forced, HideSoftInputFlags.ImplicitOnly);
               

            });
        }

    }
}
