/*
 * Walks the app from My Teams to a team's bid groups page and through creating or editing a global
 * bid group, with every server call answered from canned JSON. StartOnBidGroups holds the replies
 * for the navigation and for the review and confirm steps. It takes the pending bid groups that
 * decide what the landing page offers: none, or one league bid group made from global bid group
 * GBG501, which can be edited. StartCreating builds on it and reaches the add-players page through
 * the goal popup. The tests check each request body the screens send, and the alerts and pages
 * that follow success, refusal and a failed load.
 */
using Xunit;

namespace CALMEDOR.Tests
{
    /// <summary>Global bid groups: created from the bid groups page of a team, and edited from it.</summary>
    public class GlobalBidGroupTests
    {
        /// <summary>
        /// Two of the user's teams in the same league type group, with FAAB balances of 87 and 12;
        /// the refresh step swaps the 12 for 40 in this text to show a changed balance.
        /// </summary>
        const string Teams = """
            [{"LeagueID":101,"CALMEDORLeagueTypeGroupID":1,"CALMEDORLeagueTypeGroupName":"Main Events","LeagueName":"Main Event 101","TeamID":11,"TeamName":"Gridiron Kings","FAABBalance":87},
             {"LeagueID":202,"CALMEDORLeagueTypeGroupID":1,"CALMEDORLeagueTypeGroupName":"Main Events","LeagueName":"Keeper 202","TeamID":22,"TeamName":"Blitz Brigade","FAABBalance":12}]
            """;

        /// <summary>
        /// The proposed bid group for league 101 alone: P10 as primary at the given bid, and P20 to
        /// drop. It is embedded in Proposed and also served by itself for the per-league call, so
        /// the edit test passes 45 to both when the bid changes.
        /// </summary>
        static string Proposed101(int bid) => $$"""
            {"Team":{"LeagueID":101,"LeagueName":"Main Event 101","TeamName":"Gridiron Kings","FAABBalance":87},
             "PrimaryPlayers":[{"LeagueID":101,"PlayerID":"P10","PlayerName":"Nacua, Puka","Position":"WR","BidAmount":{{bid}},"PrimaryPlayer":true,"Priority":1,"Valid":true,"InvalidReasonCode":1}],
             "ContingencyPlayers":[],
             "DropPlayers":[{"LeagueID":101,"PlayerID":"P20","PlayerName":"Pollard, Tony","Position":"RB","Priority":1,"Valid":true}]}
            """;

        /// <summary>
        /// Proposed bid groups for both leagues of group 1. In league 202 the P10 request is marked
        /// not valid, which lines up with the one invalid league counted in Confirm.
        /// </summary>
        static string Proposed(int bid) => AppRun.Ok($$"""
            [{"CALMEDORLeagueTypeGroupID":1,"CALMEDORLeagueTypeGroupName":"Main Events","UsersTeams":[],"UsersTeamsBidGroups":[{{Proposed101(bid)}},
              {"Team":{"LeagueID":202,"LeagueName":"Keeper 202","TeamName":"Blitz Brigade","FAABBalance":12,"OpenRosterSpot":true},
               "PrimaryPlayers":[{"LeagueID":202,"PlayerID":"P10","PlayerName":"Nacua, Puka","Position":"WR","BidAmount":{{bid}},"Priority":1,"Valid":false,"InvalidReasonCode":2}],
               "ContingencyPlayers":[],"DropPlayers":[]}]}]
            """);

        /// <summary>
        /// Pending bid groups are spliced into the array as raw JSON, so an empty string leaves the
        /// list empty.
        /// </summary>
        static string FAABState(string pendingBidGroups) => AppRun.Ok($$"""
            {"FAABBalance":87,"BiddingStateForSystem":{"BiddingStatus":1,"BiddingOpen":true,"StatusMessage":""},"BiddingStateForTeam":{"BiddingDisabled":false},
             "PendingBidGroups":[{{pendingBidGroups}}],"BidGroupReportInfo":[]}
            """);

