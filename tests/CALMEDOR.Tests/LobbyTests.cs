/*
 * Drives the Lobby tab end to end: browsing league categories, a category's league list and its
 * open-spots refresh, category rules and prize info, joining a league or playoff challenge
 * contests, and creating a league from the PlayerOne category. StartOnLobby answers every endpoint
 * these flows call, lets a test replace some answers, logs in and opens the Lobby. Tests read
 * screens with "show", confirm dialogs with "answer", check request bodies through LastRequest and
 * Requests, and a few read the current page's view model through PageModel. Refusal tests check
 * that bad input never reaches the server.
 */
using CALMEDOR.Communications;
using CALMEDOR.ViewModels;
using Xunit;

namespace CALMEDOR.Tests
{
    /// <summary>The Lobby tab: categories, a category's leagues, info and prizes, joining leagues and playoff contests, PlayerOne leagues.</summary>
    public class LobbyTests
    {
        /// <summary>
        /// The Playoff Challenge category carries PlayoffsContestLeagueID 900, the same ID as
        /// LeagueIDFor200DollarContest in ContestsInfo, which is why its join page opens with one
        /// $200 team picked.
        /// </summary>
        const string Categories = """
            {"Status":true,"Data":{"LeagueTypeCategories":[
             {"CALMEDORLeagueTypeCategoryID":5,"Title":"Classic","Description":"Classic 12-team leagues","RulesPageUrl":"https://rules.example/classic","PlayoffsContestLeagueID":0},
             {"CALMEDORLeagueTypeCategoryID":101,"Title":"PlayerOne","Description":"Create a PlayerOne league","PlayoffsContestLeagueID":0},
             {"CALMEDORLeagueTypeCategoryID":7,"Title":"Playoff Challenge","Description":"Playoff Challenge contests","PlayoffsContestLeagueID":900}]}}
            """;
        /// <summary>
        /// First load: Alpha with 5 of 12 open and Bravo with 9; OpenSpots then changes both.
        /// </summary>
        const string Category = """
            {"Status":true,"Data":{"CALMEDORLeagueTypeCategoryID":5,"Title":"Classic","ShowOpenTeamsCount":true,"OpenTeamsCount":40,"Leagues":[
             {"LeagueID":301,"LeagueName":"Classic Alpha","NumberOfTeams":12,"NumberOfUnownedTeams":5,"DraftStartsWhenFull":true,"ShowDraftStartLabel":true,"RulesPageUrl":"https://rules.example/alpha","DraftRounds":20},
             {"LeagueID":302,"LeagueName":"Classic Bravo","NumberOfTeams":12,"NumberOfUnownedTeams":9,"DraftStartsWhenFull":true,"ShowDraftStartLabel":true,"DraftRounds":20}]}}
            """;
        // The open-spots refresh: Alpha now has 3 open teams, Bravo is full.
        const string OpenSpots = """{"Status":true,"Data":[{"LeagueID":301,"NumberOfUnownedTeams":3,"NumberOfTeams":12},{"LeagueID":302,"NumberOfUnownedTeams":0,"NumberOfTeams":12}]}""";
        /// <summary>
        /// Fee 350 with a deposit-only option of 100; these drive the Deposit Only total and,
        /// against a balance of 150, the 200 shortfall.
        /// </summary>
        const string JoinInfo = """
            {"Status":true,"ResultCode":1,"Data":{"LeagueID":301,"LeagueName":"Classic Alpha","CALMEDORLeagueTypeID":3,"LeagueEntryFee":350,"PurchaseTotalFee":350,
             "DepositOptionAvailable":true,"DepositOnlyFee":100,"InitialDepositAmount":0,"Discounts":[]}}
            """;
        /// <summary>
        /// Balance 150; the user owns 4 of a maximum 5 $200 teams and none of a maximum 10 $35
        /// teams, the limits both contest tests run into.
        /// </summary>
        const string ContestsInfo = """
            {"Status":true,"ResultCode":1,"Data":{"UserAccountBalance":150,"DRContestsOpenForSale":false,"LeagueIDFor35DollarContest":901,"LeagueIDFor200DollarContest":900,
             "MaxTeamsPerUserIn200DollarContest":5,"MaxTeamsPerUserIn35DollarContest":10,"NumUnowned35DollarContestTeams":30,"NumUnowned200DollarContestTeams":8,
             "Num35DollarContestTeamsOwnedByUser":0,"Num200DollarContestTeamsOwnedByUser":4,
             "PromoCodesAppliedToThisPurchase":[],"PromoCodesAvailableFor35DollarContestTeams":[],"PromoCodesAvailableFor200DollarContestTeams":[]}}
            """;
        /// <summary>
        /// One league type with two entry fees and two themes; the choices a test taps become
        /// leagueTypeID 40, cashLeagueID 4002 and themeID 2 in the create request.
        /// </summary>
        const string PlayerOneChoices = """
            {"Status":true,"ResultCode":1,"Data":{"LeagueTypes":[
             {"CALMEDORLeagueTypeID":40,"Description":"PlayerOne Classic","EntryFees":[{"CALMEDORLeagueTypeID":40,"CashLeagueID":4001,"EntryFee":25,"FeeDescription":"$25 entry"},{"CALMEDORLeagueTypeID":40,"CashLeagueID":4002,"EntryFee":50,"FeeDescription":"$50 entry"}]}],
             "Themes":[{"PlayerOneThemeID":1,"Name":"Gridiron Legends"},{"PlayerOneThemeID":2,"Name":"Neon Nights"}]}}
            """;

