// Stand-in for FFImageLoading.Svg.Forms (not served here): the image view for SVG sources; the SVG is not drawn, its size is its root's width and height.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;
using FFImageLoading.Forms;
using Xamarin.Forms;

namespace FFImageLoading.Svg.Forms
{
    public class SvgCachedImage : CachedImage
    {
        /// <summary>A "resource://Name" source is the embedded resource of that name of the app's assemblies.</summary>
        protected override async Task<byte[]> Read(ImageSource source)
        {
            if (source is not UriImageSource { Uri.Scheme: "resource" } resource)
                return await base.Read(source);
            string name = resource.Uri.OriginalString.Substring("resource://".Length);
            Stream stream = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).Select(a => a.GetManifestResourceStream(name)).FirstOrDefault(s => s != null)
                ?? throw new FileNotFoundException(name);
            using (stream)
            {
                var bytes = new MemoryStream();
                await stream.CopyToAsync(bytes);
                return bytes.ToArray();
            }
        }

        protected override (int Width, int Height) Size(byte[] bytes)
        {
            XElement svg = XDocument.Load(new MemoryStream(bytes)).Root;
            return (Length(svg, "width"), Length(svg, "height"));
        }

        /// <summary>The root's width or height in pixels ("24" or "24px").</summary>
        private static int Length(XElement svg, string name) =>
            (int)Math.Round(double.Parse(((string)svg.Attribute(name) ?? throw new InvalidDataException("No " + name)).Replace("px", ""), CultureInfo.InvariantCulture));
    }
}
