/*
 * Code-behind for a compiled XAML page deriving from BasePage; its only logic is building the
 * markup-defined view when constructed.
 */
namespace _melleTix.MobileApp.Views
{
    using System.Diagnostics.CodeAnalysis;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    [SuppressMessage("Design", "CA1044: PropertiesShouldNotBeWriteOnly", Justification = "Inherite through from Xamarin")]
    public partial class YourAccountPage : BasePage
    {
        public YourAccountPage()
        {
            // Generated from the XAML, this creates the page's controls, so they stay unset until
            // it runs.
            InitializeComponent();
        }
    }
}
