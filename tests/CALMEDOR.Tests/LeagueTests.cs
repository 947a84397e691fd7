/*
 * Drives the app end to end through its league screens and pins both what each screen shows and
 * the exact request bodies it sends. Each test builds an AppRun through StartOnTeam, which answers
 * every call needed to reach the set lineup page for the one team in MyTeams, then layers the
 * test's own answers on top. Screens are read as text from "show", navigation is detected from the
 * "-> PageName" line a command returns, and LastRequest or Requests checks what went to the
 * server. Shared constants hold canned server answers, and League() builds league details with
 * switchable flags.
 */
using Xunit;

namespace CALMEDOR.Tests
{
    /// <summary>The league menu and its screens: standings, transactions, leaderboard, FAAB balances, team settings, future picks, team selector.</summary>
    public class LeagueTests
    {
        /// <summary>
        /// The single team supplies the LTUID L101T11, league 101 and team 11 that the later
        /// request checks expect; its team name is the text tapped to reach the lineup.
        /// </summary>
        static readonly string MyTeams = AppRun.Ok("""
            {"MAUIAppVersion":0,"DisplayCarousel":false,"PresentTargetedMobilePopup":false,"Filters":[],
             "Teams":[{"LeagueID":101,"UsersTeamID":11,"LTUID":"L101T11","LeagueName":"Main Event 101","UsersTeamName":"Gridiron Kings","CALMEDORLeagueTypeID":1,"DraftCurrState":3}]}
            """);

        /// <summary>
        /// A $$ raw interpolated string keeps single braces as literal JSON, so only the doubled
        /// braces are holes, and each flag is written as the JSON word true or false. StartOnTeam
        /// installs the defaults, rosters locked and not dynasty; tests pass variants to reach the
        /// hidden-roster alert or the dynasty-only bid group screens. The two teams give the team
        /// selector its rows and owner names.
        /// </summary>
        static string League(bool rostersLocked = true, bool dynasty = false) => AppRun.Ok($$"""
            {"LeagueID":101,"LeagueName":"Main Event 101","CALMEDORLeagueTypeID":1,"AllowFAAB":true,"AllowAccessToDraftRoom":true,"ContestRostersLocked":{{(rostersLocked ? "true" : "false")}},"DynastyLeague":{{(dynasty ? "true" : "false")}},
             "Teams":[{"TeamID":11,"TeamName":"Gridiron Kings","OwnerDisplayName":"kim"},{"TeamID":12,"TeamName":"Blitz Brigade","OwnerDisplayName":"lee"}]}
            """);

        /// <summary>
        /// Rows arrive North, South, North with division IDs 2, 1, 2, so a screen grouped by
        /// division in first-seen order puts North, holding Blitz Brigade and Pocket Aces, before
        /// South, even though South has the lower ID.
        /// </summary>
        const string Standings = """
            {"Status":true,"Data":[
             {"DivisionID":2,"DivisionName":"North","TeamID":12,"TeamName":"Blitz Brigade","Wins":3,"Losses":0,"Ties":0,"TotalPoints":345.5},
             {"DivisionID":1,"DivisionName":"South","TeamID":11,"TeamName":"Gridiron Kings","Wins":2,"Losses":1,"Ties":0,"TotalPoints":310.25},
             {"DivisionID":2,"DivisionName":"North","TeamID":13,"TeamName":"Pocket Aces","Wins":0,"Losses":3,"Ties":0,"TotalPoints":250}]}
            """;

        /// <summary>
        /// One trade entry whose draft pick lists are empty, so only the player lines appear under
        /// each side's "Receives" heading.
        /// </summary>
        const string Transactions = """
            {"Status":true,"Data":{"Transactions":[
             {"TransactionReportEntryType":1,"TransactionDate":"2026-09-20T10:00:00","InitiatorTeamName":"Gridiron Kings","InitiatorTeamLogo":"gk.png","OtherTeamName":"Blitz Brigade","OtherTeamLogo":"bb.png","TeamLogo":"",
              "PlayersInitiatingTeamReceives":["J. Allen (QB - BUF)"],"DraftPicksInitiatingTeamReceives":[],"PlayersOtherTeamReceives":["T. Hill (WR - MIA)"],"DraftPicksOtherTeamReceives":[]}]}}
            """;

