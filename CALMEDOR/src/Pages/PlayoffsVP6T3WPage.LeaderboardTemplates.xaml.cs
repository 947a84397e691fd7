/*
 * Builds the per-row visuals for two leaderboard lists on this page. Championship rows are a
 * two-row grid holding the team name with an optional experienced marker, the week points, the
 * total points and a divider line. Auto-qualifying rows are a single team-name label. Each
 * LoadDataTemplate call returns a new visual tree. Most bindings read the row item, but the tap
 * command and the week-points visibility come from the ancestor PlayoffsVP6T3WPageViewModel.
 */
using CALMEDOR.Communications;
using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages;

public partial class PlayoffsVP6T3WPage : ContentPage
{
    private sealed class ChampionshipLeaderboardItemTemplate
    {
        internal object[] parentValues;
        internal PlayoffsVP6T3WPage root;

        internal object LoadDataTemplate()
        {
            // The -10 side margins pull the row 10 units past its container on each side. Zero
            // padding and spacing keep the column widths exact.
            Grid cellGrid = new Grid()
            {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.Fill,
                RowSpacing = 0,
                ColumnSpacing = 0,
                Padding = new Thickness(0, 0, 0, 0),
                Margin = new Thickness(-10, 0, -10, 0)
            };

            // Column definitions
            // Instructions: https://learn.microsoft.com/en-us/dotnet/architecture/maui/layout#create-a-grid-in-c-code
            cellGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Star });
            // The star column gets whatever width the two fixed 80-unit point columns leave. For
            // example, a 400-wide row gives the team name 240.
            cellGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(80) });
            cellGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(80) });

            // Row definitions
            // Instructions: https://learn.microsoft.com/en-us/dotnet/architecture/maui/layout#create-a-grid-in-c-code
            cellGrid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(30) });
            // This 1-unit row exists only to hold the divider BoxView placed below.
            cellGrid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1) });

            // Team name + experienced icon cell
            Grid teamNameExperiencedGrid = new Grid()
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Fill,
                ColumnSpacing = 0,
                Padding = new Thickness(20, 0, 0, 0)
            };
            // The row index is left at its default of 0, so the name area sits in the top 30-unit
            // row.
            teamNameExperiencedGrid.SetValue(Grid.ColumnProperty, 0);

            // Column definitions
            teamNameExperiencedGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });
            // The fixed 24-unit column keeps room for the marker image even when that image is
            // hidden. The Auto column sizes to the name.
            teamNameExperiencedGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(24) });
            
            Label teamNameLabel = new Label()
            {
                FontSize = 16,
                TextColor = (Color)Application.Current.Resources["Blue2"],
                LineBreakMode = LineBreakMode.TailTruncation,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.End
            };
            teamNameLabel.SetValue(Grid.ColumnProperty, 0);

            // This compiled lambda binding expects the row's binding context to be an
            // FFPCVPLeaderboardItemForMobile.
            teamNameLabel.SetBinding(Label.TextProperty, static (FFPCVPLeaderboardItemForMobile vpLeaderboardItem)
                => vpLeaderboardItem.TeamName);

            TapGestureRecognizer teamNameTapGestureRecognizer = new TapGestureRecognizer();
            // The row's own context is the item, so the command is found by walking up to the
            // nearest ancestor whose BindingContext is the page view model.
            teamNameTapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(nameof(PlayoffsVP6T3WPageViewModel.ShowTeamScoreboardCommand),
                source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(PlayoffsVP6T3WPageViewModel))));
            // The "." path passes the whole row item as the command parameter.
            teamNameTapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));

            teamNameLabel.GestureRecognizers.Add(teamNameTapGestureRecognizer);

            teamNameExperiencedGrid.Children.Add(teamNameLabel);

            // Experienced owner status marker image
            Image experiencedOwnerImage = new Image()
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                Source = ImageSource.FromFile("experiencedtag.png"),
                HeightRequest = 15,
                Margin = new Thickness(3, 0, 0, 0)
            };
            experiencedOwnerImage.SetValue(Grid.ColumnProperty, 1);
            // The marker's visibility follows the item's ExperiencedOwner flag, so the image shows
            // only for owners marked experienced.
            experiencedOwnerImage.SetBinding(VisualElement.IsVisibleProperty, static (FFPCVPLeaderboardItemForMobile vpLeaderboardItem)
                => vpLeaderboardItem.ExperiencedOwner);
    
            teamNameExperiencedGrid.Children.Add(experiencedOwnerImage);
            
            cellGrid.Children.Add(teamNameExperiencedGrid);


            // Week points column
            Label saturdayWeekPointsLabel = new Label()
            {
                FontSize = 14,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
            };
            saturdayWeekPointsLabel.SetValue(Grid.ColumnProperty, 1);
            // This label mixes two sources: its visibility comes from the page view model and its
            // text from the row item. Hiding it collapses nothing, because column 1 keeps its
            // fixed 80 width.
            saturdayWeekPointsLabel.SetBinding(VisualElement.IsVisibleProperty, static (PlayoffsVP6T3WPageViewModel viewModel)
                => viewModel.ShowChampionshipLeaderboardWeekPointsColumn,
                source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(PlayoffsVP6T3WPageViewModel)));
            // The F2 format always shows two decimals, so 12.5 displays as "12.50".
            saturdayWeekPointsLabel.SetBinding(Label.TextProperty, static (FFPCVPLeaderboardItemForMobile vpLeaderboardItem)
                => vpLeaderboardItem.WeekPointsDecimal, stringFormat: "{0:F2}");
            
            cellGrid.Children.Add(saturdayWeekPointsLabel);


            // Total points column
            Label totalPointsLabel = new Label()
            {
                FontSize = 14,
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Padding = new Thickness(0, 0, 20, 0)
            };
            // The 20-unit right padding mirrors the 20-unit left padding on the name grid.
            totalPointsLabel.SetValue(Grid.ColumnProperty, 2);
            totalPointsLabel.SetBinding(Label.TextProperty, static (FFPCVPLeaderboardItemForMobile item)
                => item.TotalPointsDecimal, stringFormat: "{0:F2}");
            
            cellGrid.Children.Add(totalPointsLabel);



            // Divider View
            BoxView dividerBoxView = new BoxView()
            {
                Style = (Style)Application.Current.Resources["LightDarkGray6BoxView"],
            };
            // Row 1 is the 1-unit row, so this BoxView draws as a thin line under the row's
            // content.
            dividerBoxView.SetValue(Grid.RowProperty, 1);
            cellGrid.Children.Add(dividerBoxView);

            return cellGrid;
        }
    }

    /// <summary>
    /// Builds the row for the auto-qualifying team list, which shows only the team name.
    /// </summary>
    private sealed class AutoQualifyingTeamItemTemplate
    {
        internal object[] parentValues;
        internal PlayoffsVP6T3WPage root;

        internal object LoadDataTemplate()
        {
            var teamNameLabel = new Label();
            // This uses a string-path binding rather than a compiled lambda, so TeamName is looked
            // up by name on whatever binding context the label receives.
            teamNameLabel.SetBinding(Label.TextProperty, nameof(FFPCVPLeaderboardItemForMobile.TeamName));
            return teamNameLabel;
        }
    }
}
