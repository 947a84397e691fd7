/*
 * Drives the app end to end through a scripted AppRun. Each test gives canned JSON answers for the
 * server endpoints the screens call, starts signed in, and taps from My Teams to a scoreboard or
 * playoffs page. It then checks the rendered screen text and the request bodies the app sent. The
 * constants and builders produce those answers. OpenFromMyTeams registers all of them and does the
 * navigation, so later app.Answer calls only swap the answers a step needs. Team IDs, scores and
 * playoff codes are picked so each assertion traces back to one field of one answer.
 */
using CALMEDOR.Communications;
using CALMEDOR.ViewModels;
using Xunit;

namespace CALMEDOR.Tests
{
    /// <summary>Scoreboards (matchup, chop, PlayerOne) and the playoff brackets.</summary>
    public class ScoreboardTests
    {
        /// <summary>
        /// One head-to-head team, team 11 in league 101, which every scoreboard request below
        /// carries as teamID 11. The weekly-challenge test rewrites the exact
        /// "HeadToHeadLeague":true substring, so it must stay spelled as it is.
        /// </summary>
        const string MyTeams = """
            {"Status":true,"Data":{"MAUIAppVersion":0,"DisplayCarousel":false,"PresentTargetedMobilePopup":false,
             "Filters":[{"MyTeamsLeagueFilterID":9,"FilterValue":true},{"MyTeamsLeagueFilterID":10,"FilterValue":true}],
             "Teams":[{"LeagueID":101,"UsersTeamID":11,"LTUID":"L101T11","LeagueName":"Main Event 101","UsersTeamName":"Gridiron Kings","CALMEDORLeagueTypeID":1,"DraftCurrState":3,"HeadToHeadLeague":true}]}}
            """;

        /// <summary>
        /// Only the playoffs code varies, and it decides which bracket page Playoffs opens: 4T2W,
        /// 6T3W, DYNCON or VP6T3W. An empty code gives the no-playoffs message.
        /// </summary>
        static string Nav(string playoffsCode) => AppRun.Ok($$"""
            [{"LTUID":"L101T11","LeagueID":101,"UsersTeamID":11,"LeagueName":"Main Event 101","NavLeagueTeamDescription":"Main Event 101 - Gridiron Kings","PlayoffsConfigCode":"{{playoffsCode}}"}]
            """);

        /// <summary>
        /// The same week fills both viewing fields, and the PlayoffsConfigCode here stays 4T2W
        /// whatever Nav says. The tests swap this answer to change the shown week, for example
        /// Status(2) before tapping PreviousWeek from week 3.
        /// </summary>
        static string Status(int week) => AppRun.Ok($$"""
            {"PlayoffsConfigCode":"4T2W","TeamInH2HMatchup":true,"LeagueStartNFLWeek":1,"LeagueLastNFLWeekIncludingPlayoffsAndContestChampionships":17,"ViewingNFLWeek":{{week}},"ViewingLeagueWeek":{{week}}}
            """);

        /// <summary>
        /// Returns a bare JSON object, not wrapped by AppRun.Ok, because Matchup splices it into a
        /// slot. The game is fixed as nflTeam 31 against MIA 10, so the asserted rows read "BUF 31
        /// MIA 10" from the home player.
        /// </summary>
        static string Player(int teamID, string name, string nflTeam, decimal points, string gameStatus = "F") =>
            $$"""{"TeamID":{{teamID}},"Position":"QB","NFLTeam":"{{nflTeam}}","FirstInitialAndLastName":"{{name}}","FantasyPoints":{{points}},"StatsText":"2 TD","GameStatus":"{{gameStatus}}","Locked":true,"GameHomeTeam":"{{nflTeam}}","GameVisitorTeam":"MIA","GameHomeTeamScore":31,"GameVisitorScore":10}""";

        /// <summary>
        /// The home side is always team 11 and the away side team 12, with projections of 110.4 and
        /// 99.1. Only the names, totals and QB names vary. The home QB scores 24.3 and the away QB
        /// 19.8, so a row can be matched as "home | 24.3 | 2 TD | ... | 19.8 | away". homeQBStatus
        /// lets a test give the two sides different game statuses.
        /// </summary>
        static string Matchup(string home, decimal homePoints, string away, decimal awayPoints, string homeQB, string awayQB, string homeQBStatus = "F") => AppRun.Ok($$"""
            {"HomeTeamID":11,"HomeTeamName":"{{home}}","HomeTeamProjectedFantasyPoints":110.4,"HomeTeamFantasyPoints":{{homePoints}},
             "AwayTeamID":12,"AwayTeamName":"{{away}}","AwayTeamProjectedFantasyPoints":99.1,"AwayTeamFantasyPoints":{{awayPoints}},
             "StartingSlots":[{"SlotLabel":"QB","Team1Player":{{Player(11, homeQB, "BUF", 24.3m, homeQBStatus)}},"Team2Player":{{Player(12, awayQB, "PHI", 19.8m)}}}],"BenchSlots":[]}
            """);