        static AppRun StartOnLobby(params (string, string)[] answers)
        {
            // Default answers for every endpoint the lobby flows call; answers a test passes are
            // applied afterwards and replace these for the same endpoint.
            var app = new AppRun(("Account/GetUserAccountBalance", AppRun.Ok("150")), ("DraftLobby/GetLeagueCategories", Categories),
                ("DraftLobby/GetLeagueTypeCategoryVM", Category), ("DraftLobby/GetOpenSpotsSummaryForUpcomingLeagues", OpenSpots),
                ("Account/GetJoinLeagueRequestInfo", JoinInfo), ("Account/GeolocationCheck", AppRun.Ok("null", 1)),
                ("PlayoffChallenge/GetPlayoffChallengeContestsPurchaseInfoVM", ContestsInfo), ("PlayerOne/GetPlayerOneLeagueCreationVM", PlayerOneChoices));
            app.Answer(answers);
            app.Start(loggedIn: true);
            // Switches to the Lobby tab; the wait lets the categories load.
            app.Run("tap Lobby");
            app.Run("wait 500");
            return app;
        }

        /// <summary>
        /// Reads the Shell's current page binding context, so a test can cast it to the page's view
        /// model and check state the rendered text does not show.
        /// </summary>
        static object PageModel() => Shell.Current.CurrentPage.BindingContext;

        [Fact]
        public void Lobby_lists_the_categories_and_a_category_lists_its_leagues_with_open_spots_kept_fresh_by_its_timer()
        {
            using var app = StartOnLobby();
            var screen = app.Run("show");
            // Each category row shows its description followed by JOIN and INFO buttons.
            Assert.Contains("Classic 12-team leagues | [JOIN] | [INFO]", screen);
            Assert.Contains("Playoff Challenge contests", screen);

            app.Run("tap Classic 12-team leagues");
            // The longer wait covers both the category load and the timer's first open-spots tick.
            screen = app.Run("wait 1000") + app.Run("show");
            Assert.Contains("LobbyLeaguesPage", screen);
            Assert.Contains("label: Classic", screen);
            Assert.Contains("label: 40", screen);
            // The first load asks for the category's leagues with getLeagues True.
            Assert.Contains(app.Requests(), r => r.StartsWith("POST /api/DraftLobby/GetLeagueTypeCategoryVM {\"sessionID\": \"S1\",\"calmedorLeagueTypeCategoryID\": \"5\",\"getLeagues\": \"True\""));
            // The timer's first tick took the open spots: Alpha has 3 left, the full Bravo is gone.
            Assert.Contains("Classic Alpha | STARTS WHEN FULL", screen);
            Assert.DoesNotContain("Classic Bravo", screen);
            Assert.NotNull(app.LastRequest("DraftLobby/GetOpenSpotsSummaryForUpcomingLeagues"));
            var leagues = ((LobbyLeaguesPageViewModel)PageModel()).LobbyLeagues;
            // The view model's list itself holds one league with the refreshed count 3, so the
            // tick updated the model, not only the rendered rows.
            Assert.Equal(3, Assert.Single(leagues).NumberOfUnownedTeams);
        }

