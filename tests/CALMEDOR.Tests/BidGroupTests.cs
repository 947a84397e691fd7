/*
 * End-to-end UI tests for a team's FAAB bid groups, driven through AppRun, which serves canned
 * JSON answers per backend route. Each test begins in StartOnBidGroups, which walks from My Teams
 * to the bid groups page. It then taps and types through add, drop, delete and report flows and
 * checks the screen dump, toasts, navigation arrows and the exact body of the last request to a
 * route. Answers passed to StartOnBidGroups, or given later through Answer, replace the default
 * for that route, and the failure tests rely on this to inject refused replies.
 */
using Xunit;

namespace CALMEDOR.Tests
{
    /// <summary>League bid groups, from a team's set lineup: landing, add player, drop player, delete, report.</summary>
    public class BidGroupTests
    {
        /// <summary>
        /// The one pending bid group used by default: two requested players at priorities 1 and 2
        /// with bids 30 and 20, and one drop at priority 1. The save tests expect these values to
        /// come back in the request strings.
        /// </summary>
        const string Group12 = """
            {"BidGroupID":12,
             "BidGroupRequestedPlayers":[{"PlayerID":"P7","FirstName":"Josh","LastName":"Jacobs","PositionCode":"RB","NFLTeam":"GB","BidAmount":30,"PrimaryPlayer":true,"Priority":1},
                                         {"PlayerID":"P9","FirstName":"Jaylen","LastName":"Warren","PositionCode":"RB","NFLTeam":"PIT","BidAmount":20,"PrimaryPlayer":false,"Priority":2}],
             "BidGroupDropPlayers":[{"PlayerID":"P4","FirstName":"Zach","LastName":"Ertz","PositionCode":"TE","NFLTeam":"WAS","Priority":1}]}
            """;

        /// <summary>
        /// The double-dollar raw string keeps single braces literal and splices in only the
        /// doubled-brace parts. By default it embeds Group12 with bidding enabled, and groups: ""
        /// gives an empty PendingBidGroups array. The balance of 100 is the ceiling the
        /// over-balance test hits.
        /// </summary>
        static string State(string groups = Group12, string team = """{"BiddingDisabled":false}""") => AppRun.Ok($$"""
            {"FAABBalance":100,"BiddingStateForSystem":{"BiddingOpen":true,"StatusMessage":"Bidding is open"},"BiddingStateForTeam":{{team}},
             "PendingBidGroups":[{{groups}}],
             "TeamRoster":[{"PlayerID":"P4","FirstName":"Zach","LastName":"Ertz","Position":"TE","NFLTeam":"WAS"},
                           {"PlayerID":"P5","FirstName":"Tyler","LastName":"Boyd","Position":"WR","NFLTeam":"TEN"}]}
            """);

        /// <summary>
        /// A full success envelope written out by hand for the free-agent page, with two WR
        /// entries; the position and search filters narrow them down to one.
        /// </summary>
        const string FreeAgents = """
            {"Status":true,"Data":{"Players":[
             {"PlayerID":"P20","FirstName":"Puka","LastName":"Nacua","Position":"WR","NFLTeam":"LAR","AvgFantasyPoints":14.2},
             {"PlayerID":"P21","FirstName":"Rashee","LastName":"Rice","Position":"WR","NFLTeam":"KC","AvgFantasyPoints":11.0}]}}
            """;