        /// <summary>
        /// The counts (2 leagues, 1 valid, 1 invalid) and the one warning for Keeper 202 appear on
        /// the confirm screen before anything is created.
        /// </summary>
        const string Confirm = """
            {"Status":true,"Data":{"NumberOfFAABLeagues":2,"NumberOfLeaguesWithValidBidGroups":1,"NumberOfLeaguesWithInvalidBidGroups":1,"NumberOfDisabledLeagues":0,
             "Warnings":[{"LeagueID":202,"LeagueName":"Keeper 202","TeamName":"Blitz Brigade","WarningMessage":"Nacua, Puka is not a free agent in this league"}]}}
            """;

        // A league bid group made from global bid group GBG501, and that global bid group.
        const string FromGlobal = """
            {"BidGroupID":9,"CreatedFromGlobalBidGroup":true,"GlobalBidGroupID":501,"GlobalBidGroupRef":"GBG501",
             "BidGroupRequestedPlayers":[{"BidGroupID":9,"PlayerID":"P10","FirstName":"Puka","LastName":"Nacua","PositionCode":"WR","NFLTeam":"LAR","BidAmount":30,"PrimaryPlayer":true,"Priority":1}],"BidGroupDropPlayers":[]}
            """;
        /// <summary>
        /// The global bid group GBG501 that Edit loads by its ref before the review opens.
        /// </summary>
        const string GlobalRef = """
            {"GlobalBidGroupID":501,"GlobalBidGroupRef":"GBG501","PrimaryPurposeCode":1,"LeagueBidGroupsCreated":true,
             "GlobalBidGroupRequestedPlayers":[{"PlayerID":"P10","FirstName":"Puka","LastName":"Nacua","PositionCode":"WR","NFLTeam":"LAR","PlayerName":"Nacua, Puka","BidAmount":30,"Priority":1}]}
            """;

        /// <summary>From My Teams: the (dynasty) team, then its lineup page's Bid Groups.</summary>
        static AppRun StartOnBidGroups(string pendingBidGroups, params (string, string)[] answers)
        {
            // My Teams lists one dynasty team whose league allows FAAB, and the FAAB state carries
            // the pending bid groups; the later replies serve the create, review, confirm, create
            // and update steps.
            var app = new AppRun(
                ("Team/GetMyTeams", AppRun.Ok("""
                    {"MAUIAppVersion":0,"Filters":[],"Teams":[{"LeagueID":101,"UsersTeamID":11,"LTUID":"L101T11","LeagueName":"Main Event 101","UsersTeamName":"Gridiron Kings","CALMEDORLeagueTypeID":1,"DraftCurrState":3}]}
                    """)),
                ("Team/GetSiteMessagesForMobileVM", """{"Status":true,"Data":[]}"""),
                ("Account/GetUserAccountBalance", AppRun.Ok("125.5")),
                ("Team/GetUsersTeamsForNav", AppRun.Ok("""[{"LTUID":"L101T11","LeagueID":101,"UsersTeamID":11,"NavLeagueTeamDescription":"Main Event 101 - Gridiron Kings"}]""")),
                ("Team/GetCommishMsgVM", AppRun.Ok("\"\"")),
                ("Chat/CheckForUnreadLeagueChatMessage", AppRun.Ok("false")),
                ("Team/GetLeagueDetailsVMForMobile", AppRun.Ok("""{"LeagueID":101,"LeagueName":"Main Event 101","CALMEDORLeagueTypeID":1,"AllowFAAB":true,"DynastyLeague":true,"Teams":[{"TeamID":11,"TeamName":"Gridiron Kings"}]}""")),
                ("Team/GetTeamLineup", AppRun.Ok("""{"Starters":[],"BenchPlayers":[],"InjuredReserves":[],"DynastyDraftPicksSummary":[]}""")),
                ("FAAB/GetFAABStateForLeagueTeam", FAABState(pendingBidGroups)),
                ("Account/GetNFLTeams", AppRun.Ok("""[{"NFLTeamCode":"LAR","TeamName":"Los Angeles Rams"}]""")),
                ("FAAB/GetCreateGlobalBidGroupVM", AppRun.Ok($$"""{"CurrentNFLWeek":3,"SystemBiddingState":{"BiddingOpen":true},"UsersTeams":{{Teams}}}""")),
                ("FAAB/GetProposedLeagueBidGroupsForGlobalBidGroupVM", Proposed(30)),
                ("FAAB/GetProposedBidGroupForLeagueInGlobalBidGroupVM", AppRun.Ok(Proposed101(30))),
                ("FAAB/GetConfirmCreateLeagueBidGroupsVM", Confirm),
                ("FAAB/CreateLeagueBidGroups", AppRun.Ok("{}")),
                ("FAAB/UpdateLeagueBidGroups", AppRun.Ok("{}")));
            // Applied after the defaults, so a test's reply takes the place of the default for the
            // same call.
            app.Answer(answers);
            app.Start(loggedIn: true);
            // Each wait gives the next page time to load its data before a tap looks for its text.
            app.Run("wait 1000");
            app.Run("show");
            app.Run("tap Gridiron Kings");
            app.Run("wait 500");
            app.Run("tap Bid Groups");
            app.Run("wait 1000");
            return app;
        }

