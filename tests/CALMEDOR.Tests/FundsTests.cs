/*
 * Drives the app through the scripted AppRun harness to check the money flows: adding funds,
 * withdrawing, paying incomplete purchases, listing credits and the activity feed, and the More
 * tab. Every test builds its app through Start, which answers the endpoints the logged-in home
 * screen needs and then layers the test's own answers on top, so a test can replace any default.
 * Tests then send text commands (tap, type, pick, answer, wait), read the rendered screen from
 * show, and compare the exact body the app sent using LastRequest. Some tests call Answer again
 * mid-test and then navigate away and back, so the page loads again against the new response.
 */
using CALMEDOR.Communications;
using CALMEDOR.ViewModels;
using Xunit;

namespace CALMEDOR.Tests
{
    /// <summary>Add funds, withdraw, incomplete purchases and credits, the Activity tab, the More tab with admin.</summary>
    public class FundsTests
    {
        /// <summary>
        /// Add-funds lookups with no stored card, so the page takes a new card; the State picker
        /// shows Ohio, and the pick commands in FillNewCard choose from these lists by display
        /// name. The expiry year list is absent here, yet FillNewCard still picks a two-digit year.
        /// </summary>
        const string Settings = """
            {"Status":true,"Data":{"CCInfoFound":false,"States":[{"LookupID":36,"Name":"Ohio","ShortName":"OH"}],"Countries":[{"LookupID":1,"Name":"United States","ShortName":"US"}],
             "CreditCardExpiryMonths":[{"LookupID":1,"Name":"01 - January","ShortName":"01"}]}}
            """;

        /// <summary>
        /// The triple-dollar raw string makes {{{ }}} the interpolation marker, so the JSON's
        /// single braces stay literal. allow sets AllowDeposit, which decides whether the app goes
        /// on to AddFunds or opens the limit popup showing Message.
        /// </summary>
        static string Validation(bool allow) => AppRun.Ok($$$"""
            {"UsersLocatedInState":"OH","ValidationResult":{"AllowDeposit":{{{(allow ? "true" : "false")}}},"AllowException":false,"Message":"Ohio limits deposits to $2,500 a month."}}
            """, 1);

        /// <summary>
        /// Withdrawal form data: the address fields prefill the form, and the first withdrawal type
        /// (TypeID 1) is the one the submit test ends up sending. Its HtmlContent is the notice
        /// expected on the page.
        /// </summary>
        const string WithdrawalVM = """
            {"Status":true,"Data":{"AllowWithdrawals":true,"UserAddress1":"1 Main St","UserCity":"Columbus","UserState":"OH","UserCountry":"US","UserZip":"43215",
             "WithdrawalTypesAvailable":[{"TypeID":1,"Label":"Check"},{"TypeID":2,"Label":"ACH"}],
             "MobileFormContent":[{"FormID":101,"SectionID":1,"HtmlContent":"Withdrawals are mailed within 5 business days."}],
             "States":[{"Name":"Ohio","ShortName":"OH"}],"Countries":[{"Name":"United States","ShortName":"US"}]}}
            """;

        /// <summary>
        /// The registration lookups the withdrawal page uses to fill its State and Country pickers.
        /// </summary>
        const string Lookups = """{"Status":true,"Data":{"States":[{"Name":"Ohio","ShortName":"OH"}],"Countries":[{"Name":"United States","ShortName":"US"}]}}""";

        /// <summary>
        /// Three transactions, the last with status Credit Added. The Account Transactions list
        /// shows that status in place of the amount.
        /// </summary>
        const string Profile = """
            {"Status":true,"Data":{"FirstName":"Pat","LastName":"Lee","DisplayName":"patlee","State":"OH","Country":"US","Transactions":[
             {"TransactionDate":"09/01/2025","Description":"Deposit","Amount":"$100.00","AccountBalance":"$100.00","Status":"Complete"},
             {"TransactionDate":"09/02/2025","Description":"Entry fee: Main Event","Amount":"-$25.00","AccountBalance":"$75.00","Status":"Complete"},
             {"TransactionDate":"09/03/2025","Description":"Promo credit","Amount":"$50.50","AccountBalance":"$125.50","Status":"Credit Added"}]}}
            """;

