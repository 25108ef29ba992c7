// Stand-in for Android.Widget: text, buttons, radios that uncheck each other in their group, lists filled by an adapter.
using System;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Views.InputMethods;

namespace Android.Widget
{
    public class TextView : View
    {
        public TextView(Context context) : base(context)
        {
        }

        public string Text { get; set; } = "";

        public PaintFlags PaintFlags { get; set; }

        public GravityFlags Gravity { get; set; }

        /// <summary>
        /// Hint colours and single-line mode are ignored here; Android applies them to how the text
        /// is drawn and wrapped.
        /// </summary>
        public void SetHintTextColor(Color color)
        {
        }

        public void SetHintTextColor(ColorStateList colors)
        {
        }

        public void SetSingleLine(bool singleLine)
        {
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context)
        {
        }

        public ImeAction ImeOptions { get; set; }

        public void SetSelection(int index)
        {
        }

        public void SetImeActionLabel(string label, ImeAction actionId)
        {
        }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context)
        {
        }
    }

    public class RadioButton : Button
    {
        bool isChecked;

        public RadioButton(Context context) : base(context)
        {
        }

        public bool Checked
        {
            get => isChecked;
            set
            {
                isChecked = value;
                if (value && ParentGroup is RadioGroup group)
                {
                    for (int i = 0; i < group.ChildCount; i++)
                    {
                        if (group.GetChildAt(i) is RadioButton other && other != this)
                        {
                            other.isChecked = false;
                        }
                    }
                }
            }
        }

        public override bool PerformClick()
        {
            Checked = true;
            return base.PerformClick();
        }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context)
        {
        }

        public new class LayoutParams : ViewGroup.LayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height)
            {
            }
        }
    }

    public class RadioGroup : LinearLayout
    {
        public RadioGroup(Context context) : base(context)
        {
        }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context)
        {
        }

        public Drawable Drawable { get; private set; }

        public void SetImageBitmap(Bitmap bm) => Drawable = bm == null ? null : new BitmapDrawable(bm);
    }

    public class DatePicker : View
    {
        public DatePicker(Context context) : base(context)
        {
        }
    }

    public class AdapterView : ViewGroup
    {
        public AdapterView(Context context) : base(context)
        {
        }

        public event EventHandler<ItemClickEventArgs> ItemClick;

        /// <summary>
        /// The view and id arguments are dropped, so handlers get only the position, while
        /// Android's ItemClickEventArgs also carry the parent, the view and the id.
        /// </summary>
        public bool PerformItemClick(View view, int position, long id)
        {
            ItemClick?.Invoke(this, new ItemClickEventArgs(position));
            return ItemClick != null;
        }

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(int position)
            {
                Position = position;
            }

            public int Position { get; }
        }
    }

    /// <summary>Shows the views its adapter's GetView makes.</summary>
    public class ListView : AdapterView
    {
        public ListView(Context context) : base(context)
        {
        }

        public BaseAdapter Adapter { get; set; }
    }

    public abstract class BaseAdapter : Java.Lang.Object
    {
        public abstract int Count { get; }

        public abstract long GetItemId(int position);

        public abstract View GetView(int position, View convertView, ViewGroup parent);
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this[int position] { get; }
    }
}