        /// <summary>
        /// The user's own row, rank 7, is in both UsersTeams and LeaderboardItems; the first list
        /// feeds the default view, the second the All Teams view, where the rank 1 row from league
        /// 205 is the one tapped to open a roster.
        /// </summary>
        const string Leaderboard = """
            {"Status":true,"Data":{
             "UsersTeams":[{"Rank":7,"LeagueID":101,"TeamID":11,"LeagueName":"Main Event 101","TeamName":"Gridiron Kings","CurrentWeekPoints":102.5,"TotalPoints":310.25,"PlayerMinutesRemaining":120}],
             "LeaderboardItems":[{"Rank":1,"LeagueID":205,"TeamID":55,"LeagueName":"Main Event 205","TeamName":"Top Dogs","CurrentWeekPoints":130,"TotalPoints":401.5,"PlayerMinutesRemaining":0},
              {"Rank":7,"LeagueID":101,"TeamID":11,"LeagueName":"Main Event 101","TeamName":"Gridiron Kings","CurrentWeekPoints":102.5,"TotalPoints":310.25,"PlayerMinutesRemaining":120}]}}
            """;

        /// <summary>
        /// The co-manager fields start empty, so a save that fills only some of them is judged
        /// against blank loaded values.
        /// </summary>
        const string Settings = """
            {"Status":true,"Data":{"TeamName":"Gridiron Kings","TeamLogo":"gk.png","CoManagerName":"","CoManagerEmailAddress":"","SecondCoManagerName":"","SecondCoManagerEmailAddress":"","NotifyTrade":true,"NotifyMessages":true}}
            """;

        /// <summary>Starts on My Teams and opens the team, as a person would, which makes it the viewing team.</summary>
        static AppRun StartOnTeam(params (string, string)[] answers)
        {
            // Default answers for every call between login and the set lineup page, including the
            // two-entry navigation list that Next League and Previous League walk. Answers a test
            // passes are applied afterwards and replace a default for the same endpoint, which is
            // how League() variants get in.
            var app = new AppRun(("Team/GetMyTeams", MyTeams), ("Team/GetSiteMessagesForMobileVM", """{"Status":true,"Data":[]}"""),
                ("Account/GetMobileBannerAdsForCarousel", """{"Status":true,"Data":[]}"""), ("Account/GetUserAccountBalance", AppRun.Ok("0")),
                ("Team/GetUsersTeamsForNav", AppRun.Ok("""
                    [{"LTUID":"L101T11","LeagueID":101,"UsersTeamID":11,"NavLeagueTeamDescription":"Main Event 101 - Gridiron Kings"},
                     {"LTUID":"L202T12","LeagueID":202,"UsersTeamID":12,"NavLeagueTeamDescription":"Keeper 202 - Blitz Brigade"}]
                    """)),
                ("Team/GetLeagueDetailsVMForMobile", League()), ("Chat/CheckForUnreadLeagueChatMessage", """{"Status":true,"Data":false}"""));
            app.Answer(answers);
            app.Start(loggedIn: true);
            // Renders My Teams; the wait lets its loads finish before the team name is tapped.
            app.Run("show");
            app.Run("wait 500");
            // Every test in this class starts from the set lineup page this tap must reach.
            Assert.Contains("-> SetLineupPage", app.Run("tap Gridiron Kings"));
            // Lets the lineup page finish loading so a test's first tap sees a complete page.
            app.Run("wait 500");
            return app;
        }

        /// <summary>The team summary on the set lineup page (team name, owner, record) opens the league menu.</summary>
        static void OpenLeagueMenu(AppRun app) => Assert.Contains("-> LeagueMenuPage", app.Run("tap kim"));

