/*
 * These xUnit tests drive the app through a scripted run: canned server replies are keyed by
 * endpoint path, text commands such as tap, pick, answer and wait are issued, and the test asserts
 * on the rendered screen text and on the last request body sent to an endpoint. Every test starts
 * from OpenTrades, which logs in and follows a trade activity into the trades page of team 11 in
 * league 101. Tests that change a reply mid-run call app.Answer before the command that triggers
 * the request, so the new reply is the one that request receives.
 */
using Xunit;
using static CALMEDOR.Tests.AppRun;

namespace CALMEDOR.Tests
{
    /// <summary>Trades: the landing page from the Activity tab, proposing a trade, and dropping players for one.</summary>
    public class TradesTests
    {
        /// <summary>
        /// Allen and Cook carry FirstInitialAndLastName and AvgFP, but Chase and Kelce do not; the
        /// labels "J. Chase" and "T. Kelce" asserted later therefore come from the app and not from
        /// a supplied short name.
        /// </summary>
        const string Allen = """{"PlayerID":"P1","FirstName":"Josh","LastName":"Allen","FirstInitialAndLastName":"J. Allen","Position":"QB","NFLTeam":"BUF","NextGameOpponent":"@MIA","NextGameKickoff":"Sun 1:00","AvgFantasyPoints":24.5,"AvgFP":24.5}""";
        const string Cook = """{"PlayerID":"P3","FirstName":"James","LastName":"Cook","FirstInitialAndLastName":"J. Cook","Position":"RB","NFLTeam":"BUF","NextGameOpponent":"@MIA","NextGameKickoff":"Sun 1:00","AvgFantasyPoints":14.0,"AvgFP":14.0}""";
        const string Chase = """{"PlayerID":"P9","FirstName":"Ja'Marr","LastName":"Chase","Position":"WR","NFLTeam":"CIN","NextGameOpponent":"vs BAL","NextGameKickoff":"Thu 8:15","AvgFantasyPoints":19.2}""";
        const string Kelce = """{"PlayerID":"P7","FirstName":"Travis","LastName":"Kelce","Position":"TE","NFLTeam":"KC","NextGameOpponent":"@DEN","NextGameKickoff":"Sun 4:25","AvgFantasyPoints":12.1}""";

        /// <summary>
        /// The $$ raw string keeps single braces as literal JSON, while {{Chase}} and {{Allen}}
        /// splice in the player objects. Team 22 starts this offer, so Chase is offered to team 11
        /// and Allen is asked of it.
        /// </summary>
        const string Received = $$"""{"TradeOfferID":501,"InitiatorTeamID":22,"OtherTeamID":11,"OfferedByTeam":false,"OtherTeamName":"Blitz Brigade","TradeStatus":"Pending","TradeMessage":"Chase for Allen?","PlayersOffered":[{{Chase}}],"PlayersRequested":[{{Allen}}]}""";
        /// <summary>
        /// The offer team 11 sent to team 33 requests Kelce and carries no PlayersOffered list at
        /// all.
        /// </summary>
        const string Sent = $$"""{"TradeOfferID":502,"InitiatorTeamID":11,"OtherTeamID":33,"OfferedByTeam":true,"OtherTeamName":"Red Zone","TradeStatus":"Pending","TradeMessage":"Need a TE","PlayersRequested":[{{Kelce}}]}""";

        /// <summary>
        /// Joins the offers into one JSON array, so Offers() with no arguments gives "[]", the
        /// empty list used after the last withdrawal.
        /// </summary>
        static string Offers(params string[] offers) => Ok("[" + string.Join(",", offers) + "]");