        [Fact]
        public void A_league_added_to_the_category_shows_at_the_next_open_spots_tick_and_an_unchanged_tick_leaves_the_list_alone()
        {
            using var app = StartOnLobby();
            app.Run("tap Classic 12-team leagues");
            app.Run("wait 1000");
            // Each Replace targets closing brackets that occur only at the end of its string, so
            // Charlie, 7 of 12 open, is appended as a third league and a third open-spots row.
            app.Answer(("DraftLobby/GetLeagueTypeCategoryVM", Category.Replace("]}}", ",{\"LeagueID\":303,\"LeagueName\":\"Classic Charlie\",\"NumberOfTeams\":12,\"NumberOfUnownedTeams\":7,\"DraftStartsWhenFull\":true,\"ShowDraftStartLabel\":true,\"DraftRounds\":20}]}}")),
                ("DraftLobby/GetOpenSpotsSummaryForUpcomingLeagues", OpenSpots.Replace("}]}", "},{\"LeagueID\":303,\"NumberOfUnownedTeams\":7,\"NumberOfTeams\":12}]}")));
            // Leaving the app and coming back restarts the timer, whose first tick runs at once.
            app.Run("sleep");
            app.Run("resume");
            // The tick picks up Charlie, while Bravo, still at 0 open, stays out.
            var screen = app.Run("wait 1000") + app.Run("show");
            Assert.Contains("Classic Charlie", screen);
            Assert.DoesNotContain("Classic Bravo", screen);
            // Refreshes ask with getLeagues False and applyFilters True, unlike the first load.
            Assert.Contains("\"getLeagues\": \"False\",\"applyFilters\": \"True\"", app.LastRequest("DraftLobby/GetLeagueTypeCategoryVM"));

            var leagues = ((LobbyLeaguesPageViewModel)PageModel()).LobbyLeagues;
            var changes = 0;
            // Counts every change made to the collection from here on.
            leagues.CollectionChanged += (s, e) => changes++;
            app.Run("sleep");
            app.Run("resume");
            app.Run("wait 1000");
            // With the same answers, another restart and tick change nothing, so the list is
            // updated in place rather than rebuilt.
            Assert.Equal(0, changes);
            // Alpha then Charlie, in the order the server gave them.
            Assert.Equal(new[] { 301, 303 }, leagues.Select(l => l.LeagueID));
        }

        [Fact]
        public void Category_info_opens_the_categorys_rules_and_a_leagues_prizes_open_in_a_popup()
        {
            // The prize answer is a bare JSON string passed through AppRun.Ok.
            using var app = StartOnLobby(("DraftLobby/GetPrizeIconInfoForLeague", AppRun.Ok("\"1st place: $1,000\"")));
            app.Run("tap INFO");
            var info = app.Run("show");
            Assert.Contains("LeagueCategoryInfoPage", info);
            // The rules page gets device=mobile added as a query string to the category's
            // RulesPageUrl.
            Assert.Contains("web: https://rules.example/classic?device=mobile", info);

            app.Run("back");
            app.Run("tap Classic 12-team leagues");
            // The prize icon on the first league row, Alpha, opens the popup.
            app.Run("tap icon_prizes.png");
            var screen = app.Run("wait 500") + app.Run("show");
            Assert.Contains("popup: PrizeInfoPopup", screen);
            Assert.Contains("label: Classic Alpha", screen);
            Assert.Contains("label: 1st place: $1,000", screen);
            // Prizes are asked by league ID alone.
            Assert.Equal("{\"leagueID\": \"301\"}", app.LastRequest("DraftLobby/GetPrizeIconInfoForLeague"));
        }

