/*
 * Builds the leagues lobby page in code and binds its controls, lifecycle events and back button
 * to the injected view model's properties and commands.
 */
namespace CALMEDOR.Pages;

using CALMEDOR.ViewModels;
using CommunityToolkit.Maui.Behaviors;

public partial class LobbyLeaguesPage : ContentPage
{
    /// <summary>
    /// Assigned in InitializeComponent and shown only while ShowLeaguesForSale is true.
    /// </summary>
    private CollectionView CollectionViewLeaguesPage;

    public LobbyLeaguesPage(LobbyLeaguesPageViewModel lobbyLeaguesPageViewModel)
    {
        InitializeComponent();
        // Hide the back arrow in the NavigationBar
        MainThread.BeginInvokeOnMainThread(() => NavigationPage.SetHasNavigationBar(this, false));
        // The bindings made above resolve against this view model once it is assigned here.
        BindingContext = lobbyLeaguesPageViewModel;
    }

    /// <summary>
    /// The page has no XAML: its layout is built here, each row from CreateLeagueItemView.
    /// </summary>
    private void InitializeComponent()
    {
        foreach (var eventName in new[] { nameof(Appearing), nameof(Disappearing) })
        {
            var behavior = new EventToCommandBehavior { EventName = eventName };
            behavior.SetBinding(EventToCommandBehavior.CommandProperty, eventName + "Command");
            behavior.SetBinding(BindingContextProperty, new Binding(nameof(BindingContext), source: this));
            Behaviors.Add(behavior);
        }

        var backButtonBehavior = new BackButtonBehavior();
        backButtonBehavior.SetBinding(BackButtonBehavior.CommandProperty, new Binding(nameof(LobbyLeaguesPageViewModel.BackCommand), source: this));
        Shell.SetBackButtonBehavior(this, backButtonBehavior);

        var titleLabel = new Label { FontSize = 22, FontAttributes = FontAttributes.Bold, HorizontalOptions = LayoutOptions.Center };
        titleLabel.SetBinding(Label.TextProperty, nameof(LobbyLeaguesPageViewModel.LeagueCategoryTitle));

        var balanceButton = new Button { Style = FindStyle("TransparentNavLinkButtonActive") };
        balanceButton.SetBinding(Button.TextProperty, nameof(LobbyLeaguesPageViewModel.AccountBalance));
        balanceButton.SetBinding(Button.CommandProperty, nameof(LobbyLeaguesPageViewModel.AddFundsCommand));

        var openTeamsCountLabel = new Label { FontSize = 25, FontAttributes = FontAttributes.Bold, HorizontalOptions = LayoutOptions.Center };
        openTeamsCountLabel.SetBinding(Label.TextProperty, "Category.OpenTeamsCount");
        var openTeamsSection = new VerticalStackLayout
        {
            Children = { new Label { Text = "Open Teams", FontSize = 27, HorizontalOptions = LayoutOptions.Center }, openTeamsCountLabel }
        };
        openTeamsSection.SetBinding(VisualElement.IsVisibleProperty, nameof(LobbyLeaguesPageViewModel.ShowOpenTeamsCountSection));

        var busyIndicator = new ActivityIndicator();
        busyIndicator.SetBinding(ActivityIndicator.IsRunningProperty, nameof(LobbyLeaguesPageViewModel.IsBusy));

        CollectionViewLeaguesPage = new CollectionView
        {
            SelectionMode = SelectionMode.None,
            ItemTemplate = new DataTemplate(CreateLeagueItemView)
        };
        CollectionViewLeaguesPage.SetBinding(ItemsView.ItemsSourceProperty, nameof(LobbyLeaguesPageViewModel.LobbyLeagues));
        CollectionViewLeaguesPage.SetBinding(VisualElement.IsVisibleProperty, nameof(LobbyLeaguesPageViewModel.ShowLeaguesForSale));

        var grid = new Grid
        {
            RowSpacing = 10,
            Margin = new Thickness(10, 0, 10, 10),
            RowDefinitions =
            {
                new RowDefinition(GridLength.Auto),
                new RowDefinition(GridLength.Auto),
                new RowDefinition(GridLength.Auto),
                new RowDefinition(GridLength.Auto),
                new RowDefinition(GridLength.Auto),
                new RowDefinition(GridLength.Star)
            }
        };
        grid.Add(titleLabel, 0, 0);
        grid.Add(balanceButton, 0, 1);
        grid.Add(openTeamsSection, 0, 2);
        grid.Add(new Label { Text = "LEAGUES", FontSize = 25, FontAttributes = FontAttributes.Bold, HorizontalOptions = LayoutOptions.Center }, 0, 3);
        grid.Add(busyIndicator, 0, 4);
        grid.Add(CollectionViewLeaguesPage, 0, 5);

        Content = grid;
    }
}
