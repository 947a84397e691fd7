/*
 * Drives the app through its dynasty screens end to end. Each test builds an AppRun whose calls
 * answer from canned JSON, taps and types through the UI by text commands, and checks both what
 * the screen shows and the exact body of the last request sent to a given call. Start registers a
 * reply for every call these flows make and then lets a test replace any of them, so one test can
 * break a single call while the rest of the flow still loads. OpenPurchase builds on OpenForSale
 * to reach the purchase page. Renewals, TeamInfo and PurchaseRequest take parameters so a test
 * flips just the balance, the ownership flag or the promo code.
 */
using CALMEDOR.Communications;
using CALMEDOR.Pages;
using CALMEDOR.ViewModels;
using Microsoft.Extensions.DependencyInjection;
using Mopups.Services;
using Xunit;

namespace CALMEDOR.Tests
{
    /// <summary>Dynasty renewals and their actions, the future season deposit, teams for sale and buying one.</summary>
    public class DynastyTests
    {
        /// <summary>
        /// Renewal data with one team to renew, at a net entry fee of 250, and one already renewed
        /// and listed for sale at $150 under listing ID 77. The balance defaults to 500, which
        /// covers the 250, so Complete Purchase goes through; Renewals(balance: 100) leaves it
        /// short. The two deadlines give the Mar 01 date and the March 15 extension text that the
        /// first test reads.
        /// </summary>
        static string Renewals(decimal balance = 500) => AppRun.Ok($$"""
            {"AccountBalance":{{balance}},"OrphanPeriodOpen":true,"FSBOListingPeriodOpen":true,"RenewalExtensionPeriodOpen":true,
             "DynastyRenewalDeadlineDateTime":"2026-03-01T00:00:00","DynastyRenewalDeadlineDateTimeAfterExtension":"2026-03-15T00:00:00",
             "TeamsToRenew":[{"LeagueID":11,"LeagueName":"Dynasty Alpha","EntryFee":250,"NetEntryFee":250,"TeamID":5,"TeamName":"Gridiron Kings"}],
             "TeamsAlreadyRenewed":[{"LeagueID":12,"LeagueName":"Dynasty Beta","TeamID":6,"TeamName":"Beta Bombers","ListedForSale":true,"SalePrice":150,"DynastyTeamForSaleID":77}]}
            """);

        /// <summary>
        /// Written as the whole reply, Status and Data included, rather than through AppRun.Ok. Its
        /// first listing (ID 501, league 21, team 3, $250) is the one the purchase tests buy; the
        /// second is an Empire league, so its row shows the pot value 1200 and no draft picks
        /// summary.
        /// </summary>
        const string ForSale = """
            {"Status":true,"Data":{"TeamsForSale":[
             {"DynastyTeamForSaleID":501,"LeagueID":21,"LeagueName":"Dynasty Delta","TeamID":3,"SalePrice":250,"DraftPicksSummary":"2027 R1, 2028 R1",
              "Roster":[{"PlayerID":"P1","PositionCode":"QB","FirstInitialLastNamePositionAndTeam":"J. Burrow QB CIN"},{"PlayerID":"P2","PositionCode":"RB","FirstInitialLastNamePositionAndTeam":"B. Robinson RB ATL"}]},
             {"DynastyTeamForSaleID":502,"LeagueID":22,"LeagueName":"Empire Echo","TeamID":4,"SalePrice":100,"IsEmpireLeague":true,"EmpirePotValue":1200,
              "Roster":[{"PlayerID":"P3","PositionCode":"TE","FirstInitialLastNamePositionAndTeam":"T. Kelce TE KC"}]}],"RosteredPlayers":[]}}
            """;

        /// <summary>
        /// Details for listing 501: price 250 and deposit 50. When allowed is false, the info
        /// message is what the details show, and Confirm Purchase is disabled.
        /// </summary>
        static string TeamInfo(bool allowed) => AppRun.Ok($$"""
            {"DynastyTeamForSaleID":501,"SalePrice":250,"DepositAmount":50,"UserAllowedToOwnTeam":{{(allowed ? "true" : "false")}},"UserAllowedToOwnTeamInfoMessage":"You already own a team in Dynasty Delta."}
            """);

