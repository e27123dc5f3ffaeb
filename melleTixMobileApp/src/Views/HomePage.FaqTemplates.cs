/*
 * Builds two FAQ answer views in code for the home page, each a Grid holding one styled Label
 * whose text mixes plain spans with one tappable span. Styles and colors come from
 * FindTemplateResource, which checks the page's resources before the application's. Each tappable
 * span's command is bound by name, so it only works once the view sits under a binding context
 * exposing ContactCommand or PrivacyPolicyCommand.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using _melleTix.MobileApp.ViewModels;
using _melleTix.MobileApp.Views.Converters;
using Microsoft.AppCenter.Analytics;
using FFImageLoading.Forms;
using FFImageLoading;


namespace _melleTix.MobileApp.Views
{
    public partial class HomePage : BasePage
    {
        /// <summary>
        /// Page-level entries shadow app-wide ones with the same key; if neither dictionary has the
        /// key, the application indexer throws KeyNotFoundException.
        /// </summary>
        object FindTemplateResource(string key)
        {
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
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var label = new Label();
            Grid.SetRow(label, 0);
            // The cast throws if the key maps to something other than a Style.
            label.Style = (Style)FindTemplateResource("FAQExpandDescription");
            label.Margin = new Thickness(0, 3, 0, 5);

            var formattedText = new FormattedString();
            formattedText.Spans.Add(new Span { Text = "Call Customer Support, toll-free at" });

            var phoneSpan = new Span { Text = " 800-555-0199" };
            var phoneTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            // The path is resolved against the binding context the label inherits; if no such
            // command exists, tapping the number does nothing.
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
            // Unboxing requires the resource to be a Color, otherwise this throws.
            policySpan.TextColor = (Color)FindTemplateResource("CommonTextColor1");
            policySpan.TextDecorations = TextDecorations.Underline;
            var policyTap = new TapGestureRecognizer();
            policyTap.SetBinding(TapGestureRecognizer.CommandProperty, "PrivacyPolicyCommand");
            // The command receives this fixed link as its parameter, so the handler can open it
            // without knowing the link itself.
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