        static AppRun StartCreating()
        {
            // With no pending bid groups, the landing page offers Create Global Bid Group; setup
            // returns global bid group 501, and the free agent and rostered lists supply the
            // players to request and to drop.
            var app = StartOnBidGroups("",
                ("FAAB/SetupGlobalBidGroup", AppRun.Ok("""{"GlobalBidGroupID":501,"GlobalBidGroupRef":"GBG501","PrimaryPurposeCode":1}""")),
                ("FAAB/GetFilteredFreeAgentsForGlobalBidGroupCreation", AppRun.Ok("""
                    {"FreeAgents":[{"PlayerID":"P10","FirstName":"Puka","LastName":"Nacua","PlayerName":"Nacua, Puka","Position":"WR","NFLTeam":"LAR","NumLeaguesAvailableIn":2,"NextOpponent":"SF"},
                                   {"PlayerID":"P11","FirstName":"Jaylen","LastName":"Warren","PlayerName":"Warren, Jaylen","Position":"RB","NFLTeam":"PIT","NumLeaguesAvailableIn":1,"NextOpponent":"CLE"}]}
                    """)),
                ("FAAB/GetFilteredRosteredPlayersForGlobalBidGroupCreation", AppRun.Ok("""
                    {"RosteredPlayers":[{"PlayerID":"P20","FirstName":"Tony","LastName":"Pollard","PlayerName":"Pollard, Tony","Position":"RB","NFLTeam":"TEN","NumLeaguesOnUsersTeamRoster":2,"NextOpponent":"IND"}]}
                    """)));
            // Create opens the goal popup; Add a Player picks the goal, which sends
            // SetupGlobalBidGroup, and moves on to the add-players page.
            Assert.Contains("-> GlobalBidGroupSelectGoalPopup", app.Run("tap Create Global Bid Group"));
            Assert.Contains("-> GlobalBidGroupAddRequestedPlayersPage", app.Run("tap Add a Player"));
            app.Run("wait 1500");
            return app;
        }