        /// <summary>
        /// Two pairings for the Team Scores list. Tapping Red Zone Raiders, team 13 with 88.2, is
        /// expected to request that team's matchup with teamID 13.
        /// </summary>
        const string AllMatchups = """
            {"Status":true,"Data":[{"HomeTeamID":11,"HomeTeamName":"Gridiron Kings","HomeTeamFantasyPoints":102.5,"AwayTeamID":12,"AwayTeamName":"Blitz Brigade","AwayTeamFantasyPoints":98.0},
             {"HomeTeamID":13,"HomeTeamName":"Red Zone Raiders","HomeTeamFantasyPoints":88.2,"AwayTeamID":14,"AwayTeamName":"Hail Mary Heroes","AwayTeamFantasyPoints":91.7}]}
            """;

        /// <summary>
        /// Match 3 is the only one with a winner: 11 beats 12, 121.4 to 97.2. The 4T2W page shows
        /// it as the championship with scores, and the undecided match 4 as third place without
        /// scores. In the championship leaderboard, team 11 has "Q" instead of points; DYNCON and
        /// VP6T3W list it as auto-qualified, and the other two teams with their points.
        /// </summary>
        const string Playoffs = """
            {"Status":true,"Data":{"PlayoffsMatches":[
              {"MatchNumber":1,"Team1TeamID":11,"Team2TeamID":14,"Team1TeamName":"Gridiron Kings","Team2TeamName":"Hail Mary Heroes"},
              {"MatchNumber":2,"Team1TeamID":12,"Team2TeamID":13,"Team1TeamName":"Blitz Brigade","Team2TeamName":"Red Zone Raiders"},
              {"MatchNumber":3,"Team1TeamID":11,"Team2TeamID":12,"Team1TeamName":"Gridiron Kings","Team2TeamName":"Blitz Brigade","WinningTeamID":11,"WinningTeamTotalPoints":121.4,"LosingTeamTotalPoints":97.2},
              {"MatchNumber":4,"Team1TeamID":14,"Team2TeamID":13,"Team1TeamName":"Hail Mary Heroes","Team2TeamName":"Red Zone Raiders"}],
             "ChampionshipBracketLeaderboard":[
              {"TeamID":11,"TeamName":"Gridiron Kings","WK15Points_VPLeagueLeaderboard":"Q"},
              {"TeamID":12,"TeamName":"Blitz Brigade","WK15Points_VPLeagueLeaderboard":"131.2"},
              {"TeamID":13,"TeamName":"Red Zone Raiders","WK15Points_VPLeagueLeaderboard":"118.6"}],
             "ConsolationBracketLeaderboard":[]}}
            """;

