/*
 * Builds the row template for each league type group's list of teams: a grid with a 40-unit
 * content row and a 1-unit separator row, across columns of 6, 20, remaining width and 60 units.
 * The static property builds the template once; its factory then runs for each row, so no two rows
 * share controls. Every cell binds to properties of the row's item, resolved at runtime against
 * that item.
 */
using Mopups.Pages;
using CALMEDOR.Communications;

namespace CALMEDOR.Pages
{
    public partial class GlobalBidGroupPlayerAvailabilityPopup : PopupPage
    {
        /// <summary>
        /// The row template of each league type group's list of teams, named in the XAML.
        /// </summary>
        public static DataTemplate PlayerAvailabilityItemTemplate { get; } = CreatePlayerAvailabilityItemTemplate();

        /// <summary>
        /// The returned template suits any list that takes ViewCell rows; the popup's XAML uses it
        /// through PlayerAvailabilityItemTemplate.
        /// </summary>
        internal static DataTemplate CreatePlayerAvailabilityItemTemplate()
        {
            // This lambda is the per-row factory, so the controls built inside it belong to a
            // single row.
            return new DataTemplate(() =>
            {
                Grid grid = new Grid()
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Padding = new Thickness(0, 0, 10, 0),
                    RowDefinitions =
                    {
                        new RowDefinition { Height = 40 },
                        new RowDefinition { Height = 1 }
                    },
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = 6 },
                        new ColumnDefinition { Width = 20 },
                        new ColumnDefinition { Width = GridLength.Star },
                        new ColumnDefinition { Width = 60 }
                    }
                };
                // nameof only supplies the property name as text; the binding looks it up on the
                // row's item, so the grid's style can change from item to item.
                grid.SetBinding(VisualElement.StyleProperty, nameof(CreateGlobalBidGroupVM_UsersTeam.LeaguePlayerAvailabilityContainerStyle));

                Frame frame = new Frame
                {
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    CornerRadius = 0,
                    Margin = new Thickness(0, 0, 0, -20)
                };
                frame.SetBinding(VisualElement.StyleProperty, nameof(CreateGlobalBidGroupVM_UsersTeam.LeaguePlayerAvailabilityFrameStyle));
                // The frame fills the 6-unit first column, and its -20 bottom margin lets it reach
                // 20 units below its 40-unit cell.
                grid.Add(frame, 0, 0);

                Image image = new Image
                {
                    VerticalOptions = LayoutOptions.Center,
                    BackgroundColor = Colors.Transparent
                };

                // The image sits in the 20-unit column, so a wider source is scaled down to fit.
                image.SetBinding(Image.SourceProperty, new Binding(nameof(CreateGlobalBidGroupVM_UsersTeam.LeaguePlayerAvailabilityImageSourceFilename)));
                grid.Add(image, 1, 0);

                Label leaguePlayerAvailabilityTeamName = new Label
                {
                    VerticalOptions = LayoutOptions.Center,
                };
                leaguePlayerAvailabilityTeamName.SetBinding(Label.TextProperty, nameof(CreateGlobalBidGroupVM_UsersTeam.LeagueAndTeamName));
                leaguePlayerAvailabilityTeamName.SetBinding(VisualElement.StyleProperty, nameof(CreateGlobalBidGroupVM_UsersTeam.LeaguePlayerAvailabilityLabelStyle));
                grid.Add(leaguePlayerAvailabilityTeamName, 2, 0);

                Label fAABBalanceLabel = new Label
                {
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.End,
                    HorizontalTextAlignment = TextAlignment.End
                };
                // C0 shows the balance as currency in the current culture with no decimals; under
                // en-US, 99.6 becomes "$100".
                fAABBalanceLabel.SetBinding(Label.TextProperty, nameof(CreateGlobalBidGroupVM_UsersTeam.FAABBalance), stringFormat: "{0:C0}");
                fAABBalanceLabel.SetBinding(VisualElement.StyleProperty, nameof(CreateGlobalBidGroupVM_UsersTeam.LeaguePlayerAvailabilityLabelStyle));
                grid.Add(fAABBalanceLabel, 3, 0);

                // Add separator below
                Frame separator = new Frame
                {
                    Style = (Style)Application.Current.Resources["TableRowSeparatorDarkest"],
                    HeightRequest = 1,
                    Margin = new Thickness(0, 0, -10, 0),
                };
                // Spanning all four columns draws the line under the whole row, and its -10 right
                // margin offsets the grid's 10-unit right padding.
                Grid.SetColumnSpan(separator, 4);
                grid.Add(separator, 0, 1);

                // The grid is wrapped in a ViewCell because the list takes rows as cells.
                return new ViewCell { View = grid };
            });
        }
    }
}
