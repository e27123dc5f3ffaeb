/*
 * A Xamarin.Forms page whose layout comes entirely from its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using _melleTix.MobileApp.ViewModels;

namespace _melleTix.MobileApp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TakeMeToDeals : ContentPage
    {
        public TakeMeToDeals()
        {
            // Creates the controls declared in the paired XAML; the constructor does nothing else.
            InitializeComponent();
        }
    }
}
