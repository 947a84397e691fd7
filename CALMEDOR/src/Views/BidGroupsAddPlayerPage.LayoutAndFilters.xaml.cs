/*
 * Builds the add-player page in code rather than XAML. It lays out a back button, a bid entry with
 * the primary player's details, a contingency section, a next button and a row of position
 * filters. Every binding path names a BidGroupsAddPlayerViewModel member via nameof or a
 * "PrimaryPlayer." prefix. Each path resolves against whatever BindingContext the page receives.
 * Visibility flags on that context decide which sections show.
 */
using CALMEDOR.Controls;
using CALMEDOR.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BidGroupsAddPlayerPage : ContentPage
    {
        private ContentPage CALMEDORBidGroupsAddPlayer;
        private Frame EntryFrame;
        private BorderlessEntry TextBox;

        public BidGroupsAddPlayerPage()
        {
            // BuildLayout must run after InitializeComponent, because it assigns Content and so
            // replaces anything the XAML put there.
            InitializeComponent();
            BuildLayout();
        }

        private void BuildLayout()
        {
            CALMEDORBidGroupsAddPlayer = this;

            var backButton = new Button { Text = "Back" };
            backButton.SetBinding(Button.CommandProperty, nameof(BidGroupsAddPlayerViewModel.BackCommand));

            TextBox = new BorderlessEntry();
            // TwoWay makes typing in the entry write the text back to PrimaryPlayer.BidAmount, not
            // only display it.
            TextBox.SetBinding(Entry.TextProperty, "PrimaryPlayer.BidAmount", BindingMode.TwoWay);
            EntryFrame = new Frame { Content = TextBox };

            var playerNameLabel = new Label();
            playerNameLabel.SetBinding(Label.TextProperty, "PrimaryPlayer.PlayerNameFormattedString");
            var positionLabel = new Label();
            positionLabel.SetBinding(Label.TextProperty, "PrimaryPlayer.PositionFormattedString");
            var teamLabel = new Label();
            teamLabel.SetBinding(Label.TextProperty, "PrimaryPlayer.NFLTeamFormattedString");

            var primaryPlayerLayout = new StackLayout
            {
                Children = { EntryFrame, playerNameLabel, positionLabel, teamLabel }
            };
            // The bid entry and player details appear only while PrimaryPlayerSet is true.
            primaryPlayerLayout.SetBinding(IsVisibleProperty, nameof(BidGroupsAddPlayerViewModel.PrimaryPlayerSet));

            var primaryPlayerView = new ContentView();
            // Rebinding BindingContext to PrimaryPlayer changes what this view's other bindings
            // resolve against, since they no longer use the page's context.
            primaryPlayerView.SetBinding(BindingContextProperty, nameof(BidGroupsAddPlayerViewModel.PrimaryPlayer));
            primaryPlayerView.SetBinding(IsVisibleProperty, nameof(BidGroupsAddPlayerViewModel.ContingencyPlayersSet));

            var contingencyList = new CollectionView();
            // The list's header is the primary player object itself, shown above the
            // ContingencyPlayers items.
            contingencyList.SetBinding(ItemsView.HeaderProperty, nameof(BidGroupsAddPlayerViewModel.PrimaryPlayer));
            contingencyList.SetBinding(ItemsView.ItemsSourceProperty, nameof(BidGroupsAddPlayerViewModel.ContingencyPlayers));
            contingencyList.SetBinding(IsVisibleProperty, nameof(BidGroupsAddPlayerViewModel.ContingencyPlayersSet));

            var contingencyLayout = new StackLayout
            {
                Children = { primaryPlayerView, contingencyList }
            };
            // The section, its list and the next button share the ContingencyPlayersSet flag, so
            // they appear and disappear together.
            contingencyLayout.SetBinding(IsVisibleProperty, nameof(BidGroupsAddPlayerViewModel.ContingencyPlayersSet));

            var nextButton = new Button { Text = "Next" };
            nextButton.SetBinding(Button.CommandProperty, nameof(BidGroupsAddPlayerViewModel.NextCommand));
            nextButton.SetBinding(IsVisibleProperty, nameof(BidGroupsAddPlayerViewModel.ContingencyPlayersSet));

            // Each filter gets its own command and its own frame and label style properties, so
            // selecting one position can restyle its button independently of the others.
            var filterLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    CreateFilterButton("QB", nameof(BidGroupsAddPlayerViewModel.FilterByQBCommand), nameof(BidGroupsAddPlayerViewModel.QBFrameStyle), nameof(BidGroupsAddPlayerViewModel.QBLabelStyle)),
                    CreateFilterButton("RB", nameof(BidGroupsAddPlayerViewModel.FilterByRBCommand), nameof(BidGroupsAddPlayerViewModel.RBFrameStyle), nameof(BidGroupsAddPlayerViewModel.RBLabelStyle)),
                    CreateFilterButton("WR", nameof(BidGroupsAddPlayerViewModel.FilterByWRCommand), nameof(BidGroupsAddPlayerViewModel.WRFrameStyle), nameof(BidGroupsAddPlayerViewModel.WRLabelStyle)),
                    CreateFilterButton("TE", nameof(BidGroupsAddPlayerViewModel.FilterByTECommand), nameof(BidGroupsAddPlayerViewModel.TEFrameStyle), nameof(BidGroupsAddPlayerViewModel.TELabelStyle)),
                    CreateFilterButton("PK", nameof(BidGroupsAddPlayerViewModel.FilterByPKCommand), nameof(BidGroupsAddPlayerViewModel.PKFrameStyle), "PKLabelStyle")
                }
            };

            // Wrapping the column in a ScrollView keeps the lower sections and filters reachable
            // when the content is taller than the screen.
            Content = new ScrollView
            {
                Content = new StackLayout
                {
                    Children = { backButton, primaryPlayerLayout, contingencyLayout, nextButton, filterLayout }
                }
            };
        }

        /// <summary>
        /// Returns a frame holding a label, with a tap recognizer on each bound to the same command
        /// path, so a tap on either element runs the filter command. Both styles are bound TwoWay
        /// to view model properties, which lets the model change a button's look, for example to
        /// highlight the active position.
        /// </summary>
        private View CreateFilterButton(string text, string commandPath, string frameStylePath, string labelStylePath)
        {
            var label = new Label { Text = text };
            label.SetBinding(StyleProperty, labelStylePath, BindingMode.TwoWay);
            var labelTap = new TapGestureRecognizer();
            labelTap.SetBinding(TapGestureRecognizer.CommandProperty, commandPath);
            label.GestureRecognizers.Add(labelTap);

            var frame = new Frame { Content = label };
            frame.SetBinding(StyleProperty, frameStylePath, BindingMode.TwoWay);
            var frameTap = new TapGestureRecognizer();
            frameTap.SetBinding(TapGestureRecognizer.CommandProperty, commandPath);
            frame.GestureRecognizers.Add(frameTap);

            return frame;
        }
    }
}
