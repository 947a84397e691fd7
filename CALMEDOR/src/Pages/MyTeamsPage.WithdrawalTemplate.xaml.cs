/*
 * Builds, in code, the row template for a list of withdrawal requests on the teams page, plus a
 * helper that looks up resources by key. Each row is a grid with a header (request label, info
 * icon, resend-email button) above a thin colored separator. Button commands bind to the page's
 * view model found up the tree, while their parameters and visibility bind to the row's
 * WithdrawalRequest.
 */
using CALMEDOR.BaseClasses;
using CALMEDOR.Communications;
using CALMEDOR.ViewModels;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace CALMEDOR.Pages
{
    public partial class MyTeamsPage : ContentPage
    {
        /// <summary>
        /// Returning true from this override keeps the page open, so the shared helper's result
        /// decides whether the hardware back button can leave the page.
        /// </summary>
        protected override bool OnBackButtonPressed() => Functions.PreventUserBackOut();

        private DataTemplate CreateWithdrawalRequestTemplate()
        {
            // The factory runs for each realized item, so every row gets its own controls, and
            // bindings without an explicit source resolve against that item.
            return new DataTemplate(() =>
            {
                // The separator sits in the 6-unit row with a top margin of 5, which leaves a line
                // about 1 unit tall.
                var itemGrid = new Grid
                {
                    RowDefinitions =
                    {
                        new RowDefinition { Height = new GridLength(50) },
                        new RowDefinition { Height = new GridLength(6) }
                    }
                };

                // The star column absorbs the leftover width, which keeps the 140-unit button slot
                // at the right edge however long the label is.
                var headerGrid = new Grid
                {
                    ColumnSpacing = 0,
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = GridLength.Auto },
                        new ColumnDefinition { Width = new GridLength(24) },
                        new ColumnDefinition { Width = GridLength.Star },
                        new ColumnDefinition { Width = new GridLength(140) }
                    }
                };
                Grid.SetRow(headerGrid, 0);

                var withdrawalLabel = new Label
                {
                    TextColor = Colors.Black,
                    FontSize = 15,
                    Padding = new Thickness(5, 6, 0, 0),
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Start,
                    HorizontalTextAlignment = TextAlignment.Start,
                    Margin = new Thickness(0, 0, 6, 0)
                };
                Grid.SetColumn(withdrawalLabel, 0);
                withdrawalLabel.SetBinding(Label.TextProperty, nameof(WithdrawalRequest.WithdrawalLabelForMyTeams));
                headerGrid.Children.Add(withdrawalLabel);

                var infoButton = new ImageButton
                {
                    Source = ImageSource.FromFile("info_icon.gif"),
                    HorizontalOptions = LayoutOptions.Fill,
                    VerticalOptions = LayoutOptions.Center,
                    Margin = new Thickness(0, 0, 0, 0),
                    BackgroundColor = Colors.Transparent
                };
                Grid.SetColumn(infoButton, 1);
                // The row's own context is the request, so the command is taken from the nearest
                // ancestor whose context is a MyTeamsPageViewModel. The request's AccountTranID
                // becomes the parameter that identifies the row.
                infoButton.SetBinding(ImageButton.CommandProperty, new Binding(
                    nameof(MyTeamsPageViewModel.ShowWithdrawalRequestStatusInfoCommand),
                    source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(MyTeamsPageViewModel))));
                infoButton.SetBinding(ImageButton.CommandParameterProperty, nameof(WithdrawalRequest.AccountTranID));
                headerGrid.Children.Add(infoButton);

                var resendButton = new Button
                {
                    Text = "Resend Email"
                };
                Grid.SetColumn(resendButton, 3);
                resendButton.SetBinding(Button.CommandProperty, new Binding(
                    nameof(MyTeamsPageViewModel.ResendWithdrawalRequestConfirmationEmailCommand),
                    source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(MyTeamsPageViewModel))));
                resendButton.SetBinding(Button.CommandParameterProperty, nameof(WithdrawalRequest.AccountTranID));
                // Rows where ShowResendConfirmationEmailButton is false hide the button, but its
                // fixed 140-unit column still keeps its width.
                resendButton.SetBinding(VisualElement.IsVisibleProperty, nameof(WithdrawalRequest.ShowResendConfirmationEmailButton));
                // A missing key gives a null style and default look. The values set on the
                // following lines override the style's values.
                resendButton.Style = FindStaticResource("ActionButton") as Style;
                resendButton.Margin = new Thickness(0, 8, 5, 8);
                resendButton.Padding = new Thickness(10, 0, 10, 0);
                resendButton.HorizontalOptions = LayoutOptions.End;
                resendButton.VerticalOptions = LayoutOptions.Fill;
                headerGrid.Children.Add(resendButton);

                itemGrid.Children.Add(headerGrid);

                var separator = new Border
                {
                    Stroke = Brush.Transparent,
                    Margin = new Thickness(0, 5, 0, 0)
                };
                Grid.SetRow(separator, 1);
                // If Blue4 is missing or not a Color, the separator keeps no background and shows
                // nothing.
                if (FindStaticResource("Blue4") is Color separatorColor)
                {
                    separator.BackgroundColor = separatorColor;
                }
                itemGrid.Children.Add(separator);

                return itemGrid;
            });
        }

        /// <summary>
        /// Page resources are checked before application resources, so a page entry wins on a
        /// shared key. Null is returned when neither has the key.
        /// </summary>
        private object FindStaticResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return value;
            }

            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
            {
                return value;
            }

            return null;
        }
    }
}
