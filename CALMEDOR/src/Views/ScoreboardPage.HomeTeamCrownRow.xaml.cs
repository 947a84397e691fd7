/*
 * Builds the item template for a scoreboard row showing the home team. LoadDataTemplate returns a
 * DataTemplate whose factory creates a fresh three-row, three-column Grid. Each control is bound
 * by path to a HomeTeam* property of the row's matchup item. The team logo fills column 0 across
 * rows 0 and 1. The name and record sit in row 0 and the projection line in row 1, both in column
 * 1. Fantasy points fill column 2 across both rows, and a border spans row 2. Tapping anywhere on
 * the row runs the page's ShowTeamDetailsCommand with the item as its parameter.
 */
using FFImageLoading.Forms;
using System;
using Xamarin.Forms;

namespace CALMEDOR.Views
{
    public partial class ScoreboardPage : ContentPage
    {
        /// <summary>
        /// The factory lambda runs once for each cell the list creates, so every row gets its own
        /// controls and its own tap recognizer rather than sharing instances.
        /// </summary>
        private DataTemplate LoadDataTemplate()
        {
            return new DataTemplate(() =>
            {
                var showTeamDetailsGesture = new TapGestureRecognizer();
                // The command is looked up on the page's BindingContext, not the row's, because
                // each row's BindingContext is its matchup item; the page must be registered under
                // the name "CALMEDORScoreboardPage" or the tap binds to nothing.
                showTeamDetailsGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.ShowTeamDetailsCommand", source: FindByName("CALMEDORScoreboardPage")));
                // The path "." binds to the whole BindingContext, so the command receives the
                // matchup item itself rather than one of its properties.
                showTeamDetailsGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));

                //Team image
                var teamImage = new CachedImage{
                    Style = (Style)App.Current.Resources["RosterTeamImage"],
                    HorizontalOptions = LayoutOptions.Center,
                    ErrorPlaceholder = ImageSource.FromFile("anonymous.png"),
                };
                // CachedImage loads the logo from the bound URL. If the load fails it shows the
                // ErrorPlaceholder, anonymous.png, instead of leaving the slot blank.
                teamImage.SetBinding(CachedImage.SourceProperty, new Binding("HomeTeamLogoImageUrl"));
                var teamImageFrame = new Frame{
                    Style = (Style)App.Current.Resources["RosterTeamImageFrame"],
                    Margin = new Thickness(5,1,1,1),
                    Padding = new Thickness(1,1,1,1),
                    CornerRadius = 22,
                    Content = teamImage,
                };
                // Spanning rows 0 and 1 gives the logo 24 + 22 = 46 units of height. Column 0 is
                // 51 wide, so after the 5 and 1 side margins the frame gets 45.
                Grid.SetRowSpan(teamImageFrame, 2);
                Grid.SetColumn(teamImageFrame, 0);

                //Team name
                var crownImage = new Image{
                    Source = ImageSource.FromFile("crown2.png"),
                    WidthRequest = 24,
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Center,
                };
                // The crown is visible only when HomeTeamIsEmpireReigningChamp is true. A hidden
                // child takes no space in the StackLayout, so the name then starts at the left
                // edge.
                crownImage.SetBinding(VisualElement.IsVisibleProperty, new Binding("HomeTeamIsEmpireReigningChamp"));
                var teamNameLabel = new Label{
                    FontSize = (double) new FontSizeConverter().ConvertFromInvariantString("18"),
                    FontAttributes = (FontAttributes) new FontAttributesConverter().ConvertFromInvariantString("Bold"),
                    LineBreakMode = LineBreakMode.TailTruncation,
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.End,
                };
                // TailTruncation ends a name that does not fit with an ellipsis instead of
                // wrapping it onto a second line.
                teamNameLabel.SetBinding(Label.TextProperty, new Binding("HomeTeamName"));
                var teamNameLayout = new StackLayout{
                    Orientation = StackOrientation.Horizontal,
                    Spacing = 0,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Children =
                    {
                        crownImage,
                        teamNameLabel,
                    },
                };
                // These row and column settings place the element within teamNameGrid, not within
                // the outer row grid.
                Grid.SetRow(teamNameLayout, 0);
                Grid.SetColumn(teamNameLayout, 0);

                //Record
                var recordLabel = new Label{
                    Style = (Style)App.Current.Resources["GrayLabel"],
                    FontSize = (double) new FontSizeConverter().ConvertFromInvariantString("13"),
                    FontAttributes = (FontAttributes) new FontAttributesConverter().ConvertFromInvariantString("Bold"),
                    LineBreakMode = LineBreakMode.TailTruncation,
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.End,
                    Margin = new Thickness(2,0,0,1),
                };
                recordLabel.SetBinding(Label.TextProperty, new Binding("HomeTeamRecord"));
                // The record goes in the inner grid's second column, which is fixed at 44 wide,
                // directly after the Auto-sized name column.
                Grid.SetRow(recordLabel, 0);
                Grid.SetColumn(recordLabel, 1);

                //Team name with record
                var teamNameGrid = new Grid{
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Margin = new Thickness(4,0,0,0),
                    ColumnSpacing = 0,
                    VerticalOptions = LayoutOptions.End,
                    ColumnDefinitions =
                    {
                        new ColumnDefinition{Width = new GridLength(0, GridUnitType.Auto)},
                        new ColumnDefinition{Width = new GridLength(44)},
                    },
                    Children =
                    {
                        teamNameLayout,
                        recordLabel,
                    },
                };
                // Column 1 of the outer grid is star-sized, so the name block gets whatever width
                // remains after the fixed 51 and 75 columns.
                Grid.SetRow(teamNameGrid, 0);
                Grid.SetColumn(teamNameGrid, 1);

                //Projection and PMR
                var projectedPointsSpan = new Span();
                // For a numeric value, "{0:F2}" gives exactly two decimals; for example, 98.456
                // displays as "98.46".
                projectedPointsSpan.SetBinding(Span.TextProperty, new Binding("HomeTeamProjectedFantasyPoints", stringFormat: "{0:F2}"));
                var pmrSpan = new Span();
                pmrSpan.SetBinding(Span.TextProperty, new Binding("HomeTeamPMR"));
                // The text is built from five spans, and only the two bound spans change between
                // rows. A row might read "Proj: 102.30 | PMR: 45", where the numbers come from the
                // item.
                var projectionLabel = new Label{
                    FontSize = (double) new FontSizeConverter().ConvertFromInvariantString("13"),
                    Style = (Style)App.Current.Resources["Gray0Label"],
                    Margin = new Thickness(4,0,0,0),
                    LineBreakMode = LineBreakMode.TailTruncation,
                    VerticalOptions = LayoutOptions.Start,
                    FormattedText = new FormattedString() {
                        Spans =
                        {
                            new Span{Text = "Proj: "},
                            projectedPointsSpan,
                            new Span{Text = " | "},
                            new Span{Text = "PMR: "},
                            pmrSpan,
                        }
                    },
                };
                Grid.SetRow(projectionLabel, 1);
                Grid.SetColumn(projectionLabel, 1);

                //Fantasy Points
                var fantasyPointsLabel = new Label{
                    FontSize = (double) new FontSizeConverter().ConvertFromInvariantString("18"),
                    TextColor = (Color)App.Current.Resources["Green1"],
                    FontAttributes = (FontAttributes) new FontAttributesConverter().ConvertFromInvariantString("Bold"),
                    Margin = new Thickness(0,0,10,0),
                    HorizontalOptions = LayoutOptions.End,
                    VerticalOptions = LayoutOptions.Center,
                };
                // The score uses the same two-decimal format as the projection. It is
                // right-aligned with a 10-unit right margin inside the 75-wide column 2.
                fantasyPointsLabel.SetBinding(Label.TextProperty, new Binding("HomeTeamFantasyPoints", stringFormat: "{0:F2}"));
                Grid.SetRow(fantasyPointsLabel, 0);
                Grid.SetColumn(fantasyPointsLabel, 2);
                // Spanning rows 0 and 1 lets VerticalOptions.Center place the score in the middle
                // of the full 46-unit block, beside the logo.
                Grid.SetRowSpan(fantasyPointsLabel, 2);

                //Bottom border
                var bottomBorder = new BoxView{
                    Style = (Style)App.Current.Resources["LightDarkGray6BoxView"],
                    Margin = new Thickness(0,10,0,10),
                };
                // Row 2 is 21 high, and the 10-unit top and bottom margins leave about a one-unit
                // line. Spanning three columns stretches the line across the full row width.
                Grid.SetRow(bottomBorder, 2);
                Grid.SetColumnSpan(bottomBorder, 3);

                // Although the variable is named frame, it is the row's outer Grid. Attaching the
                // tap recognizer here means a tap on any child reaches the command. The three
                // absolute rows total 24 + 22 + 21 = 67 units. Because RowSpacing and
                // ColumnSpacing are zero, these sums match the space each child actually receives.
                var frame = new Grid
                {
                    GestureRecognizers =
                    {
                        showTeamDetailsGesture,
                    },
                    Children =
                    {
                        teamImageFrame,
                        teamNameGrid,
                        projectionLabel,
                        fantasyPointsLabel,
                        bottomBorder,
                    },
                    RowDefinitions =
                    {
                        new RowDefinition{ Height = new GridLength(24,GridUnitType.Absolute) },
                        new RowDefinition{ Height = new GridLength(22,GridUnitType.Absolute) },
                        new RowDefinition{ Height = new GridLength(21,GridUnitType.Absolute) },
                    },
                    ColumnDefinitions =
                    {
                        new ColumnDefinition{ Width = new GridLength(51,GridUnitType.Absolute) },
                        new ColumnDefinition{ Width = new GridLength(1,GridUnitType.Star) },
                        new ColumnDefinition{ Width = new GridLength(75,GridUnitType.Absolute) },
                    },
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.Start,
                    ColumnSpacing = 0,
                    RowSpacing = 0,
                };
                // The returned grid becomes the content of one list cell. Its bindings resolve
                // against whichever matchup item the list assigns to that cell.
                return frame;
            });
        }
    }
}