        /// <summary>
        /// One incomplete purchase with 25 still due. Its ID 9 is what the pay popup requests and
        /// pays.
        /// </summary>
        const string Purchases = """
            {"Status":true,"Data":[{"PurchaseID":9,"LeaguesDescriptionForIncompletePurchases":"Main Event 202 entry","RemainingBalance":25,"LineItems":[]}]}
            """;

        /// <summary>
        /// My Teams with two incomplete purchases. The home banner counts these entries (2), not
        /// the single entry in Purchases.
        /// </summary>
        const string MyTeamsWithPurchases = """
            {"Status":true,"Data":{"Filters":[],"Teams":[],"IncompletePurchases":[{"PurchaseID":9,"RemainingBalance":25},{"PurchaseID":10,"RemainingBalance":15}]}}
            """;

        /// <summary>
        /// The harness answers are registered before Start, so the home screen loads against them;
        /// an endpoint a test passes again replaces the default here.
        /// </summary>
        static AppRun Start(params (string, string)[] answers)
        {
            // A balance of 125.5 is what the add-funds header shows and what the
            // incomplete-purchase check compares against the balance due.
            var app = new AppRun(("Team/GetMyTeams", AppRun.Ok("""{"Filters":[],"Teams":[]}""")), ("Team/GetSiteMessagesForMobileVM", AppRun.Ok("[]")),
                ("DraftLobby/GetLeagueCategories", AppRun.Ok("[]")), ("Account/GetMembershipRolesForUser", AppRun.Ok("[]")),
                ("Account/GetUserAccountBalance", AppRun.Ok("125.5")), ("Account/GetAddFundsSettings", Settings));
            app.Answer(answers);
            app.Start(loggedIn: true);
            return app;
        }

        /// <summary>
        /// Fills every required new-card field in page order. Each type command names the field
        /// label, and each pick command names the option text.
        /// </summary>
        static void FillNewCard(AppRun app)
        {
            // The expiry year is picked as its last two digits two years ahead, so the card is
            // never expired; the AddFunds request still carries the four-digit year, which the
            // lobby test rebuilds from DateTime.Now.
            foreach (var command in new[] { "type First Name Pat", "type Last Name Lee", "type Card Number 4111-1111-1111-1111", "pick 01 - January",
                "pick " + (DateTime.Now.Year + 2) % 100, "type Address 1 Main St", "type City Columbus", "pick Ohio", "type Zip 43215", "pick United States" })
                app.Run(command);
        }

        [Fact]
        public void Add_funds_from_the_lobby_validates_the_deposit_and_charges_the_new_card()
        {
            // Each tap on the 25 amount button adds to the amount rather than replacing it, so two
            // taps give the 50 seen in both request bodies.
            using var app = Start(("Account/ValidateDeposit", Validation(true)), ("Account/AddFunds", """{"Status":true,"ResultCode":1}"""));
            app.Run("tap Lobby");
            app.Run("tap ADD FUNDS");
            var screen = app.Run("show");
            Assert.Contains("page: AddFundsPage", screen);
            Assert.Contains("125.50", screen);
            Assert.Contains("picker [State]:  (Ohio)", screen);

            app.Run("tap 25");
            app.Run("tap 25");
            FillNewCard(app);
            // The flow calls ValidateDeposit before AddFunds. Latitude and longitude travel as
            // strings in the validation body but as numbers in AddFunds.
            Assert.Contains("alert: Funds Added — Success! Thanks for adding funds.", app.Run("tap Deposit"));
            Assert.Equal("{\"sessionID\": \"S1\",\"depositLocationLatitude\": \"39.9612\",\"depositLocationLongitude\": \"-82.9988\",\"depositAmount\": \"50\"}", app.LastRequest("Account/ValidateDeposit"));
            var year = (DateTime.Now.Year + 2).ToString();
            // The dashed card number is sent with its dashes stripped, with the type detected as
            // VISA. The name on the card joins the first and last name fields, and state and
            // country are sent as short names.
            Assert.Equal("{\"sessionID\": \"S1\",\"depositAmount\": \"50\",\"ccNameOnCard\": \"Pat Lee\",\"ccType\": \"VISA\",\"ccNumber\": \"4111111111111111\",\"ccExpiryMonth\": \"01\",\"ccExpiryYear\": \"" + year
                + "\",\"billingAddress\": \"1 Main St\",\"billingCity\": \"Columbus\",\"billingStateProv\": \"OH\",\"billingZIP\": \"43215\",\"billingCountry\": \"US\",\"longitude\": -82.9988,\"latitude\": 39.9612,\"depositState\": \"OH\"}",
                app.LastRequest("Account/AddFunds"));
            // Dismissing the success alert returns the app to the lobby.
            Assert.Contains("-> LobbyPage", app.Run("answer OK"));
        }

