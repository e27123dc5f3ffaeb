using System;
using System.Linq;
using System.Threading.Tasks;
using _melleTix.MobileApp.ViewModels;
using Xunit;
using static AppTests.TestApp;

namespace AppTests
{
    /// <summary>
    /// xUnit runs tests that share a named collection one after another, so these tests never
    /// overlap in taps or in the page stack.
    /// </summary>
    [Collection("app")]
    public class ContactAndAccountTests
    {
        [Fact]
        public async Task ContactUsValidatesAndSendsTheMessage()
        {
            var home = (HomePageViewModel)(await LaunchHome()).BindingContext;
            // Contact numbers the web API does not have are reported, not a crash.
            var contactUs = Api.ContactUs;
            Api.ContactUs = null;
            // Crashes keeps every error in a static queue for the whole run, so the count is taken
            // first and ErrorsSince looks only at errors recorded after it.
            var errors = Microsoft.AppCenter.Crashes.Crashes.Errors.Length;
            await Tap(home.SendMessageCommand);
            await WaitForPage<ContactUsViewModel>();
            await Eventually(() => ErrorsSince(errors).Contains("Contact Us numbers: NullReferenceException"));
            // The contact data goes back before the tab step below, which needs the numbers,
            // departments and stores to load.
            Api.ContactUs = contactUs;
            await Back();

            var contact = await TapTab<ContactUsViewModel>(home.ContactUsCommand);
            await Eventually(() => contact.ContactUsPhone == "800-555-0150" && contact.Department?.Single() == "Customer Care" && contact.Stores?.Count == 4);

            // Counts alerts before tapping Send, then waits for exactly one new alert and for
            // IsBusy to clear. Each check therefore sees only the alert its own tap raised.
            async Task ExpectAlert(string alert)
            {
                var alerts = Xamarin.Forms.Platform.Android.StandInScreen.Alerts.Length;
                await Tap(contact.SendMessage);
                await Eventually(() => AlertsSince(alerts).Length == 1 && !contact.IsBusy);
                Assert.Equal(alert, AlertsSince(alerts)[0]);
            }
            // Each Type fills the field the previous alert named, so the next tap stops at the
            // following check: name, subject, email present, email format, then message. The exact
            // text is compared, including the double space after "Invalid:" in the first four
            // alerts.
            await ExpectAlert("Invalid:  Please enter a name to continue");
            await Type("Your name* ", "Sam");
            await ExpectAlert("Invalid:  Please enter a subject to continue");
            await Type("Subject* ", "Order");
            await ExpectAlert("Invalid:  Please enter a email address to continue");
            await Type("Your email address*", "sam@example");
            await ExpectAlert("Invalid:  Please enter a valid email address to continue");
            await Type("Your email address*", "sam@example.org");
            // A message of only spaces still gets the missing-message alert.
            await Type(" Message*", "   ");
            await ExpectAlert("Invalid: Please enter a message to continue");

            await Type("Store Location ", "Glendale");
            await Eventually(() => contact.LocationResultVisible);
            var offMain = 0;
            // Counts PropertyChanged events raised off the main looper; the assert below expects
            // none after picking a store.
            contact.PropertyChanged += (sender, e) => offMain += Android.OS.Looper.MainLooper.IsCurrentThread ? 0 : 1;
            // Picks the single store that typing "Glendale" matched. Its address fills Location
            // and hides the result list.
            await Tap(contact.ShowSelectedLocStore, contact.Stores.Single());
            await Eventually(() => contact.Location == "202 Hillside Road" && !contact.LocationResultVisible);
            Assert.Equal(0, offMain);
            await Type(" Message*", "Where is my order?");
            await ExpectAlert("Contact Us: Thanks ! We will get back to you shortly");

            // The store number 202 and location "Glendale" sent come from the picked store, not
            // from the address shown in the Location field.
            var message = Api.Messages.Last();
            Assert.Equal(("Sam", "Order", "sam@example.org", "Where is my order?", 202L, "Glendale"),
                ((string)message["name"], (string)message["subject"], (string)message["fromAddress"], (string)message["message"], (long)message["storeNo"], (string)message["location"]));
            // After a successful send, every field of the form is cleared.
            Assert.All(new[] { contact.Name, contact.Subject, contact.Location, contact.FromAddress, contact.Message }, Assert.Empty);
        }

        [Fact]
        public async Task YourAccountOpensItsPages()
        {
            var home = (HomePageViewModel)(await LaunchHome()).BindingContext;
            var account = await TapTab<YourAccountViewModel>(home.YourAccountCommand);

            foreach (var (command, title, link) in new[]
            {
                (account.NavigateCommandTermsAndConditions, "Terms & Conditions", "https://shop.example/mobileapp/legal-stuff/terms-use"),
                (account.NavigateCommandDonotSellInfo, "Do Not Sell My Info", "https://privacyportal.onetrust.com/webform/YOUR_TENANT_ID/YOUR_FORM_ID"),
                (account.NavigateCommandPrivacyPolicy, "Privacy Policy", "https://shop.example/mobileapp/legal-stuff/privacy-policy")
            })
            {
                // Each link opens a web page with that title and address; Back returns to the
                // account page before the next link.
                await Tap(command);
                var web = await WaitForPage<WebPageViewModel>();
                Assert.Equal((title, new Uri(link)), (web.Title, web.Link));
                await Back();
            }
            await Tap(account.NavigateAboutLoyaltyCommand);
            await WaitForPage<AboutLoyaltyProgramViewModel>();
            await Back();
            await Tap(account.NavigateContactUsCommand);
            await WaitForPage<ContactUsViewModel>();
        }

        [Fact]
        public async Task TabBarSwitchesPagesAndBackGoesBack()
        {
            var tabs = (BaseViewModel)(await LaunchHome()).BindingContext;
            // Pairs each tab's command with the flag that its new page's view model should set.
            // Home comes last, so the cast below holds.
            foreach (var (tab, selected) in new (Func<BaseViewModel, System.Windows.Input.ICommand>, Func<BaseViewModel, bool>)[]
            {
                (vm => vm.FindAStoreCommand, vm => vm.FindAStoreSelected),
                (vm => vm.DigitalWalletCommand, vm => vm.DigitalWalletSelected),
                (vm => vm.ContactUsCommand, vm => vm.ContactUsSelected),
                (vm => vm.YourAccountCommand, vm => vm.YourAccountSelected),
                (vm => vm.HomeSelectedCommand, vm => vm.HomeSelected)
            })
            {
                var page = await OnMain(() => CurrentPage);
                await Tap(tab(tabs));
                // A tab replaces the page instead of pushing one, so the stack stays one page
                // deep.
                await Eventually(() => CurrentPage != page && StackDepth == 1);
                // The next tab command is taken from the new page's view model, because each page
                // has its own tab bar commands.
                tabs = await OnMain(() => (BaseViewModel)CurrentPage.BindingContext);
                Assert.True(selected(tabs));
            }
            await Tap(((HomePageViewModel)tabs).SendMessageCommand);
            await WaitForPage<ContactUsViewModel>();
            // Send Message on the home page pushes Contact Us onto the stack, and Back pops it to
            // return home.
            Assert.Equal(2, StackDepth);
            await Back();
            Assert.IsType<HomePageViewModel>(await OnMain(() => CurrentPage.BindingContext));
        }
    }
}