        /// <summary>A trade offer in the Activity tab opens the trades page of its team (over My Teams and set lineup).</summary>
        static AppRun OpenTrades(params (string, string)[] answers)
        {
            // The replies cover the calls on the way from login to the trades page. In the league
            // details AllowTrading and DynastyLeague are true, and the activity item's LTUID
            // L101T11 ties it to the one team in My Teams.
            var app = new AppRun(
                ("Team/GetMyTeams", Ok("""{"Filters":[],"Teams":[{"LeagueID":101,"UsersTeamID":11,"LTUID":"L101T11","LeagueName":"Main Event 101","UsersTeamName":"Gridiron Kings"}]}""")),
                ("Team/GetSiteMessagesForMobileVM", Ok("[]")),
                ("Account/GetUserAccountBalance", Ok("125.5")),
                ("Team/GetUsersTeamsForNav", Ok("""[{"LTUID":"L101T11","LeagueID":101,"UsersTeamID":11,"NavLeagueTeamDescription":"Main Event 101 - Gridiron Kings"}]""")),
                ("Team/GetLeagueDetailsVMForMobile", Ok("""{"LeagueID":101,"AllowTrading":true,"DynastyLeague":true,"Teams":[{"TeamID":11,"TeamName":"Gridiron Kings"},{"TeamID":22,"TeamName":"Blitz Brigade"},{"TeamID":33,"TeamName":"Red Zone"}]}""")),
                ("Team/GetTeamLineup", Ok("""{"Starters":[],"BenchPlayers":[],"InjuredReserves":[],"DynastyDraftPicksSummary":[]}""")),
                ("Team/GetCommishMsgVM", Ok("\"\"")),
                ("Chat/CheckForUnreadLeagueChatMessage", Ok("false")),
                ("Chat/GetUserActivityFeedVM", Ok("""{"UserActivities":[{"ActivityTypeID":2,"LTUID":"L101T11","LeagueID":101,"UsersTeamID":11,"LeagueName":"Main Event 101","ActivityTitle":"New trade offer","SinceActivity":"5m","ActivityDescription":""}]}""")),
                ("Trade/GetActiveTradeOffersForTeam", Offers(Received, Sent)));
            // Per-test answers are applied before Start, so the trade endpoints they cover already
            // have their replies when the trades page loads.
            app.Answer(answers);
            app.Start(loggedIn: true);
            app.Run("tap Activity");
            app.Run("wait 1000");
            // Picking the activity titled "New trade offer" (ActivityTypeID 2) is what opens the
            // trades page; the first test's back step shows that the set lineup page sits beneath
            // it.
            app.Run("pick New trade offer");
            app.Run("wait 1500");
            return app;
        }

        [Fact]
        public void Trades_page_shows_the_offers_sent_and_received_and_rejects_and_withdraws_them()
        {
            using var app = OpenTrades(("Trade/RejectTradeOffer", Ok("true")), ("Trade/WithdrawTradeOffer", Ok("true")));
            var screen = app.Run("show");
            Assert.Contains("TradesLandingPage", screen);
            // League and team IDs are sent as quoted strings, 101 and 11, taken from the
            // activity's team.
            Assert.Equal("{\"leagueID\": \"101\",\"teamID\": \"11\"}", app.LastRequest("Trade/GetActiveTradeOffersForTeam"));
            Assert.Contains("label: Blitz Brigade", screen);
            Assert.Contains("label: J. Chase", screen);
            Assert.Contains("label: Red Zone", screen);
            Assert.Contains("label: T. Kelce", screen);

            // The server then has only the sent offer, and after that none.
            Assert.Contains("Are you sure you want to reject this trade?", app.Run("tap Reject"));
            // Answered before "answer Yes" because the refresh that follows the rejection fetches
            // the offers again, and it must now find only offer 502.
            app.Answer(("Trade/GetActiveTradeOffersForTeam", Offers(Sent)));
            Assert.Contains("toast: The trade offer has been rejected.", app.Run("answer Yes"));
            // Rejection targets the received offer 501, and tradeMessage is empty because no
            // message was typed.
            Assert.Equal("{\"leagueID\": \"101\",\"teamID\": \"11\",\"tradeOfferID\": \"501\",\"tradeMessage\": \"\"}", app.LastRequest("Trade/RejectTradeOffer"));
            screen = app.Run("wait 500") + app.Run("show");
            Assert.DoesNotContain("Blitz Brigade", screen);
            Assert.Contains("label: Red Zone", screen);

            // Withdraw Offer acts on the sent offer 502, and its request has no tradeMessage
            // field.
            app.Run("tap Withdraw Offer");
            app.Answer(("Trade/GetActiveTradeOffersForTeam", Offers()));
            Assert.Contains("toast: The trade offer has been withdrawn.", app.Run("answer Yes"));
            Assert.Equal("{\"leagueID\": \"101\",\"teamID\": \"11\",\"tradeOfferID\": \"502\"}", app.LastRequest("Trade/WithdrawTradeOffer"));
            Assert.DoesNotContain("Red Zone", app.Run("wait 500") + app.Run("show"));

            // The set lineup page under it leads back to the trades by its dynasty action row.
            Assert.Contains("-> SetLineupPage", app.Run("back"));
            // The wait lets the set lineup page load before its Trades row is tapped.
            Assert.Contains("-> TradesLandingPage", app.Run("wait 500") + app.Run("tap Trades"));
        }

