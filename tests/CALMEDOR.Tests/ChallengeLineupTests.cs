/*
 * Drives the app from My Teams into the weekly challenge, playoff challenge and PlayerOne lineup
 * pages, and checks both the screen text and the request bodies those pages send. Each test builds
 * an AppRun with canned answers for every endpoint on the way in, opens the single team "Nine
 * Lives", and then issues text commands such as tap, type, answer, wait and show. A later Answer
 * for a path is what the next call to that path gets, so each step first sets the roster the page
 * reloads after an add or a remove. ShowUntil is used wherever a page fills in from the
 * background.
 */
using Xunit;
using static CALMEDOR.Tests.AppRun;

namespace CALMEDOR.Tests
{
    /// <summary>Weekly and playoff challenge lineups with their add-player pages, and the PlayerOne lineup, opened from My Teams.</summary>
    public class ChallengeLineupTests
    {
        /// <summary>
        /// The entry's placeholder text is kept exactly as it appears, because a type command finds
        /// its entry by this text.
        /// </summary>
        const string Search = "Seach by player first and/or last name";

        /// <summary>
        /// Builds one player object for the roster and pool answers. The $$ raw string makes double
        /// braces the interpolation marks, so single braces stay literal JSON. StartingSlot falls
        /// back to the position when slot is null, so Player("P1", "Josh", "Allen", "QB", "BUF")
        /// gets StartingSlot "QB". Every player projects 12.5 points, which is why each filled
        /// lineup row ends in "12.5".
        /// </summary>
        static string Player(string id, string first, string last, string pos, string team, string slot = null) =>
            $$"""{"PlayerID":"{{id}}","FirstName":"{{first}}","LastName":"{{last}}","Position":{"PositionCode":"{{pos}}","PositionLabel":"{{pos}}"},"PositionLabel":"{{pos}}","NFLTeamLabel":"{{team}}","RosterStatus":1,"StartingSlot":"{{slot ?? pos}}","ProjectedFantasyPoints":12.5,"NextOpponent":"@CIN","NextMatch":"Sun 1:00"}""";

        /// <summary>
        /// Allen is the one player already on the roster, and he fills the QB slot.
        /// </summary>
        static readonly string Allen = Player("P1", "Josh", "Allen", "QB", "BUF");
        /// <summary>
        /// Henry is the running back each add test picks from the pool.
        /// </summary>
        static readonly string Henry = Player("P2", "Derrick", "Henry", "RB", "BAL");
        /// <summary>
        /// The default pool holds two running backs, so a search for "henry" is seen to hide
        /// Barkley.
        /// </summary>
        static readonly string Pool = Ok("{\"Players\":[" + Henry + "," + Player("P3", "Saquon", "Barkley", "RB", "PHI") + "]}");
        /// <summary>
        /// There are two slots, and each takes only its own position. With only Allen on the
        /// roster, the RB row shows Empty with an add icon.
        /// </summary>
        const string Slots = """[{"SlotLabel":"QB","PositionCategoryCode":"QB","PositionsAllowedAtSlot":["QB"]},{"SlotLabel":"RB","PositionCategoryCode":"RB","PositionsAllowedAtSlot":["RB"]}]""";

        /// <summary>Starts on My Teams with one team of the given kind and opens it.</summary>
        static AppRun OpenTeam(string kind, string leagueFlags, params (string, string)[] answers)
        {
            // Answers every call that My Teams and the league page make on the way in. kind is
            // spliced into the team object and leagueFlags into the league details, so the same
            // flag sets the league kind in both answers.
            var app = new AppRun(
                ("Account/GetUserAccountBalance", Ok("100")),
                ("Team/GetMyTeams", Ok("{\"Teams\":[{\"LTUID\":\"LT9\",\"LeagueID\":901,\"UsersTeamID\":91,\"LeagueName\":\"League 901\",\"UsersTeamName\":\"Nine Lives\",\"DraftCurrState\":3," + kind + "}],\"Filters\":[]}")),
                ("Team/GetSiteMessagesForMobileVM", Ok("[]")),
                ("Account/GetMobileBannerAdsForCarousel", Ok("[]")),
                ("Team/GetUsersTeamsForNav", Ok("[{\"LTUID\":\"LT9\",\"LeagueID\":901,\"UsersTeamID\":91,\"NavLeagueTeamDescription\":\"League 901 - Nine Lives\"}]")),
                ("Team/GetLeagueDetailsVMForMobile", Ok("{\"LeagueID\":901," + leagueFlags + ",\"Teams\":[{\"TeamID\":91,\"TeamName\":\"Nine Lives\",\"OwnerDisplayName\":\"cat9\"}]}")));
            // Page-specific answers are registered before Start so that they are in place for the
            // page's first loads.
            app.Answer(answers);
            app.Start(loggedIn: true);
            // Waits for the team name to appear before tapping it, because My Teams fills in only
            // after its requests are answered.
            ShowUntil(app, "Nine Lives");
            app.Run("tap Nine Lives");
            return app;
        }

