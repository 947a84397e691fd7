/*
 * Checks the roster screens reached from My Teams: setting the lineup, editing it with drops and
 * IR moves, the player card and the team selector. StartOnSetLineup answers the endpoints for one
 * league team, starts a logged-in app, waits for My Teams and taps the team, so every test begins
 * on the lineup page. Lineup builds the lineup response from the player in the RB slot and a bench
 * list. A test answers the roster the server should report after an action before tapping that
 * action, because the page loads the lineup again once the action succeeds.
 */
using Xunit;

namespace CALMEDOR.Tests
{
    /// <summary>Set lineup, its moves, edit lineup, the player card and the team selector, from My Teams.</summary>
    public class LineupTests
    {
        /// <summary>
        /// RosterStatus 1 marks a starter and 2 a bench player. The tests turn the bench player
        /// into a starter by rewriting 2 to 1.
        /// </summary>
        const string Allen = """{"PlayerID":"P1","FirstName":"Josh","LastName":"Allen","FirstInitialAndLastName":"J. Allen","Position":"QB","NFLTeam":"BUF","RosterStatus":1}""";
        const string Robinson = """{"PlayerID":"P2","FirstName":"Bijan","LastName":"Robinson","FirstInitialAndLastName":"B. Robinson","Position":"RB","NFLTeam":"ATL","RosterStatus":2}""";

        /// <summary>
        /// With $$, {{ }} interpolates, so the JSON braces stay literal. The QB slot always holds
        /// the starter defined above; only the RB slot and the bench vary.
        /// </summary>
        static string Lineup(string rbSlotPlayer, string bench) => AppRun.Ok($$"""
            {"Starters":[{"SlotLabel":"QB","Player":{{Allen}}},{"SlotLabel":"RB","Player":{{rbSlotPlayer}}}],
             "BenchPlayers":[{{bench}}],"InjuredReserves":[],"DynastyDraftPicksSummary":[]}
            """);

        /// <summary>
        /// A starter slot with an empty PlayerID stands for an open RB slot, which the lineup page
        /// offers to fill.
        /// </summary>
        const string OpenSlot = """{"PlayerID":"","Position":"RB","NFLTeam":""}""";

        static AppRun StartOnSetLineup(params (string, string)[] answers)
        {
            // A single team in a league with DraftCurrState 3; the selector answer adds a second
            // team for the switching test.
            var app = new AppRun(
                ("Team/GetMyTeams", AppRun.Ok("""
                    {"MAUIAppVersion":0,"Filters":[],"Teams":[{"LeagueID":101,"UsersTeamID":11,"LTUID":"L101T11","LeagueName":"Main Event 101","UsersTeamName":"Gridiron Kings","CALMEDORLeagueTypeID":1,"DraftCurrState":3}]}
                    """)),
                ("Team/GetSiteMessagesForMobileVM", """{"Status":true,"Data":[]}"""),
                ("Account/GetUserAccountBalance", AppRun.Ok("125.5")),
                ("Team/GetUsersTeamsForNav", AppRun.Ok("""
                    [{"LTUID":"L101T11","LeagueID":101,"UsersTeamID":11,"LeagueName":"Main Event 101","UsersTeamName":"Gridiron Kings","NavLeagueTeamDescription":"Main Event 101 - Gridiron Kings"},
                     {"LTUID":"L202T22","LeagueID":202,"UsersTeamID":22,"LeagueName":"Keeper 202","UsersTeamName":"Blitz Brigade","NavLeagueTeamDescription":"Keeper 202 - Blitz Brigade"}]
                    """)),
                ("Team/GetLeagueDetailsVMForMobile", AppRun.Ok("""
                    {"LeagueID":101,"LeagueName":"Main Event 101","CALMEDORLeagueTypeID":1,"AllowFAAB":true,"Teams":[{"TeamID":11,"TeamName":"Gridiron Kings"},{"TeamID":22,"TeamName":"Blitz Brigade"}]}
                    """)),
                ("Team/GetTeamLineup", Lineup(OpenSlot, Robinson)),
                ("Team/GetCommishMsgVM", AppRun.Ok("\"\"")),
                ("Chat/CheckForUnreadLeagueChatMessage", AppRun.Ok("false")));
            app.Answer(answers);
            app.Start(loggedIn: true);
            // The wait lets My Teams load, and show renders the list so the tap can find the team
            // name.
            app.Run("wait 1000");
            app.Run("show");
            app.Run("tap Gridiron Kings");
            return app;
        }