        [Fact]
        public void A_refused_rejection_shows_the_servers_message()
        {
            // This reply is a raw envelope with Status false rather than an Ok reply, and the
            // alert quotes its Message.
            using var app = OpenTrades(("Trade/RejectTradeOffer", """{"Status":false,"Message":"The offer has already been accepted.","Data":false}"""));
            app.Run("tap Reject");
            Assert.Contains("alert: Action Failed — The offer has already been accepted.", app.Run("answer Yes"));
            // A refused rejection must not also show the success toast.
            Assert.DoesNotContain("toast:", app.Run("show"));
        }

        /// <summary>Create a trade offer: the other team and its player, then a player of mine, then the message.</summary>
        static void ProposeChaseForAllen(AppRun app)
        {
            // The other team offers one draft pick, which gets its own TRADE button; team 11 has
            // none, so the request later sends empty pick lists.
            app.Answer(
                ("Trade/GetOtherTeamInfoForNewTrade", Ok($$"""{"OtherTeamID":22,"OtherTeamRoster":[{{Chase}}],"OtherTeamDraftPicks":[{"DraftRoundNumber":2,"DraftSeason":2027,"DraftPickTeamID":22,"DraftPickDescription":"2027 2nd (Blitz Brigade)"}]}""")),
                ("Trade/GetInitiatingTeamInfoForNewTrade", Ok($$"""{"InitiatingTeamID":11,"InitiatingTeamRoster":[{{Allen}},{{Cook}}],"InitiatingTeamDraftPicks":[]}""")));
            app.Run("tap Create New Trade Offer");
            app.Run("tap Select Team");
            app.Run("pick Blitz Brigade");
            var screen = app.Run("wait 500") + app.Run("show");
            Assert.Contains("J. Chase | WR | CIN | vs BAL | Thu 8:15 | 19.2 | [TRADE]", screen);
            Assert.Contains("2027 2nd (Blitz Brigade) | [TRADE]", screen);
            // With Chase listed above the draft pick, this tap adds Chase, as the [ADDED] row
            // confirms.
            app.Run("tap TRADE");
            Assert.Contains("J. Chase | WR | CIN | vs BAL | Thu 8:15 | 19.2 | [ADDED]", app.Run("show"));
            app.Run("tap Next");
            app.Run("wait 500");
            // On the next page this tap adds Allen, the first of team 11's two players, which
            // yields "P1" in the offer request.
            app.Run("tap TRADE");
            app.Run("tap CONTINUE");
            screen = app.Run("wait 500") + app.Run("show");
            Assert.Contains("label: Blitz Brigade RECEIVES", screen);
            Assert.Contains("label: Gridiron Kings RECEIVES", screen);
            // The text after the message field's placeholder is what gets typed; it comes back as
            // tradeMessage in the create request.
            app.Run("type Type a message to send with your offer. Chase for Allen straight up");
        }

        [Fact]
        public void Proposing_a_trade_sends_the_chosen_players_and_message()
        {
            // The create reply's message, not its null data, becomes the body of the "Trade Offer
            // Submitted" alert.
            using var app = OpenTrades(("Trade/CreateTrade2021", Ok("null", message: "Your offer was sent to Blitz Brigade.")));
            ProposeChaseForAllen(app);
            Assert.Contains("alert: Trade Offer Submitted — Your offer was sent to Blitz Brigade.", app.Run("tap LOOKS GOOD, SUBMIT OFFER"));
            // Player IDs are sent as strings, and unused drop and draft pick lists as empty
            // strings; createOnly is false.
            Assert.Equal("{\"sessionID\": \"S1\",\"ltuid\": \"L101T11\",\"createOnly\": false,\"otherTeamID\": \"22\",\"tradeMessage\": \"Chase for Allen straight up\",\"playersOfferedByInitiatingTeam\": \"P1\",\"playersRequestedByInitiatingTeam\": \"P9\",\"playersDroppedByInitiatingTeam\": \"\",\"draftPicksOfferedByInitiatingTeam\": \"\",\"draftPicksRequestedByInitiatingTeam\": \"\"}",
                app.LastRequest("Trade/CreateTrade2021"));
            app.Run("answer OK");
            Assert.Contains("page: TradesLandingPage", app.Run("wait 500") + app.Run("show"));
        }