        /// <summary>
        /// From My Teams, opens the team, then taps its lineup page's Live Scoring (and Playoffs); the
        /// chop and PlayerOne scoreboards open from the league chat's Scores, by the league's flag.
        /// </summary>
        static AppRun OpenFromMyTeams(string route, string playoffsCode = "4T2W", int nflWeek = 3)
        {
            // Picks at most one league-type flag for the league-details JSON. The trailing comma
            // lets it sit before "Teams", and the empty string keeps the JSON valid for the plain
            // scoreboard and playoffs routes.
            var leagueFlag = route == "scoreboardchoppage" ? "\"ChopLeague\":true," : route == "scoreboardplayeronepage" ? "\"PlayerOneLeague\":true," : "";
            // Answers for every call on the way from My Teams to the target page. The chat and
            // PlayerOne theme answers are only reached on the flagged routes.
            var app = new AppRun(("Team/GetMyTeams", MyTeams), ("Team/GetSiteMessagesForMobileVM", """{"Status":true,"Data":[]}"""),
                ("Account/GetMobileBannerAdsForCarousel", """{"Status":true,"Data":[]}"""), ("Account/GetUserAccountBalance", AppRun.Ok("125.5")),
                ("Team/GetUsersTeamsForNav", Nav(playoffsCode)),
                ("Team/GetLeagueDetailsVMForMobile", AppRun.Ok($$"""{"LeagueID":101,"CALMEDORLeagueTypeID":1,{{leagueFlag}}"Teams":[{"TeamID":11,"TeamName":"Gridiron Kings"},{"TeamID":12,"TeamName":"Blitz Brigade"}]}""")),
                ("Chat/GetLeagueChatVM", AppRun.Ok("""{"LeagueChatChannel":{"ChatChannelID":500,"LeagueChannel":true,"ParticipantsList":"Main Event 101 League Chat"},"DirectMessageChannels":[]}""")),
                ("Chat/GetLastPostedMessageForUsersChatChannels", AppRun.Ok("[]")),
                ("Chat/CheckForUnreadLeagueChatMessage", """{"Status":true,"Data":false}"""),
                ("Team/GetTeamScoreboardStatusForWeek", Status(nflWeek)),
                ("Team/GetMatchupScoreboard", Matchup("Gridiron Kings", 102.5m, "Blitz Brigade", 98m, "J. Allen", "J. Hurts")),
                ("Team/GetAllMatchupScores", AllMatchups), ("Team/GetLeaguePlayoffsVM", Playoffs),
                ("PlayerOne/GetThemeForLeague", AppRun.Ok("""{"CssName":"gridiron","Color1":"#102040","Color2":"#203060","Color3":"#304080","Color4":"#4050A0"}""")));
            app.Start(loggedIn: true);
            // Set after Start. The scoreboard requests then carry this as weekNum: 3 by default,
            // 15 in the playoff tests.
            SiteSettings.NFLWeek = nflWeek;
            app.Run("show");
            app.Run("tap Gridiron Kings");
            // Chop and PlayerOne leagues reach their scoreboards through the league chat's Scores
            // tab, not Live Scoring, so the method returns there without the Playoffs step.
            if (leagueFlag != "")
            {
                app.Run("tap Chat");
                app.Run("tap Scores");
                return app;
            }
            app.Run("tap Live Scoring");
            // Only the playoffs4t2wpage route goes on to Playoffs, and it keeps the default week
            // 3, which the last test needs for its not-yet-available message.
            if (route == "playoffs4t2wpage") app.Run("tap Playoffs");
            return app;
        }

        [Fact]
        public void Scoreboard_shows_both_teams_and_switches_week_and_matchup()
        {
            using var app = OpenFromMyTeams("scoreboardpage");
            var screen = app.Run("show");
            // The order is home name, home projection, home total, then the same for the away
            // side. The 110.4 and 99.1 are Matchup's fixed projections, and the 102.5 and 98 are
            // the totals passed in.
            Assert.Contains("label: Gridiron Kings\n  label: 110.4\n  label: 102.5\n  label: Blitz Brigade\n  label: 99.1\n  label: 98", screen.Replace("\r", ""));
            Assert.Contains("J. Allen | 24.3 | 2 TD | BUF 31  MIA 10 | F | 19.8 | J. Hurts", screen);
            Assert.Equal("{\"leagueID\": \"101\",\"weekNum\": \"3\",\"teamID\": \"11\"}", app.LastRequest("Team/GetMatchupScoreboard"));

            // The new answers go in before the tap because the tap is what triggers the status and
            // matchup requests; Status(2) moves the page to week 2.
            app.Answer(("Team/GetTeamScoreboardStatusForWeek", Status(2)), ("Team/GetMatchupScoreboard", Matchup("Gridiron Kings", 87.1m, "Red Zone Raiders", 90.4m, "P. Mahomes", "L. Jackson")));
            app.Run("tap PreviousWeek");
            screen = app.Run("show");
            Assert.Equal("{\"leagueID\": \"101\",\"weekNum\": \"2\",\"teamID\": \"11\"}", app.LastRequest("Team/GetMatchupScoreboard"));
            Assert.Contains("label: 2\n", screen.Replace("\r", ""));
            Assert.Contains("P. Mahomes", screen);

            // Team Scores lists AllMatchups. Picking a team keeps the week chosen earlier (2) and
            // switches teamID to the tapped team, 13.
            app.Run("tap Team Scores");
            Assert.Contains("Red Zone Raiders | (0-0) | 88.2", app.Run("show"));
            app.Answer(("Team/GetMatchupScoreboard", Matchup("Red Zone Raiders", 88.2m, "Hail Mary Heroes", 91.7m, "T. Brady", "D. Prescott")));
            app.Run("tap Red Zone Raiders");
            Assert.Equal("{\"leagueID\": \"101\",\"weekNum\": \"2\",\"teamID\": \"13\"}", app.LastRequest("Team/GetMatchupScoreboard"));
            Assert.Contains("T. Brady | 24.3 | 2 TD | BUF 31  MIA 10 | F | 19.8 | D. Prescott", app.Run("show"));
        }