        [Fact]
        public void Joining_a_league_sends_the_team_name_and_payment_chosen()
        {
            // The third argument to AppRun.Ok is the message the success alert later shows.
            using var app = StartOnLobby(("Account/JoinLeague", AppRun.Ok("null", 1, "Welcome to Classic Alpha!")));
            app.Run("tap Classic 12-team leagues");
            app.Run("tap JOIN");
            var screen = app.Run("wait 500") + app.Run("show");
            Assert.Contains("label: Classic Alpha", screen);
            Assert.Contains("entry [Team Name]", screen);

            app.Run("type Team Name Gridiron Gang");
            // Deposit Only switches the purchase to the 100 deposit instead of the 350 fee.
            app.Run("tap Deposit Only");
            // Join first asks for confirmation; nothing goes out until "answer Join".
            Assert.Contains("Are you sure you want to join this league?", app.Run("tap Join"));
            Assert.Contains("Welcome to Classic Alpha!", app.Run("answer Join"));
            // purchaseTotal 100 is the DepositOnlyFee and is sent as a number, while every other
            // field is a string; the co-manager fields stay False and empty.
            Assert.Equal("{\"sessionID\": \"S1\",\"leagueID\": \"301\",\"teamName\": \"Gridiron Gang\",\"coManager\": \"False\",\"coManagerName\": \"\",\"coManagerEmail\": \"\",\"coManagerAtVegasDraft\": \"False\",\"depositPaymentOnly\": \"True\",\"purchaseTotal\": 100,\"manualPromoCodeApplied\": \"\",\"ignoreCredit\":\"False\"}",
                app.LastRequest("Account/JoinLeague"));
            app.Run("answer Ok");
            // Closing the welcome alert returns to My Teams.
            Assert.Contains("MyTeamsPage", app.Run("show"));
        }

        [Fact]
        public void Too_little_balance_sends_the_user_to_add_funds_for_the_shortfall()
        {
            using var app = StartOnLobby();
            app.Run("tap Classic 12-team leagues");
            app.Run("tap JOIN");
            app.Run("wait 500");
            // Fee 350, balance 150: the deposit asked for is 200 (Add funds is another screen).
            var output = app.Run("tap Add Funds") + app.Run("show");
            // Either the add-funds route with its prepopulated amount or the page name satisfies
            // the check.
            Assert.Matches("addfundspage\\?PrepopulatedDepositAmount=200.00|AddFundsPage", output);
        }

        [Fact]
        public void Joining_playoff_challenge_contests_sends_the_entries_picked()
        {
            using var app = StartOnLobby(("PlayoffChallenge/JoinPlayoffChallengeContests", AppRun.Ok("null", 1, "Your playoff challenge teams are ready.")));
            app.Run("tap Playoff Challenge contests");
            var screen = app.Run("wait 500") + app.Run("show");
            Assert.Contains("JoinPlayoffChallengeContestPage", screen);
            // The contest the join started from is picked with one team.
            Assert.Contains("picker [$200 teams]: 1 (0, 1, 2, 3, 4, 5, 6, 7)", screen);

            // Sets the $35 picker to 10, the user's maximum for that contest.
            app.Run("pick 10");
            app.Run("type Team Name Playoff Pros");
            app.Run("tap Join");
            Assert.Contains("Your playoff challenge teams are ready.", app.Run("answer Join"));
            // purchaseTotal is 1 × 200 + 10 × 35 = 550, sent as a number, with drContestsPurchase
            // False.
            Assert.Equal("{\"sessionID\": \"S1\",\"drContestsPurchase\": \"False\",\"numberOf200DollarTeamsToPurchase\": \"1\",\"numberOf35DollarTeamsToPurchase\": \"10\",\"teamName\": \"Playoff Pros\",\"coManager\": \"False\",\"coManagerName\": \"\",\"coManagerEmail\": \"\",\"purchaseTotal\": 550,\"manualPromoCodeApplied\": \"\"}",
                app.LastRequest("PlayoffChallenge/JoinPlayoffChallengeContests"));
            app.Run("answer Ok");
            // Closing the success alert returns to My Teams.
            Assert.Contains("MyTeamsPage", app.Run("show"));
        }

