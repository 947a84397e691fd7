/*
 * Builds, in code, the visual tree for one row of the drop-player list. The row is a grid whose
 * 38-unit top row holds a headshot, a name block, three stat columns and a drop button, and whose
 * 1-unit bottom row holds a separator line. Most elements bind to properties of the row's own
 * binding context. The name tap and the drop button instead take their commands from the nearest
 * ancestor whose binding context is a BidGroupsDropPlayerPageViewModel, and pass the row's item as
 * the parameter. Styles and one color come from application resources through FindResource.
 */
using FFImageLoading.Maui;
using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages;

public partial class BidGroupsDropPlayerPage : ContentPage
{
    private sealed partial class DropPlayerRowTemplate
    {
        /// <summary>
        /// Each call builds a new, unshared tree and returns the outer grid, so no element is
        /// reused between rows; bindings resolve once a binding context is set on the returned
        /// grid.
        /// </summary>
        internal object LoadDataTemplate()
        {
            // Column widths are 37 (headshot), star (name block), 44, 52 and 44 (stats) and 34
            // (drop button). The star column takes whatever is left, so on a 400-wide row with 5
            // padding each side and no column spacing it gets 400 - 10 - 211 = 179.
            var rowGrid = new Grid
            {
                VerticalOptions = LayoutOptions.Start,
                RowSpacing = 0,
                HorizontalOptions = LayoutOptions.Fill,
                Padding = new Thickness(5, 0, 5, 0),
                RowDefinitions =
                {
                    new RowDefinition(new GridLength(38)),
                    new RowDefinition(new GridLength(1))
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition(new GridLength(37)),
                    new ColumnDefinition(GridLength.Star),
                    new ColumnDefinition(new GridLength(44)),
                    new ColumnDefinition(new GridLength(52)),
                    new ColumnDefinition(new GridLength(44)),
                    new ColumnDefinition(new GridLength(34))
                }
            };

            // The End vertical option keeps the headshot at the bottom of the 38-unit top row.
            var headshot = new CachedImage
            {
                Style = FindResource<Style>("PlayerImage"),
                BackgroundColor = Colors.Transparent,
                Aspect = Aspect.AspectFit,
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.End
            };
            Grid.SetRow(headshot, 0);
            Grid.SetColumn(headshot, 0);
            headshot.SetBinding(CachedImage.SourceProperty, "HeadshotImageUrl");
            // The file name string is converted to an image source and used as the error
            // placeholder, which is shown in place of the bound image when it cannot be loaded.
            headshot.SetValue(CachedImage.ErrorPlaceholderProperty, new FFImageLoading.Maui.ImageSourceConverter().ConvertFromInvariantString("anonymous_player.png"));
            rowGrid.Children.Add(headshot);

            // The nested grid's row heights of 20 and 18 add up to the outer grid's 38-unit top
            // row, giving the name on top and the details line beneath it.
            var nameGrid = new Grid
            {
                RowSpacing = 0,
                ColumnSpacing = 0,
                Margin = new Thickness(6, 0, 5, 0),
                ColumnDefinitions =
                {
                    new ColumnDefinition(GridLength.Auto),
                    new ColumnDefinition(GridLength.Auto)
                },
                RowDefinitions =
                {
                    new RowDefinition(new GridLength(20)),
                    new RowDefinition(new GridLength(18))
                }
            };
            Grid.SetRow(nameGrid, 0);
            Grid.SetColumn(nameGrid, 1);

            var nameLabel = new Label
            {
                Style = FindResource<Style>("PlayerCardLink"),
                FontSize = 14
            };
            Grid.SetRow(nameLabel, 0);
            Grid.SetColumn(nameLabel, 0);
            Grid.SetColumnSpan(nameLabel, 4);
            nameLabel.SetBinding(Label.TextProperty, "FullName");
            var playerCardTap = new TapGestureRecognizer();
            // This relative source makes the tap use the page view model's command rather than a
            // command on the row item.
            playerCardTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("ShowPlayerCardCommand",
                source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(BidGroupsDropPlayerPageViewModel))));
            // The "." path passes the whole row item, not one of its properties, as the command
            // parameter.
            playerCardTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
            nameLabel.GestureRecognizers.Add(playerCardTap);
            nameGrid.Children.Add(nameLabel);

