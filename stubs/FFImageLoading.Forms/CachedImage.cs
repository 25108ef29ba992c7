// Stand-in for FFImageLoading.Forms (not served here): an image view that loads its Source and reports the image's size.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using FFImageLoading.Work;
using SkiaSharp;
using Xamarin.Forms;

namespace FFImageLoading.Forms
{
    public class CachedImage : View
    {
        private static readonly HttpClient http = new HttpClient();

        /// <summary>The platform's image of a file name that is no file (its bundled images), or null; the platform's renderer sets it.</summary>
        public static Func<string, Stream> BundledImage;

        public static readonly BindableProperty SourceProperty = BindableProperty.Create(nameof(Source), typeof(ImageSource), typeof(CachedImage), null,
            propertyChanged: (bindable, oldValue, newValue) => ((CachedImage)bindable).Load((ImageSource)newValue));

        public ImageSource Source
        {
            get { return (ImageSource)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

        public Aspect Aspect { get; set; }

        public double DownsampleWidth { get; set; }

        public double DownsampleHeight { get; set; }

        public bool DownsampleToViewSize { get; set; }

        public bool DownsampleUseDipUnits { get; set; }

        public ImageSource LoadingPlaceholder { get; set; }

        public ImageSource ErrorPlaceholder { get; set; }

        public int RetryCount { get; set; } = 3;

        public int RetryDelay { get; set; } = 250;

        public TimeSpan? CacheDuration { get; set; }

        public bool? FadeAnimationEnabled { get; set; }

        public List<ITransformation> Transformations { get; set; } = new List<ITransformation>();

        /// <summary>HOOK (host's screen): "loading", "loaded WxH" (the image's pixels) or "failed"; null without a source.</summary>
        public string LoadState { get; private set; }

        public event EventHandler<CachedImageEvents.SuccessEventArgs> Success;

        public event EventHandler<CachedImageEvents.ErrorEventArgs> Error;

        /// <summary>
        /// Reads the source (memory cache, http, file or stream), retrying RetryCount times, and
        /// raises Success with the image's pixel sizes, or Error, on the main thread.
        /// </summary>
        private async void Load(ImageSource source)
        {
            LoadState = source == null ? null : "loading";
            if (source == null)
                return;
            string key = (source as UriImageSource)?.Uri.ToString() ?? (source as FileImageSource)?.File;
            for (int attempt = 0; ; attempt++)
            {
                try
                {
                    if (key == null || !ImageService.Instance.MemoryCache.TryGetValue(key, out byte[] bytes))
                        bytes = await Read(source);
                    var size = Size(bytes);
                    if (key != null)
                        ImageService.Instance.MemoryCache[key] = bytes;
                    // Decoding only shrinks, keeping the ratio, to the requested (or view) size.
                    double scale = Math.Max(DownsampleToViewSize ? WidthRequest / size.Width : DownsampleWidth / size.Width,
                        DownsampleToViewSize ? HeightRequest / size.Height : DownsampleHeight / size.Height);
                    scale = scale > 0 ? Math.Min(1, scale) : 1;
                    var info = new ImageInformation { OriginalWidth = size.Width, OriginalHeight = size.Height, CurrentHeight = (int)Math.Round(size.Height * scale) };
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        LoadState = $"loaded {size.Width}x{size.Height}";
                        Success?.Invoke(this, new CachedImageEvents.SuccessEventArgs(info));
                    });
                    return;
                }
                catch (Exception) when (attempt < RetryCount)
                {
                    await Task.Delay(RetryDelay);
                }
                catch (Exception)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        LoadState = "failed";
                        Error?.Invoke(this, new CachedImageEvents.ErrorEventArgs());
                    });
                    return;
                }
            }
        }

        /// <summary>The image's size in pixels; throws when the bytes hold no image.</summary>
        protected virtual (int Width, int Height) Size(byte[] bytes)
        {
            SKImageInfo size = SKBitmap.DecodeBounds(bytes);
            if (size.IsEmpty)
                throw new InvalidDataException("Not an image");
            return (size.Width, size.Height);
        }

        protected virtual async Task<byte[]> Read(ImageSource source)
        {
            switch (source)
            {
                case UriImageSource uri:
                    return await http.GetByteArrayAsync(uri.Uri);
                case FileImageSource file when !File.Exists(file.File) && BundledImage?.Invoke(file.File) is Stream bundled:
                    return await Read(ImageSource.FromStream(() => bundled));
                case FileImageSource file:
                    return await File.ReadAllBytesAsync(file.File);
                case StreamImageSource stream:
                    using (Stream input = await stream.Stream(CancellationToken.None))
                    {
                        var output = new MemoryStream();
                        await input.CopyToAsync(output);
                        return output.ToArray();
                    }
                default:
                    throw new NotSupportedException(source.GetType().Name);
            }
        }
    }
}