        [Fact]
        public void Creating_a_global_bid_group_sends_its_players_bids_and_drops_and_the_create_call()
        {
            using var app = StartCreating();
            // The goal picked through Add a Player is sent as primary purpose code 1.
            Assert.Equal("{\"sessionID\": \"S1\",\"primaryPurposeCode\": \"1\"}", app.LastRequest("FAAB/SetupGlobalBidGroup"));
            var screen = app.Run("show");
            // The 2 in [2/2] is P10's NumLeaguesAvailableIn, and the row ends in the + that
            // requests him.
            Assert.Contains("- Puka Nacua | WR | LAR | | | SF | 0 | 0 | [2/2] | [+]", screen);

            // Two requested players (the first is the primary) and the primary's bid.
            app.Run("tap +");
            app.Run("tap +");
            app.Run("type Bid Amount 30");
            screen = app.Run("show");
            Assert.Contains("label: Puka Nacua", screen);
            Assert.Contains("Jaylen Warren | (RB) | PIT", screen);
            Assert.Contains("-> GlobalBidGroupAddDropPlayersPage", app.Run("tap Next"));
            // Requested players go as priority_bid_playerID joined by ';': P10 is 1_30_P10 with
            // the typed bid, and P11 is 2_1_P11 with a bid of 1. Drops are still empty at this
            // step.
            Assert.Equal("{\"sessionID\": \"S1\",\"globalBidGroupID\": \"501\",\"requestedPlayers\": \"1_30_P10;2_1_P11\",\"dropPlayers\": \"\"}", app.LastRequest("FAAB/SaveGlobalBidGroupPlayers"));

            // A player to drop, then the review of the bid group proposed for each league.
            app.Run("wait 1500");
            Assert.Contains("- Tony Pollard | RB | TEN | | | IND | 0 | 0 | [2/2] | [-]", app.Run("show"));
            // The minus adds P20 as drop priority 1.
            app.Run("tap -");
            Assert.Contains("- 1 | Tony Pollard | [Remove]", app.Run("show"));
            // Set before Next, so the availability and rostered popups on the review page get
            // these answers: both list leagues 101 and 202, and the free-agent answer has 202
            // locked from bidding.
            app.Answer(("FAAB/GetLeaguesPlayerFreeAgentInForGlobalBidGroupCreation", AppRun.Ok("""
                [{"LeagueID":101,"FAABBalance":87,"PlayerLockedFromBidding":false},{"LeagueID":202,"FAABBalance":12,"PlayerLockedFromBidding":true}]
                """)), ("FAAB/GetLeaguesPlayerRosteredInForGlobalBidGroupCreation", AppRun.Ok("""
                [{"LeagueID":101,"PlayerLockedFromBidding":false},{"LeagueID":202,"PlayerLockedFromBidding":false}]
                """)));
            Assert.Contains("-> GlobalBidGroupReviewPage", app.Run("tap Next"));
            // Drops go as priority_playerID, here 1_P20, with the same requested players.
            Assert.Equal("{\"sessionID\": \"S1\",\"globalBidGroupID\": \"501\",\"requestedPlayers\": \"1_30_P10;2_1_P11\",\"dropPlayers\": \"1_P20\"}", app.LastRequest("FAAB/SaveGlobalBidGroupPlayers"));
            app.Run("wait 1500");
            screen = app.Run("show");
            Assert.Contains("label: Main Event 101 (Gridiron Kings)", screen);
            // The bid shown for league 101 is the 30 from Proposed.
            Assert.Contains("- Nacua, Puka | 30 | [+25]", screen);
            Assert.Contains("- Drop: Pollard, Tony", screen);

            // Where the player is available (the server's answer), and where the drop is rostered.
            app.Run("tap Availability");
            app.Run("wait 1000");
            screen = app.Run("show");
            Assert.Contains("popup: GlobalBidGroupPlayerAvailabilityPopup", screen);
            Assert.Contains("- Keeper 202 (Blitz Brigade)", screen);
            // Availability asks about the primary player, P10.
            Assert.Equal("{\"sessionID\": \"S1\",\"playerID\": \"P10\"}", app.LastRequest("FAAB/GetLeaguesPlayerFreeAgentInForGlobalBidGroupCreation"));
            // Refresh asks the server again: a balance that changed meanwhile shows.
            app.Answer(("FAAB/GetCreateGlobalBidGroupVM", AppRun.Ok($$"""{"CurrentNFLWeek":3,"SystemBiddingState":{"BiddingOpen":true},"UsersTeams":{{Teams.Replace("\"FAABBalance\":12", "\"FAABBalance\":40")}}}""")));
            app.Run("tap Refresh");
            app.Run("wait 1000");
            Assert.Contains("- Keeper 202 (Blitz Brigade) | ¤40", app.Run("show"));
            app.Run("tap Close");
            app.Run("wait 1000");
            app.Run("tap Rostered");
            app.Run("wait 1000");
            screen = app.Run("show");
            Assert.Contains("popup: GlobalBidGroupPlayerRosteredPopup", screen);
            Assert.Contains("label: Pollard, Tony", screen);
            Assert.Contains("- Main Event 101 (Gridiron Kings)", screen);
            // Rostered asks about the drop player, P20.
            Assert.Equal("{\"sessionID\": \"S1\",\"playerID\": \"P20\"}", app.LastRequest("FAAB/GetLeaguesPlayerRosteredInForGlobalBidGroupCreation"));
            app.Run("tap Close");
            app.Run("wait 1000");

            // The server's validation of the proposed groups, its warnings, then the create call.
            app.Run("tap Submit");
            app.Run("wait 1000");
            // Submit loads GetConfirmCreateLeagueBidGroupsVM, and Show Warnings lists each warning
            // by league.
            app.Run("tap Show Warnings");
            screen = app.Run("show");
            Assert.Contains("label: Create Bid Groups?", screen);
            Assert.Contains("Leagues with invalid bid groups: <strong>1</strong>", screen);
            Assert.Contains("- Keeper 202 | Nacua, Puka is not a free agent in this league", screen);
            Assert.Contains("alert: Bid Groups Created — League bid groups successfully created", app.Run("tap Create Bid Groups"));
            // Creating sends only the session and the global bid group ID.
            Assert.Equal("{\"sessionID\": \"S1\",\"globalBidGroupID\": \"501\"}", app.LastRequest("FAAB/CreateLeagueBidGroups"));
            // Dismissing the success alert returns to the bid groups landing page.
            Assert.Contains("-> BidGroupsLandingPage", app.Run("answer OK"));
        }