        /// <summary>
        /// Purchase request 901 as the purchase page loads it and as the apply and remove promo
        /// calls return it. The reply's result code is 1 when a promo is given and 0 otherwise;
        /// with HALF the page shows its description, Half off, and offers Remove.
        /// </summary>
        static string PurchaseRequest(string promo = "", int promoPrice = 0) => AppRun.Ok($$"""
            {"DynastyTeamForSalePurchaseRequestID":901,"DynastyTeamForSaleID":501,"LeagueID":21,"LeagueName":"Dynasty Delta","TeamID":3,"SalePrice":250,"DepositAmount":50,
             "PromoCode":"{{promo}}","PromoCodeDescription":"Half off","PromoPrice":{{promoPrice}}}
            """, promo == "" ? 0 : 1);

        /// <summary>
        /// Every call on the start-up, renewal and purchase paths gets a default reply here.
        /// ResultCode 2026 on the renewal status is the season the home page label names. The
        /// create request answers with result code 901, the purchase request ID that the complete
        /// call later sends; a test that sets it to 0 gets the no-longer-available alert instead.
        /// </summary>
        static AppRun Start(params (string, string)[] answers)
        {
            var app = new AppRun(("Team/GetMyTeams", AppRun.Ok("""{"Filters":[],"Teams":[]}""")), ("Team/GetSiteMessagesForMobileVM", AppRun.Ok("[]")),
                ("Account/GetUserAccountBalance", AppRun.Ok("120")),
                ("Team/GetDynastyTeamRenewalStatusVM", """{"Status":true,"ResultCode":2026}"""), ("Team/GetDynastyTeamRenewalVM", Renewals()), ("Team/GetDynastyForSaleVM", ForSale),
                ("DraftLobby/GetLeagueCategories", AppRun.Ok("""{"LeagueTypeCategories":[{"CALMEDORLeagueTypeCategoryID":100,"Title":"Dynasty","Description":"Dynasty teams for sale"}]}""")),
                ("Team/GetDynastyTeamForSaleInfoVM", TeamInfo(true)), ("Team/CreateDynastyTeamForSalePurchaseRequest", AppRun.Ok("null", 901)),
                ("Account/GeolocationCheck", AppRun.Ok("null")), ("Team/ValidateDynastyTeamForSalePurchaseRequest", AppRun.Ok("null")),
                ("Team/GetDynastyTeamForSalePurchaseRequestDetails", PurchaseRequest()));
            // Applied after the defaults, so a test's own reply for a call already listed above
            // takes its place; the failing-load and not-allowed tests rely on this.
            app.Answer(answers);
            app.Start(loggedIn: true);
            return app;
        }

        /// <summary>The Lobby tab, once its categories are in, then its dynasty category.</summary>
        static void OpenForSale(AppRun app)
        {
            app.Run("tap Lobby");
            // The wait lets the Lobby's categories arrive; the dynasty category's button text is
            // the Description from GetLeagueCategories.
            app.Run("wait 500");
            app.Run("tap Dynasty teams for sale");
        }

        /// <summary>From the Lobby's dynasty category to the purchase page of the first listing.</summary>
        static void OpenPurchase(AppRun app)
        {
            OpenForSale(app);
            // Purchase opens the listing's details from GetDynastyTeamForSaleInfoVM; Confirm
            // Purchase then creates the purchase request and moves to the purchase page.
            app.Run("tap Purchase");
            app.Run("tap Confirm Purchase");
        }

        [Fact]
        public void Renewals_show_and_a_team_is_extended_through_its_actions_and_renewed()
        {
            // With result code 1 both the extension and the renewal succeed in this test; the
            // extension's new deadline is the March 15 the confirm text quotes.
            using var app = Start(("DynastyForSale/RequestRenewalExtensionForDynastyTeam", AppRun.Ok("""{"NewRenewalDeadlineDate":"2026-03-15T00:00:00"}""", 1)),
                ("Team/RenewDynastyTeam", AppRun.Ok("null", 1)));
            // The year in the label is the ResultCode of the renewal status reply.
            Assert.Contains("label: You can now secure your Dynasty league teams for 2026.", app.Run("show"));
            app.Run("tap Dynasty Renewals");
            var screen = app.Run("show");
            Assert.Contains("checkbox: checked | Dynasty Alpha | Gridiron Kings", screen);
            // Loading the renewals sends only the session ID.
            Assert.Equal("{\"sessionID\": \"S1\"}", app.LastRequest("Team/GetDynastyTeamRenewalVM"));

            // The settings icon opens the actions for the team to renew, which show the deadline
            // before any extension.
            app.Run("tap icon_settings.png");
            Assert.Contains("Mar 01, 2026", app.Run("show"));
            Assert.Contains("extend the renewal deadline to March 15", app.Run("tap Request Extension"));
            Assert.Contains("Renewal extension successful", app.Run("answer Confirm"));
            // The extension is asked for by the league and team of the team to renew, 11 and 5.
            Assert.Equal("{\"sessionID\": \"S1\",\"leagueID\": \"11\",\"teamID\": \"5\"}", app.LastRequest("DynastyForSale/RequestRenewalExtensionForDynastyTeam"));
            app.Run("answer OK");
            app.Run("tap Close");

            // The team to renew is checked on load, so Complete Purchase renews it: one team, sent
            // with its name, its net entry fee of 250 and credit tran ID 0.
            Assert.Contains("1 dynasty team(s) successfully renewed.", app.Run("tap Complete Purchase"));
            Assert.Equal("{\"sessionID\": \"S1\",\"leagueID\": \"11\",\"teamID\": \"5\",\"teamName\": \"Gridiron Kings\",\"creditTranID\": \"0\",\"netEntryFee\": \"250\"}",
                app.LastRequest("Team/RenewDynastyTeam"));
        }

