/*
 * Drives the app's draft screens end to end on a phone run, each test starting from My Teams as a
 * person would. Draft builds an AppRun whose data folder holds a canned server answer for every
 * endpoint the entry screen and draft room load, with the draft state as the one part a test can
 * swap. Tests then overwrite single answers with Answer just before the step whose next fetch
 * should see them. ShowUntil, EnterEntry and EnterRoom move the phone forward and wait for text,
 * and the assertions read the screen dump, request bodies through LastRequest, and counts of draft
 * state polls.
 */
using Xunit;
using static CALMEDOR.Tests.AppRun;

namespace CALMEDOR.Tests
{
    /// <summary>Draft entry and draft room, reached from My Teams as a person would.</summary>
    public class DraftTests
    {
        /// <summary>
        /// Round 1, pick 2, with team 78 on the clock and the user's team 77 next. Tests derive
        /// other states from this text with string Replace, which changes nothing when its fragment
        /// is not found, so each replaced fragment must match this text exactly.
        /// </summary>
        const string DraftState = "{\"DraftState\":1,\"DraftRound\":1,\"DraftRoundPick\":2,\"OnClockTeamID\":78,\"OnClockTeamName\":\"Blue Bears\",\"NextOnClockTeamID\":77,"
            + "\"TimePerPick\":90,\"TimeElapsed\":30,\"LastDraftedLastName\":\"\",\"LastDraftOrderUpdateCounter\":1,\"LastDraftRoomEventID\":0}";

        /// <summary>
        /// Every test gets a fresh AppRun from here. A later Answer for the same endpoint
        /// overwrites its file, so a test can change one answer before Start or between steps.
        /// </summary>
        static AppRun Draft(string draftState = DraftState) => new AppRun(
            ("Account/GetUserAccountBalance", Ok("100")),
            ("Team/GetMyTeams", Ok("{\"Teams\":[{\"LTUID\":\"LT1\",\"LeagueID\":501,\"UsersTeamID\":77,\"LeagueName\":\"Gorilla League\",\"TeamName\":\"Mighty Ducks\",\"DraftCurrState\":0}],\"Filters\":[]}")),
            ("Team/GetSiteMessagesForMobileVM", Ok("[]")),
            ("Account/CheckIfUserHasUnclaimedPrizes", Ok("false")),
            ("Account/GetMobileBannerAdsForCarousel", Ok("[]")),
            ("Team/GetTeamsStateSummaryVMForMobile", Ok("[]")),
            ("Team/GetUsersTeamsForNav", Ok("[{\"LTUID\":\"LT1\",\"LeagueID\":501,\"UsersTeamID\":77,\"NavLeagueTeamDescription\":\"Gorilla League - Mighty Ducks\"}]")),
            ("DraftRoom/GetDraftRoomDoorDetails", Ok("{\"LeagueID\":501,\"LeagueName\":\"Gorilla League\",\"DraftCurrState\":0,\"DraftStateInfo1\":\"Draft starts Sep 1 8:00 PM ET\",\"TeamsAndOwners\":["
                + "{\"TeamID\":77,\"TeamName\":\"Mighty Ducks\",\"TeamIsOwned\":true,\"OwnerDisplayName\":\"duckfan\",\"TeamLogo\":\"d.png\"},"
                + "{\"TeamID\":79,\"TeamName\":\"Open Team\",\"TeamIsOwned\":false,\"TeamLogo\":\"o.png\"}]}")),
            ("DraftRoom/GetDraftRoomDetails", Ok("{\"LeagueID\":501,\"UsersTeamID\":77,\"LeagueName\":\"Gorilla League\",\"DraftOrderNotificationSent\":true,\"DraftStateInfo\":" + draftState + ",\"DraftRankedPlayers\":["
                + "{\"Rank\":1,\"PlayerID\":\"P1\",\"FirstName\":\"Joe\",\"LastName\":\"Runner\",\"Position\":\"RB\",\"NFLTeam\":\"KC\",\"ByeWeek\":\"6\",\"ADP\":1.5,\"FreeAgent\":true},"
                + "{\"Rank\":2,\"PlayerID\":\"P2\",\"FirstName\":\"Sam\",\"LastName\":\"Catcher\",\"Position\":\"WR\",\"NFLTeam\":\"DAL\",\"ByeWeek\":\"7\",\"ADP\":2.5,\"FreeAgent\":true}],\"RosteredPlayers\":[]}")),
            ("DraftRoom/GetLeagueTeams", Ok("[{\"TeamID\":77,\"TeamName\":\"Mighty Ducks\"},{\"TeamID\":78,\"TeamName\":\"Blue Bears\"}]")),
            ("DraftRoom/GetTeamAutoDraftState", Ok("0", resultCode: 1)),
            ("DraftRoom/GetUpcomingDraftPickRosterRequirementsViewModel", Ok("{\"PositionsDrafted\":[]}")),
            ("DraftRoom/GetTeamDraftQueue", Ok("[]")),
            ("DraftRoom/GetDraftOrderVMForDraftRoom", Ok("{\"NumOfPicksTilUsersTeamOnClock\":3,\"UpcomingDraftPicks\":[{\"TeamID\":78,\"DraftRound\":1},{\"TeamID\":77,\"DraftRound\":2}]}")),
            ("DraftRoom/GetDraftState", Ok(draftState)),
            ("DraftRoom/GetRecentDraftRoomEvents", Ok("[]")),
            ("DraftRoom/GetDraftRoomChatMessages", Ok("[{\"TeamName\":\"Blue Bears\",\"MessageText\":\"Good luck all\",\"MessageTypeID\":0}]")),
            ("DraftRoom/GetDraftHistoryForDraftRoom", Ok("[{\"DraftRound\":1,\"DraftRoundPick\":1,\"TeamName\":\"Blue Bears\",\"PlayerID\":\"P9\",\"FirstName\":\"Tom\",\"LastName\":\"Thrower\",\"Position\":\"QB\",\"NFLTeam\":\"BUF\"}]")),
            ("DraftRoom/GetTeamRosterForDraftRoom", Ok("[]")),
            ("DraftRoom/GetTeamRosterSummary", Ok("[]")));