        [Fact]
        public void Editing_a_global_bid_group_sends_the_new_bid_amount_the_drop_players_and_the_update()
        {
            // With FromGlobal pending, the landing page offers Edit for it; the edit-drops reply
            // has P20 already dropped and P21 as another rostered player.
            using var app = StartOnBidGroups(FromGlobal,
                ("FAAB/GetGlobalBidGroupUsingRef", AppRun.Ok(GlobalRef)),
                ("FAAB/GetProposedLeagueBidGroupEditDropPlayersVM", AppRun.Ok("""
                    {"LeagueID":101,"DropPlayers":[{"LeagueID":101,"PlayerID":"P20","PlayerName":"Pollard, Tony","Position":"RB","Priority":1,"Valid":true}],
                     "RosteredPlayers":[{"PlayerID":"P20","FirstName":"Tony","LastName":"Pollard","PlayerName":"Pollard, Tony","Position":"RB","NFLTeam":"TEN"},
                                        {"PlayerID":"P21","FirstName":"Gus","LastName":"Edwards","PlayerName":"Edwards, Gus","Position":"RB","NFLTeam":"LAC"}]}
                    """)));
            // Edit loads the global bid group by the ref stored on the league bid group, GBG501,
            // and opens the review.
            Assert.Contains("-> GlobalBidGroupReviewPage", app.Run("tap Edit"));
            Assert.Equal("{\"sessionID\": \"S1\",\"globalBidGroupRef\": \"GBG501\"}", app.LastRequest("FAAB/GetGlobalBidGroupUsingRef"));
            app.Run("wait 1500");

            // A cleared bid closed without a number keeps the bid: nothing is sent.
            app.Run("tap +25");
            app.Run("type entryUpdateBidAmount");
            app.Run("tap Close");
            app.Run("wait 500");
            Assert.Null(app.LastRequest("FAAB/SetRequestedPlayerBidAmountForProposedLeagueBidGroupAmmendment"));

            // A new bid in the first league: the server saves it and answers with it.
            app.Run("tap +25");
            // The editor opens with the current bid, 30.
            Assert.Contains("entry [entryUpdateBidAmount]: 30", app.Run("show"));
            app.Run("type entryUpdateBidAmount 45");
            // The proposed replies switch to 45 before Update, so the review reloaded after the
            // save shows the new bid.
            app.Answer(("FAAB/GetProposedLeagueBidGroupsForGlobalBidGroupVM", Proposed(45)), ("FAAB/GetProposedBidGroupForLeagueInGlobalBidGroupVM", AppRun.Ok(Proposed101(45))));
            app.Run("tap Update");
            app.Run("wait 1500");
            // The new bid is saved for league 101 and player P10 within global bid group 501.
            Assert.Equal("{\"sessionID\": \"S1\",\"globalBidGroupID\": \"501\",\"leagueID\": \"101\",\"playerID\": \"P10\",\"bidAmount\": \"45\"}",
                app.LastRequest("FAAB/SetRequestedPlayerBidAmountForProposedLeagueBidGroupAmmendment"));
            Assert.Contains("- Nacua, Puka | 45 | [+25]", app.Run("show"));

            // One more player to drop in that league.
            app.Run("tap Edit Drop Players");
            app.Run("wait 1000");
            Assert.Contains("- Edwards, Gus | RB | LAC | 0 | 0 | [DROP]", app.Run("show"));
            // DROP adds P21 to the league's drop list after P20.
            app.Run("tap DROP");
            // A refused save says so and keeps the popup open.
            app.Answer(("FAAB/SetDropPlayerAmmendmentsForProposedLeagueBidGroup", "{\"Status\":false,\"Message\":\"Bidding has closed.\"}"));
            Assert.Contains("alert: Update Failed — Bidding has closed.", app.Run("tap Save") + app.Run("wait 1000"));
            app.Run("answer OK");
            Assert.Contains("popup: GlobalBidGroupEditDropPlayersPopup", app.Run("show"));
            app.Answer(("FAAB/SetDropPlayerAmmendmentsForProposedLeagueBidGroup", "{\"Status\":true}"));
            app.Run("tap Save");
            app.Run("wait 1000");
            // Drop players go as IDs joined by '|', the one already dropped first: P20|P21.
            Assert.Equal("{\"sessionID\": \"S1\",\"globalBidGroupID\": \"501\",\"leagueID\": \"101\",\"dropPlayerList\": \"P20|P21\"}",
                app.LastRequest("FAAB/SetDropPlayerAmmendmentsForProposedLeagueBidGroup"));

            app.Run("tap Submit");
            app.Run("wait 1000");
            // When editing, the confirm step asks to update, and only UpdateLeagueBidGroups is
            // called; no create request is sent.
            Assert.Contains("label: Update Bid Groups?", app.Run("show"));
            Assert.Contains("alert: Bid Groups Updated — League bid groups successfully updated", app.Run("tap Update Bid Groups"));
            Assert.Equal("{\"sessionID\": \"S1\",\"globalBidGroupID\": \"501\"}", app.LastRequest("FAAB/UpdateLeagueBidGroups"));
            Assert.Null(app.LastRequest("FAAB/CreateLeagueBidGroups"));
        }