        [Fact]
        public void A_deposit_over_the_states_limit_opens_the_limit_popup_and_charges_nothing()
        {
            // AllowDeposit is false here, so the server's Message must appear in a popup, and
            // AddFunds must never be requested.
            using var app = Start(("Account/ValidateDeposit", Validation(false)));
            app.Run("tap Lobby");
            app.Run("tap ADD FUNDS");
            app.Run("tap 100");
            FillNewCard(app);
            app.Run("tap Deposit");
            var screen = app.Run("show");
            Assert.Contains("popup: DepositLimitPopup", screen);
            Assert.Contains("label: Ohio limits deposits to $2,500 a month.", screen);
            Assert.Null(app.LastRequest("Account/AddFunds"));
            // Combining the tap output with a fresh show checks that the popup is gone right after
            // OK.
            Assert.DoesNotContain("DepositLimitPopup", app.Run("tap OK") + app.Run("show"));
        }

        [Fact]
        public void A_new_card_without_a_first_name_is_not_sent()
        {
            // No fields are filled, so the first missing field reported is First Name. The check
            // runs before ValidateDeposit, which is never sent.
            using var app = Start();
            app.Run("tap Lobby");
            app.Run("tap ADD FUNDS");
            app.Run("tap 10");
            Assert.Contains("toast: First Name is required.", app.Run("tap Deposit"));
            Assert.Null(app.LastRequest("Account/ValidateDeposit"));
        }

        [Fact]
        public void Withdraw_funds_sends_the_amount_by_check_to_the_users_address()
        {
            using var app = Start(("Account/GetWithdrawalRequestVM", WithdrawalVM), ("Account/GetRegistrationViewModel", Lookups), ("Account/GetUserProfile", Profile),
                ("Account/SubmitWithdrawalRequest", """{"Status":true,"ResultCode":1,"Message":"Your request of $40 has been received."}"""));
            app.Run("tap Profile");
            // The wait gives the profile and balance requests time to finish before the
            // transactions page is read.
            app.Run("wait 500");
            var screen = app.Run("tap Account Transactions") + app.Run("show");
            // The balance is formatted with the current culture's C2 format, so the expected text
            // matches whatever culture runs the test.
            Assert.Contains("label: " + 125.5m.ToString("C2"), screen);
            Assert.Contains("list (3 items):", screen);
            // Each row joins date, description, amount and running balance. A negative amount is
            // shown as the server sent it.
            Assert.Contains("- 09/02/2025 | Entry fee: Main Event | Amount: -$25.00 | Balance: $75.00", screen);
            Assert.Contains("- 09/03/2025 | Promo credit | Amount: Credit Added | Balance: $125.50", screen);
            screen = app.Run("tap Withdrawal") + app.Run("show");
            Assert.Contains("page: WithdrawFundsPage", screen);
            Assert.Contains("label: Withdrawals are mailed within 5 business days.", screen);
            Assert.Contains("entry [Street Address]: 1 Main St", screen);
            Assert.Contains("picker [State]: Ohio", screen);

            // Type 1 (Check) is sent with empty account and routing numbers, and the prefilled
            // address goes out unchanged, with the state as its short name.
            app.Run("type Total Amount 40");
            app.Run("tap RequestAcknowledged");
            Assert.Contains("alert: Request submitted. — Your request of $40 has been received.", app.Run("tap Submit"));
            Assert.Equal("{\"sessionID\": \"S1\",\"amount\": \"40\",\"withdrawalType\": \"1\",\"accountNumber\": \"\",\"routingNumber\": \"\",\"address1\": \"1 Main St\",\"address2\": \"\",\"city\": \"Columbus\",\"state\": \"OH\",\"zip\": \"43215\"}",
                app.LastRequest("Account/SubmitWithdrawalRequest"));
        }