        /// <summary>Runs "show" until the screen holds the text (the app loads in the background).</summary>
        static string ShowUntil(AppRun app, string text)
        {
            // Tries up to 40 times at 250 ms, about ten seconds, and returns the last screen even
            // when the text never showed, leaving the failure to the caller's assertion. The
            // wait's output is kept in front of the show output, so text reported during the wait
            // also counts as a match.
            var screen = "";
            for (var i = 0; i < 40 && !screen.Contains(text); i++) screen = app.Run("wait 250") + app.Run("show");
            return screen;
        }

        /// <summary>
        /// Logs in, waits for the league on My Teams, opens it and returns the entry screen once
        /// its Enter Draft Room button shows.
        /// </summary>
        static string EnterEntry(AppRun app)
        {
            app.Start(loggedIn: true);
            ShowUntil(app, "Gorilla League");
            app.Run("tap Gorilla League");
            return ShowUntil(app, "Enter Draft Room");
        }

        /// <summary>
        /// Joe Runner is the top ranked player, so he shows only once the room's player list has
        /// loaded.
        /// </summary>
        static string EnterRoom(AppRun app)
        {
            EnterEntry(app);
            app.Run("tap Enter Draft Room");
            return ShowUntil(app, "Joe Runner");
        }

        /// <summary>
        /// The trailing space in the prefix matches only the GetDraftState action, not longer
        /// action names that begin with it.
        /// </summary>
        int DraftStatePolls(AppRun app) => app.Requests().Count(r => r.StartsWith("POST /api/DraftRoom/GetDraftState "));