        /// <summary>
        /// Walks each menu item out and back, so every item must both open its page and return to
        /// the menu.
        /// </summary>
        [Fact]
        public void The_league_menu_lists_its_items_and_each_opens_its_screen()
        {
            using var app = StartOnTeam();
            OpenLeagueMenu(app);
            var screen = app.Run("show");
            foreach (var item in new[] { "Set Lineup", "Live Scoring", "Chat", "Draft Room", "Standings", "Leaderboard", "Transactions", "FAAB Report" })
                Assert.Contains(item, screen);
            // The menu's league load sends the session and the LTUID taken from MyTeams.
            Assert.Equal("{\"sessionID\": \"S1\",\"ltuid\": \"L101T11\"}", app.LastRequest("Team/GetLeagueDetailsVMForMobile"));

            // Each pair is the menu text and the page name expected in the navigation line; "back"
            // from every page, Set Lineup included, must return to the menu.
            foreach (var (item, page) in new[] { ("Standings", "StandingsPage"), ("Leaderboard", "LeaderboardPage"), ("Transactions", "TransactionsPage"), ("FAAB Report", "BidGroupsReportPage"),
                ("Draft Room", "DraftRoomPage"), ("Live Scoring", "ScoreboardPage"), ("Chat", "LeagueChatPage"), ("Set Lineup", "SetLineupPage") })
            {
                Assert.Contains("-> " + page, app.Run("tap " + item));
                Assert.Contains("-> LeagueMenuPage", app.Run("back"));
            }
            // Checked after the loop, these pin the bodies sent by the FAAB report and draft room
            // pages; the draft room call carries only the LTUID, with no session.
            Assert.Equal("{\"sessionID\": \"S1\",\"ltuid\": \"L101T11\",\"nflWeek\": \"3\"}", app.LastRequest("FAAB/GetFAABResultsVM"));
            Assert.Equal("{\"ltuid\": \"L101T11\"}", app.LastRequest("DraftRoom/GetDraftRoomDetails"));
        }

        [Fact]
        public void Standings_show_each_division_in_the_order_the_server_gives()
        {
            using var app = StartOnTeam(("Team/GetLeagueStandings", Standings));
            OpenLeagueMenu(app);
            app.Run("tap Standings");
            // Carriage returns are stripped so the multi-line expectation holds whatever line
            // ending the output uses.
            var screen = app.Run("show").Replace("\r", "");
            // The North header and its column labels come first, then Blitz Brigade's row: 3-0-0
            // is Wins-Losses-Ties, VP shows 0 and Pts 345.5, then Pocket Aces follows in the same
            // division.
            Assert.Contains("label: North\n  label: Record\n  label: VP\n  label: Pts\n  label: Blitz Brigade\n  label: 3-0-0\n  label: 0\n  label: 345.5\n  label: Pocket Aces", screen);
            // Pocket Aces comes after Blitz Brigade yet before the South header, so teams sit
            // under their division rather than in raw row order.
            Assert.True(screen.IndexOf("Pocket Aces") < screen.IndexOf("label: South"));
            // Standings are asked by league ID and week, not by LTUID.
            Assert.Equal("{\"leagueID\": \"101\",\"weekNum\": \"3\"}", app.LastRequest("Team/GetLeagueStandings"));
        }

        [Fact]
        public void Transactions_show_the_week_for_the_users_team_and_a_picked_team_is_asked_for()
        {
            using var app = StartOnTeam(("Team/GetLeagueTransactionsVM", Transactions));
            OpenLeagueMenu(app);
            app.Run("tap Transactions");
            var screen = app.Run("show");
            Assert.Contains("label: Week 3", screen);
            Assert.Contains("label: Trade between Gridiron Kings and Blitz Brigade", screen);
            Assert.Contains("label: Blitz Brigade Receives:\n  label: T. Hill (WR - MIA)", screen.Replace("\r", ""));
            // The first load asks for the user's own team 11, week 3, all transaction types and
            // season 0.
            Assert.Equal("{\"sessionID\": \"S1\",\"ltuid\": \"L101T11\",\"teamID\": \"11\",\"leagueWeek\": \"3\",\"transactionTypes\": \"All\",\"nflSeason\": \"0\"}", app.LastRequest("Team/GetLeagueTransactionsVM"));

            // The team name heading is a picker that opens a lookup list of the league's teams.
            Assert.Contains("-> LookupListPopup", app.Run("tap Gridiron Kings"));
            app.Run("pick Blitz Brigade");
            // Picking another team reloads with its ID, 12, while every other field stays the
            // same; the whole request log is searched for that reload.
            Assert.Contains("POST /api/Team/GetLeagueTransactionsVM {\"sessionID\": \"S1\",\"ltuid\": \"L101T11\",\"teamID\": \"12\",\"leagueWeek\": \"3\",\"transactionTypes\": \"All\",\"nflSeason\": \"0\"}", app.Requests());
        }