        /// <summary>My Teams -> the team's set lineup -> its bid groups (the dynasty action row's Bid Groups).</summary>
        static AppRun StartOnBidGroups(params (string, string)[] answers)
        {
            // These defaults answer every call made between login and the bid groups landing page,
            // plus the lookups used by the add and edit pages.
            var app = new AppRun(
                ("Team/GetMyTeams", AppRun.Ok("""{"MAUIAppVersion":0,"Filters":[],"Teams":[{"LeagueID":101,"UsersTeamID":11,"LTUID":"L101T11","LeagueName":"Main Event 101","UsersTeamName":"Gridiron Kings","CALMEDORLeagueTypeID":1,"DraftCurrState":3}]}""")),
                ("Team/GetSiteMessagesForMobileVM", """{"Status":true,"Data":[]}"""),
                ("Account/GetUserAccountBalance", AppRun.Ok("125.5")),
                ("Team/GetUsersTeamsForNav", AppRun.Ok("""[{"LTUID":"L101T11","LeagueID":101,"UsersTeamID":11,"NavLeagueTeamDescription":"Main Event 101 - Gridiron Kings"}]""")),
                ("Team/GetLeagueDetailsVMForMobile", AppRun.Ok("""{"LeagueID":101,"LeagueName":"Main Event 101","CALMEDORLeagueTypeID":1,"AllowFAAB":true,"DynastyLeague":true,"Teams":[{"TeamID":11,"TeamName":"Gridiron Kings","OwnerDisplayName":"kim"}]}""")),
                ("Team/GetTeamLineup", AppRun.Ok("""{"Starters":[],"BenchPlayers":[],"InjuredReserves":[],"DynastyDraftPicksSummary":[]}""")),
                ("Team/GetCommishMsgVM", AppRun.Ok("\"\"")),
                ("Chat/CheckForUnreadLeagueChatMessage", AppRun.Ok("false")),
                ("FAAB/GetFAABStateForLeagueTeam", State()),
                ("Account/GetNFLTeams", AppRun.Ok("""[{"NFLTeamCode":"LAR","TeamName":"Los Angeles Rams"}]""")),
                ("FAAB/GetBidGroupPlayerDetails", AppRun.Ok("[]")),
                ("FAAB/GetFreeAgentsPage", FreeAgents));
            // Runs before Start so that overriding answers are in place for the very first
            // requests.
            app.Answer(answers);
            app.Start(loggedIn: true);
            // Each wait gives the async page loads time to finish before the next tap looks for a
            // control.
            app.Run("show");
            app.Run("tap Gridiron Kings");
            app.Run("wait 500");
            app.Run("tap Bid Groups");
            app.Run("wait 800");
            return app;
        }

        [Fact]
        public void Landing_shows_the_teams_bid_groups_with_their_bids_contingencies_and_drops()
        {
            using var app = StartOnBidGroups();
            var screen = app.Run("show");
            Assert.Contains("label: $100", screen);
            Assert.Contains("label: $30 Josh Jacobs (RB) GB", screen);
            Assert.Contains("label: Jaylen Warren", screen);
            Assert.Contains("label: Zach Ertz", screen);
            Assert.Contains("button: Create Bid Group", screen);
            // Compares the exact body, so field order and quoting are part of what is checked, not
            // just the ltuid.
            Assert.Equal("{\"sessionID\": \"S1\",\"ltuid\": \"L101T11\"}", app.LastRequest("FAAB/GetFAABStateForLeagueTeam"));
        }

        [Fact]
        public void Add_player_searches_free_agents_and_saves_the_picked_player_with_the_bid()
        {
            // SaveBidGroup gets no default answer, so each test that saves passes one in.
            using var app = StartOnBidGroups(("FAAB/SaveBidGroup", AppRun.Ok("null")));
            app.Run("tap Create Bid Group");
            app.Run("wait 800");
            app.Run("tap Search");
            app.Run("type Search players Puka");
            app.Run("tap WR");
            app.Run("wait 500");
            // Filters go out lowercased, the team filter defaults to all, and the search text goes
            // out as typed.
            Assert.Contains("\"positionListFilter\": \"wr\",\"nflTeamFilter\": \"all\",\"searchText\": \"Puka\"", app.LastRequest("FAAB/GetFreeAgentsPage"));
            Assert.Contains("list (1 items):", app.Run("show"));

            // Taps the add control on the one remaining result, the P20 row.
            app.Run("tap +");
            app.Run("type BidAmount 42");
            Assert.Contains("-> BidGroupsDropPlayerPage", app.Run("tap Next") + app.Run("wait 800"));
            Assert.Contains("-> BidGroupsLandingPage", app.Run("tap Save Bid Group") + app.Run("wait 500"));
            // A new group is saved with bidGroupID 0. The requested players are encoded as
            // priority_bid_playerID, so the player picked at priority 1 with a bid of 42 becomes
            // 1_42_P20. No drops gives an empty string.
            Assert.Equal("{\"sessionID\": \"S1\",\"ltuid\": \"L101T11\",\"bidGroupID\": \"0\",\"requestedPlayers\": \"1_42_P20\",\"dropPlayers\": \"\"}", app.LastRequest("FAAB/SaveBidGroup"));
        }

