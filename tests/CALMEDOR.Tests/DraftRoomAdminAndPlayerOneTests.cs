/*
 * Tests two ways into the draft room: the PlayerOne room opened from My Teams, and admin mode
 * reached through More, Admin and the League Admin search. Draft answers every load the rooms
 * make, and Room and State build the room details and draft state, with team 91 (the user's Rocket
 * Squad) or 92 (Bot Team) on the clock. Later GetDraftState and event answers move the room on,
 * for example to a drafted player or a paused draft. PlayerOne tests end by pausing the room's
 * timer, and admin tests end by going back out of the room.
 */
using Xunit;
using static CALMEDOR.Tests.AppRun;

namespace CALMEDOR.Tests
{
    /// <summary>The PlayerOne draft room (from My Teams) and the admin mode draft room (More, Admin, League Admin's search).</summary>
    public class DraftRoomAdminAndPlayerOneTests
    {
        /// <summary>
        /// Only the state, the team on the clock and the last event id vary. It is always round 1,
        /// pick 1, with 90 seconds per pick and 30 elapsed. Raising lastEvent to 1 alongside an
        /// event list is what lets the room pick up a new draft event.
        /// </summary>
        static string State(int draftState, int onClockTeamID, string onClockTeam, int lastEvent = 0) =>
            "{\"DraftState\":" + draftState + ",\"DraftRound\":1,\"DraftRoundPick\":1,\"OnClockTeamID\":" + onClockTeamID + ",\"OnClockTeamName\":\"" + onClockTeam + "\","
            + "\"NextOnClockTeamID\":92,\"TimePerPick\":90,\"TimeElapsed\":30,\"LastDraftedLastName\":\"\",\"LastDraftOrderUpdateCounter\":1,\"LastDraftRoomEventID\":" + lastEvent + "}";

        /// <summary>
        /// Two free agents are ranked: Joe Runner (RB, rank 1) and Sam Catcher (WR, rank 2). The
        /// draft icon's confirmation names the first, so the draft tests target P1.
        /// </summary>
        static string Room(string state) => Ok("{\"LeagueID\":901,\"UsersTeamID\":91,\"LeagueName\":\"PlayerOne Cup\",\"DraftState\":1,\"DraftOrderNotificationSent\":true,\"DraftStateInfo\":" + state
            + ",\"DraftRankedPlayers\":[{\"Rank\":1,\"PlayerID\":\"P1\",\"FirstName\":\"Joe\",\"LastName\":\"Runner\",\"Position\":\"RB\",\"NFLTeam\":\"KC\",\"ByeWeek\":\"6\",\"ADP\":1.5,\"FreeAgent\":true},"
            + "{\"Rank\":2,\"PlayerID\":\"P2\",\"FirstName\":\"Sam\",\"LastName\":\"Catcher\",\"Position\":\"WR\",\"NFLTeam\":\"DAL\",\"ByeWeek\":\"7\",\"ADP\":2.5,\"FreeAgent\":true}],\"RosteredPlayers\":[]}");