        [Fact]
        public void Draft_entry_shows_the_drafts_state_and_enters_the_room()
        {
            using var app = Draft();
            var screen = EnterEntry(app);
            Assert.Contains("DraftEntryPage \"Gorilla League - Mighty Ducks\"", screen);
            Assert.Contains("label: Draft starts Sep 1 8:00 PM ET", screen);
            Assert.Contains("- Mighty Ducks | duckfan", screen);
            // The door details are asked for with the league id from the My Teams answer, 501,
            // sent as a string.
            Assert.Equal("{\"leagueID\": \"501\"}", app.LastRequest("DraftRoom/GetDraftRoomDoorDetails"));

            app.Run("tap Enter Draft Room");
            Assert.Contains("page: DraftRoomPage", ShowUntil(app, "Joe Runner"));
            // The room details are asked for by the team's LTUID from the same My Teams entry.
            Assert.Equal("{\"ltuid\": \"LT1\"}", app.LastRequest("DraftRoom/GetDraftRoomDetails"));
        }

        [Fact]
        public void Draft_entry_shows_the_teams_when_the_team_list_for_the_header_fails()
        {
            using var app = Draft();
            // Null data for the header's team list must not keep the teams and owners from
            // showing; it is written before Start so the first fetch already gets it.
            app.Answer(("Team/GetUsersTeamsForNav", Ok("null")));
            EnterEntry(app);
            Assert.Contains("- Mighty Ducks | duckfan", ShowUntil(app, "- Mighty Ducks | duckfan"));
        }

        [Fact]
        public void Draft_room_shows_the_clock_the_order_the_players_and_the_board()
        {
            using var app = Draft();
            var screen = EnterRoom(app);
            Assert.Contains("label: ON THE CLOCK:", screen);
            // PICK 1.2 is DraftRound 1 and DraftRoundPick 2 from DraftState, and 3 picks away
            // comes from NumOfPicksTilUsersTeamOnClock.
            Assert.Contains("label: PICK 1.2", screen);
            Assert.Contains("label: Blue Bears", screen);
            Assert.Contains("label: You are 3 picks away", screen);
            // Carriage returns are dropped so the line break matches on any platform; R above 2 is
            // the upcoming pick in round 2.
            Assert.Contains("- R\n2", screen.Replace("\r", ""));
            Assert.Contains("- Joe Runner | RB | KC | 6 | 1.5", screen);
            Assert.Contains("- Sam Catcher | WR | DAL | 7 | 2.5", screen);

            // A draft order fetch that fails does not stop later ones.
            app.Answer(("DraftRoom/GetDraftOrderVMForDraftRoom", Ok("null")), ("DraftRoom/GetDraftState", Ok(DraftState.Replace("\"LastDraftOrderUpdateCounter\":1", "\"LastDraftOrderUpdateCounter\":2"))));
            // LastDraftOrderUpdateCounter went from 1 to 2, and for this whole wait the draft
            // order answer is null data.
            app.Run("wait 2000");
            // The good answer adds a pick in round 3, so an R above 3 can only come from a fetch
            // made after the failed one.
            app.Answer(("DraftRoom/GetDraftOrderVMForDraftRoom", Ok("{\"NumOfPicksTilUsersTeamOnClock\":3,\"UpcomingDraftPicks\":[{\"TeamID\":78,\"DraftRound\":1},{\"TeamID\":77,\"DraftRound\":2},{\"TeamID\":78,\"DraftRound\":3}]}")));
            // ShowUntil does not strip carriage returns, so this loop repeats its 40 tries with
            // them removed.
            for (var i = 0; i < 40 && !screen.Replace("\r", "").Contains("- R\n3"); i++) screen = app.Run("wait 250") + app.Run("show");
            Assert.Contains("- R\n3", screen.Replace("\r", ""));

            app.Run("tap Picks");
            app.Run("tap Draft History");
            // 1.1 is the history entry's DraftRound 1 and DraftRoundPick 1.
            Assert.Contains("- 1.1 | Blue Bears | Tom Thrower", ShowUntil(app, "Tom Thrower"));

            app.Run("tap Board");
            // The \S* lets any scheme and host come before the page name.
            Assert.Matches(@"web: \S*DraftBoardMobile\.aspx\?ltuid=LT1", ShowUntil(app, "web: "));
        }

