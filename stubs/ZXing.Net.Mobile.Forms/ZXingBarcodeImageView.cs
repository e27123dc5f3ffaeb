// Stand-in for ZXing.Net.Mobile.Forms, which no registry serves here: the barcode image view. Its
// value is encoded for real with the served ZXing.Net package, into an SVG image as its Source.
using System.IO;
using System.Text;
using Xamarin.Forms;
using ZXing.Common;

namespace ZXing.Net.Mobile.Forms
{
    public class ZXingBarcodeImageView : Image
    {
        public static readonly BindableProperty BarcodeValueProperty = BindableProperty.Create(nameof(BarcodeValue), typeof(string), typeof(ZXingBarcodeImageView),
            propertyChanged: (bindable, oldValue, newValue) => ((ZXingBarcodeImageView)bindable).Encode());
        public static readonly BindableProperty BarcodeFormatProperty = BindableProperty.Create(nameof(BarcodeFormat), typeof(BarcodeFormat), typeof(ZXingBarcodeImageView), BarcodeFormat.QR_CODE,
            propertyChanged: (bindable, oldValue, newValue) => ((ZXingBarcodeImageView)bindable).Encode());
        public static readonly BindableProperty BarcodeOptionsProperty = BindableProperty.Create(nameof(BarcodeOptions), typeof(EncodingOptions), typeof(ZXingBarcodeImageView), new EncodingOptions(),
            propertyChanged: (bindable, oldValue, newValue) => ((ZXingBarcodeImageView)bindable).Encode());

        public string BarcodeValue
        {
            get => (string)GetValue(BarcodeValueProperty);
            set => SetValue(BarcodeValueProperty, value);
        }

        public BarcodeFormat BarcodeFormat
        {
            get => (BarcodeFormat)GetValue(BarcodeFormatProperty);
            set => SetValue(BarcodeFormatProperty, value);
        }

        public EncodingOptions BarcodeOptions
        {
            get => (EncodingOptions)GetValue(BarcodeOptionsProperty);
            set => SetValue(BarcodeOptionsProperty, value);
        }

        /// <summary>
        /// This stub encodes on every change and sets Source to an SVG image. In
        /// ZXing.Net.Mobile.Forms, the platform renderer draws the barcode as a native bitmap.
        /// </summary>
        void Encode()
        {
            if (string.IsNullOrEmpty(BarcodeValue))
            {
                Source = null;
                return;
            }
            var writer = new BarcodeWriterSvg { Format = BarcodeFormat, Options = BarcodeOptions };
            var image = Encoding.UTF8.GetBytes(writer.Write(BarcodeValue).Content);
            Source = ImageSource.FromStream(() => new MemoryStream(image));
        }
    }
}
