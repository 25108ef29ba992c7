// Stand-in for the renderer bases of Xamarin.Forms.Platform.Android: each holds its Forms element and a stand-in native control.
using System;
using System.ComponentModel;
using Android.Content;
using Android.Widget;
using AView = Android.Views.View;
using AListView = Android.Widget.ListView;

namespace Xamarin.Forms.Platform.Android
{
    interface IElementRenderer
    {
        void SetElement(VisualElement element);
    }

    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement)
        {
            OldElement = oldElement;
            NewElement = newElement;
        }

        public TElement OldElement { get; }

        public TElement NewElement { get; }
    }

    public abstract class VisualElementRenderer<TElement> : global::Android.Views.ViewGroup, IElementRenderer, IRegisterable where TElement : VisualElement
    {
        protected VisualElementRenderer(Context context) : base(context)
        {
        }

        public TElement Element { get; private set; }

        /// <summary>
        /// Only the PropertyChanged subscription and OnElementChanged happen here; the Android
        /// renderer also sets up its element tracker and packages the renderers of the children.
        /// </summary>
        void IElementRenderer.SetElement(VisualElement element)
        {
            var old = Element;
            if (old != null)
            {
                old.PropertyChanged -= OnElementPropertyChanged;
            }
            Element = (TElement)element;
            element.PropertyChanged += OnElementPropertyChanged;
            OnElementChanged(new ElementChangedEventArgs<TElement>(old, Element));
        }

        protected virtual void OnElementChanged(ElementChangedEventArgs<TElement> e)
        {
        }

        protected virtual void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }
    }

    public abstract class ViewRenderer<TView, TNativeView> : VisualElementRenderer<TView> where TView : View where TNativeView : AView
    {
        protected ViewRenderer(Context context) : base(context)
        {
        }

        public TNativeView Control { get; private set; }

        protected void SetNativeControl(TNativeView control)
        {
            Control = control;
            AddView(control);
        }
    }

    public abstract class ViewRenderer : ViewRenderer<View, AView>
    {
        protected ViewRenderer(Context context) : base(context)
        {
        }
    }

    public class FormsEditText : EditText
    {
        public FormsEditText(Context context) : base(context)
        {
        }
    }

    /// <summary>The common part of EntryRenderer and EditorRenderer: a FormsEditText that starts with the element's text.</summary>
    public abstract class InputViewRenderer<TElement> : ViewRenderer<TElement, FormsEditText> where TElement : InputView
    {
        protected InputViewRenderer(Context context) : base(context)
        {
        }

        /// <summary>
        /// This stub, like the Picker and Label renderers below, copies the text only when the
        /// element changes; the Forms Android renderers also follow later Text changes, and the
        /// Entry and Editor renderers write typed text back to the element.
        /// </summary>
        protected override void OnElementChanged(ElementChangedEventArgs<TElement> e)
        {
            base.OnElementChanged(e);
            if (Control == null)
            {
                SetNativeControl(new FormsEditText(Context));
            }
            Control.Text = e.NewElement?.Text ?? "";
        }
    }

    public class EntryRenderer : InputViewRenderer<Entry>
    {
        public EntryRenderer(Context context) : base(context)
        {
        }
    }

    public class EditorRenderer : InputViewRenderer<Editor>
    {
        public EditorRenderer(Context context) : base(context)
        {
        }
    }

    public class PickerRenderer : ViewRenderer<Picker, EditText>
    {
        public PickerRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Picker> e)
        {
            base.OnElementChanged(e);
            if (Control == null)
            {
                SetNativeControl(new EditText(Context));
            }
            Control.Text = e.NewElement?.SelectedItem?.ToString() ?? "";
        }
    }

    public class LabelRenderer : ViewRenderer<Label, TextView>
    {
        public LabelRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Label> e)
        {
            base.OnElementChanged(e);
            if (Control == null)
            {
                SetNativeControl(new TextView(Context));
            }
            Control.Text = e.NewElement?.Text ?? "";
        }
    }

    public class ListViewRenderer : ViewRenderer<ListView, AListView>
    {
        public ListViewRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<ListView> e)
        {
            base.OnElementChanged(e);
            if (Control == null)
            {
                SetNativeControl(new AListView(Context));
            }
        }
    }

    public static class ColorExtensions
    {
        public static global::Android.Graphics.Color ToAndroid(this Color self) =>
            new global::Android.Graphics.Color((int)(255 * self.R), (int)(255 * self.G), (int)(255 * self.B), (int)(255 * self.A));
    }
}
