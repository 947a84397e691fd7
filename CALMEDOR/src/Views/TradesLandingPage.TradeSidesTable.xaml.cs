/*
 * Gathers rostered players from two rosters into one list and sets it as the bindable-layout
 * source of PlayerComparisonGrid while the page is being built. LoadDataTemplate builds a single
 * table row whose bindings read a player's headshot, name, position, team, next opponent, kickoff
 * and average points. A tap on the name runs PlayerCardCommand from the page's BindingContext,
 * passing that row's player. The constructor calls InitializeComponent before InitializeTable, so
 * the page's named elements exist before PlayerComparisonGrid is used.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CALMEDOR.ViewModels;
using CALMEDOR.Controls;
using System.Collections.Generic;
using CALMEDOR.Shared.Models;
using DeviceType = Xamarin.Essentials.DeviceType;
using PopupAppointmentSelector = CALMEDOR.Controls.PopupAppointmentSelector;
using PopupLeagueTeamSelector = CALMEDOR.Controls.PopupLeagueTeamSelector;
using PopupPlayerSelector = CALMEDOR.Controls.PopupPlayerSelector;
using System.Linq;
using Xamarin.Essentials;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TradesLandingPage : ContentPage
    {
        /// <summary>
        /// A grid with one-unit gaps between its rows and its columns, created together with the
        /// page.
        /// </summary>
        Grid TradeAcceptanceTableGrid = new Grid
        {
            ColumnSpacing = 1,
            RowSpacing = 1
        };
        public TradesLandingPage()
        {
            InitializeComponent(); 
            // Must follow InitializeComponent, because InitializeTable writes to
            // PlayerComparisonGrid.
            InitializeTable();
        }
        /// <summary>
        /// Has no await, so it runs to completion synchronously inside the constructor.
        /// </summary>
        async void InitializeTable()
        {
            List<RosteredPlayerForTradeViewModel> players = new List<RosteredPlayerForTradeViewModel>();
            // Players from the first roster whose DisplayOrder is below 50 come first. A roster
            // whose DisplayOrder is exactly 50 falls on neither side. First throws
            // InvalidOperationException if no roster matches.
            players.AddRange(new List<RosteredPlayerForTradeViewModel>(App.RostersSvc.AllRosters.Where(r => r.DisplayOrder < 50).First().RosteredPlayersForTrade));
            // Players from the first roster whose DisplayOrder is above 50 are appended after
            // those.
            players.AddRange(new List<RosteredPlayerForTradeViewModel>(App.RostersSvc.AllRosters.Where(r => r.DisplayOrder > 50).First().RosteredPlayersForTrade));

            // A plain List raises no change notifications, so items added to players after this
            // call won't appear in the layout.
            BindableLayout.SetItemsSource(PlayerComparisonGrid, players);
        }
        /// <summary>
        /// Each read of this property creates a new DataTemplate. Its factory builds a fresh row of
        /// views every time the template is instantiated.
        /// </summary>
        DataTemplate LoadDataTemplate =>
            new DataTemplate(() =>
            {
                // Row 0 holds the row's content and row 1 holds the separator. With RowSpacing 1,
                // each row takes 41 + 1 + 1 = 43 units of height.
                var rowDefinition = new RowDefinition { Height = new GridLength(41) };
                var rowDefinition2 = new RowDefinition { Height = new GridLength(1) };


                var colDefinition0 = new ColumnDefinition { Width = new GridLength(47) };
                // Only the name column is star-sized, so it takes whatever width remains. For
                // example, a 360-wide row with the Xamarin.Forms default column spacing of 6
                // leaves 360 - 47 - 78 - 40 - 3 × 6 = 177 for the name.
                var colDefinition1 = new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) };
                var colDefinition2 = new ColumnDefinition { Width = new GridLength(78) };
                var colDefinition3 = new ColumnDefinition { Width = new GridLength(40) };

                // If HeadshotImageUrl fails to load, the error placeholder image is shown in its
                // place.
                var PlayerImageHeadshot = new FFImageLoading.Forms.CachedImage
                {
                    Style = (Style)Application.Current.Resources["PlayerImage"],
                    BackgroundColor = Color.Transparent,
                    ErrorPlaceholder = ImageSource.FromFile("anonymous.png")
                };
                PlayerImageHeadshot.SetBinding(FFImageLoading.Forms.CachedImage.SourceProperty, "HeadshotImageUrl");

                var PlayerName = new Label()
                {
                    Style = (Style)Application.Current.Resources["PlayerCardLink"]
                };
                PlayerName.SetBinding(Label.TextProperty, "FirstInitialAndLastName");
                var PlayerNameTapGesture = new TapGestureRecognizer();
                // The binding's source is the page itself, not the row's item. That way the
                // command is looked up on the page's BindingContext, while the row's
                // BindingContext is a single player.
                PlayerNameTapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.PlayerCardCommand", source: this));
                // "." binds to the row's whole BindingContext, so the command receives the tapped
                // player's view model.
                PlayerNameTapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                PlayerName.GestureRecognizers.Add(PlayerNameTapGesture);

                var PosLabel = new Label();
                PosLabel.SetBinding(Label.TextProperty, "Position");
                // Both text and style come from the item, so each player's position decides how
                // its label is styled.
                PosLabel.SetBinding(Label.StyleProperty, "PositionColorStyle");


                var TeamLabel = new Label { Style = (Style)CALMEDOR.App.Current.Resources["PlayerTeam"] };
                TeamLabel.SetBinding(Label.TextProperty, "NFLTeam");

                var TableDataKickoff = new Label { Style = (Style)CALMEDOR.App.Current.Resources["TableOppDate"] };
                TableDataKickoff.SetBinding(Label.TextProperty, "NextGameKickoff");

                var TableDataOpponent = new Label { Style = (Style)CALMEDOR.App.Current.Resources["TableOpponent"] };
                TableDataOpponent.SetBinding(Label.TextProperty, "NextGameOpponent");

                var PointsScored = new Label { Style = (Style)CALMEDOR.App.Current.Resources["TableData"] };
                PointsScored.SetBinding(Label.TextProperty, "AvgFantasyPoints");

                // Cell arguments to Children.Add are (left, top) or (left, right, top, bottom).
                // The headshot, name block, opponent block and points fill row 0, and the
                // separator Frame spans columns 0 through 3 in the one-unit row 1.
                return new Grid
                {
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    RowSpacing = 1,
                    RowDefinitions =
                           {
                                rowDefinition, rowDefinition2
                           },
                    ColumnDefinitions = {
                                    colDefinition0,
                                    colDefinition1,
                                    colDefinition2,
                                    colDefinition3
                                },
                    Children =
                                {
                                    {
                                        PlayerImageHeadshot, 0, 0
                                    },
                                    {
                                        new Grid {
                                            // The name occupies the top 20-unit row, and the
                                            // position and team sit side by side in the 16-unit
                                            // row beneath it, each sized to its content. The right
                                            // margin of 5 keeps the block off the opponent column.
                                            RowSpacing = 0,
                                            ColumnSpacing = 0,
                                            Margin = new Thickness(0, 0, 5, 0),
                                            ColumnDefinitions = new ColumnDefinitionCollection
                                            {
                                                            new ColumnDefinition {Width = new GridLength(1, GridUnitType.Auto) },
                                                            new ColumnDefinition {Width = new GridLength(1, GridUnitType.Auto) }
                                                        },
                                            RowDefinitions = new RowDefinitionCollection
                                            {
                                                            new RowDefinition {Height = new GridLength(20) },
                                                            new RowDefinition {Height = new GridLength(16) }
                                                        },
                                            Children =
                                            {
                                                {
                                                    PlayerName, 0, 4, 0, 1
                                                },
                                                {
                                                    PosLabel, 0, 1
                                                },
                                                {
                                                    TeamLabel, 1, 1
                                                }
                                            }
                                        }, 1, 0
                                    },
                                    {
                                        new Grid {
                                            // The next opponent sits in a 20-unit row above the
                                            // kickoff in a 16-unit row, within the 78-wide third
                                            // column.
                                            RowSpacing = 0,
                                            Children =
                                            {
                                                {
                                                    TableDataOpponent, 0, 0
                                                },
                                                {
                                                    TableDataKickoff, 0, 1
                                                }
                                            },
                                            RowDefinitions = new RowDefinitionCollection {
                                                new RowDefinition() {Height = new GridLength(20) },
                                                new RowDefinition() {Height = new GridLength(16) }
                                            }
                                        }, 2, 0
                                    },
                                    {
                                        PointsScored, 3, 0
                                    },
                                    {
                                        new Frame { Style = (Style)CALMEDOR.App.Current.Resources["TableRowSeparator"] }, 0, 4, 1, 2
                                    }
                                }

                };
            });
    }
}
