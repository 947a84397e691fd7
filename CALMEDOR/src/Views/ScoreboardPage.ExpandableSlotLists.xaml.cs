/*
 * Builds the scoreboard page's two player lists in code: one for starting slots and one for bench
 * players, where each row is an expander with a compact header and a detail grid. The constructor
 * creates both lists and wraps them in a toggle layout labelled "Lineup" and "Bench". It then
 * appends that layout and the roster limits layout to the page's main stack. Each list's item
 * template binds the expander's BindingContext to one property of the row item (StartingSlot or
 * BenchSlot), so every header and content binding resolves against that object. Starting-slot
 * views read player data through Team1Player, while bench views read it straight from the bench
 * slot or through GenericPlayerViewModel.
 */
using System;
using System.Collections.Generic;
using CALMEDOR.ViewModels;
using CALMEDOR.Shared.Extensions;
using CALMEDOR.Shared.Interfaces;
using CALMEDOR.Shared.Models;
using CALMEDOR.Views.Controls.Layouts;
using MvvmHelpers;
using Plugin.StoreReview;
using Syncfusion.SfAutoComplete.XForms;
using Syncfusion.ListView.XForms;
using Xamarin.CommunityToolkit.Effects;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ScoreboardPage : ContentPage
    {
        /// <summary>
        /// InitializeComponent must run first, because MainContentStackLayout and
        /// RosterPositionLimitsStackLayout are XAML-named elements and are not set before it. The
        /// toggle layout is then added ahead of the roster limits layout, so the limits appear
        /// below the lists.
        /// </summary>
        public ScoreboardPage()
        {
            InitializeComponent();

            var scoreboardStartingSlots = SetupScoreboardStartingSlotsListView();
            var scoreboardBenchPlayers = SetupScoreboardBenchPlayersListView();

            // Each tuple pairs a toggle caption with the view it shows, in order: "Lineup" with
            // the starting-slot list and "Bench" with the bench list.
            var containerStackLayout = new ToggleRoundedStackLayout(
                new List<(string, View)>
                {
                    ("Lineup", scoreboardStartingSlots),
                    ("Bench", scoreboardBenchPlayers),
                },
                colorPrimary: StyleConstants.PrimaryDark,
                colorSecondary: StyleConstants.SecondaryLight);

            MainContentStackLayout.Children.Add(containerStackLayout);
            MainContentStackLayout.Children.Add(RosterPositionLimitsStackLayout);
        }
        /// <summary>
        /// Creates the starting-slot list, which fills its space, has swiping turned off and allows
        /// no selection. Each row is an Expander whose header and content come from the two
        /// BuildStartingSlot builders below.
        /// </summary>
        private SfListView SetupScoreboardStartingSlotsListView()
        {
            var expanderPlayer = new SfListView
            {
                SelectionMode = Syncfusion.ListView.XForms.SelectionMode.None,
                AllowSwiping = false,
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.Fill,
            };

            // on tap, nothing special
            expanderPlayer.ItemTapped += (s, e) =>
            {
                // Clears SelectedItem after every tap, so tapping a row never leaves it selected;
                // expanding is driven by the IsExpanded binding instead.
                expanderPlayer.SelectedItem = null;
            };

            // The factory runs once for each row container the list creates, so every row gets its
            // own expander, header and content, and no views are shared between rows.
            expanderPlayer.ItemTemplate = new DataTemplate(() =>
            {
                Expander expander = new Expander()
                {
                    AnimationLength = 100,
                    BackgroundColor = Color.Transparent,
                };

                // bind certain props to the expander (ones useful for other elements like swipe views )

                expander.SetBinding(Expander.IsExpandedProperty, new Binding(nameof(ScoreboardPlayerViewModel.IsExpanded), BindingMode.Default));
                // A binding on BindingContext resolves against the row item inherited from the
                // list, so the expander's context becomes the item's StartingSlot. The IsExpanded
                // binding above, and every path in the header and content builders, then resolve
                // against that slot object.
                expander.SetBinding(BindingContextProperty, new Binding(nameof(ScoreboardPlayerPickViewModel.StartingSlot), BindingMode.Default));

                // The header is the part that stays visible while collapsed; the content built
                // next is shown only while IsExpanded is true.
                expander.Header = BuildStartingSlotHeaderContent();

                var expanderContent = BuildStartingSlotExpanderContent();

                expander.Content = expanderContent;

                
                return expander;
            });

            return expanderPlayer;
        }
        /// <summary>
        /// Lays out the collapsed starting-slot row in a one-row grid with fixed columns of 90, 2
        /// and 18 units plus a star column for the rest. All its bindings expect a slot object
        /// exposing SlotLabelShortened and a Team1Player.
        /// </summary>
        private View BuildStartingSlotHeaderContent()
        {
            // header

            Grid playerGameLabelsGrid = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = 90 },
                    new ColumnDefinition { Width = 2 },
                    new ColumnDefinition { Width = 18 },
                    new ColumnDefinition { Width = GridLength.Star },
                },
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                },
                ColumnSpacing = 0,

                Margin = new Thickness(6, 0, 0, 0)
            };

            // BoxView divider for the mobile game status
            var dividerBoxView = new BoxView { Color = Color.FromHex("#FF993540"), Opacity = 0.5, Margin = new Thickness(4, 0, 0, 0) };

            // Column 1 is the 2-unit column, so the divider forms a thin vertical bar between the
            // slot and status text on the left and the headshot.
            Grid.SetColumn(dividerBoxView, 1);

            playerGameLabelsGrid.Children.Add(dividerBoxView);

            // No column is set, so the slot label sits in column 0, the 90-unit column. The fixed
            // Text only shows until the binding below supplies SlotLabelShortened.
            Label slotLabelShortenedLabel = new Label
            {
                Text = "$ slot ",
                FontSize = 8,
                FontAttributes = FontAttributes.Bold,
                HorizontalTextAlignment = TextAlignment.Start,
            };

            // The slot label takes Team1Player's GameStatusColor as its text color, while the
            // other header labels use GameStatusTextColor.
            slotLabelShortenedLabel.SetBinding(Label.TextColorProperty, new Binding(".Team1Player.GameStatusColor", BindingMode.Default, null, null, null, null));
            slotLabelShortenedLabel.SetBinding(Label.TextProperty, new Binding(".SlotLabelShortened", BindingMode.Default, null, null, null, null));

            playerGameLabelsGrid.Children.Add(slotLabelShortenedLabel);

            // player image header view (headshot)

            var headerViewPlayerHeadshot = new ImageWithExceptionBackground()
            {
                Aspect = Aspect.Fill,
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill,
                Margin = new Thickness(0, 0, 0, 0),
                HeightRequest = 50,
                WidthRequest = 50,
                HeightAndWidthRequest = 50,
                CachedWidth = 50
            };

            // The headshot goes in the 18-unit column 2 and spans two rows, while it requests 50
            // units in width and height.
            Grid.SetRowSpan(headerViewPlayerHeadshot, 2);
            Grid.SetColumn(headerViewPlayerHeadshot, 2);

            // A fixed placeholder image URI is assigned before the binding is attached, so the
            // binding on the next line can then replace it with the player's headshot URL.
            headerViewPlayerHeadshot.Source = ImageSource.FromUri(new Uri(Statics.NoPlayerImageUrl));

            headerViewPlayerHeadshot.SetBinding(ImageWithExceptionBackground.SourceProperty, new Binding($".Team1Player.HeadshotImageUrl", BindingMode.Default, this.Resources as IValueConverter));

            playerGameLabelsGrid.Children.Add(headerViewPlayerHeadshot);

            var playerNameLabelLabel = new Label
            {
                FontSize = 18,
                FontAttributes = FontAttributes.Bold,
                Margin = new Thickness(6, 0, 0, 0),
                NumberOfLines = 1,
            };

            playerNameLabelLabel.SetBinding(Label.TextColorProperty, new Binding(".Team1Player.GameStatusTextColor", BindingMode.Default, null, null, null, null));
            playerNameLabelLabel.SetBinding(Label.TextProperty, new Binding(".Team1Player.FirstInitialAndLastName", BindingMode.Default, null, null, null, null));

            // The player name takes row 0 of the star column, and the team text below is placed
            // under it in row 1.
            Grid.SetColumn(playerNameLabelLabel, 3);

            playerGameLabelsGrid.Children.Add(playerNameLabelLabel);

            var topPlayerInfoLabelLabel = new Label
            {
                Text = $"<player full name>",
                FontSize = 8,
                TextColor = StyleConstants.InfoLabel,
                FontAttributes = FontAttributes.Bold,
                Margin = new Thickness(4, 4, 0, 0),
                Padding = new Thickness(0, 0, 0, 2),
                NumberOfLines = 1,
            };

            topPlayerInfoLabelLabel.SetBinding(Label.TextColorProperty, new Binding(".Team1Player.GameStatusTextColor", BindingMode.Default, null, null, null, null));
            topPlayerInfoLabelLabel.SetBinding(Label.TextProperty, new Binding(".Team1Player.NFLTeamFormattedStringLeadingSpace", BindingMode.Default, null, null, null, null));

            Grid.SetColumn(topPlayerInfoLabelLabel, 3);
            Grid.SetRow(topPlayerInfoLabelLabel, 1);

            playerGameLabelsGrid.Children.Add(topPlayerInfoLabelLabel);

            var gameInfoLabel = new Label
            {
                Text = $"<game status details>",
                FontAttributes = FontAttributes.Italic,
                FontSize = 9,
            };

            gameInfoLabel.SetBinding(Label.TextColorProperty, new Binding(".Team1Player.GameStatusTextColor", BindingMode.Default, null, null, null, null));
            gameInfoLabel.SetBinding(Label.TextProperty, new Binding(".Team1Player.GameStatusLabel", BindingMode.Default, null, null, null, null));

            // No row or column is set, so the game status label lands in column 0, row 0, the same
            // cell as the slot label.
            playerGameLabelsGrid.Children.Add(gameInfoLabel);

            var fantasyPointsLabel = new Label
            {
                Text = $"<fantasy po'ints>",
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.End,
                FontSize = 13,
            };

            fantasyPointsLabel.SetBinding(Label.TextColorProperty, new Binding(".Team1Player.GameStatusTextColor", BindingMode.Default, null, null, null, null));
            fantasyPointsLabel.SetBinding(Label.TextProperty, new Binding(".Team1Player.FantasyPoints", BindingMode.Default, this.Resources as IValueConverter));
            
            // The fantasy points label also defaults to column 0, row 0; HorizontalOptions End
            // pushes it to the right edge of that cell.
            playerGameLabelsGrid.Children.Add(fantasyPointsLabel);

            return playerGameLabelsGrid;
        }

        /// <summary>
        /// Builds the expanded detail for a starting slot from
        /// ScoreboardStartingSlotExpanderContentGrid, binding its parts to the slot's Team1Player.
        /// </summary>
        private View BuildStartingSlotExpanderContent()
        {
            var player1SpecificGrid = new ScoreboardStartingSlotExpanderContentGrid();

            // The grid's background follows Team1Player's GameStatusColor, the same value used for
            // the header's slot label text.
            player1SpecificGrid.Grid.SetBinding(Grid.BackgroundColorProperty, new Binding(".Team1Player.GameStatusColor"));

            player1SpecificGrid.ScoreboardPlayerViewModelPropertyName = $"";

            player1SpecificGrid.PlayerThumbnailImage.Source = ImageSource.FromUri(new Uri(Statics.NoPlayerImageUrl));

            // The thumbnail, name, name color and points use the same Team1Player paths as the
            // header, so header and detail show the same player.
            player1SpecificGrid.PlayerThumbnailImage.SetBinding(ImageWithExceptionBackground.SourceProperty, new Binding($".Team1Player.HeadshotImageUrl", BindingMode.Default, this.Resources as IValueConverter));
            player1SpecificGrid.PlayerNameLabel.SetBinding(Label.TextProperty, new Binding($".Team1Player.FirstInitialAndLastName", BindingMode.Default));
            player1SpecificGrid.PlayerNameLabel.SetBinding(Label.TextColorProperty, new Binding($".Team1Player.GameStatusTextColor", BindingMode.Default));
            player1SpecificGrid.PlayerFantasyPointsLabel.SetBinding(Label.TextProperty, new Binding($".Team1Player.FantasyPoints", BindingMode.Default, this.Resources as IValueConverter));

            return player1SpecificGrid;
        }

        /// <summary>
        /// Creates the bench list. Unlike the starting-slot list, it allows swiping and leaves the
        /// fill options at their defaults.
        /// </summary>
        private SfListView SetupScoreboardBenchPlayersListView()
        {
            var expanderPlayer = new SfListView
            {
                SelectionMode = Syncfusion.ListView.XForms.SelectionMode.None,
                AllowSwiping = true,
            };

            // on tap, nothing special
            expanderPlayer.ItemTapped += (s, e) =>
            {
                // Clears any selection after a tap, matching the starting-slot list.
                expanderPlayer.SelectedItem = null;
            };

            expanderPlayer.ItemTemplate = new DataTemplate(() =>
            {
                Expander expander = new Expander()
                {
                    AnimationLength = 100,
                    BackgroundColor = Color.Transparent,
                };

                // bind certain props to the expander (ones useful for other elements like swipe views )

                expander.SetBinding(Expander.IsExpandedProperty, new Binding(nameof(ScoreboardPlayerViewModel.IsExpanded)));
                // As in the starting-slot list, this makes the item's BenchSlot the context for
                // the expander and for everything the bench builders bind.
                expander.SetBinding(BindingContextProperty, new Binding(nameof(ScoreboardPlayerPickViewModel.BenchSlot)));

                expander.Header = BuildBenchPlayerHeaderContent();

                // The detail reuses ScoreboardStartingSlotExpanderContentGrid, but it is bound
                // through different paths by BuildBenchExpanderContent.
                expander.Content = BuildBenchExpanderContent();

                return expander;
            });
            
            return expanderPlayer;
        }

        /// <summary>
        /// Lays out the collapsed bench row. It reads SlotLabelShortened, GameStatusColor,
        /// HeadshotImageUrl and the other player fields directly from the bench slot, with no
        /// Team1Player step. The grid declares one 13-unit row and no column definitions.
        /// </summary>
        private View BuildBenchPlayerHeaderContent()
        {
            // header

            Grid playerGameLabelsGrid = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition {Height = 13}
                }
            };

            // BoxView divider for the mobile game status
            var dividerBoxView = new BoxView { Color = Color.FromHex("#FF993540"), Opacity = 0.5, Margin = new Thickness(0, 0, 0, 0), HorizontalOptions = LayoutOptions.Start, WidthRequest = 4, HeightRequest = 64, CornerRadius = 2 };

            // The divider is a rounded bar 4 units wide and 64 high, pinned to the start of column
            // 0.
            Grid.SetColumn(dividerBoxView, 0);

            playerGameLabelsGrid.Children.Add(dividerBoxView);

            Label slotLabelShortenedLabel = new Label
            {
                Text = "$ slot",
                FontSize = 8,
                FontAttributes = FontAttributes.Bold,
                HorizontalTextAlignment = TextAlignment.Start
            };

            slotLabelShortenedLabel.SetBinding(Label.TextColorProperty, new Binding("GameStatusColor", BindingMode.Default));
            slotLabelShortenedLabel.SetBinding(Label.TextProperty, new Binding("SlotLabelShortened", BindingMode.Default));

            // The slot label starts in column 1 and spans two columns, so it shares column 2 with
            // the headshot.
            Grid.SetColumn(slotLabelShortenedLabel, 1);
            Grid.SetColumnSpan(slotLabelShortenedLabel, 2);

            playerGameLabelsGrid.Children.Add(slotLabelShortenedLabel);

            var headerViewPlayerHeadshot = new ImageWithExceptionBackground()
            {
                Aspect = Aspect.Fill,
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill,
                Margin = new Thickness(0, 0, 0, 0),
                HeightRequest = 50,
                WidthRequest = 50,
                HeightAndWidthRequest = 50,
                CachedWidth = 50
            };

            // The headshot is placed in column 2 and spans two rows, as in the starting-slot
            // header.
            Grid.SetRowSpan(headerViewPlayerHeadshot, 2);
            Grid.SetColumn(headerViewPlayerHeadshot, 2);

            headerViewPlayerHeadshot.Source = ImageSource.FromUri(new Uri(Statics.NoPlayerImageUrl));
            // The placeholder URI set just above is replaced once this binding supplies the slot's
            // HeadshotImageUrl.
            headerViewPlayerHeadshot.SetBinding(ImageWithExceptionBackground.SourceProperty, new Binding($"HeadshotImageUrl", BindingMode.Default, this.Resources as IValueConverter));

            playerGameLabelsGrid.Children.Add(headerViewPlayerHeadshot);

            var playerNameLabelLabel = new Label
            {
                FontSize = 16,
                FontAttributes = FontAttributes.Bold,
                Margin = new Thickness(6, 0, 0, 0),
                NumberOfLines = 1,
            };

            // Only the text is bound here. No text color binding is set, unlike the starting-slot
            // header, so the name keeps the label's default color.
            playerNameLabelLabel.SetBinding(Label.TextProperty, new Binding("FirstInitialAndLastName", BindingMode.Default));

            Grid.SetColumn(playerNameLabelLabel, 3);

            playerGameLabelsGrid.Children.Add(playerNameLabelLabel);

            var topPlayerInfoLabelLabel = new Label
            {
                Text = $"<player full name>",
                FontAttributes = FontAttributes.Italic,
                FontSize = 8,
                Margin = new Thickness(6, 4, 0, 0),
                Padding = new Thickness(0, 0, 0, 0),
                NumberOfLines = 1
            };

            // The team text is italic and takes GameStatusTextColor. It sits in row 1 of column 3,
            // under the name.
            topPlayerInfoLabelLabel.SetBinding(Label.TextProperty, new Binding("NFLTeamFormattedStringLeadingSpace", BindingMode.Default));
            topPlayerInfoLabelLabel.SetBinding(Label.TextColorProperty, new Binding("GameStatusTextColor", BindingMode.Default));

            Grid.SetColumn(topPlayerInfoLabelLabel, 3);
            Grid.SetRow(topPlayerInfoLabelLabel, 1);

            playerGameLabelsGrid.Children.Add(topPlayerInfoLabelLabel);

            var gameInfoLabel = new Label
            {
                Text = $"<game status details>",
                FontSize = 9,
            };

            gameInfoLabel.SetBinding(Label.TextColorProperty, new Binding("GameStatusTextColor", BindingMode.Default));
            gameInfoLabel.SetBinding(Label.TextProperty, new Binding("GameStatusLabel", BindingMode.Default));

            // With no row or column set, the game status label falls into column 0, row 0,
            // alongside the divider.
            playerGameLabelsGrid.Children.Add(gameInfoLabel);

            var fantasyPointsLabel = new Label
            {
                Text = $"<fantasy po'ints>",
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.End,
                FontSize = 12,
            };

            fantasyPointsLabel.SetBinding(Label.TextColorProperty, new Binding("GameStatusTextColor", BindingMode.Default));
            fantasyPointsLabel.SetBinding(Label.TextProperty, new Binding("FantasyPoints", BindingMode.Default, this.Resources as IValueConverter));

            // Also left in column 0, row 0; End alignment places the points at the right edge of
            // that cell.
            playerGameLabelsGrid.Children.Add(fantasyPointsLabel);

            return playerGameLabelsGrid;
        }

        /// <summary>
        /// Builds the expanded bench detail from the same grid type as the starting slots. The
        /// background reads from the bench slot itself, while the player fields read through
        /// GenericPlayerViewModel.
        /// </summary>
        private View BuildBenchExpanderContent()
        {
            var player1SpecificGrid = new ScoreboardStartingSlotExpanderContentGrid();

            // The background color comes from the bench slot's own GameStatusColor, the same value
            // the bench header's slot label uses.
            player1SpecificGrid.Grid.SetBinding(Grid.BackgroundColorProperty, new Binding(".GameStatusColor"));

            player1SpecificGrid.ScoreboardPlayerViewModelPropertyName = $"";

            player1SpecificGrid.PlayerThumbnailImage.Source = ImageSource.FromUri(new Uri(Statics.NoPlayerImageUrl));

            // The thumbnail, name, name color and points all read from GenericPlayerViewModel,
            // unlike the bench header, which reads these values directly from the slot.
            player1SpecificGrid.PlayerThumbnailImage.SetBinding(ImageWithExceptionBackground.SourceProperty, new Binding($".GenericPlayerViewModel.HeadshotImageUrl", BindingMode.Default, this.Resources as IValueConverter));
            player1SpecificGrid.PlayerNameLabel.SetBinding(Label.TextProperty, new Binding($".GenericPlayerViewModel.FirstInitialAndLastName", BindingMode.Default));
            player1SpecificGrid.PlayerNameLabel.SetBinding(Label.TextColorProperty, new Binding($".GenericPlayerViewModel.GameStatusTextColor", BindingMode.Default));
            player1SpecificGrid.PlayerFantasyPointsLabel.SetBinding(Label.TextProperty, new Binding($".GenericPlayerViewModel.FantasyPoints", BindingMode.Default, this.Resources as IValueConverter));

            return player1SpecificGrid;
        }
    }

}
