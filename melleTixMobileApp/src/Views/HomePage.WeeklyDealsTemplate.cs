/*
 * Builds in code the item template for the weekly deals list. Each deal becomes a three-row grid
 * holding a rounded image, a title and a price, bound to the item's Image, Title and Price.
 * Tapping a deal runs the NavigateCommand found on the list's binding context and passes that deal
 * as the parameter.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using ZXing.Net.Mobile.Forms;
using _melleTix.MobileApp.ViewModels;
using FFImageLoading.Forms;

using System.Runtime.CompilerServices;
using _melleTix.MobileApp.Helpers;
namespace _melleTix.MobileApp.Views
{
    public partial class HomePage : BasePage
    {
        private DataTemplate CreateWeeklyDealsItemTemplate()
        {
            // The lambda runs once for each item the list creates, so every item gets its own
            // controls and its own tap gesture.
            return new DataTemplate(() =>
            {
                var weeklyDealsInfo = new Grid { StyleId = "WeeklyDealsInfo" };

                var tapGesture = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
                // Rebinding the gesture's context to the list's context makes NavigateCommand
                // resolve there rather than on the deal item.
                tapGesture.SetBinding(BindableObject.BindingContextProperty, new Binding("BindingContext", source: WeeklyDealsList));
                tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("NavigateCommand"));
                // The grid's context is still the deal item, so the command receives the tapped
                // deal itself.
                tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("BindingContext", source: weeklyDealsInfo));
                weeklyDealsInfo.GestureRecognizers.Add(tapGesture);

                // There are three auto-sized rows, one each for the image, the title and the
                // price.
                weeklyDealsInfo.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                weeklyDealsInfo.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                weeklyDealsInfo.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

                // The negative side margin here and the negative side padding on the frame widen
                // the image past the frame. IsClippedToBounds then trims the overflow to the
                // rounded corners.
                var homeImage = new CachedImage
                {
                    StyleId = "homeImage",
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Aspect = Aspect.AspectFill,
                    Margin = new Thickness(-10, 0, -10, 0)
                };
                homeImage.SetBinding(CachedImage.SourceProperty, new Binding("Image"));

                var imageFrame = new Frame
                {
                    CornerRadius = 10,
                    Padding = new Thickness(-10, 0, -10, 0),
                    IsClippedToBounds = true,
                    HeightRequest = 290,
                    WidthRequest = 290,
                    HasShadow = false,
                    Content = homeImage
                };
                Grid.SetRow(imageFrame, 0);
                weeklyDealsInfo.Children.Add(imageFrame);

                // With TailTruncation and MaxLines set to 2, a long title wraps once and then ends
                // with an ellipsis.
                var titleLabel = new Label
                {
                    FontSize = 20,
                    FontFamily = "CeraPRO-Medium",
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Center,
                    FontAttributes = FontAttributes.Bold,
                    LineBreakMode = LineBreakMode.TailTruncation,
                    MaxLines = 2
                };
                titleLabel.SetBinding(Label.TextProperty, new Binding("Title"));
                Grid.SetRow(titleLabel, 1);
                weeklyDealsInfo.Children.Add(titleLabel);

                var priceLabel = new Label
                {
                    FontSize = 14,
                    FontAttributes = FontAttributes.Bold,
                    HorizontalTextAlignment = TextAlignment.Start,
                    FontFamily = "CeraPRO-Medium",
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Center
                };
                priceLabel.SetBinding(Label.TextProperty, new Binding("Price"));
                Grid.SetRow(priceLabel, 2);
                weeklyDealsInfo.Children.Add(priceLabel);

                return weeklyDealsInfo;
            });
        }
    }
}