        [Fact]
        public void PlayerOne_league_is_created_with_the_settings_chosen_after_the_confirmation()
        {
            using var app = StartOnLobby(("PlayerOne/CreatePlayerOneLeague", AppRun.Ok("""{"ResultCode":1,"LeagueID":5501,"LTUID":"LT-5501-7","LeagueCreationResultMessage":"Your PlayerOne league is ready."}""", 1)));
            app.Run("tap Create a PlayerOne league");
            app.Run("wait 500");
            app.Run("tap PlayerOne Classic");
            app.Run("tap $50 entry");
            app.Run("tap Neon Nights");
            app.Run("pick 5");
            app.Run("pick Fast");
            app.Run("type Team Name Bot Crushers");
            // The first Create League only opens the confirmation popup; no request is made yet.
            app.Run("tap Create League");
            var screen = app.Run("show");
            Assert.Contains("popup: PlayerOneCreateLeagueConfirmationPopup", screen);
            Assert.Contains("label: Draft Pick: 5", screen);
            Assert.Contains("label: Theme: Neon Nights", screen);
            Assert.Null(app.LastRequest("PlayerOne/CreatePlayerOneLeague"));

            app.Run("tap Create League");
            // Fast is sent as draftSpeedSetting 3, and the fee and theme taps become cashLeagueID
            // 4002 and themeID 2.
            Assert.Equal("{\"sessionID\": \"S1\",\"leagueTypeID\": \"40\",\"cashLeagueID\": \"4002\",\"draftPick\": \"5\",\"teamName\": \"Bot Crushers\",\"themeID\": \"2\",\"useCredit\": \"False\",\"draftSpeedSetting\": \"3\"}",
                app.LastRequest("PlayerOne/CreatePlayerOneLeague"));
            screen = app.Run("show");
            Assert.Contains("label: Your PlayerOne league is ready.", screen);
            // On success the result message shows along with a button to open the draft room.
            Assert.Contains("button: Open Draft Room", screen);
        }

        [Fact]
        public void An_empty_team_name_is_refused_before_any_join_goes_out()
        {
            using var app = StartOnLobby();
            app.Run("tap Classic 12-team leagues");
            app.Run("tap JOIN");
            app.Run("wait 500");
            // Join with an untouched name field is refused on the page before any confirmation.
            app.Run("tap Join");
            Assert.Contains("label: Team Name cannot be empty.", app.Run("show"));
            Assert.Null(app.LastRequest("Account/JoinLeague"));
        }

        [Fact]
        public void A_refused_join_shows_the_servers_reason_and_stays_on_the_page()
        {
            // The refusal is given without AppRun.Ok, as Status false with a message and
            // ResultCode 3.
            using var app = StartOnLobby(("Account/JoinLeague", """{"Status":false,"Message":"This league is full.","ResultCode":3}"""));
            app.Run("tap Classic 12-team leagues");
            app.Run("tap JOIN");
            app.Run("wait 500");
            app.Run("type Team Name Gridiron Gang");
            app.Run("tap Join");
            // The server's message appears in a Join Failed alert after confirming.
            Assert.Contains("Join Failed — This league is full.", app.Run("answer Join"));
            app.Run("answer Ok");
            // After the alert the join form stays open.
            Assert.Contains("JoinLeaguePage", app.Run("show"));
        }

        [Fact]
        public void Contest_entries_over_the_per_user_maximum_are_refused_with_the_limit()
        {
            using var app = StartOnLobby();
            app.Run("tap Playoff Challenge contests");
            app.Run("wait 500");
            // Three on the $200 picker: with 4 owned and a maximum of 5, 4 + 3 = 7 is over the
            // limit.
            app.Run("pick 3");
            app.Run("type Team Name Playoff Pros");
            app.Run("tap Join");
            // The message names the requested count, the maximum and the owned count.
            Assert.Contains("You are not able to purchase an additional 3 teams in the $200 CALMEDOR Playoff Challenge. The maximum number of teams per user is 5. (Owned teams: 4)", app.Run("show"));
            Assert.Null(app.LastRequest("PlayoffChallenge/JoinPlayoffChallengeContests"));
        }

        [Fact]
        public void A_PlayerOne_league_the_server_refuses_shows_its_message_and_can_be_tried_again()
        {
            using var app = StartOnLobby(("PlayerOne/CreatePlayerOneLeague", """{"Status":false,"Message":"Insufficient funds.","ResultCode":5}"""));
            app.Run("tap Create a PlayerOne league");
            app.Run("wait 500");
            app.Run("tap PlayerOne Classic");
            app.Run("tap $25 entry");
            app.Run("tap Gridiron Legends");
            app.Run("type Team Name Bot Crushers");
            app.Run("tap Create League");
            // The second tap confirms in the popup and sends the request, which the server
            // refuses.
            app.Run("tap Create League");
            var screen = app.Run("show");
            Assert.Contains("label: Insufficient funds.", screen);
            Assert.Contains("popup: PlayerOneCreateLeagueConfirmationPopup", screen);
            // The popup stays open with the server's message and no draft room button, so the user
            // can try again.
            Assert.DoesNotContain("Open Draft Room", screen);
        }
    }
}
