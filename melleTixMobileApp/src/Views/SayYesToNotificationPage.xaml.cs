/*
 * Code-behind for a XAML page whose constructor only loads the build-compiled markup.
 */
using _melleTix.MobileApp.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace _melleTix.MobileApp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SayYesToNotificationPage : ContentPage
    {
        public SayYesToNotificationPage()
        {
            // Named XAML elements stay null until this call returns.
            InitializeComponent();
        }
    }
}
