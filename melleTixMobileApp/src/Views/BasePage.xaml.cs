/*
 * A Xamarin.Forms page built from compiled XAML that exposes its PageContent element's children so
 * callers can place views inside it.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace _melleTix.MobileApp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BasePage : ContentPage
    {
        public BasePage()
        {
            // This must run before PageContentView is read, because it creates the PageContent
            // element.
            InitializeComponent();
        }
        public System.Collections.Generic.IList<Xamarin.Forms.View> PageContentView
        {
            get
            {
                return PageContent.Children;
            }
        }


    }
}
