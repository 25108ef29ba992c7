// Stand-in for Android.Views.View and ViewGroup: a tree of views with ids that hold their state and raise Click.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;

namespace Android.Views
{
    public class View : Java.Lang.Object
    {
        internal ViewGroup ParentGroup;

        public View(Context context)
        {
            Context = context;
        }

        public Context Context { get; }

        public Android.Content.Res.Resources Resources => Context.Resources;

        public int Id { get; set; }

        public string ContentDescription { get; set; }

        public Java.Lang.Object Tag { get; set; }

        /// <summary>
        /// Always 0, since nothing is laid out here; Android gives the height after layout.
        /// </summary>
        public int Height => 0;

        public ViewGroup.LayoutParams LayoutParameters { get; set; }

        public Drawable Background { get; set; }

        public ColorStateList BackgroundTintList { get; set; }

        public event EventHandler Click;

        /// <summary>
        /// Both return true without moving focus; Android returns whether the view actually took
        /// focus.
        /// </summary>
        public bool RequestFocus() => true;

        public bool RequestFocusFromTouch() => true;

        public void SetPadding(int left, int top, int right, int bottom)
        {
        }

        public void SetBackgroundDrawable(Drawable d) => Background = d;

        public void SetMinimumHeight(int minHeight)
        {
        }

        public virtual bool PerformClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
            return Click != null;
        }

        public T FindViewById<T>(int id) where T : View => (T)Find(id);

        internal virtual View Find(int id) => Id == id ? this : null;

        protected virtual void DispatchDraw(Canvas canvas)
        {
        }
    }

    public class ViewGroup : View
    {
        readonly List<View> children = new List<View>();

        public ViewGroup(Context context) : base(context)
        {
        }

        public int ChildCount => children.Count;

        public View GetChildAt(int index) => children[index];

        public void AddView(View child)
        {
            children.Add(child);
            child.ParentGroup = this;
        }

        internal override View Find(int id) => base.Find(id) ?? children.Select(c => c.Find(id)).FirstOrDefault(v => v != null);

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;

            public LayoutParams(int width, int height)
            {
            }
        }
    }
}