            var detailsStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 0,
                Margin = new Thickness(0, 0, 0, 4)
            };
            Grid.SetRow(detailsStack, 1);
            Grid.SetColumn(detailsStack, 0);

            var positionLabel = new Label();
            positionLabel.SetBinding(Label.TextProperty, "Position");
            // Style is bound per item, so each position can get its own look from the item's
            // PositionColorStyle value.
            positionLabel.SetBinding(VisualElement.StyleProperty, "PositionColorStyle");
            detailsStack.Children.Add(positionLabel);

            var teamLabel = new Label
            {
                Style = FindResource<Style>("PlayerTeam"),
                Margin = new Thickness(4, 0, 0, 0)
            };
            teamLabel.SetBinding(Label.TextProperty, "NFLTeam");
            detailsStack.Children.Add(teamLabel);

            var injuryLabel = new Label
            {
                TextColor = Colors.Red,
                FontSize = 12,
                Margin = new Thickness(2, 3, 0, 0),
                HorizontalOptions = LayoutOptions.End
            };
            injuryLabel.SetBinding(Label.TextProperty, "InjuryStatus");
            detailsStack.Children.Add(injuryLabel);

            // This separator label has fixed text and is always added, so it appears even when the
            // opponent value is empty.
            var separatorLabel = new Label
            {
                Text = " | ",
                HorizontalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                Style = FindResource<Style>("PlayerTeam"),
                Padding = new Thickness(0)
            };
            detailsStack.Children.Add(separatorLabel);

            var opponentLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                Style = FindResource<Style>("PlayerTeam"),
                Padding = new Thickness(0)
            };
            opponentLabel.SetBinding(Label.TextProperty, "NextGameOpponent");
            detailsStack.Children.Add(opponentLabel);

            // The details stack is attached only after all of its labels have been added, and the
            // name block joins the outer grid in column 1.
            nameGrid.Children.Add(detailsStack);
            rowGrid.Children.Add(nameGrid);

            // The three stat labels share the TableData style at size 12 and sit in columns 2, 3
            // and 4; only the projected value gets an extra 2-unit top margin.
            var averageLabel = new Label
            {
                Style = FindResource<Style>("TableData"),
                FontSize = 12
            };
            Grid.SetRow(averageLabel, 0);
            Grid.SetColumn(averageLabel, 2);
            averageLabel.SetBinding(Label.TextProperty, "AvgFantasyPoints");
            rowGrid.Children.Add(averageLabel);

            var ownedLabel = new Label
            {
                Style = FindResource<Style>("TableData"),
                FontSize = 12
            };
            Grid.SetRow(ownedLabel, 0);
            Grid.SetColumn(ownedLabel, 3);
            ownedLabel.SetBinding(Label.TextProperty, "OwnedPercentage");
            rowGrid.Children.Add(ownedLabel);

            var projectedLabel = new Label
            {
                Style = FindResource<Style>("TableData"),
                FontSize = 12,
                Margin = new Thickness(0, 2, 0, 0)
            };
            Grid.SetRow(projectedLabel, 0);
            Grid.SetColumn(projectedLabel, 4);
            projectedLabel.SetBinding(Label.TextProperty, "ProjectedFantasyPoints");
            rowGrid.Children.Add(projectedLabel);

            var dropButton = new Button
            {
                Style = FindResource<Style>("RedButton")
            };
            Grid.SetRow(dropButton, 0);
            Grid.SetColumn(dropButton, 5);
            // Visibility is bound per row, so the button can be hidden for some items while column
            // 5 still reserves its 34 units.
            dropButton.SetBinding(VisualElement.IsVisibleProperty, "ShowDropButton");
            dropButton.SetBinding(Button.CommandProperty, new Binding("DropPlayerCommand",
                source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(BidGroupsDropPlayerPageViewModel))));
            dropButton.SetBinding(Button.CommandParameterProperty, new Binding("."));
            dropButton.Padding = new Thickness(0, 0, 0, 1);
            dropButton.Text = "-";
            dropButton.FontAttributes = FontAttributes.Bold;
            dropButton.CornerRadius = 4;
            dropButton.Margin = new Thickness(0, 3, 0, 3);
            // The border color is looked up as a Color resource; if the key is missing or holds
            // another type, FindResource yields null.
            dropButton.BorderColor = FindResource<Color>("Red2");
            dropButton.FontSize = 22;
            rowGrid.Children.Add(dropButton);

            // Placed in row 1 and spanning all six columns, this separator draws the 1-unit line
            // under the whole row.
            var rowSeparator = new Border
            {
                Style = FindResource<Style>("TableRowSeparator")
            };
            Grid.SetRow(rowSeparator, 1);
            Grid.SetColumn(rowSeparator, 0);
            Grid.SetColumnSpan(rowSeparator, 6);
            rowGrid.Children.Add(rowSeparator);

            return rowGrid;
        }

        /// <summary>
        /// Returns null when there is no current application, when the key is absent, or when the
        /// stored value is not a T, because the as cast fails quietly instead of throwing.
        /// </summary>
        private static T FindResource<T>(string key) where T : class
        {
            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out var value))
                return value as T;
            return null;
        }
    }
}