        [Fact]
        public void On_the_clock_a_picked_player_is_drafted_and_the_pick_shows()
        {
            // The user's own team, 77, is put on the clock so the draft icon shows.
            using var app = Draft(DraftState.Replace("\"OnClockTeamID\":78,\"OnClockTeamName\":\"Blue Bears\"", "\"OnClockTeamID\":77,\"OnClockTeamName\":\"Mighty Ducks\""));
            EnterRoom(app);
            ShowUntil(app, "icon_draft.png");
            app.Run("tap WR");
            // After WR is tapped, the draft icon tapped is Sam Catcher's, as the confirmation text
            // shows.
            Assert.Contains("Are you sure you want to draft Sam Catcher (WR)?", app.Run("tap icon_draft.png"));
            // The next state is written before the confirmation, so the poll after the pick sees
            // pick 3 and the last drafted player's fields that make up the pick is in label.
            app.Answer(("DraftRoom/GetDraftState", Ok(DraftState.Replace("\"DraftRoundPick\":2", "\"DraftRoundPick\":3")
                .Replace("\"LastDraftedLastName\":\"\"", "\"LastDraftedFantasyTeamName\":\"Mighty Ducks\",\"LastDraftedFirstName\":\"Sam\",\"LastDraftedLastName\":\"Catcher\",\"LastDraftedPosition\":\"WR\",\"LastDraftedNFLTeam\":\"DAL\""))));
            app.Run("answer Yes");
            Assert.Equal("{\"leagueID\": \"501\",\"teamID\": \"77\",\"playerID\": \"P2\"}", app.LastRequest("DraftRoom/DraftPlayer"));
            Assert.Contains("label: Mighty Ducks pick is in Sam Catcher (WR DAL)", ShowUntil(app, "pick is in"));
        }

        [Fact]
        public void A_player_is_queued_and_unqueued()
        {
            using var app = Draft();
            EnterRoom(app);
            // Written before the tap so the queue fetch after the add returns Joe Runner, and his
            // row shows the selected queue icon.
            app.Answer(("DraftRoom/GetTeamDraftQueue", Ok("[{\"PlayerID\":\"P1\",\"FirstName\":\"Joe\",\"LastName\":\"Runner\",\"Position\":\"RB\",\"NFLTeam\":\"KC\"}]")));
            app.Run("tap icon_queue.png");
            Assert.Equal("{\"leagueID\": \"501\",\"teamID\": \"77\",\"playerID\": \"P1\"}", app.LastRequest("DraftRoom/AddPlayerToDraftQueue"));
            Assert.Contains("- Joe Runner | RB | KC | 6 | 1.5 | 0 | [icon_queue_selected.png]", ShowUntil(app, "icon_queue_selected.png"));

            app.Run("tap Queue");
            Assert.Contains("Joe Runner", ShowUntil(app, "[Remove]"));
            // Emptied before Remove so the refetch drops the row; the check below reads a single
            // show with no wait.
            app.Answer(("DraftRoom/GetTeamDraftQueue", Ok("[]")));
            app.Run("tap Remove");
            Assert.Equal("{\"leagueID\": \"501\",\"teamID\": \"77\",\"playerID\": \"P1\"}", app.LastRequest("DraftRoom/RemovePlayerFromDraftQueue"));
            Assert.DoesNotContain("[Remove]", app.Run("show"));
        }

