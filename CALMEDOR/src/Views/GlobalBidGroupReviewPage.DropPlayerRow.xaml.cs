/*
 * Builds the row template for a list of players to drop on a group bid review page, plus a helper
 * that finds styles and colors. Each row shows the item's priority, name, position, team and an
 * availability link. Its tap and button commands come from the page's own BindingContext and are
 * passed either the row item or its PlayerID. LookupResource checks the page's resources before
 * the application's, so a key defined on the page overrides the same key defined app-wide.
 */
using System;
using CALMEDOR.Services;
using CALMEDOR.ViewModels;
using CALMEDOR.Shared.Models;
using Xamarin.Essentials;
using Xamarin.Forms;
using System.Timers;

namespace CALMEDOR.Views
{
    public partial class GlobalBidGroupReviewPage : ContentPage
    {
        /// <summary>
        /// The template is factory-based, so this lambda runs for each row the list creates, and
        /// every row gets its own controls and bindings rather than shared ones.
        /// </summary>
        private DataTemplate CreateDropPlayerTemplate()
        {
            return new DataTemplate(() =>
            {
                var grid = new Grid
                {
                    Style = (Style)LookupResource("LightDarkGrid"),
                    Padding = new Thickness(0, 10, 0, 10)
                };
                // The grid has two rows: a 30-unit row for the content and a 1-unit row that holds
                // the separator line.
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(30) });
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });
                // There are five columns: 16 units for the priority number, a star column for the
                // player text, and three 30-unit columns for the up, down and remove buttons.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(16) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(30) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(30) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(30) });

                var priorityLabel = new Label
                {
                    Style = (Style)LookupResource("GrayLabel"),
                    VerticalOptions = LayoutOptions.Center
                };
                // A binding given only a path resolves against the row's BindingContext, which is
                // the list item.
                priorityLabel.SetBinding(Label.TextProperty, "Priority");
                Grid.SetColumn(priorityLabel, 0);
                grid.Children.Add(priorityLabel);

                var playerStack = new StackLayout
                {
                    Spacing = 1,
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                Grid.SetColumn(playerStack, 1);

                var nameLabel = new Label
                {
                    VerticalOptions = LayoutOptions.Center,
                    FontSize = 15,
                    FontAttributes = FontAttributes.Bold,
                    TextColor = Color.Black,
                    Margin = new Thickness(0, -4, 0, 0),
                    LineBreakMode = LineBreakMode.TailTruncation
                };
                nameLabel.SetBinding(Label.TextProperty, "PlayerNameFormattedString");
                playerStack.Children.Add(nameLabel);

                var detailsLabel = new Label
                {
                    VerticalOptions = LayoutOptions.Center,
                    FontSize = 14,
                    Margin = new Thickness(0, -5, 0, 0),
                    LineBreakMode = LineBreakMode.TailTruncation
                };

                // The details line joins several spans: position, team, a literal space, a bullet,
                // then the availability text. Only the availability span has a gesture recognizer,
                // so tapping any other part of the line does nothing.
                var details = new FormattedString();

                var positionSpan = new Span();
                positionSpan.SetBinding(Span.TextProperty, "PositionFormattedString");
                details.Spans.Add(positionSpan);

                var teamSpan = new Span();
                teamSpan.SetBinding(Span.TextProperty, "NFLTeamFormattedString");
                details.Spans.Add(teamSpan);

                details.Spans.Add(new Span { Text = " " });

                var bulletSpan = new Span();
                bulletSpan.SetBinding(Span.TextProperty, "AvailabilityLinkBullet");
                details.Spans.Add(bulletSpan);

                var availabilitySpan = new Span();
                availabilitySpan.SetBinding(Span.TextProperty, "AvailabilityLinkString");
                availabilitySpan.TextColor = (Color)LookupResource("Blue7");
                var availabilityTap = new TapGestureRecognizer();
                // Setting source to this makes the path resolve against the page rather than the
                // row item, so the command comes from the page's BindingContext. Its parameter is
                // the row's PlayerID.
                availabilityTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.ShowDropPlayerAvailabilityCommand", source: this));
                availabilityTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, "PlayerID");
                availabilitySpan.GestureRecognizers.Add(availabilityTap);
                details.Spans.Add(availabilitySpan);

                detailsLabel.FormattedText = details;
                playerStack.Children.Add(detailsLabel);
                grid.Children.Add(playerStack);

                var upButton = new ImageButton
                {
                    Source = ImageSource.FromFile("arrow_up_circle_gray.png"),
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.End,
                    BackgroundColor = Color.Transparent
                };
                Grid.SetColumn(upButton, 2);
                // The item's own flag controls whether the arrow is visible, so each row decides
                // for itself whether it can move up or down.
                upButton.SetBinding(VisualElement.IsVisibleProperty, "ShowUpButton");
                upButton.SetBinding(ImageButton.CommandProperty, new Binding("BindingContext.MoveDropPlayerUpCommand", source: this));
                // The path "." binds the whole row item as the parameter, so the move and remove
                // commands receive the item itself, unlike the availability tap, which receives
                // only PlayerID.
                upButton.SetBinding(ImageButton.CommandParameterProperty, ".");
                grid.Children.Add(upButton);

                var downButton = new ImageButton
                {
                    Source = ImageSource.FromFile("arrow_down_circle_gray.png"),
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.End,
                    BackgroundColor = Color.Transparent
                };
                Grid.SetColumn(downButton, 3);
                downButton.SetBinding(VisualElement.IsVisibleProperty, "ShowDownButton");
                downButton.SetBinding(ImageButton.CommandProperty, new Binding("BindingContext.MoveDropPlayerDownCommand", source: this));
                downButton.SetBinding(ImageButton.CommandParameterProperty, ".");
                grid.Children.Add(downButton);

                var removeButton = new ImageButton
                {
                    Source = ImageSource.FromFile("icon_remove.png"),
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.End,
                    BackgroundColor = Color.Transparent
                };
                Grid.SetColumn(removeButton, 4);
                // The remove button has no visibility binding, so it shows on every row.
                removeButton.SetBinding(ImageButton.CommandProperty, new Binding("BindingContext.RemoveDropPlayerCommand", source: this));
                removeButton.SetBinding(ImageButton.CommandParameterProperty, ".");
                grid.Children.Add(removeButton);

                var separator = new Frame
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Style = (Style)LookupResource("TableRowSeparatorDark")
                };
                // The separator sits in row 1 and spans all five columns, so it draws a full-width
                // line under the content.
                Grid.SetRow(separator, 1);
                Grid.SetColumnSpan(separator, 5);
                grid.Children.Add(separator);

                return grid;
            });
        }

        /// <summary>
        /// The page's Resources are checked with TryGetValue first. If the key is not found there,
        /// the lookup falls back to the indexer on Application.Current.Resources, which throws if
        /// the key is missing there too. Callers cast the result to Style or Color, so a key mapped
        /// to another type fails at that cast.
        /// </summary>
        private object LookupResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            return Application.Current.Resources[key];
        }
    }
}