        [Fact]
        public void Each_side_of_a_starting_slot_takes_the_colour_of_its_own_players_game()
        {
            using var app = OpenFromMyTeams("scoreboardpage");
            // "Final" for the home QB against the default "F" for the away QB makes the two
            // players' status colours differ, which the next assertions rely on.
            app.Answer(("Team/GetTeamScoreboardStatusForWeek", Status(2)), ("Team/GetMatchupScoreboard", Matchup("Gridiron Kings", 102.5m, "Blitz Brigade", 98m, "J. Allen", "J. Hurts", homeQBStatus: "Final")));
            app.Run("tap PreviousWeek");
            var page = Shell.Current.CurrentPage;
            var slot = ((ScoreboardPageViewModel)page.BindingContext).MatchupScoreboardVMInstance.StartingSlots[0];
            // Builds one row from the page's starting-slot template and binds it straight to the
            // first slot. This checks the template's bindings per side, independent of the rest of
            // the page.
            var row = (View)((DataTemplate)page.Resources["ScoreboardStartingSlotTemplate"]).CreateContent();
            row.BindingContext = slot;
            var labels = row.GetVisualTreeDescendants().OfType<Label>().ToList();
            Assert.NotEqual(slot.Team1Player.GameStatusTextColor, slot.Team2Player.GameStatusTextColor);
            Assert.Equal(slot.Team1Player.GameStatusTextColor, labels.Single(l => l.Text == "J. Allen").TextColor);
            // Both the away name and the away points take Team2's colour, not Team1's.
            Assert.All(labels.Where(l => l.Text == "J. Hurts" || l.Text == "19.8"), l => Assert.Equal(slot.Team2Player.GameStatusTextColor, l.TextColor));
        }

        [Fact]
        public void Weekly_challenge_scoreboard_opens_on_week_1()
        {
            // Turns the team into a weekly-challenge league by rewriting its flag, and answers the
            // WeeklyContest calls its team page makes. Nav("") gives no playoffs code.
            using var app = new AppRun(("Team/GetMyTeams", MyTeams.Replace("\"HeadToHeadLeague\":true", "\"WeeklyChallengeLeague\":true")),
                ("Team/GetSiteMessagesForMobileVM", """{"Status":true,"Data":[]}"""), ("Account/GetMobileBannerAdsForCarousel", """{"Status":true,"Data":[]}"""),
                ("Account/GetUserAccountBalance", AppRun.Ok("125.5")), ("Team/GetUsersTeamsForNav", Nav("")),
                ("Team/GetLeagueDetailsVMForMobile", AppRun.Ok("""{"LeagueID":101,"WeeklyChallengeLeague":true,"Teams":[{"TeamID":11,"TeamName":"Gridiron Kings"}]}""")),
                ("WeeklyContest/GetWeeklyContestConfiguration", AppRun.Ok("""{"StartingLineupSlots":[],"TeamRoster":[]}""")), ("WeeklyContest/GetTeamRoster", AppRun.Ok("[]")),
                ("Chat/CheckForUnreadLeagueChatMessage", """{"Status":true,"Data":false}"""), ("Team/GetTeamScoreboardStatusForWeek", Status(1)),
                ("Team/GetMatchupScoreboard", Matchup("Gridiron Kings", 102.5m, "Blitz Brigade", 98m, "J. Allen", "J. Hurts")));
            app.Start(loggedIn: true);
            SiteSettings.NFLWeek = 3;
            app.Run("show");
            app.Run("tap Gridiron Kings");
            app.Run("tap Scores");
            Assert.Contains("page: ScoreboardPage", app.Run("show"));
            // The current week is set to 3 above, yet the first status request asks for week 1.
            Assert.Equal("{\"leagueID\": \"101\",\"weekNum\": \"1\",\"teamID\": \"11\"}", app.LastRequest("Team/GetTeamScoreboardStatusForWeek"));
        }