        [Fact]
        public void Renewals_or_teams_for_sale_that_do_not_load_say_so()
        {
            // Both calls answer Status true but carry no Data, and both screens treat that as a
            // failed load.
            using var app = Start(("Team/GetDynastyTeamRenewalVM", """{"Status":true}"""), ("Team/GetDynastyForSaleVM", """{"Status":true}"""));
            Assert.Contains("alert: Error — Unable to load your dynasty renewal details. Please try again.", app.Run("tap Dynasty Renewals") + app.Run("show"));
            app.Run("answer OK");
            // Once the alert is dismissed, the renewals page is no longer on screen.
            Assert.DoesNotContain("DynastyTeamsRenewalPage", app.Run("wait 500") + app.Run("show"));

            OpenForSale(app);
            Assert.Contains("alert: Dynasty For Sale — Sorry, the teams could not be loaded. Please try again.", app.Run("wait 500") + app.Run("show"));
        }

        [Fact]
        public void A_listed_team_gets_a_new_price_through_its_actions()
        {
            // Result code 1 lets the price update go through.
            using var app = Start(("DynastyForSale/UpdateDynastyTeamForSalePrice", AppRun.Ok("null", 1)));
            app.Run("tap Dynasty Renewals");
            // Tapping (show) reveals the already-renewed teams, where the listed team and its $150
            // price appear.
            app.Run("tap (show)");
            Assert.Contains("Dynasty Beta | Beta Bombers | Listed for Sale ($150)", app.Run("show"));

            app.Run("tap icon_edit_green1.png");
            // The edit dialog states the allowed price range for this listing; 120 falls inside
            // it, while the 140 in the last test does not.
            Assert.Contains("between $1 and $135", app.Run("show"));
            app.Run("type Sale Price 120");
            Assert.Contains("Price update successful", app.Run("tap Confirm"));
            // The update is keyed by listing ID 77 from the renewals reply, not by league or team.
            Assert.Equal("{\"sessionID\": \"S1\",\"dynastyTeamForSaleID\": \"77\",\"salePrice\": \"120\"}", app.LastRequest("DynastyForSale/UpdateDynastyTeamForSalePrice"));
        }

        [Fact]
        public void The_future_season_deposit_is_paid_through_its_popup()
        {
            // The deposit call's first reply is a bare null rather than an AppRun.Ok reply, and
            // the popup treats it as a failed deposit.
            using var app = Start(("Trade/PayDynastyFutureSeasonDeposit", "null"));
            // As the trade confirmation does when the server answers 17: the popup on the team's deposit status.
            SiteSettings.LTUID = "L21T3";
            // The view model is built by hand with the service from the phone's container and a
            // deposit status of 75 against a balance of 120.
            var viewModel = new DynastyFutureSeasonDepositPopupViewModel(app.Phone.Services.GetRequiredService<IFFPCWebService>())
            {
                FutureSeasonDepositInfo = new DynastyDepositStatus { TeamName = "Delta Dawgs", LeagueName = "Dynasty Delta", DepositAmount = 75, Season = 2027, AccountBalance = 120 }
            };
            // The push runs on the app's dispatcher, and Wait holds the test until it returns; the
            // wait command after it gives the popup time to draw.
            app.Phone.App.Dispatcher.DispatchAsync(() => MopupService.Instance.PushAsync(new DynastyFutureSeasonDepositPopup(viewModel))).Wait();
            app.Run("wait 300");
            var screen = app.Run("show");
            Assert.Contains("The deposit amount for your team, Delta Dawgs, in Dynasty Delta is", screen);
            // With 120 in the account against a 75 deposit, no Add Funds button is offered.
            Assert.DoesNotContain("button: Add Funds", screen);

            // A deposit call that brings back no answer says so and leaves the popup open.
            Assert.Contains("Deposit Failed", app.Run("tap Pay Deposit"));
            app.Run("answer OK");
            Assert.Contains("popup:", app.Run("show"));
            // Now a success: result code 1 and a message, which the alert shows as given.
            app.Answer(("Trade/PayDynastyFutureSeasonDeposit", AppRun.Ok("null", 1, "Deposit of $75 received.")));
            Assert.Contains("Deposit of $75 received.", app.Run("tap Pay Deposit"));
            Assert.Equal("{\"ltuid\": \"L21T3\",\"sessionID\": \"S1\"}", app.LastRequest("Trade/PayDynastyFutureSeasonDeposit"));
            app.Run("answer OK");
            Assert.DoesNotContain("popup:", app.Run("show"));
            // PopupAction reads 1 once the deposit is paid and the popup has closed.
            Assert.Equal("1", viewModel.PopupAction);
        }