        [Fact]
        public void Drop_player_adds_a_roster_player_to_the_groups_drops_and_saves_them()
        {
            using var app = StartOnBidGroups(("FAAB/SaveBidGroup", AppRun.Ok("null")));
            app.Run("tap Edit");
            app.Run("wait 800");
            // Editing loads the existing group's players by its ID, 12.
            Assert.Equal("{\"sessionID\": \"S1\",\"bidGroupID\": \"12\"}", app.LastRequest("FAAB/GetBidGroupPlayerDetails"));
            app.Run("tap Next");
            app.Run("wait 800");
            var screen = app.Run("show");
            Assert.Contains("label: Zach Ertz (TE) WAS", screen);
            // The roster row for P5 has a [-] control. P4 is already listed as a drop from
            // Group12.
            Assert.Contains("- Tyler Boyd | WR | TEN | | | 0 | 0 | 0 | [-]", screen);

            app.Run("tap -");
            Assert.Contains("label: Tyler Boyd (WR) TEN", app.Run("show"));
            app.Run("tap Save Bid Group");
            app.Run("wait 500");
            // Existing requests keep their order: 1_30_P7;2_20_P9. Drops are priority_playerID,
            // and P5, the newly dropped player, takes the next priority: 1_P4;2_P5.
            Assert.Equal("{\"sessionID\": \"S1\",\"ltuid\": \"L101T11\",\"bidGroupID\": \"12\",\"requestedPlayers\": \"1_30_P7;2_20_P9\",\"dropPlayers\": \"1_P4;2_P5\"}", app.LastRequest("FAAB/SaveBidGroup"));
        }

        [Fact]
        public void Delete_removes_the_bid_group_through_its_popup_and_the_list_updates()
        {
            // The delete VM feeds the popup, and the empty group list stands in for the list after
            // the delete.
            using var app = StartOnBidGroups(
                ("FAAB/GetDeleteBidGroupVM", AppRun.Ok("""{"BidGroupID":12,"CreatedFromGlobalBidGroup":false}""")),
                ("FAAB/DeleteBidGroup", AppRun.Ok("null")),
                ("FAAB/GetBidGroupsForTeam", AppRun.Ok("[]")));
            // The first Delete is the row action that opens the popup. The later one confirms
            // inside it.
            app.Run("tap Delete");
            app.Run("wait 500");
            var screen = app.Run("show");
            Assert.Contains("popup: BidGroupDeletePopup", screen);
            Assert.Contains("label: Delete this bid group?", screen);

            // Swaps the state answer before confirming, so the reload after the delete sees no
            // pending groups and shows the empty message.
            app.Answer(("FAAB/GetFAABStateForLeagueTeam", State(groups: "")));
            Assert.Contains("toast: Bid group deleted.", app.Run("tap Delete") + app.Run("wait 800"));
            Assert.Equal("{\"sessionID\": \"S1\",\"ltuid\": \"L101T11\",\"bidGroupID\": \"12\"}", app.LastRequest("FAAB/DeleteBidGroup"));
            screen = app.Run("show");
            Assert.DoesNotContain("Josh Jacobs", screen);
            Assert.Contains("label: You have not created any bid groups for the current processing period.", screen);
        }

        [Fact]
        public void Report_shows_the_results_by_processing_date_and_moves_between_weeks()
        {
            using var app = StartOnBidGroups(("FAAB/GetFAABResultsVM", AppRun.Ok("""
                {"FAABProcesingDates":[{"FAABProcessingDate":"2026-09-16T00:00:00","ReportItems":[
                 {"FantasyTeamName":"Gridiron Kings","FantasyTeamLogo":"gk.png","RequestedPlayerFirstName":"Puka","RequestedPlayerLastName":"Nacua","RequestedPlayerPositionLabel":"WR","RequestedPlayerNFLTeamLabel":"LAR","BidAmount":42,"DropPlayer":"Zach Ertz TE (WAS)","NextHighestBid":30}]}]}
                """)));
            // The report is the league menu's FAAB Report, from the team summary on set lineup.
            app.Run("back");
            // Tapping the owner display name from the league details answer is what reaches the
            // FAAB Report entry.
            app.Run("tap kim");
            Assert.Contains("-> BidGroupsReportPage", app.Run("tap FAAB Report"));
            app.Run("wait 800");
            // Removing carriage returns lets the newline-joined expectation below match on any
            // line-ending convention.
            var screen = app.Run("show").Replace("\r", "");
            Assert.Contains("label: Week 3", screen);
            // The report items must appear in this order, with the dollar sign and the amount as
            // separate labels.
            Assert.Contains("label: Wed, 09/16/2026\n  label: Gridiron Kings\n  label: Puka Nacua WR (LAR)\n  label: Zach Ertz TE (WAS)\n  label: $\n  label: 42", screen);
            Assert.Equal("{\"sessionID\": \"S1\",\"ltuid\": \"L101T11\",\"nflWeek\": \"3\"}", app.LastRequest("FAAB/GetFAABResultsVM"));

            // Moving back one week re-requests the report with nflWeek one lower, here from 3 to
            // 2.
            app.Run("tap Previous Week");
            app.Run("wait 300");
            Assert.Contains("label: Week 2", app.Run("show"));
            Assert.Equal("{\"sessionID\": \"S1\",\"ltuid\": \"L101T11\",\"nflWeek\": \"2\"}", app.LastRequest("FAAB/GetFAABResultsVM"));
        }