        [Fact]
        public void Transactions_whose_league_fails_to_load_still_open_the_type_filter()
        {
            using var app = StartOnTeam(("Team/GetLeagueTransactionsVM", Transactions));
            OpenLeagueMenu(app);
            // Swapped in after the menu has loaded, so the menu itself saw a good league and only
            // the load made by the transactions page fails.
            app.Answer(("Team/GetLeagueDetailsVMForMobile", """{"Status":false}"""));
            Assert.Contains("-> TransactionsPage", app.Run("tap Transactions"));
            // With no league data, the transaction type filter, showing All, still opens its
            // lookup popup.
            Assert.Contains("-> LookupListPopup", app.Run("tap All"));
        }

        [Fact]
        public void The_leaderboard_shows_the_users_teams_then_all_teams_a_teams_roster_and_another_group()
        {
            // The roster answer is passed bare through AppRun.Ok, and GetTeamSettings is answered
            // because the test later visits the team settings page.
            using var app = StartOnTeam(("Team/GetContestLeaderboard", Leaderboard), ("Team/GetTeamRosterForCALMEDORLeaderboard", AppRun.Ok("""
                {"LeagueName":"Main Event 205","TeamName":"Top Dogs","Players":[{"StartingSlot":"QB","FirstName":"Josh","LastName":"Allen","Position":"QB","NFLTeam":"BUF","FantasyPoints":28.4}]}
                """)), ("Team/GetTeamSettings", Settings));
            OpenLeagueMenu(app);
            app.Run("tap Leaderboard");
            var screen = app.Run("show");
            Assert.Contains("label: Main Event Contest", screen);
            // The default view lists only the user's teams; its one row reads rank, league, team,
            // current week points, minutes remaining and total points, in that order.
            Assert.Contains("list (1 items):\n    - 7 | Main Event 101 | Gridiron Kings | 102.5 | 120 | 310.25", screen.Replace("\r", ""));
            // contestType me and leaderboardType reg are sent for the default Overall group.
            Assert.Equal("{\"sessionID\": \"S1\",\"contestType\": \"me\",\"leaderboardType\": \"reg\"}", app.LastRequest("Team/GetContestLeaderboard"));

            app.Run("tap All Teams");
            // All Teams switches to LeaderboardItems, shown in the same column order.
            Assert.Contains("- 1 | Main Event 205 | Top Dogs | 130 | 0 | 401.5", app.Run("show"));

            // Rosters are locked in the default League(), so no alert blocks the roster popup.
            Assert.Contains("-> TeamRosterPopup", app.Run("tap Top Dogs"));
            screen = app.Run("show");
            Assert.Contains("label: Top Dogs", screen);
            // The first name is cut to its initial, so Josh Allen shows as J. Allen, between the
            // starting slot and the NFL team and points.
            Assert.Contains("- QB | J. Allen | BUF | 28.4", screen);
            // The roster is asked with the tapped row's league 205 and team 55, not the viewing
            // team's IDs, plus week 3.
            Assert.Equal("{\"leagueID\": \"205\",\"teamID\": \"55\",\"nflWeek\": \"3\"}", app.LastRequest("Team/GetTeamRosterForCALMEDORLeaderboard"));
            app.Run("tap Close");

            // The group picker shows Overall; picking Championship changes the heading and reloads
            // with leaderboardType champ.
            app.Run("tap Overall");
            app.Run("pick Championship");
            Assert.Contains("label: Championship", app.Run("show"));
            Assert.Equal("{\"sessionID\": \"S1\",\"contestType\": \"me\",\"leaderboardType\": \"champ\"}", app.LastRequest("Team/GetContestLeaderboard"));

            // Once a roster has been seen, coming back to the leaderboard from another page loads it again.
            var loads = app.Requests().Count(r => r.StartsWith("POST /api/Team/GetLeagueDetailsVMForMobile "));
            // Two round trips through the team settings page; the check afterwards needs only the
            // league details count to grow.
            for (var i = 0; i < 2; i++)
            {
                app.Run("go teamsettingspage");
                Assert.Contains("-> LeaderboardPage", app.Run("back"));
            }
            Assert.True(app.Requests().Count(r => r.StartsWith("POST /api/Team/GetLeagueDetailsVMForMobile ")) > loads);
            // After the round trips the group picker shows Overall again.
            Assert.Contains("label: Overall", app.Run("show"));
        }