        [Fact]
        public void Teams_for_sale_show_their_rosters_and_filter_by_price_league_type_and_other()
        {
            using var app = Start();
            OpenForSale(app);
            var screen = app.Run("show");
            // Each row joins league name, roster names, draft picks summary and price.
            Assert.Contains("Dynasty Delta | J. Burrow QB CIN | B. Robinson RB ATL | 2027 R1, 2028 R1 | 250 |", screen);
            Assert.Contains("Empire Echo | 1200 | T. Kelce TE KC |", screen);

            // Each filter tap asks for the listings again, with that filter in its own field of
            // the request.
            app.Run("tap $100");
            Assert.Contains("\"entryFeeFilters\": \"100\"", app.LastRequest("Team/GetDynastyForSaleVM"));
            app.Run("tap Empire");
            Assert.Contains("\"leagueTypeFilters\": \"Empire\"", app.LastRequest("Team/GetDynastyForSaleVM"));
            app.Run("tap Top 3 Finisher");
            Assert.Contains("\"otherFilters\": \"Top3Finisher\"}", app.LastRequest("Team/GetDynastyForSaleVM"));
        }

        [Fact]
        public void A_team_is_bought_with_a_promo_code_applied_removed_and_applied_again()
        {
            // The apply call returns the request with HALF at 50, the remove call returns it
            // without a promo, and completing answers with a quoted LTUID string.
            using var app = Start(("Team/ApplyPromoCodeToCALMEDORDynastyForSalePurchaseRequest", PurchaseRequest("HALF", 50)),
                ("Team/RemovePromoCodeFromCALMEDORDynastyForSalePurchaseRequest", PurchaseRequest()),
                ("Team/CompleteDynastyTeamForSalePurchaseRequest", AppRun.Ok("\"L21T30\"")));
            OpenForSale(app);
            Assert.Contains("for this dynasty team for", app.Run("tap Purchase") + app.Run("show"));
            app.Run("tap Confirm Purchase");
            // The purchase request is created from listing 501 and the user ID.
            Assert.Equal("{\"dynastyTeamForSaleID\": \"501\",\"siteUserID\": \"7\"}", app.LastRequest("Team/CreateDynastyTeamForSalePurchaseRequest"));
            Assert.Contains("page: DynastyForSalePurchasePage", app.Run("show"));

            app.Run("type Enter Promo Code HALF");
            app.Run("tap Apply");
            Assert.Contains("\"promoCode\": \"HALF\"", app.LastRequest("Team/ApplyPromoCodeToCALMEDORDynastyForSalePurchaseRequest"));
            Assert.Contains("label: Half off", app.Run("show"));
            app.Run("tap Remove");
            Assert.NotNull(app.LastRequest("Team/RemovePromoCodeFromCALMEDORDynastyForSalePurchaseRequest"));
            Assert.DoesNotContain("label: Half off", app.Run("show"));
            app.Run("tap Apply");

            app.Run("type Enter Team Name New Dawgs");
            Assert.Contains("Purchase Succcessful", app.Run("tap Complete Purchase"));
            // Completing sends only the request ID and the chosen team name.
            Assert.Equal("{\"dynastyTeamForSalePurchaseRequestID\": \"901\",\"teamName\": \"New Dawgs\"}", app.LastRequest("Team/CompleteDynastyTeamForSalePurchaseRequest"));
            app.Run("answer OK");
            // The LTUID from the complete reply is stored in SiteSettings.LTUID, the same static
            // that the deposit test sets by hand.
            Assert.Equal("L21T30", SiteSettings.LTUID);
        }