        [Fact]
        public void A_withdrawal_without_an_amount_or_the_acknowledgement_is_not_sent()
        {
            using var app = Start(("Account/GetWithdrawalRequestVM", WithdrawalVM), ("Account/GetRegistrationViewModel", Lookups), ("Account/GetUserProfile", Profile));
            app.Run("tap Profile");
            app.Run("tap Account Transactions");
            app.Run("tap Withdrawal");
            // Submit checks the amount first. Only after a valid amount does it report the missing
            // acknowledgement, and neither case sends a request.
            app.Run("tap Submit");
            Assert.Contains("label: Withdrawal amount not a valid number.", app.Run("show"));
            app.Run("type Total Amount 40");
            app.Run("tap Submit");
            Assert.Contains("label: You must acknowledge the withdrawal request terms.", app.Run("show"));
            Assert.Null(app.LastRequest("Account/SubmitWithdrawalRequest"));

            // A user with no state on file must pick one before a check is requested.
            app.Answer(("Account/GetWithdrawalRequestVM", WithdrawalVM.Replace("\"UserState\":\"OH\"", "\"UserState\":\"\"")));
            // Going back and reopening the page makes it fetch the withdrawal data again, now with
            // no state on file, so the State picker starts empty.
            app.Run("back");
            app.Run("tap Account Transactions");
            app.Run("tap Withdrawal");
            app.Run("type Total Amount 40");
            app.Run("tap RequestAcknowledged");
            var shown = app.Run("tap Submit");
            // The state message is looked for in both the tap output and a fresh show, so the
            // check holds wherever the app renders it.
            Assert.Contains("label: State must be selected.", shown + app.Run("show"));
            Assert.Null(app.LastRequest("Account/SubmitWithdrawalRequest"));
        }

        [Fact]
        public void An_incomplete_purchase_is_paid_through_its_popup()
        {
            using var app = Start(("Team/GetMyTeams", MyTeamsWithPurchases), ("Team/GetIncompletePurchasesForUser", Purchases),
                ("Account/GetIncompletePurchaseVM", AppRun.Ok("""{"PurchaseID":9,"RemainingBalance":25,"LineItems":[{"ItemCodeDescription":"Entry fee","ItemDescription":"Main Event 202","Price":50}]}""", 1)),
                ("Account/PayRemainingBalanceForIncompletePurchase", """{"Status":true,"ResultCode":1,"Message":"Your purchase is complete."}"""));
            // The count comes from the two IncompletePurchases in the GetMyTeams answer.
            Assert.Contains("label: You have <b>2</b> purchases with a remaining balance to be paid.", app.Run("show"));
            app.Run("tap Incomplete Purchases");
            Assert.Contains("Main Event 202 entry<br/><b>Balance Due: ", app.Run("show"));

            // The balance of 125.5 covers the 25 due, so the app goes on to fetch the purchase
            // details for ID 9.
            app.Run("tap Pay Balance");
            var screen = app.Run("show");
            Assert.Contains("popup: CompletePurchasePopup", screen);
            // Each popup line joins the line item's code description and item description.
            Assert.Contains("label: Entry fee Main Event 202", screen);
            Assert.Equal("{\"sessionID\": \"S1\",\"purchaseID\": \"9\"}", app.LastRequest("Account/GetIncompletePurchaseVM"));

            Assert.Contains("alert: Payment Successful — Your purchase is complete.", app.Run("tap Complete Purchase"));
            Assert.Equal("{\"sessionID\": \"S1\",\"purchaseID\": \"9\"}", app.LastRequest("Account/PayRemainingBalanceForIncompletePurchase"));
            app.Run("answer OK");
            Assert.DoesNotContain("CompletePurchasePopup", app.Run("show"));
        }

        [Fact]
        public void A_balance_below_what_is_due_refuses_the_payment()
        {
            // The balance is 10 against 25 due. The app refuses locally, so
            // GetIncompletePurchaseVM is never requested.
            using var app = Start(("Team/GetMyTeams", MyTeamsWithPurchases), ("Team/GetIncompletePurchasesForUser", Purchases), ("Account/GetUserAccountBalance", AppRun.Ok("10")));
            app.Run("tap Incomplete Purchases");
            Assert.Contains("alert: Insufficient Funds — You have insufficient funds in your account to pay the remaining balance", app.Run("tap Pay Balance"));
            Assert.Null(app.LastRequest("Account/GetIncompletePurchaseVM"));
        }

