// Stand-in for Android.App.Activity: the lifecycle in Android's order, the content view, menus, managed dialogs and results.
using System.Collections.Generic;
using System.Reflection;
using Android.Content;
using Android.Host;
using Android.OS;
using Android.Views;

namespace Android.App
{
    public class Activity : Context
    {
        bool created, started, resumed, destroyed;
        readonly Dictionary<int, Dialog> managedDialogs = new Dictionary<int, Dialog>();
        internal Activity Caller;
        internal int RequestCode = -1;
        internal Result ResultCode = Result.Canceled;
        internal Intent ResultData;
        internal Menu OptionsMenu;

        public Intent Intent { get; set; }

        public Window Window { get; } = new Window();

        public ActionBar ActionBar { get; } = new ActionBar();

        /// <summary>
        /// A new manager is made on each read, whereas Android returns the activity's own manager.
        /// </summary>
        public FragmentManager FragmentManager => new FragmentManager(this);

        public MenuInflater MenuInflater => new MenuInflater(this);

        public LayoutInflater LayoutInflater => new LayoutInflater(this);

        public Application Application => (Application)Application.Context;

        /// <summary>
        /// Always null here, whereas Android returns the view that has focus.
        /// </summary>
        public virtual View CurrentFocus => null;

        internal override Assembly ResourceAssembly => GetType().Assembly;

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnStart()
        {
        }

        protected virtual void OnResume()
        {
        }

        protected virtual void OnPause()
        {
        }

        protected virtual void OnStop()
        {
        }

        protected virtual void OnDestroy()
        {
        }

        protected virtual void OnNewIntent(Intent intent)
        {
        }

        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
        }

        protected virtual Dialog OnCreateDialog(int id) => null;

        public virtual bool OnCreateOptionsMenu(IMenu menu) => true;

        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;

        public virtual void OnBackPressed() => Finish();

        /// <summary>
        /// Returns true without passing the event to any view, whereas Android dispatches it to the
        /// window's views.
        /// </summary>
        public virtual bool DispatchTouchEvent(MotionEvent ev) => true;

        public virtual void OnTrimMemory(TrimMemory level)
        {
        }

        public void SetContentView(int layoutResID) => Window.DecorView = AppResources.Inflate(this, layoutResID);

        public T FindViewById<T>(int id) where T : View => Window.DecorView?.FindViewById<T>(id);

        /// <summary>
        /// The theme is ignored here; Android applies it to the activity.
        /// </summary>
        public void SetTheme(int resid)
        {
        }

        public override void StartActivity(Intent intent) => Phone.StartActivity(intent, this, -1);

        public void StartActivityForResult(Intent intent, int requestCode) => Phone.StartActivity(intent, this, requestCode);

        public void Finish() => MainLoop.Post(() => Phone.Finish(this));

        public void Recreate() => MainLoop.Post(() => Phone.Recreate(this));

        /// <summary>Shows the dialog OnCreateDialog(id) made, made once per id.</summary>
        public void ShowDialog(int id)
        {
            if (!managedDialogs.TryGetValue(id, out var dialog))
            {
                managedDialogs[id] = dialog = OnCreateDialog(id);
            }
            dialog?.Show();
        }

        internal void DeliverResult(int requestCode, Result resultCode, Intent data) => OnActivityResult(requestCode, resultCode, data);

        internal void PerformCreate(bool resume)
        {
            created = true;
            // savedInstanceState is always null here, while Android passes the saved state when it
            // recreates an activity.
            OnCreate(null);
            if (resume)
            {
                PerformStart();
            }
        }

        internal void PerformStart()
        {
            if (!started && created)
            {
                started = true;
                OnStart();
            }
            if (!resumed)
            {
                resumed = true;
                OnResume();
                if (OptionsMenu == null)
                {
                    var menu = new Menu();
                    OptionsMenu = OnCreateOptionsMenu(menu) ? menu : null;
                }
            }
        }

        internal void PerformPause()
        {
            if (resumed)
            {
                resumed = false;
                OnPause();
            }
        }

        internal void PerformStop()
        {
            PerformPause();
            if (started)
            {
                started = false;
                OnStop();
            }
        }

        internal void PerformDestroy()
        {
            PerformStop();
            if (!destroyed)
            {
                destroyed = true;
                OnDestroy();
                Phone.Dialogs.RemoveAll(d => d.Context == this);
            }
        }

        internal void PerformTouch() => DispatchTouchEvent(new MotionEvent());
    }
}