        [Fact]
        public void Scoreboard_refresh_timer_updates_scores_and_stops_when_the_app_sleeps()
        {
            using var app = OpenFromMyTeams("scoreboardpage");
            app.Answer(("Team/GetMatchupScoreboard", Matchup("Gridiron Kings", 110.7m, "Blitz Brigade", 98m, "J. Allen", "J. Hurts")));
            // Waits 31000 ms of app time, so a timed refresh picks up the 110.7 answer.
            app.Run("wait 31000");
            Assert.Contains("label: 110.7", app.Run("show"));

            app.Run("sleep");
            // Counts the matchup requests made up to the sleep. A further 31000 ms wait must add
            // none, and the new 120.1 answer must not appear.
            var refreshes = app.Requests().Count(r => r.Contains("/Team/GetMatchupScoreboard "));
            app.Answer(("Team/GetMatchupScoreboard", Matchup("Gridiron Kings", 120.1m, "Blitz Brigade", 98m, "J. Allen", "J. Hurts")));
            app.Run("wait 31000");
            Assert.Equal(refreshes, app.Requests().Count(r => r.Contains("/Team/GetMatchupScoreboard ")));
            Assert.DoesNotContain("120.1", app.Run("show"));

            // After resume, the next wait refreshes again and 120.1 shows.
            app.Run("resume");
            app.Run("wait 31000");
            Assert.Contains("label: 120.1", app.Run("show"));
        }

        [Fact]
        public void Scoreboard_playoffs_of_a_league_without_playoffs_says_so()
        {
            // An empty playoffs code makes the Playoffs tab show the no-playoffs message instead
            // of a bracket.
            using var app = OpenFromMyTeams("scoreboardpage", playoffsCode: "");
            app.Run("tap Playoffs");
            Assert.Contains("This league does not have playoffs", app.Run("show"));
        }

        [Fact]
        public void Chop_scoreboard_shows_the_league_scores()
        {
            using var app = OpenFromMyTeams("scoreboardchoppage");
            // The chop row shows 25 for the home QB's 24.3 in the answer. The page also asks for
            // all matchup scores for the same league and week.
            Assert.Contains("QB | J. Allen | BUF | F | 25", app.Run("show"));
            Assert.Equal("{\"leagueID\": \"101\",\"weekNum\": \"3\",\"teamID\": \"11\"}", app.LastRequest("Team/GetMatchupScoreboard"));
            Assert.Contains("\"leagueID\": \"101\",\"weekNum\": \"3\"", app.LastRequest("Team/GetAllMatchupScores"));
        }

        [Fact]
        public void PlayerOne_scoreboard_shows_the_league_scores_in_its_theme()
        {
            using var app = OpenFromMyTeams("scoreboardplayeronepage");
            var screen = app.Run("show");
            Assert.Contains("label: 102.5", screen);
            // The PlayerOne page prints points with two decimals, so 24.3 shows as 24.30. The
            // theme request sends only the session and league IDs.
            Assert.Contains("QB | J. Allen BUF | 2 TD | F | 24.30", screen);
            Assert.Equal("{\"sessionID\": \"S1\",\"leagueID\": \"101\"}", app.LastRequest("PlayerOne/GetThemeForLeague"));

            app.Run("tap ShowTeamScoresModeCommand");
            // In team-scores mode each row carries two more columns, both 0, before the 88.2
            // total.
            Assert.Contains("- Red Zone Raiders | (0-0) | 0 | 0 | 88.2", app.Run("show"));
            app.Answer(("Team/GetMatchupScoreboard", Matchup("Red Zone Raiders", 88.2m, "Hail Mary Heroes", 91.7m, "T. Brady", "D. Prescott")));
            app.Run("tap Red Zone Raiders");
            Assert.Equal("{\"leagueID\": \"101\",\"weekNum\": \"3\",\"teamID\": \"13\"}", app.LastRequest("Team/GetMatchupScoreboard"));
            Assert.Contains("QB | T. Brady BUF | 2 TD | F | 24.30", app.Run("show"));
        }

        [Fact]
        public void Playoffs_4T2W_shows_the_final_round_and_a_matchup_opens_its_scoreboard()
        {
            using var app = OpenFromMyTeams("scoreboardpage", nflWeek: 15);
            app.Run("tap Playoffs");
            var screen = app.Run("show");
            // Only match 3 has a winner, so only the championship line shows points.
            Assert.Contains("label: CHAMPIONSHIP\n  tap area: Gridiron Kings | 121.4 | Blitz Brigade | 97.2", screen.Replace("\r", ""));
            Assert.Contains("label: 3RD PLACE\n  tap area: Hail Mary Heroes | Red Zone Raiders", screen.Replace("\r", ""));

            app.Run("tap Hail Mary Heroes");
            Assert.Contains("page: ScoreboardPage", app.Run("show"));
            // Tapping team 14 in the 3RD PLACE match opens its scoreboard with week 14, one below
            // the current week 15.
            Assert.Equal("{\"leagueID\": \"101\",\"weekNum\": \"14\",\"teamID\": \"14\"}", app.LastRequest("Team/GetTeamScoreboardStatusForWeek"));
        }