        /// <summary>
        /// positionsDrafted feeds the roster requirements answer. The default empty list puts no
        /// position at its maximum.
        /// </summary>
        static AppRun Draft(string positionsDrafted = "[]") => new AppRun(
            ("Account/GetUserAccountBalance", Ok("100")),
            ("Team/GetMyTeams", Ok("{\"Teams\":[{\"LTUID\":\"LT9\",\"LeagueID\":901,\"UsersTeamID\":91,\"LeagueName\":\"PlayerOne Cup\",\"UsersTeamName\":\"Rocket Squad\",\"DraftCurrState\":0,\"PlayerOneLeague\":true}],\"Filters\":[]}")),
            ("Team/GetSiteMessagesForMobileVM", Ok("[]")),
            ("Account/CheckIfUserHasUnclaimedPrizes", Ok("false")),
            ("Account/GetMobileBannerAdsForCarousel", Ok("[]")),
            ("Team/GetTeamsStateSummaryVMForMobile", Ok("[]")),
            ("PlayerOne/GetThemeForLeague", Ok("{\"PlayerOneThemeID\":0,\"EmptyTheme\":true,\"CssName\":\"\"}")),
            ("PlayerOne/GetDraftSpeed", Ok("2", resultCode: 1)),
            ("PlayerOne/GetOnTheClockVM", Ok("{\"DraftRound\":1,\"DraftRoundPick\":1,\"OnClockTeamID\":91,\"OnClockTeamName\":\"Rocket Squad\",\"NumOfPicksTilUsersTeamOnClock\":0}")),
            ("PlayerOne/GetDraftOrder", Ok("{\"DraftSpots\":[{\"Pick\":1,\"TeamID\":91,\"TeamName\":\"Rocket Squad\",\"OwnerName\":\"rocketman\"},{\"Pick\":2,\"TeamID\":92,\"TeamName\":\"Bot Team\",\"OwnerName\":\"CPU\"}]}")),
            ("DraftRoom/GetDraftRoomDetails", Room(State(1, 91, "Rocket Squad"))),
            ("DraftRoom/GetDraftRoomAdminModeDetails", Room(State(1, 92, "Bot Team"))),
            ("DraftRoom/GetDraftState", Ok(State(1, 91, "Rocket Squad"))),
            ("DraftRoom/GetLeagueTeams", Ok("[{\"TeamID\":91,\"TeamName\":\"Rocket Squad\"},{\"TeamID\":92,\"TeamName\":\"Bot Team\"}]")),
            ("DraftRoom/GetTeamAutoDraftState", Ok("0", resultCode: 1)),
            ("DraftRoom/GetUpcomingDraftPickRosterRequirementsViewModel", Ok("{\"PositionsDrafted\":" + positionsDrafted + "}")),
            ("DraftRoom/GetTeamDraftQueue", Ok("[]")),
            ("DraftRoom/GetDraftOrderVMForDraftRoom", Ok("{\"NumOfPicksTilUsersTeamOnClock\":3}")),
            ("DraftRoom/GetDraftOrderSetState", Ok("true")),
            ("DraftRoom/GetRecentDraftRoomEvents", Ok("[]")),
            ("DraftRoom/GetDraftRoomChatMessages", Ok("[]")),
            ("DraftRoom/GetTeamRosterForDraftRoom", Ok("[]")),
            ("DraftRoom/GetTeamRosterSummary", Ok("[]")));

        /// <summary>Runs "show" until the screen holds the text (the app loads in the background).</summary>
        static string ShowUntil(AppRun app, string text, bool gone = false)
        {
            // Unlike a plain wait, this checks the first screen before waiting at all. With gone
            // true, it waits for the text to disappear, because the loop runs while Contains
            // equals gone. It makes up to 40 rounds of 250 ms.
            var screen = app.Run("show");
            for (var i = 0; i < 40 && screen.Contains(text) == gone; i++) screen = app.Run("wait 250") + app.Run("show");
            return screen;
        }

        /// <summary>
        /// The PlayerOne room polls the draft state for as long as the app runs, also after the page
        /// is left; the test pauses it so it does not go on calling the server in later tests.
        /// </summary>
        static void PausePolling(AppRun app) =>
            ((CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel)Microsoft.Maui.Controls.Shell.Current.CurrentPage.BindingContext).TimerIsPaused = true;

        /// <summary>
        /// By default it waits until a draft icon shows, that is, until a draftable player row is
        /// on the screen.
        /// </summary>
        static string EnterPlayerOneRoom(AppRun app, string until = "[icon_draft.png]")
        {
            app.Start(loggedIn: true);
            ShowUntil(app, "PlayerOne Cup");
            app.Run("tap PlayerOne Cup");
            return ShowUntil(app, until);
        }

        /// <summary>
        /// The admin role and the search result for league 901 are registered before Start, so the
        /// Admin entry and the DRAFT button can appear.
        /// </summary>
        static string EnterAdminRoom(AppRun app, string until = "[icon_draft.png]")
        {
            app.Answer(("Account/GetMembershipRolesForUser", Ok("[{\"RoleID\":\"r1\",\"RoleName\":\"ManualDraftAdmin\"}]")),
                ("Account/AdminLeagueSearch", Ok("[{\"LeagueID\":901,\"LeagueName\":\"PlayerOne Cup\"}]", resultCode: 1)));
            app.Start(loggedIn: true);
            app.Run("tap More");
            ShowUntil(app, "Admin");
            app.Run("tap Admin");
            app.Run("tap League Admin");
            app.Run("type League ID 901");
            app.Run("tap Search");
            ShowUntil(app, "[DRAFT]");
            app.Run("tap DRAFT");
            return ShowUntil(app, until);
        }