        /// <summary>
        /// Alternates a 250 ms wait with a show, up to 40 rounds (about 10 seconds), and stops once
        /// the text appears. Because screen starts empty, at least one round always runs. If the
        /// text never shows, the last screen is returned anyway, and the caller's assert then
        /// reports the failure.
        /// </summary>
        static string ShowUntil(AppRun app, string text)
        {
            var screen = "";
            for (var i = 0; i < 40 && !screen.Contains(text); i++) screen = app.Run("wait 250") + app.Run("show");
            return screen;
        }

        /// <summary>
        /// pool lets a test supply a different pool answer; null keeps the default Pool. The
        /// configuration carries the two slots and a roster holding Allen.
        /// </summary>
        static AppRun Weekly(string pool = null) => OpenTeam("\"WeeklyChallengeLeague\":true", "\"WeeklyChallengeLeague\":true",
            ("WeeklyContest/GetWeeklyContestConfiguration", Ok("{\"StartingLineupSlots\":" + Slots + ",\"TeamRoster\":[" + Allen + "]}")),
            ("WeeklyContest/GetTeamRoster", Ok("[" + Allen + "]")),
            ("WeeklyContest/GetWeeklyContestFilteredPlayerPool", pool ?? Pool));

        /// <summary>
        /// teamsInPool becomes NumTeamsInPlayerPool. The last test passes 0 to reach the
        /// not-yet-populated message. The exit button is answered as hidden.
        /// </summary>
        static AppRun Playoff(int teamsInPool = 12) => OpenTeam("\"PlayoffChallengeLeague\":true", "\"PlayoffChallengeLeague\":true",
            ("PlayoffChallenge/GetPlayoffChallengeConfiguration", Ok("{\"NumTeamsInPlayerPool\":" + teamsInPool + ",\"StartingLineupSlots\":" + Slots + ",\"TeamRoster\":[" + Allen + "]}")),
            ("PlayoffChallenge/AllowUsersToExitLeague", Ok("{\"DisplayExitButton\":false}")),
            ("WeeklyContest/GetTeamRoster", Ok("[" + Allen + "]")),
            ("PlayoffChallenge/GetPlayoffChallengeFilteredPlayerPool", Pool));

        [Fact]
        public void Weekly_lineup_adds_a_searched_player_and_removes_one()
        {
            using var app = Weekly();
            // Removing "\r" lets the two-row expectation, written with "\n", match on platforms
            // that end lines with CRLF. Each row shows the slot, initial and last name, position,
            // NFL team, points and its icon.
            Assert.Contains("- [QB] | J. Allen | QB | BUF | 12.5 | [icon_delete.png]\n    - [RB] | Empty | [icon_add.png]", ShowUntil(app, "J. Allen").Replace("\r", ""));

            // Only the empty RB row carries icon_add.png here, so the tap opens the add page for
            // RB.
            app.Run("tap icon_add.png");
            ShowUntil(app, "S. Barkley");
            app.Run($"type {Search} henry");
            Assert.DoesNotContain("S. Barkley", app.Run("show"));
            // The pool request is filtered by the slot's position, RB, not by the search text.
            Assert.Contains("\"positionCodeFilter\": \"RB\"", app.LastRequest("WeeklyContest/GetWeeklyContestFilteredPlayerPool"));

            // resultCode 1 marks the add as accepted. The roster answer that follows holds both
            // players, so the RB row fills.
            app.Answer(("WeeklyContest/AddPlayerToRoster", Ok("null", resultCode: 1)), ("WeeklyContest/GetTeamRoster", Ok("[" + Allen + "," + Henry + "]")));
            app.Run("tap ADD");
            // The body pairs Henry's id P2 with the RB slot the add page was opened from.
            Assert.Equal("{\"dbID\": \"FF_D1\",\"sessionID\": \"S1\",\"ltuid\": \"LT9\",\"playerID\": \"P2\",\"startingPositionCategory\": \"RB\"}", app.LastRequest("WeeklyContest/AddPlayerToRoster"));
            Assert.Contains("- [RB] | D. Henry | RB | BAL", ShowUntil(app, "D. Henry"));

            // After the removal the roster holds only Henry, so the QB row goes back to Empty.
            app.Answer(("WeeklyContest/RemovePlayerFromRoster", Ok("null", resultCode: 1)), ("WeeklyContest/GetTeamRoster", Ok("[" + Henry + "]")));
            app.Run("tap icon_delete.png");
            // With both rows filled, the delete tap lands on Allen's row, as the P1 in the request
            // shows.
            Assert.Contains("\"playerID\": \"P1\"", app.LastRequest("WeeklyContest/RemovePlayerFromRoster"));
            Assert.Contains("- [QB] | Empty", ShowUntil(app, "[QB] | Empty"));
        }