        [Fact]
        public void The_chat_shows_sends_and_receives_messages()
        {
            using var app = Draft();
            EnterRoom(app);
            app.Run("tap Chat");
            Assert.Contains("- Blue Bears: | Good luck all", ShowUntil(app, "Good luck all"));

            // Another team's message shows on its own.
            app.Answer(("DraftRoom/GetDraftRoomChatMessages", Ok("[{\"TeamName\":\"Blue Bears\",\"MessageText\":\"Good luck all\",\"MessageTypeID\":0},{\"TeamName\":\"Red Foxes\",\"MessageText\":\"On the clock soon\",\"MessageTypeID\":0}]")));
            // This message arrives from a chat fetch alone, with nothing sent from this phone.
            Assert.Contains("- Red Foxes: | On the clock soon", ShowUntil(app, "On the clock soon"));
            app.Run("type Message Hello everyone");
            app.Run("tap Send");
            Assert.Equal("{\"leagueID\": \"501\",\"siteUserID\": \"7\",\"teamID\": \"77\",\"message\": \"Hello everyone\"}", app.LastRequest("DraftRoom/InsertDraftRoomChatMessage"));
            // An empty Message entry after sending means the field was cleared.
            Assert.Contains("entry [Message]: \n", app.Run("show").Replace("\r", ""));
        }

        [Fact]
        public void A_paused_draft_shows_the_paused_popup()
        {
            using var app = Draft(DraftState.Replace("\"DraftState\":1", "\"DraftState\":2"));
            EnterRoom(app);
            var screen = ShowUntil(app, "popup: DraftPausedPopup");
            Assert.Contains("label: Draft is temporarily paused", screen);
            // Dismissing the popup leaves the paused label on the room.
            app.Run("tap OK");
            Assert.Contains("label: The draft is paused.", ShowUntil(app, "The draft is paused."));
        }

        [Fact]
        public void The_draft_state_polls_stop_while_the_app_sleeps_and_start_again_on_resume()
        {
            using var app = Draft();
            EnterRoom(app);
            app.Run("wait 1500");
            // By now the room has polled the draft state at least once.
            Assert.True(DraftStatePolls(app) > 0);

            app.Run("sleep");
            // This first wait lets requests already under way reach the log before the count is
            // taken.
            app.Run("wait 1500");
            var asleep = DraftStatePolls(app);
            app.Run("wait 2500");
            // No new poll in the 2.5 s that follow while asleep.
            Assert.Equal(asleep, DraftStatePolls(app));

            app.Run("resume");
            app.Run("wait 2500");
            // Polling has started again after resume.
            Assert.True(DraftStatePolls(app) > asleep);
        }

        [Fact]
        public void Exit_league_refused_at_tap_time_shows_the_servers_status()
        {
            using var app = Draft();
            // Every condition here allows an exit, so the entry screen offers Exit League.
            const string canExit = "{\"UserIsPrimaryTeamOwner\":true,\"LeagueTypeAllowsUsersToExit\":true,\"FirstYearLeague\":true,\"SlowDraft\":true,\"MinutesUntilDraftStarts\":600,\"NumberOfUnownedTeamsInLeague\":1}";
            app.Answer(("Team/AllowUsersToExitLeague", Ok(canExit)));
            EnterEntry(app);
            ShowUntil(app, "Exit League");
            // Changed after the button shows: with no unowned team left, the check made at tap
            // time refuses, and its status message fills the alert.
            app.Answer(("Team/AllowUsersToExitLeague", Ok(canExit.Replace("\"NumberOfUnownedTeamsInLeague\":1", "\"NumberOfUnownedTeamsInLeague\":0"))));
            Assert.Contains("alert: Exit League — You cannot exit a slow draft league once the league has been filled. [Cancel]", app.Run("tap Exit League"));
            app.Run("answer Cancel");
            // Null means the app never sent ExitLeague.
            Assert.Null(app.LastRequest("Team/ExitLeague"));
        }

        [Fact]
        public void Positions_at_their_roster_max_leave_the_pool_with_a_message()
        {
            using var app = Draft();
            // WR is at its max, 2 of 2, so the pool drops WR players such as Sam Catcher and the
            // message names WR.
            app.Answer(("DraftRoom/GetUpcomingDraftPickRosterRequirementsViewModel", Ok("{\"PositionsDrafted\":[{\"Position\":\"WR\",\"PlayersDraftedAtPosition\":2,\"MaxAllowedAtPosition\":2}]}")));
            var screen = EnterRoom(app);
            Assert.Contains("label: You have drafted the max players in these position(s) WR", screen);
            Assert.DoesNotContain("Sam Catcher", screen);
        }
    }
}