        [Fact]
        public void A_refused_trade_offer_shows_the_servers_message_and_stays_on_the_offer()
        {
            // With Status false and ResultCode 2, the alert quotes the message and, after OK, the
            // user stays on the confirm page so the offer can be changed.
            using var app = OpenTrades(("Trade/CreateTrade2021", """{"Status":false,"Message":"Trading is closed for this league.","ResultCode":2,"Data":null}"""));
            ProposeChaseForAllen(app);
            Assert.Contains("alert: Trade Not Created — Trading is closed for this league.", app.Run("tap LOOKS GOOD, SUBMIT OFFER"));
            app.Run("answer OK");
            // The refused offer leaves the confirmation page showing instead of returning to the
            // trades list.
            Assert.Contains("page: TradeCreationConfirmPage", app.Run("show"));
        }

        [Fact]
        public void Trade_pages_whose_data_does_not_load_say_so_and_go_back()
        {
            // Only the other team's assets are answered here; the initiating team's assets are
            // not, so tapping Next must end in the load error rather than on the next page.
            using var app = OpenTrades(("Trade/GetOtherTeamInfoForNewTrade", Ok($$"""{"OtherTeamID":22,"OtherTeamRoster":[{{Chase}}],"OtherTeamDraftPicks":[]}""")));
            app.Run("tap Create New Trade Offer");
            app.Run("tap Select Team");
            app.Run("pick Blitz Brigade");
            app.Run("wait 500");
            app.Run("tap TRADE");
            // After the error the app goes back to the other team's assets page, which the
            // assertion after OK checks.
            Assert.Contains("alert: Error — Unable to load your team's assets. Please try again.", app.Run("tap Next") + app.Run("wait 500") + app.Run("show"));
            app.Run("answer OK");
            Assert.Contains("page: TradeCreationOtherTeamAssetsPage", app.Run("wait 500") + app.Run("show"));

            app.Run("back");
            // A league details reply that has Status true but no league data makes the new-offer
            // flow fail at once and return to the trades list.
            app.Answer(("Team/GetLeagueDetailsVMForMobile", "{\"Status\":true}"));
            Assert.Contains("alert: Action Failed — Unable to load the trade details.", app.Run("tap Create New Trade Offer") + app.Run("wait 500") + app.Run("show"));
            app.Run("answer OK");
            Assert.Contains("page: TradesLandingPage", app.Run("wait 500") + app.Run("show"));
        }

        /// <summary>Accepting an offer that would overflow the roster leads to the drop list.</summary>
        static AppRun AcceptIntoDropList()
        {
            // The refused accept with ResultCode 4 and a Data object marked not valid is the case
            // that leads to the drop list; the drop list reply asks for one drop from Allen and
            // Cook.
            var app = OpenTrades(
                ("Trade/AcceptTradeOffer2021", """{"Status":false,"Message":"Roster would exceed the limit.","ResultCode":4,"Data":{"Valid":false,"ResultCode":4}}"""),
                ("Trade/GetTradeDropPlayersForTeamVM", Ok($$"""{"ResultCode":4,"NumPlayersToDrop":1,"Roster":[{{Allen}},{{Cook}}],"DropList":[]}""")),
                ("Trade/SetTradeDropPlayers", Ok("true")));
            app.Run("tap Accept");
            app.Run("answer Yes");
            app.Run("wait 500");
            return app;
        }

        [Fact]
        public void Accepting_when_the_server_names_the_users_own_team_as_overfull_leads_to_the_drop_list()
        {
            // Here Data is the bare number 11, team 11's own ID, and it must lead to the same drop
            // page. No SetTradeDropPlayers reply is needed because the test stops on that page.
            using var app = OpenTrades(("Trade/AcceptTradeOffer2021", """{"Status":false,"Message":"Roster would exceed the limit.","ResultCode":4,"Data":11}"""),
                ("Trade/GetTradeDropPlayersForTeamVM", Ok($$"""{"ResultCode":4,"NumPlayersToDrop":1,"Roster":[{{Allen}},{{Cook}}],"DropList":[]}""")));
            app.Run("tap Accept");
            app.Run("answer Yes");
            Assert.Contains("page: TradeDropPlayerPage", app.Run("wait 500") + app.Run("show"));
        }

