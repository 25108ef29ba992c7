// Stand-in for ZXing.Net.Mobile.Forms (not served here): the scanner page; the camera is a device, so the host hands it image files (ScanFile, or a path typed into "file", then OK), decoded with ZXing.Net.
using SkiaSharp;
using Xamarin.Forms;

namespace ZXing.Net.Mobile.Forms
{
    public class ZXingScannerPage : ContentPage
    {
        public delegate void ScanResultDelegate(ZXing.Result result);

        public event ScanResultDelegate OnScanResult;

        public ZXingScannerPage()
        {
            var file = new Entry { StyleId = "file", Placeholder = "image file of a code" };
            var ok = new Button { Text = "OK" };
            ok.Clicked += (sender, e) => ScanFile(file.Text);
            Content = new StackLayout { Children = { file, ok } };
        }

        // The page scans from the moment it is made until the code stops it.
        public bool IsScanning { get; set; } = true;

        // Called by the host: decodes a barcode from the image file at path and, while scanning, reports it.
        public ZXing.Result ScanFile(string path)
        {
            using (var bitmap = SKBitmap.Decode(path))
            using (var rgba = bitmap.Copy(SKColorType.Rgba8888))
            {
                var source = new RGBLuminanceSource(rgba.Bytes, rgba.Width, rgba.Height, RGBLuminanceSource.BitmapFormat.RGBA32);
                var result = new BarcodeReaderGeneric().Decode(source);
                if (result != null && IsScanning)
                    OnScanResult?.Invoke(result);
                return result;
            }
        }
    }
}