        [Fact]
        public void Set_lineup_moves_a_bench_player_into_the_open_slot_and_back_to_the_bench()
        {
            using var app = StartOnSetLineup(
                ("Team/GetTeamLineupSwapActionsForStartingSlot", AppRun.Ok($$$"""
                    {"Starter":true,"StartingSlotLabel":"RB","LineupActions":[{"ActionType":2,"CurrentRosterStatus":2,"TargetPlayer":{{{Robinson}}},"TargetStartingSlot":{"SlotLabel":"RB"}}]}
                    """)),
                ("Team/ExecuteLineupAction2026", AppRun.Ok("true")));
            var screen = app.Run("show");
            Assert.Contains("label: J. Allen", screen);
            // The bench player's name is tappable, while the starter's is not.
            Assert.Contains("label: B. Robinson [tap]", screen);
            // The lineup is requested for league 101 and team 11, not by the combined team ID.
            Assert.Equal("{\"leagueID\": \"101\",\"teamID\": \"11\",\"nflWeek\": \"3\",\"superflexLeague\": \"False\"}", app.LastRequest("Team/GetTeamLineup"));

            // The open RB slot offers the bench player; the server then has him in the slot.
            app.Run("tap RB");
            Assert.Contains("label: Move to Open RB Slot", app.Run("show"));
            // The answer is set before MOVE, because the page reloads the lineup once the action
            // returns.
            app.Answer(("Team/GetTeamLineup", Lineup(Robinson.Replace("\"RosterStatus\":2", "\"RosterStatus\":1"), "")));
            Assert.Contains("-> SetLineupPage", app.Run("tap MOVE"));
            // The move sends the slot label RB and marks the player as not a starter.
            Assert.Equal("{\"sessionID\": \"S1\",\"ltuid\": \"L101T11\",\"playerID\": \"P2\",\"actionType\": \"2\",\"actionPlayerIsStarter\": \"False\",\"targetSlotLabel\": \"RB\",\"playerIDSwappingWith\": \"\"}",
                app.LastRequest("Team/ExecuteLineupAction2026"));
            screen = app.Run("show");
            // The ATL RB label belongs to the bench row, so it disappears while P2 starts and
            // comes back once he returns to the bench.
            Assert.DoesNotContain("label: ATL RB", screen);
            Assert.Contains("label: B. Robinson", screen);

            // And back: the starter goes to an open bench slot.
            app.Answer(("Team/GetTeamLineupSwapActions", AppRun.Ok($$$"""
                {"Starter":true,"StartingSlotLabel":"RB","PlayerForAction":{{{Robinson}}},"LineupActions":[{"ActionType":1,"CurrentRosterStatus":2,"TargetPlayer":{"PlayerID":""},"TargetStartingSlot":{"SlotLabel":"BN"}}]}
                """)), ("Team/GetTeamLineup", Lineup(OpenSlot, Robinson)));
            // With the slot filled, the tap asks for actions on that player
            // (GetTeamLineupSwapActions with P2), and action type 1 offers the bench.
            app.Run("tap RB");
            Assert.Contains("label: Move to Open Bench slot", app.Run("show"));
            Assert.Contains("\"playerID\": \"P2\"", app.LastRequest("Team/GetTeamLineupSwapActions"));
            app.Run("tap HERE");
            // The move to the bench sends an empty target slot label and marks the player as a
            // starter.
            Assert.Equal("{\"sessionID\": \"S1\",\"ltuid\": \"L101T11\",\"playerID\": \"P2\",\"actionType\": \"1\",\"actionPlayerIsStarter\": \"True\",\"targetSlotLabel\": \"\",\"playerIDSwappingWith\": \"\"}",
                app.LastRequest("Team/ExecuteLineupAction2026"));
            Assert.Contains("label: ATL RB", app.Run("show"));
        }

        [Fact]
        public void Edit_lineup_drops_a_bench_player_and_moves_one_to_IR()
        {
            using var app = StartOnSetLineup(("Team/DropPlayer", AppRun.Ok("true")));
            app.Run("tap Drop");
            var screen = app.Run("show");
            Assert.Contains("page: EditLineupPage", screen);
            Assert.Contains("label: J. Allen [tap]", screen);
            // Carriage returns are removed so the multi-line match holds on any line-ending
            // convention.
            Assert.Contains("label: Bench\n  list (1 items):\n    - [BN] | B. Robinson | RB | ATL", screen.Replace("\r", ""));
            // Tapping a roster row on this page asks for confirmation using the player's full
            // name.
            Assert.Contains("alert: Drop Player — Are you sure you want to drop Bijan Robinson.", app.Run("tap BN"));
            // Confirming sends DropPlayer by the combined team ID, shows a toast and returns to
            // the lineup page.
            var output = app.Run("answer Yes");
            Assert.Equal("{\"sessionID\": \"S1\",\"ltuid\": \"L101T11\",\"playerID\": \"P2\"}", app.LastRequest("Team/DropPlayer"));
            Assert.Contains("toast: Bijan Robinson has been dropped", output);
            Assert.Contains("-> SetLineupPage", output);

            // Manage IR: the bench player goes to the open IR slot.
            app.Answer(("Team/GetTeamLineupSwapActions", AppRun.Ok($$$"""
                {"Starter":false,"PlayerForAction":{{{Robinson}}},"LineupActions":[{"ActionType":5,"CurrentRosterStatus":2,"TargetPlayer":{"PlayerID":""}}]}
                """)), ("Team/ExecuteLineupAction2026", AppRun.Ok("true")));
            // Manage IR uses the same swap actions. Action type 5 moves the bench player to the
            // open IR slot, and Starter false is sent as False.
            app.Run("tap Manage IR");
            app.Run("show");
            Assert.Contains("-> EditLineupMovePlayerPage", app.Run("tap BN"));
            Assert.Contains("label: Move to Open IR slot", app.Run("show"));
            app.Run("tap HERE");
            Assert.Equal("{\"sessionID\": \"S1\",\"ltuid\": \"L101T11\",\"playerID\": \"P2\",\"actionType\": \"5\",\"actionPlayerIsStarter\": \"False\",\"targetSlotLabel\": \"\",\"playerIDSwappingWith\": \"\"}",
                app.LastRequest("Team/ExecuteLineupAction2026"));
        }