        [Fact]
        public void Accepting_into_a_full_roster_asks_for_players_to_drop_and_sets_them()
        {
            using var app = AcceptIntoDropList();
            var screen = app.Run("show");
            Assert.Contains("page: TradeDropPlayerPage", screen);
            Assert.Contains("you must select 1 player(s) to drop from your roster.", screen);
            // The request is built from the received offer: team 22 is the other team, P9 is
            // offered and P1 requested, and no drops are chosen yet.
            Assert.Equal("{\"sessionID\": \"S1\",\"ltuid\": \"L101T11\",\"otherTeamID\": \"22\",\"playersOffered\": \"P9\",\"playersRequested\": \"P1\",\"playersToDrop\": \"\"}", app.LastRequest("Trade/GetTradeDropPlayersForTeamVM"));

            // Allen is in the trade, so only Cook can be dropped.
            app.Run("tap DROP");
            // A picked player's DROP button turns into REMOVE.
            Assert.Contains("button: REMOVE", app.Run("show"));
            app.Run("tap SET DROP PLAYERS");
            // Cook (P3) is sent as the one drop for offer 501, after which the app returns to the
            // trades list.
            Assert.Equal("{\"ltuid\": \"L101T11\",\"sessionID\": \"S1\",\"tradeOfferID\": \"501\",\"playersDropped\": \"P3\"}", app.LastRequest("Trade/SetTradeDropPlayers"));
            Assert.Contains("page: TradesLandingPage", app.Run("wait 500") + app.Run("show"));
        }

        [Fact]
        public void A_player_on_the_drop_list_opens_his_card_and_the_drops_picked_stay_on_return()
        {
            using var app = AcceptIntoDropList();
            app.Run("tap DROP");
            // The player card replies are set only now, once the drop is picked, so the card
            // request is checked on its own.
            app.Answer(("Team/GetPlayerCard", Ok("""{"PlayerID":"P3","FirstName":"James","LastName":"Cook","Position":"RB","NFLTeam":"BUF","News":[],"CurrentSeasonWeeklyStats":[],"PreviousSeasonWeeklyStats":[]}""")),
                ("Team/CheckWatchListVM", Ok("\"\"")));
            Assert.Contains("-> PlayerCardPage", app.Run("tap J. Cook"));
            Assert.Contains("label: James Cook", app.Run("wait 500") + app.Run("show"));
            Assert.Equal("{\"leagueID\": \"101\",\"playerID\": \"P3\"}", app.LastRequest("Team/GetPlayerCard"));

            // Coming back from the player card must keep the pick: REMOVE still shows and P3 is
            // still sent.
            var screen = app.Run("back") + app.Run("wait 500") + app.Run("show");
            Assert.Contains("page: TradeDropPlayerPage", screen);
            Assert.Contains("button: REMOVE", screen);
            app.Run("tap SET DROP PLAYERS");
            Assert.Equal("{\"ltuid\": \"L101T11\",\"sessionID\": \"S1\",\"tradeOfferID\": \"501\",\"playersDropped\": \"P3\"}", app.LastRequest("Trade/SetTradeDropPlayers"));
        }

        [Fact]
        public void Setting_the_drop_list_without_enough_players_says_how_many_to_pick()
        {
            using var app = AcceptIntoDropList();
            // With NumPlayersToDrop 1 and nothing picked, the alert names the count, and the check
            // stops the request.
            Assert.Contains("alert: Action Failed — You must select 1 player(s) to drop.", app.Run("tap SET DROP PLAYERS"));
            // A null last request shows that nothing was sent to SetTradeDropPlayers.
            Assert.Null(app.LastRequest("Trade/SetTradeDropPlayers"));
        }

        [Fact]
        public void A_refused_drop_list_shows_the_servers_message_and_stays()
        {
            using var app = AcceptIntoDropList();
            // Replaces the successful reply set by AcceptIntoDropList before the drop list is
            // sent.
            app.Answer(("Trade/SetTradeDropPlayers", "{\"Status\":false,\"Message\":\"The trade offer is no longer pending.\"}"));
            app.Run("tap DROP");
            // The wait is included because the alert may appear only once the refused request
            // comes back.
            Assert.Contains("alert: Action Failed — The trade offer is no longer pending.", app.Run("tap SET DROP PLAYERS") + app.Run("wait 500"));
            app.Run("answer OK");
            Assert.Contains("page: TradeDropPlayerPage", app.Run("wait 500") + app.Run("show"));
        }
    }
}