        [Fact]
        public void PlayerOne_room_shows_the_draft_state_and_the_pick_goes_out()
        {
            using var app = Draft();
            var screen = EnterPlayerOneRoom(app);
            Assert.Contains("ON THE CLOCK: PICK 1.1", screen);
            Assert.Contains("You are on the clock", screen);
            // The PlayerOne room loads its details by the team's ltuid.
            Assert.Equal("{\"ltuid\": \"LT9\"}", app.LastRequest("DraftRoom/GetDraftRoomDetails"));

            Assert.Contains("Are you sure you want to draft Joe Runner (RB)?", app.Run("tap icon_draft.png"));
            app.Run("answer Yes");
            app.Run("wait 1000");
            // The pick goes out for team 91, the user's team on the clock, and for the top-ranked
            // P1.
            Assert.Equal("{\"leagueID\": \"901\",\"teamID\": \"91\",\"playerID\": \"P1\"}", app.LastRequest("DraftRoom/DraftPlayer"));

            // An event of type 1 for P1, with the state's last event id raised to 1, takes Joe
            // Runner off the board.
            app.Answer(("DraftRoom/GetDraftState", Ok(State(1, 91, "Rocket Squad", lastEvent: 1))),
                ("DraftRoom/GetRecentDraftRoomEvents", Ok("[{\"DraftRoomEventID\":1,\"EventTypeID\":1,\"LeagueID\":901,\"PlayerID1\":\"P1\"}]")));
            screen = ShowUntil(app, "Joe Runner", gone: true);
            Assert.DoesNotContain("Joe Runner", screen);
            Assert.Contains("Sam Catcher", screen);
            PausePolling(app);
        }

        [Fact]
        public void PlayerOne_draft_order_popup_shows_the_order()
        {
            using var app = Draft();
            EnterPlayerOneRoom(app);
            app.Run("tap Draft Order");
            var screen = ShowUntil(app, "Bot Team | CPU");
            Assert.Contains("popup: PlayerOneDraftOrderPopup", screen);
            Assert.Contains("1 | Rocket Squad | rocketman", screen);
            // The draft order popup asks for the order by session and ltuid.
            Assert.Equal("{\"sessionID\": \"S1\",\"ltuid\": \"LT9\"}", app.LastRequest("PlayerOne/GetDraftOrder"));
            app.Run("tap Close");
            ShowUntil(app, "popup:", gone: true);
            PausePolling(app);
        }

        [Fact]
        public void PlayerOne_positions_at_their_max_are_named_and_their_players_hidden()
        {
            // RB is at 2 of its maximum of 2, so the room names RB and hides Joe Runner. The wait
            // is therefore for Sam Catcher rather than the draft icon.
            using var app = Draft(positionsDrafted: "[{\"Position\":\"RB\",\"PlayersDraftedAtPosition\":2,\"MaxAllowedAtPosition\":2,\"MinRequiredAtPosition\":0}]");
            var screen = EnterPlayerOneRoom(app, until: "Sam Catcher");
            Assert.Contains("You have drafted the max players in these position(s) RB", screen);
            Assert.DoesNotContain("Joe Runner", screen);
            PausePolling(app);
        }

        [Fact]
        public void Admin_room_drafts_for_the_team_on_the_clock()
        {
            using var app = Draft();
            // Keeps Bot Team on the clock in the polled state too, matching the admin details.
            app.Answer(("DraftRoom/GetDraftState", Ok(State(1, 92, "Bot Team"))));
            var screen = EnterAdminRoom(app);
            Assert.Contains("Bot Team", screen);
            // Admin mode loads the room by league id alone.
            Assert.Equal("{\"leagueID\": \"901\"}", app.LastRequest("DraftRoom/GetDraftRoomAdminModeDetails"));

            app.Run("tap icon_draft.png");
            app.Run("answer Yes");
            app.Run("wait 1000");
            // The admin pick goes to team 92, the team on the clock, not to the user's team 91.
            Assert.Equal("{\"leagueID\": \"901\",\"teamID\": \"92\",\"playerID\": \"P1\"}", app.LastRequest("DraftRoom/DraftPlayer"));
            app.Run("back");
        }