        [Fact]
        public void Playoffs_6T3W_shows_the_matchups_and_the_byes()
        {
            using var app = OpenFromMyTeams("scoreboardpage", playoffsCode: "6T3W", nflWeek: 15);
            app.Run("tap Playoffs");
            var screen = app.Run("show").Replace("\r", "");
            // MATCHUP 1 shows match 2's teams, 12 and 13. Teams 11 and 14 are listed as byes.
            Assert.Contains("label: MATCHUP 1\n  tap area: Blitz Brigade | Red Zone Raiders", screen);
            Assert.Contains("list (2 items):\n    - Gridiron Kings\n    - Hail Mary Heroes", screen);

            app.Run("tap Red Zone Raiders");
            // Tapping Red Zone Raiders, team 13, sends teamID 12: the Team1 of that matchup, not
            // the tapped team.
            Assert.Equal("{\"leagueID\": \"101\",\"weekNum\": \"15\",\"teamID\": \"12\"}", app.LastRequest("Team/GetTeamScoreboardStatusForWeek"));
        }

        [Fact]
        public void Playoffs_DYNCON_shows_the_leaderboard_and_the_consolation_bracket()
        {
            using var app = OpenFromMyTeams("scoreboardpage", playoffsCode: "DYNCON", nflWeek: 15);
            app.Run("tap Playoffs");
            var screen = app.Run("show").Replace("\r", "");
            // The leaderboard list leaves out team 11, whose entry holds "Q", and shows it under
            // the auto-qualified heading.
            Assert.Contains("list (2 items):\n    - Blitz Brigade | 131.2\n    - Red Zone Raiders | 118.6", screen);
            Assert.Contains("label: AUTO-QUALIFIED FOR WEEK 16 AND 17\n  list (1 items):\n    - Gridiron Kings", screen);

            app.Run("tap Consolation");
            // The Consolation tab shows Hail Mary Heroes and Red Zone Raiders, the teams of match
            // 4, and tapping the first sends its own ID, 14.
            Assert.Contains("label: MATCHUP 2\n  tap area: Hail Mary Heroes | Red Zone Raiders", app.Run("show").Replace("\r", ""));
            app.Run("tap Hail Mary Heroes");
            Assert.Equal("{\"leagueID\": \"101\",\"weekNum\": \"15\",\"teamID\": \"14\"}", app.LastRequest("Team/GetTeamScoreboardStatusForWeek"));
        }

        [Fact]
        public void Playoffs_VP6T3W_leaderboard_team_opens_its_scoreboard()
        {
            using var app = OpenFromMyTeams("scoreboardpage", playoffsCode: "VP6T3W", nflWeek: 15);
            app.Run("tap Playoffs");
            var screen = app.Run("show").Replace("\r", "");
            // The VP leaderboard shows the point strings with two decimals (131.2 as 131.20) and
            // marks each team name as tappable.
            Assert.Contains("label: Blitz Brigade [tap]\n  label: 131.20\n  label: Red Zone Raiders [tap]\n  label: 118.60", screen);
            Assert.Contains("label: AUTO-QUALIFIED FOR WEEK 16 AND 17\n  label: Gridiron Kings", screen);

            app.Run("tap Blitz Brigade");
            Assert.Equal("{\"leagueID\": \"101\",\"weekNum\": \"15\",\"teamID\": \"12\"}", app.LastRequest("Team/GetTeamScoreboardStatusForWeek"));
        }

        [Fact]
        public void A_playoff_matchup_before_the_playoffs_says_the_scoreboard_is_not_available()
        {
            // Opened at the default week 3, so a bracket matchup tap gives the week-13 message
            // instead of a scoreboard.
            using var app = OpenFromMyTeams("playoffs4t2wpage");
            app.Run("tap Hail Mary Heroes");
            Assert.Contains("The scoreboard is not available until the league playoffs start in week 13", app.Run("show"));
        }
    }
}