        [Fact]
        public void Playoff_lineup_adds_a_searched_player_from_its_pool_and_removes_one()
        {
            using var app = Playoff();
            Assert.Contains("- [QB] | J. Allen | QB | BUF | 12.5 | [icon_delete.png]", ShowUntil(app, "J. Allen"));

            app.Run("tap icon_add.png");
            ShowUntil(app, "S. Barkley");
            app.Run($"type {Search} henry");
            Assert.DoesNotContain("S. Barkley", app.Run("show"));

            // The playoff GetTeamRoster answer is an object holding RostersLocked and TeamRoster,
            // not the bare array the weekly roster uses.
            app.Answer(("PlayoffChallenge/AddPlayerToRoster", Ok("null", resultCode: 1)),
                ("PlayoffChallenge/GetTeamRoster", Ok("{\"RostersLocked\":false,\"TeamRoster\":[" + Allen + "," + Henry + "]}")));
            app.Run("tap ADD");
            // The add body has the same shape as the weekly one and names P2 for the RB slot.
            Assert.Equal("{\"dbID\": \"FF_D1\",\"sessionID\": \"S1\",\"ltuid\": \"LT9\",\"playerID\": \"P2\",\"startingPositionCategory\": \"RB\"}", app.LastRequest("PlayoffChallenge/AddPlayerToRoster"));
            Assert.Contains("- [RB] | D. Henry | RB | BAL", ShowUntil(app, "D. Henry"));

            app.Answer(("PlayoffChallenge/RemovePlayerFromRoster", Ok("null", resultCode: 1)),
                ("PlayoffChallenge/GetTeamRoster", Ok("{\"RostersLocked\":false,\"TeamRoster\":[" + Henry + "]}")));
            app.Run("tap icon_delete.png");
            Assert.Contains("\"playerID\": \"P1\"", app.LastRequest("PlayoffChallenge/RemovePlayerFromRoster"));
            Assert.Contains("- [QB] | Empty", ShowUntil(app, "[QB] | Empty"));
        }