        [Fact]
        public void Admin_room_whose_first_load_failed_loads_again_on_return_from_a_player_card()
        {
            using var app = Draft();
            // The first load's queue answer is a raw Status false body, which fails that load. The
            // next line answers the queue normally for the reload.
            app.Answer(("DraftRoom/GetDraftState", Ok(State(1, 92, "Bot Team"))), ("DraftRoom/GetTeamDraftQueue", "{\"Status\":false}"));
            EnterAdminRoom(app, until: "Bot Team");
            app.Answer(("DraftRoom/GetTeamDraftQueue", Ok("[]")));
            app.Run("tap Players");
            app.Run("tap Joe Runner");
            app.Run("back");
            app.Run("wait 1000");
            // Two POSTs of the admin details mean the room loaded again after returning from the
            // player card.
            Assert.Equal(2, app.Requests().Count(r => r.StartsWith("POST /api/DraftRoom/GetDraftRoomAdminModeDetails ")));
            app.Run("back");
        }

        [Fact]
        public void Admin_pauses_and_resumes_the_draft()
        {
            using var app = Draft();
            app.Answer(("DraftRoom/GetDraftState", Ok(State(1, 92, "Bot Team"))));
            EnterAdminRoom(app);

            // In the running state (1), the actions menu offers Pause Draft.
            Assert.Contains("[Pause Draft]", app.Run("tap Draft Room Actions"));
            app.Run("pick Pause Draft");
            Assert.Contains("Draft Paused", ShowUntil(app, "Draft Paused"));
            Assert.Equal("{\"sessionID\": \"S1\",\"leagueID\": \"901\"}", app.LastRequest("DraftRoom/PauseDraft"));

            // State 2 is what brings up the paused popup and, after OK, the paused notice with
            // Resume Draft.
            app.Answer(("DraftRoom/GetDraftState", Ok(State(2, 92, "Bot Team"))));
            ShowUntil(app, "popup: DraftPausedPopup");
            app.Run("tap OK");
            ShowUntil(app, "The draft is paused.");
            Assert.Contains("[Resume Draft]", app.Run("tap Draft Room Actions"));
            app.Run("pick Resume Draft");
            Assert.Contains("Draft Resume", ShowUntil(app, "Draft Resume"));
            Assert.Equal("{\"sessionID\": \"S1\",\"leagueID\": \"901\"}", app.LastRequest("DraftRoom/ResumeDraft"));
            app.Run("back");
        }

        [Fact]
        public void Admin_cancelling_the_pick_sends_nothing()
        {
            using var app = Draft();
            app.Answer(("DraftRoom/GetDraftState", Ok(State(1, 92, "Bot Team"))));
            EnterAdminRoom(app);
            app.Run("tap icon_draft.png");
            app.Run("answer Cancel");
            app.Run("wait 500");
            // Cancelling the confirmation sends no pick.
            Assert.Null(app.LastRequest("DraftRoom/DraftPlayer"));
            app.Run("back");
        }

        [Fact]
        public void PlayerOne_refused_autodraft_shows_the_servers_message()
        {
            using var app = Draft();
            // The autodraft change is refused with a raw Status false body. The toast must show
            // that message and no success text.
            app.Answer(("DraftRoom/SetTeamAutoDraftState", "{\"Status\":false,\"Message\":\"Autodraft cannot be changed now.\"}"));
            EnterPlayerOneRoom(app);
            app.Run("tap Settings");
            var output = app.Run("pick Autodraft On") + app.Run("wait 1000");
            Assert.Contains("toast: Autodraft cannot be changed now.", output);
            Assert.DoesNotContain("has been updated", output);
            PausePolling(app);
        }
    }
}