        [Fact]
        public void A_roster_is_hidden_until_lineups_lock()
        {
            // Rosters are not locked in this league, so tapping a team's roster is refused.
            using var app = StartOnTeam(("Team/GetContestLeaderboard", Leaderboard), ("Team/GetLeagueDetailsVMForMobile", League(rostersLocked: false)));
            OpenLeagueMenu(app);
            app.Run("tap Leaderboard");
            app.Run("tap All Teams");
            Assert.Contains("alert: Rosters Hidden — Rosters are visible once lineups are locked.", app.Run("tap Top Dogs"));
            // The refusal comes before any roster request is made.
            Assert.Null(app.LastRequest("Team/GetTeamRosterForCALMEDORLeaderboard"));
        }

        [Fact]
        public void FAAB_balances_show_each_teams_remaining_dollars()
        {
            // A dynasty league is answered so the set lineup page offers Bid Groups; balances come
            // as plain numbers, and 1000 shows as 1,000 with the dollar sign in its own label.
            using var app = StartOnTeam(("Team/GetLeagueDetailsVMForMobile", League(dynasty: true)), ("FAAB/GetFAABBalancesForLeagueTeams", """
                {"Status":true,"Data":[{"LeagueID":101,"TeamName":"Blitz Brigade","FAABBalance":1000},{"LeagueID":101,"TeamName":"Gridiron Kings","FAABBalance":735}]}
                """));
            // Bid Groups is tapped straight from the set lineup page, not from the league menu.
            Assert.Contains("-> BidGroupsLandingPage", app.Run("tap Bid Groups"));
            Assert.Contains("-> FAABBalancesPage", app.Run("tap View FAAB Balances"));
            var screen = app.Run("show").Replace("\r", "");
            Assert.Contains("label: Blitz Brigade\n  label: $\n  label: 1,000\n  label: Gridiron Kings\n  label: $\n  label: 735", screen);
            // Balances are asked by session and LTUID.
            Assert.Equal("{\"sessionID\": \"S1\",\"ltuid\": \"L101T11\"}", app.LastRequest("FAAB/GetFAABBalancesForLeagueTeams"));
            // Coming back to the page from another loads the balances again and shows each team once.
            app.Run("go teamsettingspage");
            Assert.Contains("-> FAABBalancesPage", app.Run("back"));
            // The wait lets the reload finish before the screen is read.
            var again = app.Run("wait 300") + app.Run("show");
            // Two balance requests in all: the first visit and the return from team settings.
            Assert.Equal(2, app.Requests().Count(r => r.Contains("FAAB/GetFAABBalancesForLeagueTeams")));
            // Split gives one more piece than there are matches, so 2 means Blitz Brigade appears
            // exactly once: the reload replaced the list rather than adding to it.
            Assert.Equal(2, again.Split("label: Blitz Brigade").Length);
        }