        [Fact]
        public void A_review_that_cannot_load_says_so_and_goes_back()
        {
            // The review's load of GetCreateGlobalBidGroupVM answers Status false, so the error
            // alert shows, and once it is dismissed the app goes back to the landing page.
            using var app = StartOnBidGroups(FromGlobal,
                ("FAAB/GetGlobalBidGroupUsingRef", AppRun.Ok(GlobalRef)),
                ("FAAB/GetCreateGlobalBidGroupVM", """{"Status":false,"Message":"Server busy","ResultCode":0,"Data":null}"""));
            var output = app.Run("tap Edit") + app.Run("wait 1500");
            Assert.Contains("alert: Error — Unable to load the proposed bid groups. Please try again.", output);
            app.Run("answer OK");
            app.Run("wait 500");
            Assert.Contains("page: BidGroupsLandingPage", app.Run("show"));
        }

        [Fact]
        public void A_bid_over_1000_is_refused_with_its_message_and_nothing_is_saved()
        {
            using var app = StartCreating();
            app.Run("tap +");
            app.Run("tap +");
            // 2000 is over the $1000 limit, so Next stops at the alert before the save call, and
            // the add-players page stays.
            app.Run("type Bid Amount 2000");
            Assert.Contains("alert: Invalid Global Bid Group — You must enter a bid amount between $1 and $1000", app.Run("tap Next"));
            Assert.Null(app.LastRequest("FAAB/SaveGlobalBidGroupPlayers"));
            Assert.Contains("page: GlobalBidGroupAddRequestedPlayersPage", app.Run("show"));
        }

        [Fact]
        public void Cancelling_the_goal_popup_creates_no_global_bid_group()
        {
            using var app = StartOnBidGroups("");
            app.Run("tap Create Global Bid Group");
            // Cancel closes the goal popup before any goal is picked, so setup is not called.
            app.Run("tap Cancel");
            app.Run("wait 500");
            var screen = app.Run("show");
            Assert.DoesNotContain("popup: GlobalBidGroupSelectGoalPopup", screen);
            Assert.Contains("page: BidGroupsLandingPage", screen);
            Assert.Null(app.LastRequest("FAAB/SetupGlobalBidGroup"));
        }
    }
}