        [Fact]
        public void A_drop_the_server_refuses_shows_its_message_and_stays_on_edit_lineup()
        {
            // A refusal has Status false and an empty Message. The text the toast must show is in
            // Data.
            using var app = StartOnSetLineup(("Team/DropPlayer", """{"Status":false,"Message":"","ResultCode":0,"Data":"Rosters are locked for week 3."}"""));
            app.Run("tap Drop");
            app.Run("show");
            app.Run("tap QB");
            Assert.Contains("toast: Rosters are locked for week 3.", app.Run("answer Yes"));
            // After the refused drop the app stays on the edit page rather than returning to the
            // lineup.
            Assert.Contains("page: EditLineupPage", app.Run("show"));
        }

        [Fact]
        public void Tapping_a_player_opens_his_card_with_the_servers_data()
        {
            using var app = StartOnSetLineup(
                ("Team/GetPlayerCard", AppRun.Ok("""
                    {"PlayerID":"P2","FirstName":"Bijan","LastName":"Robinson","Position":"RB","NFLTeam":"ATL","OwnedByFantasyTeamName":"Gridiron Kings","ByeWeek":12,"YtdAvgFP":18.4,"OwnedPercentage":99.5,"News":[],
                     "CurrentSeasonWeeklyStats":[{"Week":1,"GameOpponent":"CAR","RushYds":112,"RushTD":1,"RecpNo":4,"RecpYds":31,"RecpTD":0,"PassYds":0,"FantasyPoints":21.3}],
                     "PreviousSeasonWeeklyStats":[{"Week":17,"GameOpponent":"NO","RushYds":88,"RushTD":2,"RecpNo":3,"RecpYds":20,"RecpTD":1,"FantasyPoints":30.8}]}
                    """)),
                ("Team/CheckWatchListVM", AppRun.Ok("\"\"")));
            app.Run("show");
            // The card is requested by league and player ID. An empty watch-list answer leaves the
            // Add to Watchlist button showing.
            Assert.Contains("-> PlayerCardPage", app.Run("tap B. Robinson"));
            var screen = app.Run("show");
            Assert.Contains("label: Bijan Robinson", screen);
            Assert.Contains("label: 18.4", screen);
            Assert.Contains("button: Add to Watchlist", screen);
            Assert.Equal("{\"leagueID\": \"101\",\"playerID\": \"P2\"}", app.LastRequest("Team/GetPlayerCard"));
            // A running back's week: rushing before receiving, then the fantasy points.
            Assert.Contains("label: 1\n  label: CAR\n  label: 112\n  label: 1\n  label: 4\n  label: 31\n  label: 0\n  label: 21.3", screen);
            // No stat row may render as its type name instead of its values.
            Assert.DoesNotContain("PlayerStatsForMobile", screen);
            app.Run("tap Previous Season");
            screen = app.Run("show");
            // The Previous Season tab replaces the current season's rows, so CAR must no longer
            // appear.
            Assert.Contains("label: 17\n  label: NO\n  label: 88\n  label: 2\n  label: 3\n  label: 20\n  label: 1\n  label: 30.8", screen);
            Assert.DoesNotContain("label: CAR", screen);
        }

        [Fact]
        public void The_team_selector_popup_switches_the_lineup_to_the_picked_team()
        {
            using var app = StartOnSetLineup();
            // The header label is the nav description of the current team, and tapping it opens
            // the selector.
            app.Run("tap Main Event 101 - Gridiron Kings");
            var screen = app.Run("show");
            Assert.Contains("popup: TeamSelectorPopup", screen);
            Assert.Contains("Keeper 202", screen);
            app.Run("pick Blitz Brigade");
            // Picking a team loads its league details by that team's combined team ID, and the
            // header switches to its description.
            Assert.Contains("\"ltuid\": \"L202T22\"", app.LastRequest("Team/GetLeagueDetailsVMForMobile"));
            Assert.Contains("label: Keeper 202 - Blitz Brigade", app.Run("show"));
        }
    }
}
