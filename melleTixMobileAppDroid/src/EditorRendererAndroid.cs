/*
 * Registers an Android renderer for the shared custom editor control that gives the native view
 * black text, gray hint text and a plain white background.
 */
using _melleTix.MobileApp.Droid;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Widget;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(_melleTix.MobileApp.EditorCustomRenderer), typeof(EditorRendererAndroid))]

namespace _melleTix.MobileApp.Droid
{
    public class EditorRendererAndroid : EditorRenderer
    {
        public EditorRendererAndroid(Context context)
            : base(context)
        { }

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.Editor> e)
        {
            // The base call creates the native view, so Control can only be styled after it runs.
            base.OnElementChanged(e);

            if (Control != null)
            {
                Control.SetTextColor(Android.Graphics.Color.Black);
                Control.SetHintTextColor(Android.Graphics.Color.Gray);
                // Replacing the whole background drawable also removes the default underline of
                // the platform edit view.
                Control.Background = new ColorDrawable(Android.Graphics.Color.White);
            }
        }
    }
}