        [Fact]
        public void Too_little_balance_refuses_the_purchase_and_add_funds_asks_for_the_shortfall()
        {
            using var app = Start(("Account/GetAddFundsSettings", AppRun.Ok("""{"CCInfoFound":false,"States":[],"Countries":[],"CreditCardExpiryMonths":[]}""")));
            OpenPurchase(app);
            app.Run("type Enter Team Name New Dawgs");
            // The check is made in the app: 120 in the account does not cover the 250 price plus
            // 50 deposit, so no complete request is sent.
            Assert.Contains("You have insufficient funds in your account.", app.Run("tap Complete Purchase"));
            app.Run("answer OK");
            Assert.Null(app.LastRequest("Team/CompleteDynastyTeamForSalePurchaseRequest"));

            app.Run("tap Add Funds");
            var screen = app.Run("show");
            Assert.Contains("page: AddFundsPage", screen);
            // The deposit amount is prefilled with the shortfall: 250 + 50 − 120 = 180.
            Assert.Contains("entry [Deposit Amount]: 180", screen);
        }

        [Fact]
        public void A_purchase_without_a_team_name_or_promo_code_is_refused()
        {
            // The request loads with HALF already applied, so the page offers Remove to clear it.
            using var app = Start(("Team/GetDynastyTeamForSalePurchaseRequestDetails", PurchaseRequest("HALF", 50)));
            OpenPurchase(app);
            // With no team name typed, the purchase stops at this alert, and no complete call is
            // made.
            Assert.Contains("Please enter the name you would like to give your team.", app.Run("tap Complete Purchase"));
            app.Run("answer OK");
            app.Answer(("Team/RemovePromoCodeFromCALMEDORDynastyForSalePurchaseRequest", PurchaseRequest()));
            app.Run("tap Remove");
            // Apply with an empty code shows a toast and sends no apply request.
            Assert.Contains("toast: Enter promo code", app.Run("tap Apply"));
            Assert.Null(app.LastRequest("Team/ApplyPromoCodeToCALMEDORDynastyForSalePurchaseRequest"));
            Assert.Null(app.LastRequest("Team/CompleteDynastyTeamForSalePurchaseRequest"));
        }

        [Fact]
        public void A_team_the_user_may_not_own_or_one_no_longer_for_sale_is_not_bought()
        {
            // The user may not own this team, so the details show the server's reason and Confirm
            // Purchase is disabled.
            using var app = Start(("Team/GetDynastyTeamForSaleInfoVM", TeamInfo(false)));
            OpenForSale(app);
            app.Run("tap Purchase");
            var screen = app.Run("show");
            Assert.Contains("You already own a team in Dynasty Delta.", screen);
            Assert.Contains("button: Confirm Purchase (disabled)", screen);
            app.Run("tap Close");
            Assert.Null(app.LastRequest("Team/CreateDynastyTeamForSalePurchaseRequest"));

            // Now allowed, but the create call answers with result code 0, which the app takes as
            // the listing no longer being for sale.
            app.Answer(("Team/GetDynastyTeamForSaleInfoVM", TeamInfo(true)), ("Team/CreateDynastyTeamForSalePurchaseRequest", AppRun.Ok("null", 0)));
            app.Run("tap Purchase");
            Assert.Contains("Sorry, this team is no longer available for purchase.", app.Run("tap Confirm Purchase"));
        }

        [Fact]
        public void Renewals_and_new_prices_beyond_the_rules_are_refused()
        {
            // A balance of 100 is under the 250 net entry fee, so the app refuses the renewal with
            // no RenewDynastyTeam request.
            using var app = Start(("Team/GetDynastyTeamRenewalVM", Renewals(balance: 100)));
            app.Run("tap Dynasty Renewals");
            Assert.Contains("You have insufficient funds in your account.", app.Run("tap Complete Purchase"));
            app.Run("answer OK");
            Assert.Null(app.LastRequest("Team/RenewDynastyTeam"));

            app.Run("tap (show)");
            app.Run("tap icon_edit_green1.png");
            // 140 is above the $135 the dialog allows, so Confirm keeps the dialog open with the
            // range message and sends nothing.
            app.Run("type Sale Price 140");
            app.Run("tap Confirm");
            Assert.Contains("label: Sale Price must be between $1 and $135", app.Run("show"));
            Assert.Null(app.LastRequest("DynastyForSale/UpdateDynastyTeamForSalePrice"));
        }
    }
}
