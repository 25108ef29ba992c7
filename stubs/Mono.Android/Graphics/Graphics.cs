// Stand-in for Android.Graphics: colours and paints (nothing is drawn on the headless screen); bitmaps decoded, turned and encoded with SkiaSharp.
using System;
using System.IO;
using System.Linq;
using Android.Content.Res;
using Android.Host;
using SkiaSharp;

namespace Android.Graphics
{
    public struct Color
    {
        public Color(int r, int g, int b, int a = 255)
        {
            R = (byte)r;
            G = (byte)g;
            B = (byte)b;
            A = (byte)a;
        }

        public byte R { get; }

        public byte G { get; }

        public byte B { get; }

        public byte A { get; }

        public static Color Black => new Color(0, 0, 0);

        public static Color LightGray => new Color(0xcc, 0xcc, 0xcc);

        public static Color Transparent => new Color(0, 0, 0, 0);
    }

    public class Typeface : Java.Lang.Object
    {
        public static Typeface CreateFromAsset(AssetManager mgr, string path) => new Typeface();
    }

    /// <summary>A SkiaSharp bitmap.</summary>
    public class Bitmap : Java.Lang.Object
    {
        internal readonly SKBitmap Skia;

        internal Bitmap(SKBitmap skia)
        {
            Skia = skia;
        }

        public int Width => Skia.Width;

        public int Height => Skia.Height;

        /// <summary>The part (x, y, width, height) of the source drawn through the matrix, in a bitmap as large as the result's bounds.</summary>
        public static Bitmap CreateBitmap(Bitmap source, int x, int y, int width, int height, Matrix m, bool filter)
        {
            // There is no bounds check here, while Android throws IllegalArgumentException for a
            // rectangle outside the source or with a width or height of zero or less; filter is
            // ignored.
            var bounds = m.Skia.MapRect(SKRect.Create(width, height));
            var result = new SKBitmap((int)Math.Round(bounds.Width), (int)Math.Round(bounds.Height));
            using var canvas = new SKCanvas(result);
            canvas.Translate(-bounds.Left, -bounds.Top);
            canvas.Concat(ref m.Skia);
            canvas.DrawBitmap(source.Skia, -x, -y);
            return new Bitmap(result);
        }

        public bool Compress(CompressFormat format, int quality, Stream stream) => Skia.Encode(stream, (SKEncodedImageFormat)format, quality);

        public enum CompressFormat
        {
            Jpeg = (int)SKEncodedImageFormat.Jpeg
        }
    }

    public static class BitmapFactory
    {
        /// <summary>The app's Resources/drawable/&lt;name&gt;.* of that Resource.Drawable id, decoded; null when there is none.</summary>
        public static Bitmap DecodeResource(Resources res, int id)
        {
            var name = AppResources.Name(Phone.AppAssembly, "Drawable", id);
            var file = Phone.AppAssembly.GetManifestResourceNames().FirstOrDefault(n => n.StartsWith($"Resources/drawable/{name}."));
            if (file == null)
            {
                return null;
            }
            using var stream = Phone.AppAssembly.GetManifestResourceStream(file);
            // Decoded at the file's own size, while Android scales drawables for the screen
            // density.
            return DecodeStream(stream);
        }

        /// <summary>Null when the stream holds no image, as on Android.</summary>
        public static Bitmap DecodeStream(Stream stream)
        {
            var skia = SKBitmap.Decode(stream);
            return skia == null ? null : new Bitmap(skia);
        }
    }

    public class Matrix : Java.Lang.Object
    {
        internal SKMatrix Skia = SKMatrix.Identity;

        public bool PostRotate(float degrees)
        {
            Skia = Skia.PostConcat(SKMatrix.CreateRotationDegrees(degrees));
            return true;
        }
    }

    public class Canvas : Java.Lang.Object
    {
        public void DrawPaint(Paint paint)
        {
        }
    }

    public class Paint : Java.Lang.Object
    {
        public bool Dither { get; set; }

        public Shader SetShader(Shader shader) => shader;
    }

    public class Shader : Java.Lang.Object
    {
        public enum TileMode
        {
            Clamp,
            Repeat,
            Mirror
        }
    }

    public class LinearGradient : Shader
    {
        public LinearGradient(float x0, float y0, float x1, float y1, Color color0, Color color1, TileMode tile)
        {
        }
    }

    [Flags]
    public enum PaintFlags
    {
        UnderlineText = 8
    }

    public class PorterDuff : Java.Lang.Object
    {
        public enum Mode
        {
            SrcAtop = 9
        }
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object
    {
        public void SetColorFilter(Color color, PorterDuff.Mode mode)
        {
        }
    }

    public class GradientDrawable : Drawable
    {
        public void SetStroke(int width, Color color)
        {
        }
    }

    public class BitmapDrawable : Drawable
    {
        public BitmapDrawable(Bitmap bitmap)
        {
            Bitmap = bitmap;
        }

        public Bitmap Bitmap { get; }
    }
}
