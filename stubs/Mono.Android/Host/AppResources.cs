// Stand-in for Android's resource table: names and values from the app's Resource class, layout and menu files from its embedded Resources/**/*.xml.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Gms.Ads;
using Android.Views;
using Android.Widget;

namespace Android.Host
{
    public static class AppResources
    {
        static readonly XNamespace A = "http://schemas.android.com/apk/res/android";

        /// <summary>The field name of <paramref name="value"/> in Resource.<paramref name="kind"/> (e.g. "Id", "Layout") of the assembly, or null.</summary>
        public static string Name(Assembly assembly, string kind, int value) =>
            Fields(assembly, kind).FirstOrDefault(f => (int)f.GetValue(null) == value)?.Name;

        /// <summary>The value of the field <paramref name="name"/> in Resource.<paramref name="kind"/>, or 0; with <paramref name="ignoreCase"/>, as Forms finds a drawable by its name.</summary>
        public static int Value(Assembly assembly, string kind, string name, bool ignoreCase = false) =>
            (int?)Fields(assembly, kind).FirstOrDefault(f => string.Equals(f.Name, name, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal))?.GetValue(null) ?? 0;

        static FieldInfo[] Fields(Assembly assembly, string kind) =>
            assembly.GetTypes().Where(t => t.Name == "Resource" && !t.IsNested).Select(t => t.GetNestedType(kind))
                .Where(t => t != null).SelectMany(t => t.GetFields(BindingFlags.Public | BindingFlags.Static)).ToArray();

        internal static XElement Xml(Assembly assembly, string folder, int value)
        {
            string name = Name(assembly, char.ToUpperInvariant(folder[0]) + folder[1..], value);
            using var stream = assembly.GetManifestResourceStream($"Resources/{folder}/{name}.xml")
                ?? throw new FileNotFoundException($"Resources/{folder}/{name}.xml (0x{value:x}) is not in {assembly.GetName().Name}");
            return XDocument.Load(stream).Root;
        }

        /// <summary>A text attribute: "@string/name" from values/strings.xml, else the text itself.</summary>
        internal static string Text(Assembly assembly, string text)
        {
            if (text == null || !text.StartsWith("@string/"))
            {
                return text;
            }
            // Only the default values folder is read, whereas Android first picks a
            // values-<locale> folder that matches the device locale.
            using var stream = assembly.GetManifestResourceStream("Resources/values/strings.xml");
            return XDocument.Load(stream).Root.Elements("string").First(s => (string)s.Attribute("name") == text[8..]).Value;
        }

        internal static int Id(Assembly assembly, XElement e)
        {
            string id = (string)e.Attribute(A + "id");
            return id == null ? 0 : Value(assembly, "Id", id[(id.IndexOf('/') + 1)..]);
        }

        internal static string Attribute(Assembly assembly, XElement e, string name) => Text(assembly, (string)e.Attribute(A + name));

        internal static View Inflate(Context context, int layout)
        {
            var assembly = context.ResourceAssembly;
            return Build(context, assembly, Xml(assembly, "layout", layout));
        }

        static View Build(Context context, Assembly assembly, XElement e)
        {
            var view = (View)Activator.CreateInstance(ViewType(e), context);
            view.Id = Id(assembly, e);
            // Only id, text and checked are read from the XML; layout sizes, orientation and every
            // other attribute are ignored, unlike Android's inflater.
            if (view is TextView text)
            {
                text.Text = Attribute(assembly, e, "text") ?? "";
            }
            if (view is RadioButton radio)
            {
                radio.Checked = Attribute(assembly, e, "checked") == "true";
            }
            foreach (var child in e.Elements())
            {
                ((ViewGroup)view).AddView(Build(context, assembly, child));
            }
            return view;
        }

        /// <summary>
        /// A tag not listed becomes a plain View, or a ViewGroup when it has children, where
        /// Android's inflater throws InflateException for a class it cannot find.
        /// </summary>
        static Type ViewType(XElement e) => e.Name.LocalName switch
        {
            "Button" => typeof(Button),
            "TextView" => typeof(TextView),
            "EditText" => typeof(EditText),
            "RadioButton" => typeof(RadioButton),
            "RadioGroup" => typeof(RadioGroup),
            "ListView" => typeof(ListView),
            "ImageView" => typeof(ImageView),
            "LinearLayout" => typeof(LinearLayout),
            "com.google.android.gms.ads.AdView" => typeof(AdView),
            _ => e.HasElements ? typeof(ViewGroup) : typeof(View)
        };
    }
}
