/*
 * Builds the league chat page's two right-swipe templates in code, then ties the page to the view
 * model carried by its CALMEDORLeagueChatPage element. When that element's binding context
 * changes, the view model is copied onto the page, its appearing command runs and the page title
 * follows the viewed league. Each notification image made by the league channel template hooks its
 * own binding-context event, which replaces the view model's navigation commands. That replacement
 * depends on the page's BindingContext already holding the view model set by the earlier handler.
 */
using CALMEDOR.Services;
using CALMEDOR.ViewModels;
using Plugin.FirebasePushNotification;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LeagueChatPage : ContentPage
    {
        public LeagueChatPage()
        {
            // Fallback view model captured by the handler below. It stays in use for the title
            // check until the element's binding context supplies a non-null one, and the last one
            // is kept if the context later turns null.
            LeagueChatViewModel vm = new LeagueChatViewModel();
            /* 
             * Right Swipe Template #1
             * Swipe content for a league channel: a notifications image whose binding context wires up the page commands.
             */
            LeagueChatChannelRightSwipeTemplate = new DataTemplate((() =>
            {
                // A single 50-unit column; EndAndExpand pushes the swipe area to the trailing edge
                // and lets it take spare space.
                var grid = new Grid
                {
                    BackgroundColor = Color.FromRgb(88, 86, 214),
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = 50 },
                    }
                };

                // The notifications-off icon is fixed here; the top margin of -4 lifts it slightly
                // above the row's vertical center.
                var leagueChannelNotificationImage = new Image
                {
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    BackgroundColor = Color.Transparent,
                    Margin = new Thickness(5, -4, 1, 10),
                    Source = "icon_notifications_off.png"
                };
                Grid.SetColumn(leagueChannelNotificationImage, 0);
                Grid.SetRow(leagueChannelNotificationImage, 0);

                // Runs once per created image each time that image gets a binding context, so
                // every rendered swipe item triggers a rebuild of the page's commands.
                leagueChannelNotificationImage.BindingContextChanged += leagueChannelNotificationImage_BindingContextChanged;

                grid.Children.Add(leagueChannelNotificationImage);

                return grid;
            }));

            /* 
             * Right Swipe Template #2
             * Swipe content for a direct message channel.
             */
            RightSwipeTemplate = new DataTemplate((() =>
            {
                // Same color and column as the league template, but End without expansion and no
                // children, so it shows only the colored strip.
                var grid = new Grid
                {
                    BackgroundColor = Color.FromRgb(88, 86, 214),
                    HorizontalOptions = LayoutOptions.End,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = 50 },
                    }
                };

                return grid;
            }));

            // Both templates are assigned before InitializeComponent, so they are already set when
            // the XAML elements are created.
            InitializeComponent();

            // Subscribed after InitializeComponent because the named element field is only
            // assigned once the XAML has loaded.
            CALMEDORLeagueChatPage.BindingContextChanged += (sender, e) =>
            {
                if (CALMEDORLeagueChatPage.BindingContext != null)
                {
                    // The cast throws InvalidCastException if the element's context is any other
                    // type.
                    this.BindingContext = ((LeagueChatViewModel)CALMEDORLeagueChatPage.BindingContext);
                    vm = ((LeagueChatViewModel)CALMEDORLeagueChatPage.BindingContext);

                    if (vm != null)
                    {
                        // Runs with a null parameter on every context change, not only the first.
                        if (vm.PageAppearingCommand != null)
                            vm.PageAppearingCommand.Execute(null);
                    }
                }

                // The title changes only for a non-blank description; otherwise the previous title
                // stays.
                if (vm != null && vm.ViewingLeague != null && !string.IsNullOrWhiteSpace(vm.ViewingLeague.NavLeagueTeamDescription))
                {
                    CALMEDORLeagueChatPage.Title = vm.ViewingLeague.NavLeagueTeamDescription;
                }
            };
        }

        /// <summary>
        /// Runs whenever a swipe image receives a binding context, so it rebuilds all six
        /// navigation commands on the page's view model. It reads the page's BindingContext, not
        /// the image's.
        /// </summary>
        private void leagueChannelNotificationImage_BindingContextChanged(object sender, EventArgs e)
        {
            // A null page context casts to null, so neither branch runs and the existing commands
            // are kept; a context of another type throws here.
            LeagueChatViewModel vm = (LeagueChatViewModel)this.BindingContext;

            if (this.BindingContext != null && vm != null)
            {
                LeagueChatViewModel _vm = (LeagueChatViewModel)this.BindingContext;

                // Every call recreates each command and replaces the earlier instance;
                // allowsMultipleExecutions false keeps a command from starting again while its
                // previous run is still awaited.
                _vm.ShowLeaguesModalCommand = new MvvmHelpers.Commands.AsyncCommand(async() => { await _vm.ShowLeaguesModal(); }, allowsMultipleExecutions: false);
                _vm.ShowPreviousLeagueCommand = new MvvmHelpers.Commands.AsyncCommand(async () => { await _vm.ShowPreviousLeague(); }, allowsMultipleExecutions: false);
                // The unread alert is cleared when the user taps through to the league.
                _vm.ShowLeagueCommand = new MvvmHelpers.Commands.AsyncCommand(async () => { _vm.ShowUnreadChatMessagesAlert = false; await _vm.ShowLeague(); }, allowsMultipleExecutions: false);
                _vm.ShowNextLeagueCommand = new MvvmHelpers.Commands.AsyncCommand(async () => { await _vm.ShowNextLeague(); }, allowsMultipleExecutions: false);
                _vm.ShowRosterCommand = new MvvmHelpers.Commands.AsyncCommand(async () => { await _vm.ShowRoster(); }, allowsMultipleExecutions: false);
                _vm.ShowLiveScoringCommand = new MvvmHelpers.Commands.AsyncCommand(async () => { await _vm.ShowLiveScoring(); }, allowsMultipleExecutions: false);
            }
            else if (vm != null)
            {
                vm.ShowLeaguesModalCommand = new MvvmHelpers.Commands.AsyncCommand(async () => { await vm.ShowLeaguesModal(); }, allowsMultipleExecutions: false);
                vm.ShowPreviousLeagueCommand = new MvvmHelpers.Commands.AsyncCommand(async () => { await vm.ShowPreviousLeague(); }, allowsMultipleExecutions: false);
                vm.ShowLeagueCommand = new MvvmHelpers.Commands.AsyncCommand(async () => { vm.ShowUnreadChatMessagesAlert = false; await vm.ShowLeague(); }, allowsMultipleExecutions: false);
                vm.ShowNextLeagueCommand = new MvvmHelpers.Commands.AsyncCommand(async () => { await vm.ShowNextLeague(); }, allowsMultipleExecutions: false);
                vm.ShowRosterCommand = new MvvmHelpers.Commands.AsyncCommand(async () => { await vm.ShowRoster(); }, allowsMultipleExecutions: false);
                vm.ShowLiveScoringCommand = new MvvmHelpers.Commands.AsyncCommand(async () => { await vm.ShowLiveScoring(); }, allowsMultipleExecutions: false);
            }
        }
    }
}
