using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using _melleTix.Core.ViewModels;
using _melleTix.MobileApp.ViewModels;
using _melleTix.MobileApp.Views.Converters;
using Microsoft.AppCenter.Analytics;
using FFImageLoading.Forms;
using FFImageLoading;
using FFImageLoading.Cache;
using FFImageLoading.Transformations;
using GridsAndImagesReordering;


namespace _melleTix.MobileApp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomePage : BasePage
    {
        /// <summary>
        /// Asks CarouselItemCollection to show a prompt of the given type over the area
        /// selectedView occupies. Any exception from measuring or displaying is swallowed, so a
        /// failed prompt never reaches the caller.
        /// </summary>
        void DisplayPrompt (View selectedView, PromptType promptType)
        {
            try
            {
                Point relativePoint = selectedView.Location;
                // Bounds are built from Location plus the view's current size, so a view that has
                // not been laid out yet gives a zero-sized rectangle.
                Rectangle relativeBounds = new Rectangle(relativePoint, selectedView.Bounds.Size);
                CarouselItemCollection.DisplayPrompt(relativeBounds, promptType);

            }
            catch (Exception)
            {
            }
        }

        private void ExpandFAQ_Tapped(object sender, EventArgs e)
        {
            Analytics.TrackEvent("ExpandFAQ_Tapped");
            FAQActivityIndicator.IsRunning = true;
            faqView.VerticallyCenter = false;
            // These handlers are added on every tap and never removed here, so repeated taps stack
            // duplicate SetrintView and RepositionUpperView calls on each location change.
            faqView.LocationChanged += SetrintView;
            bestSellerView.LocationChanged += RepositionUpperView;
            // The 5 is subtracted from the container height, e.g. a 600-unit container gives a
            // 595-unit FAQ view.
            faqView.HeightRequest = gridConatinerFAQ.Height - 5;
        }
        void ExpandBestSellers_Tapped(Object sender, EventArgs e)
        {
            // The cast throws InvalidCastException unless _viewModel is a HomePageViewModel.
            var vm = (HomePageViewModel)_viewModel;
            vm.IsBestSellerViewExpanded = true;
            ((HomePage)Parent.Parent.Parent).NavigationPage.Navigation.PushAsync(new BestSellersPage());
        }

        private void CollapseFAQ_Tapped(object sender, EventArgs e)
        {


            ((HomePage)Parent.Parent.Parent).NavigationPage.Navigation.PushAsync(new FaqPage());
            // The indicator stays running until the back button raises BackTappedEvent and
            // DoFAQTasks stops it.
            FAQActivityIndicator.IsRunning = true;
            ((HomePage)Parent.Parent.Parent).NavigationBar.backButton.BackTappedEvent += DoFAQTasks;
        }

        /// <summary>
        /// Casts whatever page is on top of the navigation stack, so this throws unless a FaqPage
        /// is currently shown.
        /// </summary>
        public FaqPage GetFaqPage()
        {
            return (FaqPage)((HomePage)Parent.Parent.Parent).NavigationPage.CurrentPage;

        }
        void DoFAQTasks(object sender,EventArgs e)
        {
            FAQActivityIndicator.IsRunning = false;
        }
        /// <summary>
        /// Gives the moved view the X, width and height of bestSellerView while keeping its own Y,
        /// then applies the shared background color.
        /// </summary>
        void SetrintView(object sender, EventArgs e)
        {
            Rectangle rectangle = new Rectangle();
            rectangle.X = bestSellerView.X;
            rectangle.Y = ((View)sender).Y;
            rectangle.Width = bestSellerView.Width;
            rectangle.Height = bestSellerView.Height;
            ((View)sender).Layout(rectangle);
            faqView.BackgroundColor = (Color)Application.Current.Resources["CommonViewBackgroundColor"];
        }

        /// <summary>
        /// Keeps the moved view's X and size but lines its top up with lastUpdatedPriceView.
        /// </summary>
        void RepositionUpperView(object sender, EventArgs e)
        {
            Rectangle rectangle = new Rectangle();
            rectangle.X = ((VisualElement)sender).X;
            rectangle.Y = lastUpdatedPriceView.Y;
            rectangle.Width = ((VisualElement)sender).Width;
            rectangle.Height = (((VisualElement)sender).Height);
            ((VisualElement)sender).Layout(rectangle);
            bestSellerView.BackgroundColor = (Color)Application.Current.Resources["CommonViewBackgroundColor"];
        }

        object FindTemplateResource(string key)
        {
            // A key in this page's resources wins over the same key at application level.
            // Application.Current.Resources throws KeyNotFoundException when the key is missing
            // from both.
            if (Resources != null && Resources.TryGetValue(key, out object value))
                return value;
            return Application.Current.Resources[key];
        }

        View CreateContactSupportTemplate()
        {
            var grid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            // Only row 0 is filled, so the second Auto row takes no height.
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var label = new Label();
            Grid.SetRow(label, 0);
            label.Style = (Style)FindTemplateResource("FAQExpandDescription");
            label.Margin = new Thickness(0, 3, 0, 5);

            var formattedText = new FormattedString();
            formattedText.Spans.Add(new Span { Text = "Call Customer Support, toll-free at" });

            var phoneSpan = new Span { Text = " 800-555-0199" };
            var phoneTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            // The binding resolves ContactCommand against the inherited BindingContext, so tapping
            // the number does nothing until that context exposes the command.
            phoneTap.SetBinding(TapGestureRecognizer.CommandProperty, "ContactCommand");
            phoneSpan.GestureRecognizers.Add(phoneTap);
            formattedText.Spans.Add(phoneSpan);

            formattedText.Spans.Add(new Span { Text = "  for questions on the app" });
            label.FormattedText = formattedText;

            grid.Children.Add(label);
            return grid;
        }

        View CreatePrivacyPolicyTemplate()
        {
            var grid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var label = new Label();
            Grid.SetRow(label, 0);
            label.Style = (Style)FindTemplateResource("FAQExpandDescription");

            var formattedText = new FormattedString();
            formattedText.Spans.Add(new Span { Text = "Your personal information is treated in accordance with our " });

            var policySpan = new Span { Text = " Privacy Policy" };
            policySpan.TextColor = (Color)FindTemplateResource("CommonTextColor1");
            policySpan.TextDecorations = TextDecorations.Underline;
            var policyTap = new TapGestureRecognizer();
            policyTap.SetBinding(TapGestureRecognizer.CommandProperty, "PrivacyPolicyCommand");
            // The tap hands this URL to PrivacyPolicyCommand as the command parameter.
            policyTap.CommandParameter = "https://shop.example/legal-stuff/privacy-policy";
            policySpan.GestureRecognizers.Add(policyTap);
            formattedText.Spans.Add(policySpan);

            formattedText.Spans.Add(new Span { Text = "." });
            label.FormattedText = formattedText;

            grid.Children.Add(label);
            return grid;
        }
    }

}