        [Fact]
        public void The_available_credits_popup_lists_the_credits()
        {
            // UserHasAvailableCredits on My Teams is what makes the Available Credits entry
            // tappable.
            using var app = Start(("Team/GetMyTeams", AppRun.Ok("""{"Filters":[],"Teams":[],"UserHasAvailableCredits":true}""")), ("Account/GetAvailabeCreditsSummaryVM", AppRun.Ok("""
                {"AvailableCreditTypes":[{"LeagueAllocationMethodID":2,"CALMEDORLeagueTypeID":1,"EntryFee":35,"Description":"Main Event credit","NumberOfCredits":2,"AllocationMethod_LeagueTypeID":"2_1"}]}
                """)));
            app.Run("tap Available Credits");
            // The summary loads after the popup opens, so the test waits before reading the
            // screen.
            var screen = app.Run("wait 500") + app.Run("show");
            Assert.Contains("popup: UsersAvailableCreditsPopup", screen);
            Assert.Contains("label: Main Event credit", screen);
            Assert.Equal("{\"sessionID\": \"S1\"}", app.LastRequest("Account/GetAvailabeCreditsSummaryVM"));
        }

        [Fact]
        public void The_activity_tab_lists_the_feed()
        {
            // The first activity's ActivityDescription differs from the text the first assertion
            // expects, so the page transforms it before display. The second is shown as sent.
            using var app = Start(("Chat/GetUserActivityFeedVM", AppRun.Ok("""
                {"UserActivities":[{"ActivityFeedEventID":501,"ActivityTypeID":1,"LeagueName":"Main Event 101","ActivityTitle":"New chat message","SinceActivity":"5 min ago","ActivityDescription":"Q29hY2g6IHRyYWRlIHRhbGsgdG9uaWdodD8="},
                 {"ActivityFeedEventID":502,"ActivityTypeID":2,"LeagueName":"Main Event 101","ActivityTitle":"Trade offer received","SinceActivity":"1 hr ago","ActivityDescription":"A WR for your RB"}]}
                """)));
            app.Run("tap Activity");
            var screen = app.Run("wait 500") + app.Run("show");
            Assert.Contains("- Main Event 101 | New chat message | 5 min ago | Coach: trade talk tonight?", screen);
            Assert.Contains("- Main Event 101 | Trade offer received | 1 hr ago | A WR for your RB", screen);
            Assert.Equal("{\"sessionID\": \"S1\"}", app.LastRequest("Chat/GetUserActivityFeedVM"));
            // SiteSettings is static, so viewing the feed leaves 502 stored there, the later of
            // the two event IDs.
            Assert.Equal(502, SiteSettings.LatestActivityFeedEventIDViewed);
        }

        [Fact]
        public void Only_a_draft_admin_sees_admin_which_searches_leagues_by_id()
        {
            // Admin is hidden by default because the default roles answer is empty.
            using var app = Start(("Account/AdminLeagueSearch", AppRun.Ok("""[{"LeagueID":4242,"LeagueName":"Live Draft 4242"}]""", 1)));
            app.Run("tap More");
            Assert.DoesNotContain("Admin", app.Run("show"));

            // Switching to Activity and back to More makes the More tab read the roles again, now
            // with ManualDraftAdmin, so the Admin entry appears.
            app.Answer(("Account/GetMembershipRolesForUser", AppRun.Ok("""[{"RoleID":"r1","RoleName":"ManualDraftAdmin"}]""")));
            app.Run("tap Activity");
            app.Run("tap More");
            Assert.Contains("-> AdminMenuPage", app.Run("tap Admin"));
            Assert.Contains("-> LeagueAdminPage", app.Run("tap League Admin"));
            app.Run("type League ID 4242");
            app.Run("tap Search");
            // A search by league ID sends queryMode 0 with the typed ID.
            Assert.Equal("{\"sessionID\": \"S1\",\"queryMode\": \"0\",\"leagueID\": \"4242\"}", app.LastRequest("Account/AdminLeagueSearch"));
            Assert.Contains("- 4242 | Live Draft 4242 | [DRAFT]", app.Run("show"));
        }

        [Fact]
        public void A_more_menu_link_opens_in_the_browser_popup()
        {
            // Only the defaults are needed; the link opens inside the app's browser popup, whose
            // label is the site name.
            using var app = Start();
            app.Run("tap More");
            app.Run("tap Terms of Use");
            var screen = app.Run("show");
            Assert.Contains("popup: BrowserWrapperPopup", screen);
            Assert.Contains("label: CALMEDOR", screen);
            app.Run("tap Close");
            Assert.DoesNotContain("BrowserWrapperPopup", app.Run("show"));
        }
    }
}