        [Fact]
        public void Team_settings_save_the_changes_and_a_new_logo()
        {
            // The upload answers with the stored file name logo_11.png, which the following call
            // must send back.
            using var app = StartOnTeam(("Team/GetTeamSettings", Settings), ("Team/UpdateTeamSettings2022", """{"Status":true,"Message":"Your team settings were saved."}"""),
                ("Account/UploadTeamLogo", AppRun.Ok("\"logo_11.png\"")), ("Account/SetTeamLogoPictureFilename", """{"Status":true}"""));
            app.Run("go teamsettingspage");
            Assert.Contains("entry [Team Name]: Gridiron Kings", app.Run("show"));
            // The form is filled from a load keyed by league 101 and team 11.
            Assert.Equal("{\"sessionID\": \"S1\",\"leagueID\": \"101\",\"teamID\": \"11\"}", app.LastRequest("Team/GetTeamSettings"));

            // "type <field> <text>" sets an entry by its label.
            app.Run("type Team Name Gridiron Queens");
            app.Run("type Co-Manager Name Pat");
            app.Run("type Co-Manager Email pat@example.com");
            // Hide Email turns hideEmail to True in the save below.
            app.Run("tap Hide Email");
            Assert.Contains("alert: TeamSettings Updated — Your team settings were saved.", app.Run("tap Save"));
            // Traced from the form: teamName is the typed name, coManager is True because both a
            // name and an email were given, the second co-manager stays False with blank fields,
            // and notifyTrade and notifyMessages keep the True loaded from Settings; every value
            // goes as a string.
            Assert.Equal("{\"sessionID\": \"S1\",\"leagueID\": \"101\",\"teamID\": \"11\",\"teamName\": \"Gridiron Queens\",\"hideEmail\": \"True\",\"notifyTrade\": \"True\",\"notifyTradeBlock\": \"False\",\"notifyMessages\": \"True\",\"disableSlowDraftPickEmails\": \"False\",\"disableAllChatNotifications\": \"False\",\"coManager\": \"True\",\"coManagerName\": \"Pat\",\"coManagerEmailAddress\": \"pat@example.com\",\"secondCoManager\": \"False\",\"secondCoManagerName\": \"\",\"secondCoManagerEmailAddress\": \"\"}",
                app.LastRequest("Team/UpdateTeamSettings2022"));
            // Dismisses the saved alert before the next tap.
            app.Run("answer OK");

            app.Run("tap Update Logo");
            // The upload body names the picked file photo.png.
            Assert.Contains("filename=photo.png", app.LastRequest("Account/UploadTeamLogo"));
            // The name returned by the upload is then stored against the LTUID.
            Assert.Equal("{\"sessionID\": \"S1\",\"ltuid\": \"L101T11\",\"teamLogoFilename\": \"logo_11.png\"}", app.LastRequest("Account/SetTeamLogoPictureFilename"));
            // By the end the settings were fetched twice: the first load and one reload.
            Assert.Equal(2, app.Requests().Count(r => r.StartsWith("POST /api/Team/GetTeamSettings ")));
        }

        [Fact]
        public void Team_settings_refuse_an_empty_name_and_half_a_co_manager_and_show_a_refused_save()
        {
            using var app = StartOnTeam(("Team/GetTeamSettings", Settings), ("Team/UpdateTeamSettings2022", """{"Status":false,"Message":"That team name is taken."}"""));
            app.Run("go teamsettingspage");
            // A trailing space with no text clears the Team Name field.
            app.Run("type Team Name ");
            app.Run("tap Save");
            // Validation shows its message as a label on the page rather than in an alert.
            Assert.Contains("label: Team Name is required.", app.Run("show"));
            app.Run("type Team Name Gridiron Queens");
            app.Run("type Co-Manager Name Pat");
            app.Run("tap Save");
            // A co-manager name without an email is refused as well.
            Assert.Contains("label: You must set both the name and email to when setting a co-Manager.", app.Run("show"));
            // Neither refused attempt reached the server.
            Assert.Null(app.LastRequest("Team/UpdateTeamSettings2022"));

            // Clearing the co-manager name leaves both co-manager fields empty, which passes, so
            // this save goes out and the server refuses it.
            app.Run("type Co-Manager Name ");
            Assert.Contains("alert: Operation Failed — That team name is taken.", app.Run("tap Save"));
            app.Run("answer OK");
            // After the alert is closed, the server's message stays on the page as a label.
            Assert.Contains("label: That team name is taken.", app.Run("show"));
        }

        [Fact]
        public void Team_settings_that_fail_to_load_show_the_error_and_save_sends_nothing()
        {
            using var app = StartOnTeam(("Team/GetTeamSettings", """{"Status":false,"Message":"Team not found."}"""));
            // Opening the page after the failed load produces no "error:" line.
            Assert.DoesNotContain("error:", app.Run("go teamsettingspage"));
            // The failure surfaces as a message label on the page.
            Assert.Contains("label: Object reference not set to an instance of an object.", app.Run("show"));
            // Save also produces no "error:" line, and the next check shows it sends nothing.
            Assert.DoesNotContain("error:", app.Run("tap Save"));
            Assert.Null(app.LastRequest("Team/UpdateTeamSettings2022"));
        }