        [Fact]
        public void Playoff_lineup_exports_to_the_ticked_team()
        {
            // OtherTeamsForRosterImportExport is true so that the export button is offered. The
            // user's teams are the open team LT9 and LT8, Eight Ball.
            using var app = OpenTeam("\"PlayoffChallengeLeague\":true", "\"PlayoffChallengeLeague\":true",
                ("PlayoffChallenge/GetPlayoffChallengeConfiguration", Ok("{\"NumTeamsInPlayerPool\":12,\"OtherTeamsForRosterImportExport\":true,\"StartingLineupSlots\":" + Slots + ",\"TeamRoster\":[" + Allen + "]}")),
                ("PlayoffChallenge/GetTeamsForUser", Ok("[{\"LTUID\":\"LT9\",\"TeamName\":\"Nine Lives\"},{\"LTUID\":\"LT8\",\"TeamName\":\"Eight Ball\",\"ContestShortName\":\"PC\",\"EntryFee\":10}]")));
            ShowUntil(app, "J. Allen");
            app.Run("tap EXPORT LINEUP");
            // The row label is built from the team name, ContestShortName and EntryFee: "Eight
            // Ball (PC $10)".
            Assert.Contains("- Eight Ball (PC $10) | checkbox: unchecked", ShowUntil(app, "Eight Ball"));
            Assert.Contains("alert: Roster Export Failed — Select at least one team to export the lineup to", app.Run("tap Export Lineup"));
            app.Run("answer OK");
            Assert.Null(app.LastRequest("PlayoffChallenge/ExportRoster"));

            app.Run("tap Eight Ball (PC $10)");
            // This answer is a raw body with Status false, not passed through Ok. Its Message is
            // shown in the failure alert.
            app.Answer(("PlayoffChallenge/ExportRoster", "{\"Status\":false,\"Message\":\"Eight Ball is locked.\"}"));
            app.Run("tap Export Lineup");
            // The export asks for confirmation first, and only "answer Yes" sends the request.
            Assert.Contains("alert: Roster Export Failed — Eight Ball is locked.", app.Run("answer Yes"));
            app.Run("answer OK");
            // After a refusal, the popup stays open so the choice can be retried.
            Assert.Contains("popup: ExportLineupPopup", app.Run("show"));

            app.Answer(("PlayoffChallenge/ExportRoster", Ok("null")));
            // The confirm text counts the ticked teams, here 1.
            Assert.Contains("the 1 selected teams?", app.Run("tap Export Lineup"));
            Assert.Contains("alert: Success — Export Roster Completed.", app.Run("answer Yes"));
            // The destination list holds LT8, while ltuid and the source are both the open team
            // LT9.
            Assert.Equal("{\"sessionID\": \"S1\",\"ltuid\": \"LT9\",\"sourceLTUIDForExport\": \"LT9\",\"destinationLTUIDListForExport\": \"LT8\"}", app.LastRequest("PlayoffChallenge/ExportRoster"));
        }

        [Fact]
        public void A_refused_import_says_so_and_keeps_the_popup_open()
        {
            // The import refusal is registered from the start as a raw Status false body.
            using var app = OpenTeam("\"PlayoffChallengeLeague\":true", "\"PlayoffChallengeLeague\":true",
                ("PlayoffChallenge/GetPlayoffChallengeConfiguration", Ok("{\"NumTeamsInPlayerPool\":12,\"OtherTeamsForRosterImportExport\":true,\"StartingLineupSlots\":" + Slots + ",\"TeamRoster\":[" + Allen + "]}")),
                ("PlayoffChallenge/GetTeamsForUser", Ok("[{\"LTUID\":\"LT9\",\"TeamName\":\"Nine Lives\"},{\"LTUID\":\"LT8\",\"TeamName\":\"Eight Ball\"}]")),
                ("PlayoffChallenge/ImportRoster", "{\"Status\":false,\"Message\":\"Eight Ball has no lineup.\"}"));
            ShowUntil(app, "J. Allen");
            app.Run("tap IMPORT LINEUP");
            ShowUntil(app, "Eight Ball");
            // No team is tapped before IMPORT, yet the request names LT8 as the source.
            app.Run("tap IMPORT");
            Assert.Contains("alert: Roster Import Failed — Eight Ball has no lineup.", app.Run("answer Yes"));
            Assert.Contains("\"sourceLTUIDForImport\": \"LT8\"", app.LastRequest("PlayoffChallenge/ImportRoster"));
            app.Run("answer OK");
            Assert.Contains("popup: ImportLineupPopup", app.Run("show"));
        }

