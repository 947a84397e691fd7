/*
 * Builds the row template for a list of the user's teams. Each row shows an availability strip, an
 * availability icon, the league and team name, and a whole-currency FAAB balance, with a thin
 * separator line underneath. Every binding is set by property name, so it resolves against the
 * BindingContext the list gives each cell. FindStyleResource supplies the separator's style,
 * looking in the page's resources first and then the application's.
 */
using CALMEDOR.ViewModels;
using CALMEDOR.Shared.Enums;
using CALMEDOR.Shared.Models;
using CALMEDOR.Views.Popups;
using Rg.Plugins.Popup.Services;
using Syncfusion.SfAutoComplete.XForms;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GlobalBidGroupAddRequestedPlayersPage : ContentPage
    {
        /// <summary>
        /// The template is meant to be assigned to a list view's ItemTemplate; each returned cell
        /// binds to one team item.
        /// </summary>
        private DataTemplate CreateUsersTeamItemTemplate()
        {
            // The factory lambda runs once per cell the list creates, so every row gets its own
            // fresh set of controls.
            return new DataTemplate(() =>
            {
                // Row 0 (40 units) holds the content and row 1 (1 unit) holds the separator. The
                // columns are a 6-unit strip, a 20-unit icon, the name taking the remaining width,
                // and a 60-unit balance.
                var grid = new Grid
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Padding = new Thickness(0, 0, 10, 0),
                    RowDefinitions =
                    {
                        new RowDefinition { Height = new GridLength(40) },
                        new RowDefinition { Height = new GridLength(1) }
                    },
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = new GridLength(6) },
                        new ColumnDefinition { Width = new GridLength(20) },
                        new ColumnDefinition { Width = GridLength.Star },
                        new ColumnDefinition { Width = new GridLength(60) }
                    }
                };
                // The row's look comes from a Style that the bound item exposes, so it can change
                // per item.
                grid.SetBinding(VisualElement.StyleProperty, nameof(CreateGlobalBidGroupVM_UsersTeam.LeaguePlayerAvailabilityContainerStyle));

                // The negative bottom margin lets the strip extend 20 units past the bottom edge
                // of its row.
                var availabilityFrame = new Frame
                {
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    CornerRadius = 0f,
                    Margin = new Thickness(0, 0, 0, -20)
                };
                availabilityFrame.SetBinding(VisualElement.StyleProperty, nameof(CreateGlobalBidGroupVM_UsersTeam.LeaguePlayerAvailabilityFrameStyle));
                Grid.SetRow(availabilityFrame, 0);
                Grid.SetColumn(availabilityFrame, 0);
                grid.Children.Add(availabilityFrame);

                var availabilityImage = new Image
                {
                    BackgroundColor = Color.Transparent,
                    VerticalOptions = LayoutOptions.Center
                };
                availabilityImage.SetBinding(Image.SourceProperty, nameof(CreateGlobalBidGroupVM_UsersTeam.LeaguePlayerAvailabilityImageSourceFilename));
                Grid.SetRow(availabilityImage, 0);
                Grid.SetColumn(availabilityImage, 1);
                grid.Children.Add(availabilityImage);

                var teamNameLabel = new Label
                {
                    VerticalOptions = LayoutOptions.Center
                };
                teamNameLabel.SetBinding(Label.TextProperty, nameof(CreateGlobalBidGroupVM_UsersTeam.LeagueAndTeamName));
                teamNameLabel.SetBinding(VisualElement.StyleProperty, nameof(CreateGlobalBidGroupVM_UsersTeam.LeaguePlayerAvailabilityLabelStyle));
                Grid.SetRow(teamNameLabel, 0);
                Grid.SetColumn(teamNameLabel, 2);
                grid.Children.Add(teamNameLabel);

                var balanceLabel = new Label
                {
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.End,
                    HorizontalTextAlignment = TextAlignment.End
                };
                // C0 formats the balance as currency with no decimals in the current culture; for
                // example, 125 shows as "$125" under en-US.
                balanceLabel.SetBinding(Label.TextProperty, nameof(CreateGlobalBidGroupVM_UsersTeam.FAABBalance), stringFormat: "{0:C0}");
                balanceLabel.SetBinding(VisualElement.StyleProperty, nameof(CreateGlobalBidGroupVM_UsersTeam.LeaguePlayerAvailabilityLabelStyle));
                Grid.SetRow(balanceLabel, 0);
                Grid.SetColumn(balanceLabel, 3);
                grid.Children.Add(balanceLabel);

                // The -10 right margin cancels the grid's 10-unit right padding, so the line
                // reaches the cell's right edge across all four columns.
                var separator = new Frame
                {
                    Style = FindStyleResource("TableRowSeparatorDarkest"),
                    HeightRequest = 1,
                    Margin = new Thickness(0, 0, -10, 0)
                };
                Grid.SetRow(separator, 1);
                Grid.SetColumnSpan(separator, 4);
                grid.Children.Add(separator);

                return new ViewCell { View = grid };
            });
        }

        /// <summary>
        /// The page's own dictionary takes precedence over an application-wide style with the same
        /// key.
        /// </summary>
        private Style FindStyleResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return (Style)value;
            // The application dictionary's indexer throws if the key is absent, and the cast
            // throws if the stored value is not a Style.
            return (Style)Application.Current.Resources[key];
        }
    }
}
