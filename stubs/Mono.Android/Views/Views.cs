// Stand-in for Android.Views: inflaters, windows, menus, input methods and their flags.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Host;

namespace Android.Views
{
    public class LayoutInflater : Java.Lang.Object
    {
        readonly Context context;

        internal LayoutInflater(Context context)
        {
            this.context = context;
        }

        public View Inflate(int resource, ViewGroup root)
        {
            var view = AppResources.Inflate(context, resource);
            if (root == null)
            {
                return view;
            }
            root.AddView(view);
            return root;
        }
    }

    public class MenuInflater : Java.Lang.Object
    {
        readonly Context context;

        internal MenuInflater(Context context)
        {
            this.context = context;
        }

        /// <summary>Adds the &lt;item&gt;s of Resources/menu/&lt;name&gt;.xml.</summary>
        public void Inflate(int menuRes, IMenu menu)
        {
            var assembly = context.ResourceAssembly;
            ((Menu)menu).Items.AddRange(AppResources.Xml(assembly, "menu", menuRes).Elements("item")
                .Select(e => new MenuItem(AppResources.Id(assembly, e), AppResources.Attribute(assembly, e, "title"))));
        }
    }

    public interface IMenu
    {
    }

    public interface IMenuItem
    {
        int ItemId { get; }
    }

    class Menu : Java.Lang.Object, IMenu
    {
        internal readonly List<MenuItem> Items = new List<MenuItem>();
    }

    class MenuItem : Java.Lang.Object, IMenuItem
    {
        internal readonly string Title;

        public MenuItem(int itemId, string title)
        {
            ItemId = itemId;
            Title = title;
        }

        public int ItemId { get; }
    }

    public class Window : Java.Lang.Object
    {
        public View DecorView { get; internal set; }

        /// <summary>
        /// The flags, background, status bar colour and soft input mode are all dropped here, where
        /// Android applies them to the window.
        /// </summary>
        public void AddFlags(WindowManagerFlags flags)
        {
        }

        public void SetBackgroundDrawableResource(int resId)
        {
        }

        public void SetStatusBarColor(Android.Graphics.Color color)
        {
        }

        public void SetSoftInputMode(SoftInput mode)
        {
        }
    }

    public class MotionEvent : Java.Lang.Object
    {
        internal MotionEvent()
        {
        }
    }

    [Flags]
    public enum WindowManagerFlags
    {
        Fullscreen = 0x400
    }

    [Flags]
    public enum SoftInput
    {
        AdjustResize = 0x10
    }

    [Flags]
    public enum GravityFlags
    {
        CenterHorizontal = 1,
        CenterVertical = 16
    }
}

namespace Android.Views.InputMethods
{
    /// <summary>There is no soft keyboard: the host types the text.</summary>
    public class InputMethodManager : Java.Lang.Object
    {
        /// <summary>
        /// Always true and shows nothing; Android returns whether the request to show the keyboard
        /// was accepted.
        /// </summary>
        public bool ShowSoftInput(View view, ShowFlags flags) => true;

        public void ToggleSoftInput(ShowFlags showFlags, HideSoftInputFlags hideFlags)
        {
        }
    }

    [Flags]
    public enum ShowFlags
    {
        Forced = 2
    }

    [Flags]
    public enum HideSoftInputFlags
    {
        ImplicitOnly = 1
    }

    public enum ImeAction
    {
        Next = 5
    }
}
