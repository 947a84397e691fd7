/*
 * Builds parts of a lineup screen in code rather than XAML: a league navigation bar, a team
 * summary, and two rows of team actions. Each control binds by path to the page's inherited
 * BindingContext, where the paths name SetLineupViewModel members, so the view model alone decides
 * what is shown, hidden or run. Three small static factories create a tap recognizer, button or
 * label with a single binding already set, and the larger builders put these together into
 * StackLayout and Grid trees. The controls carry only bindings, so any look or sizing must come
 * from elsewhere.
 */
using CALMEDOR.ViewModels;
using CALMEDOR.Logic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CALMEDOR.HelperClasses;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SetLineupPage : ContentPage
    {
        public SetLineupPage()
        {
            // Loads the page's XAML, compiled at build time because of the XamlCompilation
            // attribute on the class.
            InitializeComponent();
        }

        /// <summary>
        /// Binds the command only, with no parameter, so the command runs with a null argument when
        /// the view is tapped.
        /// </summary>
        private static TapGestureRecognizer CreateTap(string commandPath)
        {
            var tap = new TapGestureRecognizer();
            tap.SetBinding(TapGestureRecognizer.CommandProperty, commandPath);
            return tap;
        }

        private static Button CreateCommandButton(string commandPath)
        {
            var button = new Button();
            button.SetBinding(Button.CommandProperty, commandPath);
            return button;
        }

        private static Label CreateBoundLabel(string path)
        {
            var label = new Label();
            label.SetBinding(Label.TextProperty, path);
            return label;
        }

        private View CreateLeagueNavigation()
        {
            // Paths built with nameof are checked when compiling and stay correct if a view model
            // member is renamed; the dotted string paths elsewhere are not checked and fail
            // silently at run time if they go stale.
            var previousLeagueButton = CreateCommandButton(nameof(SetLineupViewModel.ShowPreviousLeagueCommand));

            var leagueSelector = new StackLayout { Orientation = StackOrientation.Horizontal };
            // The whole selector and the label inside it both open the leagues modal, so the tap
            // target is wider than the small button alone.
            leagueSelector.GestureRecognizers.Add(CreateTap(nameof(SetLineupViewModel.ShowLeaguesModalCommand)));

            var leagueDescriptionLabel = CreateBoundLabel("ViewingLeague.NavLeagueTeamDescription");
            leagueDescriptionLabel.GestureRecognizers.Add(CreateTap(nameof(SetLineupViewModel.ShowLeaguesModalCommand)));

            var leaguesButton = CreateCommandButton(nameof(SetLineupViewModel.ShowLeaguesModalCommand));

            leagueSelector.Children.Add(leagueDescriptionLabel);
            leagueSelector.Children.Add(leaguesButton);

            var nextLeagueButton = CreateCommandButton(nameof(SetLineupViewModel.ShowNextLeagueCommand));

            var liveScoringButton = CreateCommandButton(nameof(SetLineupViewModel.ShowLiveScoringCommand));

            var chatLayout = new Grid();
            chatLayout.GestureRecognizers.Add(CreateTap(nameof(SetLineupViewModel.ShowLeagueChatCommand)));

            var unreadChatAlert = new Frame();
            // IsVisibleProperty is inherited from VisualElement, so the same static property can
            // be bound on a Frame here.
            unreadChatAlert.SetBinding(IsVisibleProperty, nameof(SetLineupViewModel.ShowUnreadChatMessagesAlert));

            var chatButton = CreateCommandButton(nameof(SetLineupViewModel.ShowLeagueChatCommand));

            // Grid children with no row or column set share cell 0,0, and later children draw on
            // top, so the alert frame is laid over the chat button as a badge.
            chatLayout.Children.Add(chatButton);
            chatLayout.Children.Add(unreadChatAlert);

            return new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    previousLeagueButton,
                    leagueSelector,
                    nextLeagueButton,
                    liveScoringButton,
                    chatLayout
                }
            };
        }

        private View CreateTeamSummary()
        {
            var teamLayout = new StackLayout();
            teamLayout.GestureRecognizers.Add(CreateTap(nameof(SetLineupViewModel.ShowLeagueCommand)));

            var teamLogoImage = new Image();
            // These paths go through ViewingLeagueTeamDetails, so they resolve only when that
            // object is not null; while it is null the bound values stay at their defaults.
            teamLogoImage.SetBinding(Image.SourceProperty, "ViewingLeagueTeamDetails.TeamLogoImageUrl");

            var reigningChampBadge = new Image();
            reigningChampBadge.SetBinding(IsVisibleProperty, "ViewingLeagueTeamDetails.EmpireReigningChamp");

            var earlyRampageBadge = new Image();
            // This badge depends on league details, not team details, so it updates from a
            // different source object than the other summary items.
            earlyRampageBadge.SetBinding(IsVisibleProperty, "ViewingLeagueDetails.BigGorillaEarlyRampageLeague");

            var teamNameLabel = CreateBoundLabel("ViewingLeagueTeamDetails.TeamName");
            teamNameLabel.GestureRecognizers.Add(CreateTap(nameof(SetLineupViewModel.ShowLeagueTeamsModalCommand)));

            var leagueTeamsButton = CreateCommandButton(nameof(SetLineupViewModel.ShowLeagueTeamsModalCommand));

            var ownerLabel = CreateBoundLabel("ViewingLeagueTeamDetails.OwnerDisplayName");

            var seasonRecordLabel = CreateBoundLabel("ViewingLeagueTeamDetails.SeasonRecord");

            teamLayout.Children.Add(teamLogoImage);
            teamLayout.Children.Add(reigningChampBadge);
            teamLayout.Children.Add(earlyRampageBadge);
            teamLayout.Children.Add(teamNameLabel);
            teamLayout.Children.Add(leagueTeamsButton);
            teamLayout.Children.Add(ownerLabel);
            teamLayout.Children.Add(seasonRecordLabel);

            return teamLayout;
        }

        /// <summary>
        /// Puts a count label before a button, and binds both the layout's tap and the button to
        /// commandPath, so a tap on the count or on the button runs the same command.
        /// </summary>
        private View CreateCountedAction(string commandPath, string countPath)
        {
            var actionLayout = new StackLayout { Orientation = StackOrientation.Horizontal };
            actionLayout.GestureRecognizers.Add(CreateTap(commandPath));

            var countLabel = CreateBoundLabel(countPath);

            var actionButton = CreateCommandButton(commandPath);

            actionLayout.Children.Add(countLabel);
            actionLayout.Children.Add(actionButton);

            return actionLayout;
        }

        /// <summary>
        /// Both action rows can exist in the tree at once; the view model's two visibility flags
        /// choose which one the user sees.
        /// </summary>
        private View CreateDynastyNonBestBallActions()
        {
            var actionsLayout = new StackLayout { Orientation = StackOrientation.Horizontal };
            actionsLayout.SetBinding(IsVisibleProperty, nameof(SetLineupViewModel.ShowDynastyNonBestBallActions));

            actionsLayout.Children.Add(CreateCountedAction(
                nameof(SetLineupViewModel.ManageTradesCommand),
                "ViewingLeagueDetails.UsersTeamTradeOffersSentAndReceived"));
            actionsLayout.Children.Add(CreateCountedAction(
                nameof(SetLineupViewModel.ManageBidGroupsCommand),
                "ViewingLeagueDetails.UsersTeamBidGroupsCreated"));
            // The third control is the only difference from the best-ball row, which offers IR
            // management here instead of dropping a player.
            actionsLayout.Children.Add(CreateCommandButton(nameof(SetLineupViewModel.DropPlayerCommand)));

            return actionsLayout;
        }

        private View CreateDynastyBestBallActions()
        {
            var actionsLayout = new StackLayout { Orientation = StackOrientation.Horizontal };
            actionsLayout.SetBinding(IsVisibleProperty, nameof(SetLineupViewModel.ShowDynastyBestBallActions));

            actionsLayout.Children.Add(CreateCountedAction(
                nameof(SetLineupViewModel.ManageTradesCommand),
                "ViewingLeagueDetails.UsersTeamTradeOffersSentAndReceived"));
            actionsLayout.Children.Add(CreateCountedAction(
                nameof(SetLineupViewModel.ManageBidGroupsCommand),
                "ViewingLeagueDetails.UsersTeamBidGroupsCreated"));
            actionsLayout.Children.Add(CreateCommandButton(nameof(SetLineupViewModel.ManageIRCommand)));

            return actionsLayout;
        }
    }
}
