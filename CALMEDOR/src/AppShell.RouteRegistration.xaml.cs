/*
 * Loads the shell's XAML-defined content and then registers a route for each detail page, so other
 * code can reach those pages by name through Shell navigation even though they are not part of the
 * shell's visual hierarchy. Each route string is the page's own class name.
 */
using CALMEDOR.Pages;
using CALMEDOR.Views;

namespace CALMEDOR
{
    public partial class AppShell : Shell
    {

        public AppShell()
        {
            // Builds the shell items declared in the XAML part of this partial class; the route
            // registrations below are separate from that tree and go into the static Routing
            // table.
            InitializeComponent();

            // nameof turns the class into its route string, e.g. PlayerDetailsPage becomes the
            // route "PlayerDetailsPage"; callers that navigate with the same nameof expression
            // stay in step when a page class is renamed, whereas a hand-typed route string would
            // no longer match.
            Routing.RegisterRoute(nameof(PlayerDetailsPage), typeof(PlayerDetailsPage));
            Routing.RegisterRoute(nameof(APYDetailsPage), typeof(APYDetailsPage));
            Routing.RegisterRoute(nameof(GlobalSearchPage), typeof(GlobalSearchPage));
            Routing.RegisterRoute(nameof(CareerStatsPage), typeof(CareerStatsPage));
            Routing.RegisterRoute(nameof(PlayerProfilePage), typeof(PlayerProfilePage));
            Routing.RegisterRoute(nameof(UserProfilePage), typeof(UserProfilePage));
            Routing.RegisterRoute(nameof(RosterPage), typeof(RosterPage));
            Routing.RegisterRoute(nameof(MaxFlexDMatchupPage), typeof(MaxFlexDMatchupPage));
            Routing.RegisterRoute(nameof(HeadToHeadCareerStatsPage), typeof(HeadToHeadCareerStatsPage));
            Routing.RegisterRoute(nameof(NFLPlayerPage), typeof(NFLPlayerPage));
            Routing.RegisterRoute(nameof(NFLTeamRosterPage), typeof(NFLTeamRosterPage));
            Routing.RegisterRoute(nameof(PickDetailsPage), typeof(PickDetailsPage));
            Routing.RegisterRoute(nameof(TeamDraftPage), typeof(TeamDraftPage));
            Routing.RegisterRoute(nameof(PositionRankingsPage), typeof(PositionRankingsPage));
            Routing.RegisterRoute(nameof(TeamDetailsPage), typeof(TeamDetailsPage));
            Routing.RegisterRoute(nameof(DynastyTeamDetailsPage), typeof(DynastyTeamDetailsPage));
            Routing.RegisterRoute(nameof(DynastyHeadToHeadCareerStatsPage), typeof(DynastyHeadToHeadCareerStatsPage));
            Routing.RegisterRoute(nameof(DynastyLeaguesPage), typeof(DynastyLeaguesPage));
            Routing.RegisterRoute(nameof(DynastyPlayerPage), typeof(DynastyPlayerPage));
            Routing.RegisterRoute(nameof(DynastyTradingBlockPage), typeof(DynastyTradingBlockPage));
            Routing.RegisterRoute(nameof(DynastyTradeComparePage), typeof(DynastyTradeComparePage));
            Routing.RegisterRoute(nameof(BlindAuctionPage), typeof(BlindAuctionPage));
            Routing.RegisterRoute(nameof(OfflineBlindAuctionPage), typeof(OfflineBlindAuctionPage));
            Routing.RegisterRoute(nameof(DynastySettingsPage), typeof(DynastySettingsPage));
            Routing.RegisterRoute(nameof(DynastyAssistantGMPage), typeof(DynastyAssistantGMPage));
            Routing.RegisterRoute(nameof(DynastySettingsProjectionsPage), typeof(DynastySettingsProjectionsPage));
            Routing.RegisterRoute(nameof(DynastyOpponentProfilePage), typeof(DynastyOpponentProfilePage));
            Routing.RegisterRoute(nameof(DynastyForSalePage), typeof(DynastyForSalePage));
            Routing.RegisterRoute(nameof(MyGRAHAssetsPage), typeof(MyGRAHAssetsPage));
            // A new detail page needs its own registration line here before navigation by its name
            // can reach it.
            Routing.RegisterRoute(nameof(DynastyTradeCompareGroupedPage), typeof(DynastyTradeCompareGroupedPage));
        }
    }
}