        [Fact]
        public void Next_with_no_player_or_a_bid_over_the_balance_shows_why_and_stays()
        {
            using var app = StartOnBidGroups();
            app.Run("tap Create Bid Group");
            app.Run("wait 800");
            // With no requested player, Next is refused before any bid is checked.
            Assert.Contains("toast: Bid group must have at least one requested player.", app.Run("tap Next"));

            app.Run("tap +");
            // 150 exceeds the balance of 100 from State, so the bid range check fails.
            app.Run("type BidAmount 150");
            var output = app.Run("tap Next") + app.Run("wait 300");
            Assert.Contains("toast: Bid amount must be between 1 and your FAAB balance.", output);
            // The missing navigation arrow shows the page stayed on add player.
            Assert.DoesNotContain("BidGroupsDropPlayerPage", output);
        }

        [Fact]
        public void A_refused_save_shows_the_servers_message_on_the_drop_page()
        {
            // A raw envelope with Status false instead of AppRun.Ok; its Message is what the app
            // must surface.
            using var app = StartOnBidGroups(("FAAB/SaveBidGroup", """{"Status":false,"Message":"Zach Ertz is already in another bid group's drops.","ResultCode":0,"Data":null}"""));
            app.Run("tap Edit");
            app.Run("wait 800");
            app.Run("tap Next");
            app.Run("wait 800");
            var output = app.Run("tap Save Bid Group") + app.Run("wait 300");
            Assert.Contains("toast: Zach Ertz is already in another bid group's drops.", output);
            // The refusal is toasted and also left as a label on the drop page.
            Assert.Contains("label: Zach Ertz is already in another bid group's drops.", app.Run("show"));
            Assert.DoesNotContain("-> BidGroupsLandingPage", output);
        }

        /// <summary>
        /// A shared refused envelope for the load-failure tests.
        /// </summary>
        const string Refused = """{"Status":false,"Message":"Server busy","ResultCode":0,"Data":null}""";

        [Fact]
        public void A_bidding_state_that_cannot_be_loaded_says_so_instead_of_an_empty_list()
        {
            using var app = StartOnBidGroups(("FAAB/GetFAABStateForLeagueTeam", Refused));
            var screen = app.Run("show");
            Assert.Contains("label: Unable to load bidding information. Please try again.", screen);
            // A failed load must not look like a team that simply has no bid groups.
            Assert.DoesNotContain("You have not created any bid groups", screen);
        }

        [Fact]
        public void An_add_player_page_that_cannot_load_says_so_and_goes_back()
        {
            // Failing only the NFL teams lookup is enough to make the add page give up and return.
            using var app = StartOnBidGroups(("Account/GetNFLTeams", Refused));
            var output = app.Run("tap Create Bid Group") + app.Run("wait 800");
            Assert.Contains("toast: Unable to load bid group data. Please try again.", output);
            Assert.Contains("page: BidGroupsLandingPage", app.Run("show"));
        }

        [Fact]
        public void A_team_with_bidding_disabled_sees_the_reason_and_cannot_create_a_bid_group()
        {
            // The test expects reason code 5 to show the draft-incomplete message.
            using var app = StartOnBidGroups(("FAAB/GetFAABStateForLeagueTeam", State(team: """{"BiddingDisabled":true,"DisabledReasonCode":5}""")));
            var screen = app.Run("show");
            Assert.Contains("label: Bidding is disabled until the league draft is complete", screen);
            // A disabled team gets neither the create button nor any group contents, even though
            // Group12 is still in the state.
            Assert.DoesNotContain("Create Bid Group", screen);
            Assert.DoesNotContain("Josh Jacobs", screen);
        }

        [Fact]
        public void A_refused_delete_shows_the_servers_message_and_keeps_the_bid_group()
        {
            using var app = StartOnBidGroups(
                ("FAAB/GetDeleteBidGroupVM", AppRun.Ok("""{"BidGroupID":12,"CreatedFromGlobalBidGroup":false}""")),
                ("FAAB/DeleteBidGroup", """{"Status":false,"Message":"Bidding has closed for this period."}"""));
            app.Run("tap Delete");
            app.Run("wait 500");
            // Opens the popup, then confirms in it. The refused delete answers with a Delete
            // Failed alert.
            var output = app.Run("tap Delete") + app.Run("wait 800");
            Assert.Contains("alert: Delete Failed — Bidding has closed for this period.", output);
            // Even after the alert is dismissed and the app waits, no success toast appears.
            Assert.DoesNotContain("toast: Bid group deleted.", output + app.Run("answer OK") + app.Run("wait 500"));
            // The popup stays open, so the group has not been removed from view.
            Assert.Contains("popup: BidGroupDeletePopup", app.Run("show"));
        }
    }
}
