/*
 * Builds the view for one rewards coupon item in code: a grid with a rounded frame, which holds
 * the coupon image with the expiry date, a "Valid Until" caption and the coupon name layered over
 * it, and a description line below. LoadDataTemplate creates a new element tree with its own name
 * scope on each call and returns the root grid. The item's bindings resolve against whatever
 * binding context that grid receives. The tap command is bound outside the item: FindInParents
 * looks through parentValues for an element named "Rewards", whose binding context supplies the
 * command.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using FFImageLoading.Forms;

namespace _melleTix.MobileApp.Views
{
    public partial class HomePage : BasePage
    {
        private sealed partial class RewardsTemplate
        {
            internal object LoadDataTemplate()
            {
                var RewardsInfo = new Grid();
                var nameScope = new NameScope();
                // Each returned tree gets its own scope, so every item can register the same names
                // without a clash.
                NameScope.SetNameScope(RewardsInfo, nameScope);
                ((INameScope)nameScope).RegisterName("RewardsInfo", RewardsInfo);
                // StyleId falls back to the registered name only when nothing has set it already.
                if (RewardsInfo.StyleId == null)
                    RewardsInfo.StyleId = "RewardsInfo";

                var rewardsImage = new CachedImage();
                ((INameScope)nameScope).RegisterName("rewardsImage", rewardsImage);
                if (rewardsImage.StyleId == null)
                    rewardsImage.StyleId = "rewardsImage";

                var tapGesture = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
                // The recognizer takes its context from the "Rewards" element's BindingContext, so
                // the command binding on the next line resolves against that object rather than
                // the coupon item. FindInParents runs once here, when the template is loaded.
                tapGesture.SetBinding(BindableObject.BindingContextProperty, new Binding("BindingContext", source: FindInParents("Rewards")));
                tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("NavigateDigitalWalletCommand"));
                // The parameter is the tapped item's own data, which is the grid's BindingContext.
                // Because it is a binding, it follows later changes to that context.
                tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("BindingContext", source: RewardsInfo));
                RewardsInfo.GestureRecognizers.Add(tapGesture);

                // Three auto rows: nothing goes in row 0, the frame goes in row 1 and the
                // description in row 2.
                RewardsInfo.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                RewardsInfo.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                RewardsInfo.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

                // The negative horizontal padding, together with the image's matching margin,
                // pulls the image 10 units past each side, so it fills the clipped rounded area.
                var couponFrame = new Frame
                {
                    CornerRadius = 10f,
                    Padding = new Thickness(-10, 0, -10, 0),
                    IsClippedToBounds = true,
                    HasShadow = false,
                    HeightRequest = 227,
                    WidthRequest = 200
                };
                Grid.SetRow(couponFrame, 1);

                // Every child is placed in row 0, so they overlap and are positioned only by
                // alignment and margins.
                var couponGrid = new Grid();
                couponGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                couponGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

                rewardsImage.HorizontalOptions = LayoutOptions.FillAndExpand;
                rewardsImage.VerticalOptions = LayoutOptions.FillAndExpand;
                rewardsImage.Aspect = Aspect.AspectFill;
                rewardsImage.Margin = new Thickness(-10, 0, -10, 0);
                rewardsImage.SetBinding(CachedImage.SourceProperty, new Binding("CouponImage"));
                Grid.SetRow(rewardsImage, 0);
                couponGrid.Children.Add(rewardsImage);

                // No row is set here, so the label defaults to row 0. Its top margin of 10 puts it
                // above the caption, which has a margin of 30, and both sit right-aligned 25 units
                // from the edge.
                var dateLabel = new Label
                {
                    IsVisible = true,
                    FontSize = 13,
                    FontFamily = "CeraPRO-Medium",
                    VerticalOptions = LayoutOptions.Start,
                    Margin = new Thickness(0, 10, 25, 0),
                    HorizontalOptions = LayoutOptions.End,
                    FontAttributes = FontAttributes.Bold,
                    TextColor = Color.White,
                    Padding = new Thickness(5, 3, 5, 3)
                };
                dateLabel.SetBinding(Label.TextProperty, new Binding("FormattedDate"));
                dateLabel.SetBinding(VisualElement.BackgroundColorProperty, new Binding("CouponExpiryColor"));
                // The trigger compares the bound CouponId with the string "0". On a match the
                // setter hides the date, and the label becomes visible again once the value
                // changes away.
                var noCouponTrigger = new DataTrigger(typeof(Label))
                {
                    Binding = new Binding("CouponId"),
                    Value = "0"
                };
                noCouponTrigger.Setters.Add(new Setter { Property = VisualElement.IsVisibleProperty, Value = false });
                dateLabel.Triggers.Add(noCouponTrigger);
                couponGrid.Children.Add(dateLabel);

                var validUntilLabel = new Label
                {
                    Text = "Valid Until",
                    FontSize = 11,
                    FontFamily = "CeraPRO-Medium",
                    VerticalOptions = LayoutOptions.Start,
                    Margin = new Thickness(0, 30, 25, 0),
                    HorizontalOptions = LayoutOptions.End,
                    FontAttributes = FontAttributes.Bold,
                    TextColor = Color.White,
                    Padding = new Thickness(0, 5, 0, 0)
                };
                Grid.SetRow(validUntilLabel, 0);
                couponGrid.Children.Add(validUntilLabel);

                // The name is bottom-centered over the image with an 8-unit gap.
                var couponNameLabel = new Label
                {
                    FontFamily = "CeraPRO-Bold",
                    FontAttributes = FontAttributes.Bold,
                    TextColor = Color.White,
                    VerticalOptions = LayoutOptions.End,
                    Margin = new Thickness(0, 0, 0, 8),
                    HorizontalOptions = LayoutOptions.Center,
                    FontSize = 22
                };
                couponNameLabel.SetBinding(Label.TextProperty, new Binding("CouponName"));
                Grid.SetRow(couponNameLabel, 0);
                couponGrid.Children.Add(couponNameLabel);

                couponFrame.Content = couponGrid;
                RewardsInfo.Children.Add(couponFrame);

                var descriptionLabel = new Label
                {
                    FontSize = 12,
                    FontFamily = "CeraPRO-Medium",
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center,
                    TextColor = Color.FromRgb(66, 66, 66)
                };
                descriptionLabel.SetBinding(Label.TextProperty, new Binding("CouponDescription"));
                Grid.SetRow(descriptionLabel, 2);
                RewardsInfo.Children.Add(descriptionLabel);

                return RewardsInfo;
            }

            /// <summary>
            /// Returns the first object named name that FindByName finds in an Element of
            /// parentValues, in enumeration order. Entries that are not Elements are skipped. It
            /// returns null when parentValues is null or when no Element has that name.
            /// </summary>
            private object FindInParents(string name)
            {
                if (parentValues == null)
                    return null;

                foreach (var parent in parentValues)
                {
                    if (parent is Element element)
                    {
                        var found = element.FindByName<object>(name);
                        if (found != null)
                            return found;
                    }
                }

                return null;
            }
        }
    }
}
