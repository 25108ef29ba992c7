// Stand-in for Android.App dialogs: windows on the host's screen; an AlertDialog is a title, a message, a body and buttons that close it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Android.Content;
using Android.Host;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    public class Dialog : Java.Lang.Object
    {
        public Dialog(Context context)
        {
            Context = context;
        }

        public Context Context { get; }

        public Window Window { get; } = new Window();

        public event EventHandler CancelEvent;

        public void SetContentView(int layoutResID) => Window.DecorView = AppResources.Inflate(Context, layoutResID);

        public T FindViewById<T>(int id) where T : View => Window.DecorView?.FindViewById<T>(id);

        public void Show()
        {
            if (!Phone.Dialogs.Contains(this))
            {
                Phone.Dialogs.Add(this);
            }
        }

        public void Dismiss() => Phone.Dialogs.Remove(this);

        public void Cancel()
        {
            Dismiss();
            CancelEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public class AlertDialog : Dialog
    {
        internal AlertDialog(Context context) : base(context)
        {
        }

        /// <summary>Lays out the dialog as views: title, message, body, then one button per choice; a button closes the dialog, then runs its choice.</summary>
        internal void Compose(string title, string message, View body, params (string Text, Action Click)[] buttons)
        {
            var root = new LinearLayout(Context);
            foreach (var text in new[] { title, message }.Where(t => t != null))
            {
                root.AddView(new TextView(Context) { Text = text });
            }
            if (body != null)
            {
                root.AddView(body);
            }
            foreach (var (text, click) in buttons)
            {
                var button = new Button(Context) { Text = text };
                button.Click += (s, e) =>
                {
                    // Dismisses before the choice runs, whereas Android runs a button's or item's
                    // handler first and dismisses the dialog after it.
                    Dismiss();
                    click();
                };
                root.AddView(button);
            }
            Window.DecorView = root;
        }

        public class Builder : Java.Lang.Object
        {
            readonly Context context;
            readonly SortedDictionary<int, (string, EventHandler<DialogClickEventArgs>)> buttons = new SortedDictionary<int, (string, EventHandler<DialogClickEventArgs>)>();
            string title, message;
            string[] items;
            EventHandler<DialogClickEventArgs> itemsHandler;

            public Builder(Context context)
            {
                this.context = context;
            }

            public Builder SetTitle(string title)
            {
                this.title = title;
                return this;
            }

            public Builder SetMessage(string message)
            {
                this.message = message;
                return this;
            }

            public Builder SetItems(string[] items, EventHandler<DialogClickEventArgs> handler)
            {
                this.items = items;
                itemsHandler = handler;
                return this;
            }

            // Android lays them out neutral, negative, positive.
            public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(-3, text, handler);

            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(-2, text, handler);

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(-1, text, handler);

            Builder Button(int which, string text, EventHandler<DialogClickEventArgs> handler)
            {
                buttons[which] = (text, handler);
                return this;
            }

            public AlertDialog Create()
            {
                var dialog = new AlertDialog(context);
                var choices = (items ?? new string[0]).Select((text, i) => (text, (Action)(() => itemsHandler?.Invoke(dialog, new DialogClickEventArgs(i)))))
                    .Concat(buttons.Select(b => (b.Value.Item1, (Action)(() => b.Value.Item2?.Invoke(dialog, new DialogClickEventArgs(b.Key))))));
                dialog.Compose(title, message, null, choices.ToArray());
                return dialog;
            }

            public AlertDialog Show()
            {
                var dialog = Create();
                dialog.Show();
                return dialog;
            }
        }
    }

    public class TimePickerDialog : AlertDialog
    {
        /// <summary>The host types the time as "H:mm" into the field named "time", then taps OK.</summary>
        public TimePickerDialog(Context context, EventHandler<TimeSetEventArgs> callBack, int hourOfDay, int minute, bool is24HourView) : base(context)
        {
            var time = new EditText(context) { ContentDescription = "time", Text = $"{hourOfDay}:{minute:00}" };
            Compose(null, null, time, ("OK", () =>
            {
                // is24HourView is ignored: the field always holds a 24-hour time, whereas Android
                // shows a 12-hour picker when it is false.
                var t = TimeSpan.Parse(time.Text, CultureInfo.InvariantCulture);
                callBack(this, new TimeSetEventArgs(t.Hours, t.Minutes));
            }), ("Cancel", Cancel));
        }

        public class TimeSetEventArgs : EventArgs
        {
            public TimeSetEventArgs(int hourOfDay, int minute)
            {
                HourOfDay = hourOfDay;
                Minute = minute;
            }

            public int HourOfDay { get; }

            public int Minute { get; }
        }
    }

    public class DatePickerDialog : AlertDialog
    {
        /// <summary>The host types the date as "yyyy-MM-dd" into the field named "date", then taps OK.</summary>
        public DatePickerDialog(Context context, IOnDateSetListener listener, int year, int monthOfYear, int dayOfMonth) : base(context)
        {
            var date = new EditText(context) { ContentDescription = "date", Text = $"{year:0000}-{monthOfYear + 1:00}-{dayOfMonth:00}" };
            Compose(null, null, date, ("OK", () =>
            {
                var d = DateTime.ParseExact(date.Text, "yyyy-MM-dd", CultureInfo.InvariantCulture);
                // The listener gets a new DatePicker, not the dialog's own picker as on Android.
                listener.OnDateSet(new DatePicker(context), d.Year, d.Month - 1, d.Day);
            }), ("Cancel", Cancel));
        }

        public interface IOnDateSetListener
        {
            void OnDateSet(DatePicker view, int year, int month, int dayOfMonth);
        }
    }

    public class DialogFragment : Java.Lang.Object
    {
        public Activity Activity { get; private set; }

        public virtual Dialog OnCreateDialog(Bundle savedInstanceState) => new Dialog(Activity);

        /// <summary>
        /// The tag is ignored and the fragment is not added to the manager as on Android; only its
        /// dialog is shown.
        /// </summary>
        public void Show(FragmentManager manager, string tag)
        {
            Activity = manager.Activity;
            OnCreateDialog(null).Show();
        }
    }

    public class FragmentManager : Java.Lang.Object
    {
        internal readonly Activity Activity;

        internal FragmentManager(Activity activity)
        {
            Activity = activity;
        }
    }
}