        [Fact]
        public void Future_draft_picks_show_by_season()
        {
            // Each season's cells come in order: CellType 1, 2, 3 and 4 render as the draft-order
            // marker, the round label, the team name and the pick description, giving four list
            // items per season.
            using var app = StartOnTeam(("Team/GetFutureDraftPicksVM", AppRun.Ok("""
                {"DraftSeasons":[
                 {"NFLSeason":2027,"DraftRounds":1,"DraftOrderSet":true,"PickCells":[{"CellType":1},{"CellType":2,"RoundLabel":"Round 1"},{"CellType":3,"TeamName":"Gridiron Kings"},{"CellType":4,"PickDetail":[{"Description":"1.03 own"}]}]},
                 {"NFLSeason":2028,"DraftRounds":1,"DraftOrderSet":false,"PickCells":[{"CellType":1},{"CellType":2,"RoundLabel":"Round 1"},{"CellType":3,"TeamName":"Gridiron Kings"},{"CellType":4,"PickDetail":[{"Description":"2028 1st (own)"}]}]}]}
                """)));
            app.Run("go futuredraftpickspage");
            var screen = app.Run("show").Replace("\r", "");
            // Each season is a tappable label.
            Assert.Contains("label: 2027 [tap]\n  label: 2028 [tap]", screen);
            // The first season, 2027, shows by default; its true DraftOrderSet renders as "* Draft
            // Order Set".
            Assert.Contains("list (4 items):\n    - * Draft Order Set\n    - Round 1\n    - Gridiron Kings\n    - 1.03 own", screen);
            Assert.Equal("{\"sessionID\": \"S1\",\"ltuid\": \"L101T11\"}", app.LastRequest("Team/GetFutureDraftPicksVM"));

            // Tapping 2028 swaps in that season, whose false DraftOrderSet shows as not set.
            app.Run("tap 2028");
            screen = app.Run("show");
            Assert.Contains("- * Draft Order Not Set", screen);
            Assert.Contains("- 2028 1st (own)", screen);
        }

        [Fact]
        public void The_team_selector_popup_switches_to_the_picked_team_and_next_and_previous_league_switch_the_lineup()
        {
            using var app = StartOnTeam();
            // On the set lineup page the team name opens the selector, while OpenLeagueMenu taps
            // the owner name instead.
            Assert.Contains("-> LeagueTeamSelectorPopup", app.Run("tap Gridiron Kings"));
            var screen = app.Run("show");
            // Each row pairs a team with its owner from League().
            Assert.Contains("- Gridiron Kings | kim", screen);
            Assert.Contains("- Blitz Brigade | lee", screen);
            app.Run("pick Blitz Brigade");
            // Picking a team loads its lineup in the same league 101 with team 12 and week 3.
            Assert.Contains("POST /api/Team/GetTeamLineup {\"leagueID\": \"101\",\"teamID\": \"12\",\"nflWeek\": \"3\",\"superflexLeague\": \"False\"}", app.Requests());

            // Next League moves to the second navigation entry, L202T12, loading its league
            // details and its lineup for league 202 and team 12.
            app.Run("tap Next League");
            Assert.Contains("label: Keeper 202 - Blitz Brigade", app.Run("wait 500") + app.Run("show"));
            Assert.Equal("{\"sessionID\": \"S1\",\"ltuid\": \"L202T12\"}", app.LastRequest("Team/GetLeagueDetailsVMForMobile"));
            Assert.Equal("{\"leagueID\": \"202\",\"teamID\": \"12\",\"nflWeek\": \"3\",\"superflexLeague\": \"False\"}", app.LastRequest("Team/GetTeamLineup"));
            // Previous League goes back to L101T11.
            app.Run("tap Previous League");
            Assert.Contains("label: Main Event 101 - Gridiron Kings", app.Run("wait 500") + app.Run("show"));
            Assert.Equal("{\"sessionID\": \"S1\",\"ltuid\": \"L101T11\"}", app.LastRequest("Team/GetLeagueDetailsVMForMobile"));
            // Chat on the lineup page still opens after the switches.
            Assert.Contains("-> LeagueChatPage", app.Run("tap Chat"));
        }
    }
}
