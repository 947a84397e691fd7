/*
 * Builds the list cells for a page whose rows show players with a drop action. Each row has the
 * player's headshot, name, details, three stat columns and a drop button. Styles and colors come
 * from GetResource, which checks the page's resources before the application's. Each cell binds
 * its own labels to its row item. The name tap and the drop button instead bind to commands on the
 * page's BindingContext and pass the row item as the command parameter.
 */
using Xamarin.Forms.Xaml;
using CALMEDOR.Extensions;
using CALMEDOR.Shared.Models;
using CALMEDOR.ViewModels;
using FFImageLoading.Forms;
using Plugin.GoogleAnalytics;
using Xamarin.CommunityToolkit.Effects;
using Xamarin.Forms;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BidGroupsDropPlayerPage : ContentPage
    {
        public BidGroupsDropPlayerPage()
        {

            // Loads the XAML part of the page. It must run before the template runs, so that page
            // resources and named elements exist for GetResource and FindByName.
            InitializeComponent();
        }

        /// <summary>
        /// Page resources win over application resources when both define the key. A missing key
        /// returns null, and casting that null to Style just leaves the default style.
        /// </summary>
        private object GetResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            return null;
        }

        /// <summary>
        /// Returns a template whose factory runs once for each cell the list creates. Every
        /// resource lookup and the FindByName call below therefore repeat for each row.
        /// </summary>
        private DataTemplate CreateDropPlayerTemplate()
        {
            return new DataTemplate(() =>
            {
                // Row cells sit outside the page's binding context, so the commands are bound with
                // the page as source; this lookup must find an element named
                // "CALMEDORBidGroupsDropPlayer" or the name tap and drop button get a null source
                // and do nothing.
                var page = FindByName("CALMEDORBidGroupsDropPlayer");

                var grid = new Grid
                {
                    VerticalOptions = LayoutOptions.Start,
                    RowSpacing = 0,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Padding = new Thickness(5, 0, 5, 0)
                };
                // Row 0 holds the content and row 1 is a 1-unit line for the separator. RowSpacing
                // 0 keeps the line directly under the content.
                grid.RowDefinitions.Add(new RowDefinition { Height = 38 });
                grid.RowDefinitions.Add(new RowDefinition { Height = 1 });
                // Only column 1 stretches. For example, on a 360-wide cell the fixed columns take
                // 37+40+46+39+34 = 196. The padding takes 10, and five default 6-unit column gaps
                // take 30, which leaves 124 for the name and details.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = 37 });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = 40 });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = 46 });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = 39 });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = 34 });

                var headshot = new CachedImage
                {
                    Style = (Style)GetResource("PlayerImage"),
                    BackgroundColor = Color.Transparent,
                    Aspect = Aspect.AspectFit,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.EndAndExpand,
                    ErrorPlaceholder = "anonymous.png"
                };
                Grid.SetRow(headshot, 0);
                Grid.SetColumn(headshot, 0);
                headshot.SetBinding(CachedImage.SourceProperty, "HeadshotImageUrl");
                grid.Children.Add(headshot);

                var infoGrid = new Grid
                {
                    RowSpacing = 0,
                    ColumnSpacing = 0,
                    Margin = new Thickness(0, 0, 5, 0)
                };
                Grid.SetRow(infoGrid, 0);
                Grid.SetColumn(infoGrid, 1);
                infoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                infoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                // The two rows (20 + 18) add up to the outer row's 38, so the name and the details
                // line fill the content row exactly.
                infoGrid.RowDefinitions.Add(new RowDefinition { Height = 20 });
                infoGrid.RowDefinitions.Add(new RowDefinition { Height = 18 });

                var nameLabel = new Label
                {
                    Style = (Style)GetResource("PlayerCardLink"),
                    FontSize = 14
                };
                Grid.SetRow(nameLabel, 0);
                Grid.SetColumn(nameLabel, 0);
                Grid.SetColumnSpan(nameLabel, 4);
                nameLabel.SetBinding(Label.TextProperty, "FullName");
                var playerCardTap = new TapGestureRecognizer();
                playerCardTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.PlayerCardCommand", source: page));
                // The "." path passes the row's own item, not the page's context, so the command
                // learns which player was tapped.
                playerCardTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
                nameLabel.GestureRecognizers.Add(playerCardTap);
                infoGrid.Children.Add(nameLabel);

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
                // The style comes from the row item, so each player's position label can be
                // colored differently.
                positionLabel.SetBinding(VisualElement.StyleProperty, "PositionColorStyle");
                detailsStack.Children.Add(positionLabel);

                var teamLabel = new Label
                {
                    Style = (Style)GetResource("PlayerTeam"),
                    Margin = new Thickness(4, 0, 0, 0)
                };
                teamLabel.SetBinding(Label.TextProperty, "NFLTeam");
                detailsStack.Children.Add(teamLabel);

                var injuryLabel = new Label
                {
                    TextColor = Color.Red,
                    FontSize = 12,
                    Margin = new Thickness(2, 3, 0, 0),
                    HorizontalOptions = LayoutOptions.End
                };
                // Sits right after the team label in the horizontal stack. When the item has no
                // injury text, this label takes up no text width.
                injuryLabel.SetBinding(Label.TextProperty, "InjuryStatus");
                detailsStack.Children.Add(injuryLabel);

                // A fixed divider between the team and injury text and the next opponent. It
                // shares the team label's style so both look the same.
                var separatorLabel = new Label
                {
                    Text = " | ",
                    HorizontalOptions = LayoutOptions.Center,
                    HorizontalTextAlignment = TextAlignment.Center,
                    Style = (Style)GetResource("PlayerTeam"),
                    Padding = new Thickness(0)
                };
                detailsStack.Children.Add(separatorLabel);

                var opponentLabel = new Label
                {
                    HorizontalOptions = LayoutOptions.Center,
                    HorizontalTextAlignment = TextAlignment.Center,
                    Style = (Style)GetResource("PlayerTeam"),
                    Padding = new Thickness(0)
                };
                opponentLabel.SetBinding(Label.TextProperty, "NextGameOpponent");
                detailsStack.Children.Add(opponentLabel);

                infoGrid.Children.Add(detailsStack);
                grid.Children.Add(infoGrid);

                // Columns 2–4 hold the average, owned percentage and projected points. They appear
                // in that order, in the 40, 46 and 39 wide columns.
                var averageLabel = new Label
                {
                    Style = (Style)GetResource("TableData"),
                    FontSize = 12
                };
                Grid.SetRow(averageLabel, 0);
                Grid.SetColumn(averageLabel, 2);
                averageLabel.SetBinding(Label.TextProperty, "AvgFantasyPoints");
                grid.Children.Add(averageLabel);

                var ownedLabel = new Label
                {
                    Style = (Style)GetResource("TableData"),
                    FontSize = 12
                };
                Grid.SetRow(ownedLabel, 0);
                Grid.SetColumn(ownedLabel, 3);
                ownedLabel.SetBinding(Label.TextProperty, "OwnedPercentage");
                grid.Children.Add(ownedLabel);

                var projectedLabel = new Label
                {
                    Style = (Style)GetResource("TableData"),
                    FontSize = 12,
                    Margin = new Thickness(0, 2, 0, 0)
                };
                Grid.SetRow(projectedLabel, 0);
                Grid.SetColumn(projectedLabel, 4);
                projectedLabel.SetBinding(Label.TextProperty, "ProjectedFantasyPoints");
                grid.Children.Add(projectedLabel);

                var dropButton = new Button
                {
                    Style = (Style)GetResource("RedButton"),
                    Text = "-",
                    FontAttributes = FontAttributes.Bold,
                    CornerRadius = 4,
                    Margin = new Thickness(0, 2, 0, 2),
                    BorderColor = (Color)GetResource("Red2"),
                    FontSize = 22
                };
                Grid.SetRow(dropButton, 0);
                Grid.SetColumn(dropButton, 5);
                // Each row item decides whether its drop button shows. A hidden button leaves its
                // 34-wide column empty.
                dropButton.SetBinding(VisualElement.IsVisibleProperty, "ShowDropButton");
                // Bound the same way as the name tap: the page's DropPlayerCommand gets the row
                // item as its parameter.
                dropButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.DropPlayerCommand", source: page));
                dropButton.SetBinding(Button.CommandParameterProperty, ".");
                grid.Children.Add(dropButton);

                var rowSeparator = new Frame
                {
                    Style = (Style)GetResource("TableRowSeparator")
                };
                Grid.SetRow(rowSeparator, 1);
                Grid.SetColumn(rowSeparator, 0);
                // Spans all six columns, so the separator runs under the whole row.
                Grid.SetColumnSpan(rowSeparator, 6);
                grid.Children.Add(rowSeparator);

                // The list hosts the grid inside a ViewCell, so the template must return a cell
                // rather than a bare view.
                return new ViewCell { View = grid };
            });
        }
    }
}
