/*
 * Builds the bid-group player picker in code, with position filter chips, a search box, an NFL
 * team filter and a free-agent list, then sets the view model as BindingContext. A messenger
 * registration lets other code ask the page to hide the search keyboard by sending a string
 * message.
 */
using CommunityToolkit.Maui.Core.Platform;
using CommunityToolkit.Mvvm.Messaging;
using CALMEDOR.ViewModels;
using Syncfusion.Maui.ListView;

namespace CALMEDOR.Pages;

public partial class BidGroupsAddPlayerPage : ContentPage
{
  public BidGroupsAddPlayerPage(ViewModels.BidGroupsAddPlayerPageViewModel bidGroupsAddPlayerPageViewModel)
  {
    InitializeComponent();
    ApplyFilterBindings();
    ApplySearchBindings();
    ApplyNFLTeamBindings();
    ApplyPlayerListBindings();
    BindingContext = bidGroupsAddPlayerPageViewModel;

    // Register for our message
    WeakReferenceMessenger.Default.Register<BidGroupsAddPlayerPage, string>(this, (r, messageCode) =>
    {
      // Lowercasing the message makes any casing of the code match, and any other string is
      // ignored.
      if (messageCode.ToLower() == "hidekeyboardforsearch")
      {
        HideKeyboardForSearch();
      }
    });
  }

  /// <summary>
  /// These views are created in InitializeComponent and kept as fields so the other page methods
  /// can reach them after construction.
  /// </summary>
  Border TEFrame, PKFrame, DFFrame, WLFrame;
  Label TELabel, PKLabel, DFLabel, WLLabel;
  Grid PKFilterButton, DFFilterButton, WLFilterButton, SearchGrid, NFLTeamFilterButton;
  Image SearchIcon, SearchIconWhite, SelectedNFLTeamIcon;
  Label SelectedNFLTeamLabel;
  VerticalStackLayout SearchPanel;
  Entry PlayerSearchEntry;
  SfListView PlayerListView;

  /// <summary>
  /// The page has no XAML: its layout is built here and holds the named views that the binding
  /// methods (ApplyFilterBindings and the others) wire to BidGroupsAddPlayerPageViewModel.
  /// </summary>
  private void InitializeComponent()
  {
    Shell.SetNavBarIsVisible(this, false);

    var backButton = new ImageButton { Source = ImageSource.FromFile("arrow_left_white.png"), BackgroundColor = Colors.Transparent };
    backButton.SetBinding(ImageButton.CommandProperty, nameof(BidGroupsAddPlayerPageViewModel.BackCommand));

    var requestedPlayers = new VerticalStackLayout { Spacing = 3 };
    requestedPlayers.SetBinding(BindableLayout.ItemsSourceProperty, "CurrentBidGroup.BidGroupRequestedPlayers");
    BindableLayout.SetItemTemplate(requestedPlayers, CreateRequestedPlayerTemplate());
    requestedPlayers.SetBinding(IsVisibleProperty, nameof(BidGroupsAddPlayerPageViewModel.PrimaryPlayerSet));

    var nextButton = new Button { Text = "Next" };
    nextButton.SetBinding(Button.CommandProperty, nameof(BidGroupsAddPlayerPageViewModel.NextCommand));

    // The chips the binding methods do not wire (all, QB, RB, WR) are wired here the same way.
    View Chip(string text, string frameStyle, string labelStyle, string command)
    {
      var label = new Label { Text = text };
      label.SetBinding(StyleProperty, labelStyle);
      var frame = new Border { Content = label };
      frame.SetBinding(StyleProperty, frameStyle);
      var tap = new TapGestureRecognizer();
      tap.SetBinding(TapGestureRecognizer.CommandProperty, command);
      frame.GestureRecognizers.Add(tap);
      return frame;
    }

    TELabel = new Label { Text = "TE" };
    TEFrame = new Border { Content = TELabel };
    PKLabel = new Label { Text = "PK" };
    PKFrame = new Border { Content = PKLabel };
    PKFilterButton = new Grid { PKFrame };
    DFLabel = new Label { Text = "DF" };
    DFFrame = new Border { Content = DFLabel };
    DFFilterButton = new Grid { DFFrame };
    WLLabel = new Label { Text = "WL" };
    WLFrame = new Border { Content = WLLabel };
    WLFilterButton = new Grid { WLFrame };

    SearchIcon = new Image { Source = ImageSource.FromFile("search.png") };
    SearchIconWhite = new Image { Source = ImageSource.FromFile("search_white.png") };
    SearchGrid = new Grid { AutomationId = "Search", Children = { SearchIcon, SearchIconWhite } };

    var filters = new HorizontalStackLayout
    {
      Spacing = 4,
      Children =
      {
        Chip("ALL", nameof(BidGroupsAddPlayerPageViewModel.AllPositionsFrameStyle), nameof(BidGroupsAddPlayerPageViewModel.AllPositionsLabelStyle), nameof(BidGroupsAddPlayerPageViewModel.FilterByAllPositionsCommand)),
        Chip("QB", nameof(BidGroupsAddPlayerPageViewModel.QBFrameStyle), nameof(BidGroupsAddPlayerPageViewModel.QBLabelStyle), nameof(BidGroupsAddPlayerPageViewModel.FilterByQBCommand)),
        Chip("RB", nameof(BidGroupsAddPlayerPageViewModel.RBFrameStyle), nameof(BidGroupsAddPlayerPageViewModel.RBLabelStyle), nameof(BidGroupsAddPlayerPageViewModel.FilterByRBCommand)),
        Chip("WR", nameof(BidGroupsAddPlayerPageViewModel.WRFrameStyle), nameof(BidGroupsAddPlayerPageViewModel.WRLabelStyle), nameof(BidGroupsAddPlayerPageViewModel.FilterByWRCommand)),
        TEFrame, PKFilterButton, DFFilterButton, WLFilterButton, SearchGrid,
      },
    };

    PlayerSearchEntry = new Entry { Placeholder = "Search players" };
    SearchPanel = new VerticalStackLayout { PlayerSearchEntry };

    SelectedNFLTeamIcon = new Image();
    SelectedNFLTeamLabel = new Label();
    NFLTeamFilterButton = new Grid { new Label { Text = "NFL Team" } };
    var nflTeamFilter = new HorizontalStackLayout { NFLTeamFilterButton, SelectedNFLTeamIcon, SelectedNFLTeamLabel };

    PlayerListView = new SfListView { ItemTemplate = new DataTemplate(LoadFreeAgentRow) };

    var top = new VerticalStackLayout
    {
      new HorizontalStackLayout { backButton, new Label { Text = "Bid Groups", FontSize = 17, FontAttributes = FontAttributes.Bold } },
      requestedPlayers,
      nextButton,
      filters,
      SearchPanel,
      nflTeamFilter,
    };
    var root = new Grid { RowDefinitions = { new RowDefinition(GridLength.Auto), new RowDefinition(GridLength.Star) } };
    root.Add(top, 0, 0);
    root.Add(PlayerListView, 0, 1);
    Content = root;
  }

  public void HideKeyboardForSearch()
  {
    // This only acts when the search entry has focus. The hide call is queued on the page's
    // dispatcher, and the task is not awaited, so the method returns before the keyboard closes.
    if (PlayerSearchEntry.IsFocused)
    {
      Dispatcher.DispatchAsync(async () =>
      {
        await KeyboardExtensions.HideKeyboardAsync(PlayerSearchEntry, CancellationToken.None);
      });
    }

  }

}