        [Fact]
        public void PlayerOne_lineup_shows_the_team_moves_a_player_and_opens_one()
        {
            // A PlayerOne league answers a theme and a lineup with one starter (L. Jackson, QB)
            // and one bench player (B. Robinson, RB).
            using var app = OpenTeam("\"PlayerOneLeague\":true", "\"PlayerOneLeague\":true",
                ("PlayerOne/GetThemeForLeague", Ok("{\"CssName\":\"classic\",\"Color1\":\"#102040\",\"Color2\":\"#203060\",\"Color3\":\"#304080\",\"Color4\":\"#4050A0\"}")),
                ("Team/GetTeamLineup", Ok("{\"Starters\":[{\"SlotLabel\":\"QB\",\"Player\":{\"PlayerID\":\"P8\",\"FirstInitialAndLastName\":\"L. Jackson\",\"Position\":\"QB\",\"NFLTeam\":\"BAL\",\"ProjectedFantasyPoints\":25.3}}],"
                    + "\"BenchPlayers\":[{\"PlayerID\":\"P10\",\"FirstInitialAndLastName\":\"B. Robinson\",\"Position\":\"RB\",\"NFLTeam\":\"ATL\"}]}")));
            var screen = ShowUntil(app, "B. Robinson");
            Assert.Contains("| QB | L. Jackson | QB | BAL |", screen);
            // superflexLeague reads "False" with a capital F, which is how a C# bool turns into a
            // string.
            Assert.Equal("{\"leagueID\": \"901\",\"teamID\": \"91\",\"nflWeek\": \"3\",\"superflexLeague\": \"False\"}", app.LastRequest("Team/GetTeamLineup"));

            // The bench player moves into the open RB slot, and the lineup is shown again.
            app.Answer(("Team/GetTeamLineupSwapActions", Ok("{\"Starter\":false,\"PlayerForAction\":{\"PlayerID\":\"P10\"},\"LineupActions\":[{\"ActionType\":2,\"TargetPlayer\":{\"PlayerID\":\"\"},\"TargetStartingSlot\":{\"SlotLabel\":\"RB\"}}]}")),
                ("Team/ExecuteLineupAction2026", Ok("true")));
            Assert.Contains("-> EditLineupMovePlayerPage", app.Run("tap RB"));
            // The RB tap asks for swap actions for P10, the bench player.
            Assert.Contains("\"playerID\": \"P10\"", app.LastRequest("Team/GetTeamLineupSwapActions"));
            Assert.Contains("label: Move to Open RB slot", app.Run("show"));
            Assert.Contains("-> SetLineupPlayerOnePage", app.Run("tap HERE"));
            // actionPlayerIsStarter comes from Starter:false, and playerIDSwappingWith stays empty
            // because the target player id is empty.
            Assert.Equal("{\"sessionID\": \"S1\",\"ltuid\": \"LT9\",\"playerID\": \"P10\",\"actionType\": \"2\",\"actionPlayerIsStarter\": \"False\",\"targetSlotLabel\": \"RB\",\"playerIDSwappingWith\": \"\"}",
                app.LastRequest("Team/ExecuteLineupAction2026"));
            ShowUntil(app, "L. Jackson");

            app.Run("tap L. Jackson");
            // Tapping a starter asks for that player's card by league and player id.
            Assert.Equal("{\"leagueID\": \"901\",\"playerID\": \"P8\"}", app.LastRequest("Team/GetPlayerCard"));
        }

        [Fact]
        public void PlayerOne_lineup_that_does_not_load_says_so()
        {
            // No answer is set for Team/GetTeamLineup, so the lineup load does not succeed and the
            // page raises the error alert.
            using var app = OpenTeam("\"PlayerOneLeague\":true", "\"PlayerOneLeague\":true",
                ("PlayerOne/GetThemeForLeague", Ok("{\"CssName\":\"classic\",\"Color1\":\"#102040\",\"Color2\":\"#203060\",\"Color3\":\"#304080\",\"Color4\":\"#4050A0\"}")));
            Assert.Contains("alert: Error — The roster could not be loaded. Please try again.", ShowUntil(app, "alert:"));
        }

        [Fact]
        public void A_refused_add_shows_the_servers_message_and_stays_on_the_pool()
        {
            using var app = Weekly();
            ShowUntil(app, "J. Allen");
            app.Run("tap icon_add.png");
            ShowUntil(app, "D. Henry");
            // resultCode 0 marks the add as refused, and the message is the server's reason that
            // the page must show.
            app.Answer(("WeeklyContest/AddPlayerToRoster", Ok("null", resultCode: 0, message: "Only one player per NFL team.")));
            // The outputs of tap, wait and show are joined, so the alert and the page name are
            // found in whichever step printed them.
            var output = app.Run("tap ADD") + app.Run("wait 500") + app.Run("show");
            Assert.Contains("Only one player per NFL team.", output);
            Assert.Contains("WeeklyGameAddPlayerPage", output);
        }

        [Fact]
        public void Playoff_add_before_the_pool_is_set_says_so_and_stays()
        {
            using var app = Playoff(teamsInPool: 0);
            ShowUntil(app, "J. Allen");
            var output = app.Run("tap icon_add.png") + app.Run("wait 300") + app.Run("show");
            Assert.Contains("The player pool will be populated once playoff teams are finalized at the end of week 18.", output);
            Assert.Contains("page: PlayoffChallengeSetLineupPage", output);
            Assert.Null(app.LastRequest("PlayoffChallenge/GetPlayoffChallengeFilteredPlayerPool"));
        }
    }
}
