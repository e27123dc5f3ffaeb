/*
 * Code-behind for a Xamarin.Forms tabbed page whose contents are declared in XAML compiled at
 * build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace _melleTix.MobileApp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Tabbedpage : TabbedPage
    {
        public Tabbedpage()
        {
            InitializeComponent();
        }
    }
}
