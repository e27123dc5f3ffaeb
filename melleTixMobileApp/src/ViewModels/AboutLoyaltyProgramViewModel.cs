namespace _melleTix.MobileApp.ViewModels
{
    /// <summary>
    /// The about page only shows fixed text; it keeps the title and back button of BasePage.
    /// </summary>
    public class AboutLoyaltyProgramViewModel : BaseViewModel
    {
        public AboutLoyaltyProgramViewModel()
        {
            Title = "About the Loyalty Program";
            BackButtonVisible = true;
        }
    }
}
