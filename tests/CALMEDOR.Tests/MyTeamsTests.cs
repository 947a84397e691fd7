/*
 * Drives the app through AppRun against canned server answers and checks the results. Each test
 * starts logged in on My Teams, then sends scripted tap, show and answer commands. It checks the
 * rendered screen text and the last body posted to each endpoint. StartOnMyTeams sets default
 * answers for teams, site messages, banners and balance, and takes per-test answers as a
 * parameter. MyTeams builds the teams payload and can flip filter 9 or splice in a popup fragment.
 * One test reads the static SiteSettings after opening a team.
 */
using CALMEDOR.Communications;
using Xunit;

namespace CALMEDOR.Tests
{
    /// <summary>The My Teams tab: teams, messages, carousel, filters, targeted popup, opening a team, prize selection.</summary>
    public class MyTeamsTests
    {
        /// <summary>
        /// Builds a GetMyTeams answer with three teams in different draft states. Team 101 has
        /// draft state 3 and head-to-head scores. Team 202 has draft state 0 and a draft start
        /// time. Team 303 has draft state 1 and is three picks from the user's turn. filter9 is
        /// spliced raw as filter 9's JSON value, and popup is spliced raw as whole property text,
        /// so both must be valid JSON fragments. The $$ raw string keeps single braces literal and
        /// uses double braces for interpolation.
        /// </summary>
        static string MyTeams(string filter9 = "true", string popup = "\"PresentTargetedMobilePopup\":false") => AppRun.Ok($$"""
            {"MAUIAppVersion":0,"DisplayCarousel":true,{{popup}},
             "Filters":[{"MyTeamsLeagueFilterID":9,"FilterValue":{{filter9}}},{"MyTeamsLeagueFilterID":10,"FilterValue":true}],
             "Teams":[
              {"LeagueID":101,"UsersTeamID":11,"LTUID":"L101T11","LeagueName":"Main Event 101","UsersTeamName":"Gridiron Kings","CALMEDORLeagueTypeID":1,"DraftCurrState":3,"HeadToHeadLeague":true,"CurrentMatchupMyPoints":102.5,"CurrentMatchupOpponentsPoints":98},
              {"LeagueID":202,"UsersTeamID":22,"LTUID":"L202T22","LeagueName":"Dynasty 202","UsersTeamName":"Draft Day Dreamers","CALMEDORLeagueTypeID":12,"DraftCurrState":0,"DraftStartDateTime":"2026-09-07T19:30:00"},
              {"LeagueID":303,"UsersTeamID":33,"LTUID":"L303T33","LeagueName":"Best Ball 303","UsersTeamName":"Chop Shop","CALMEDORLeagueTypeID":5,"DraftCurrState":1,"PicksUntilTurn":3}]}
            """);

        /// <summary>
        /// An empty message list, so by default no commissioner popup covers the team rows.
        /// </summary>
        const string NoSiteMessages = """{"Status":true,"Data":[]}""";
        /// <summary>
        /// Two banners in one carousel, which the first test expects as a two-item list with an [X]
        /// on each item.
        /// </summary>
        const string Banners = """{"Status":true,"Data":[{"MobileBannerAdID":1,"CarouselID":1,"ImageFileName":"ad1.png","ActionType":1},{"MobileBannerAdID":2,"CarouselID":1,"ImageFileName":"ad2.png","ActionType":1}]}""";
        /// <summary>
        /// One award, ID 12, with two choices, prize IDs 3 and 7. Redemption joins the award and
        /// prize IDs with an underscore, so choosing the league credits sends 12_7.
        /// </summary>
        const string PrizeOptions = """
            {"Status":true,"Data":{"Awards":[{"LeaguePrizeOptionUserAwardID":12,"AwardLeagueName":"Main Event 101","AwardDescription":"1st place in Main Event 101",
              "PrizeOption":{"Description":"Choose your prize","PrizeOptions":[{"LeaguePrizeOptionPrizeID":3,"Description":"$50 cash"},{"LeaguePrizeOptionPrizeID":7,"Description":"Two $35 league credits"}]}}]}}
            """;

        /// <summary>
        /// Each pair maps an endpoint path to its canned response body.
        /// </summary>
        static AppRun StartOnMyTeams(params (string, string)[] answers)
        {
            var app = new AppRun(("Team/GetMyTeams", MyTeams()), ("Team/GetSiteMessagesForMobileVM", NoSiteMessages),
                ("Account/GetMobileBannerAdsForCarousel", Banners), ("Account/GetUserAccountBalance", AppRun.Ok("125.5")));
            // Runs after the defaults and before Start, so a test's answer for the same endpoint
            // is the one the first load receives; the targeted-popup test depends on this.
            app.Answer(answers);
            app.Start(loggedIn: true);
            // Lets the start-up requests and screen building finish before tests read the screen.
            app.Run("wait 500");
            return app;
        }

        [Fact]
        public void My_teams_shows_teams_states_admin_message_and_carousel_and_hides_the_carousel()
        {
            // A site message makes HTMLMessagePopup appear first and marks message 42 viewed for
            // site user 7. The test closes it before checking the team rows.
            using var app = StartOnMyTeams(("Team/GetSiteMessagesForMobileVM", """{"Status":true,"Data":[{"SiteMessageID":42,"MessageText":"Week 3 waivers run tonight."}]}"""));
            var screen = app.Run("show");
            Assert.Contains("popup: HTMLMessagePopup", screen);
            Assert.Contains("Commissioner Message", screen);
            Assert.Contains("Week 3 waivers run tonight.", screen);
            Assert.Equal("{\"siteUserID\": \"7\",\"siteMessageID\": \"42\"}", app.LastRequest("Team/MarkSiteMessageAsViewedForUser"));

            app.Run("tap Close");
            screen = app.Run("show");
            // Head-to-head scores print with two decimals, so 98 renders as 98.00.
            Assert.Contains("Main Event 101 | Gridiron Kings | 102.50-98.00", screen);
            Assert.Contains("Dynasty 202 | Draft Day Dreamers | Draft Starts On", screen);
            Assert.Contains("Best Ball 303 | Chop Shop | Draft is Open | You are 3 picks away", screen);
            // Carriage returns are removed so the match holds with either line ending. The two [X]
            // items match the two banners.
            Assert.Contains("list (2 items):\n    - [X]\n    - [X]", screen.Replace("\r", ""));

            // Tapping X posts the session to HideCarousel and removes every [X] from the screen.
            app.Run("tap X");
            Assert.Equal("{\"sessionID\": \"S1\"}", app.LastRequest("Account/HideCarousel"));
            Assert.DoesNotContain("[X]", app.Run("show"));
        }

        [Fact]
        public void Changing_a_filter_saves_it_and_the_list_follows_the_saved_filters()
        {
            // Filter 9 is answered as true, so Not Yet Drafted Leagues should open checked.
            using var app = StartOnMyTeams(("Team/GetSiteUserMobileMyTeamsFilters", """{"Status":true,"Data":[{"MyTeamsLeagueFilterID":9,"FilterValue":true}]}"""));
            app.Run("tap Filters");
            Assert.Contains("checkbox [Not Yet Drafted Leagues]: checked", app.Run("show"));

            app.Run("tap Not Yet Drafted Leagues");
            // Unchecking posts filter 9 with the boolean written as the string False.
            Assert.Equal("{\"sessionID\": \"S1\",\"myTeamsLeagueFilterID\": \"9\",\"filterValue\": \"False\"}", app.LastRequest("Team/SetMyTeamsLeaguesFiltersValue"));

            // The new answer is set before Close so the refreshed list reports filter 9 false.
            // Only team 101, in draft state 3, is expected to remain, and teams 202 and 303 drop
            // out.
            app.Answer(("Team/GetMyTeams", MyTeams(filter9: "false")));
            app.Run("tap Close");
            var screen = app.Run("show");
            Assert.Contains("Gridiron Kings", screen);
            Assert.DoesNotContain("Draft Day Dreamers", screen);
            Assert.DoesNotContain("Chop Shop", screen);
        }

        [Fact]
        public void A_targeted_campaign_shows_and_is_marked_seen()
        {
            // Campaign 5 is the one displayed; campaign 6 is a second campaign listed for the
            // user.
            using var app = StartOnMyTeams(("Team/GetMyTeams", MyTeams(popup: """
                "PresentTargetedMobilePopup":true,
                "MobilePopupToDisplay":{"TargetedMobilePopupCampaignID":5,"AdHeadline":"Playoff Challenge is open!","AdImageFileName":"pc.png","OnClickActionID":1},
                "TargetedMobilePopupCampaignsForUser":[{"TargetedMobilePopupCampaignID":5,"AdImageFileName":"pc.png"},{"TargetedMobilePopupCampaignID":6,"AdImageFileName":"x.png"}]
                """)));
            var screen = app.Run("show");
            Assert.Contains("popup: TargetedMobilePopup", screen);
            Assert.Contains("label: Playoff Challenge is open!", screen);
            // Campaign 5 is posted as seen with prioritized ID 0. Campaign 6 is posted last, as
            // not seen with 5 as the prioritized ID.
            Assert.Contains("POST /api/Account/MarkTargetedMobilePopupCampaignAsSeen {\"sessionID\": \"S1\",\"TargetedMobilePopupCampaignID\": \"5\",\"seenByUser\": \"True\",\"prioritizedTargetedMobilePopupCampaignID\": \"0\"}", app.Requests());
            Assert.Equal("{\"sessionID\": \"S1\",\"TargetedMobilePopupCampaignID\": \"6\",\"seenByUser\": \"False\",\"prioritizedTargetedMobilePopupCampaignID\": \"5\"}", app.LastRequest("Account/MarkTargetedMobilePopupCampaignAsSeen"));

            // The popup closes through its gray close image, after which no TargetedMobilePopup
            // remains.
            app.Run("tap close_gray.png");
            Assert.DoesNotContain("TargetedMobilePopup", app.Run("show"));
        }

        [Fact]
        public void Tapping_a_team_not_yet_drafted_opens_its_draft_entry_with_its_ids()
        {
            using var app = StartOnMyTeams();
            // Team 202 is in draft state 0, so tapping it routes to the draft entry page; the page
            // name is matched ignoring case.
            var output = app.Run("tap Draft Day Dreamers");
            Assert.Contains("draftentrypage", output, StringComparison.OrdinalIgnoreCase);
            // Opening the team copies its league ID, team ID and LTUID into the static
            // SiteSettings.
            Assert.Equal(202, SiteSettings.LeagueID);
            Assert.Equal(22, SiteSettings.TeamID);
            Assert.Equal("L202T22", SiteSettings.LTUID);
        }

        [Fact]
        public void Pending_withdrawals_show_and_resend_email_asks_for_the_confirmation_again()
        {
            // Two pending withdrawals: 71 is unconfirmed and 72 has WithdrawalRequestConfirmedSw
            // true. Empty Teams and Filters leave only the withdrawal rows to check.
            using var app = StartOnMyTeams(("Team/GetMyTeams", AppRun.Ok("""
                {"Filters":[],"Teams":[],"UsersWithdrawals":[{"AccountTranID":71,"StatusID":1,"Amount":40},{"AccountTranID":72,"StatusID":1,"Amount":60,"WithdrawalRequestConfirmedSw":true}]}
                """)), ("Account/ResendWithdrawalRequestConfirmationEmail", """{"Status":true,"Message":"The email was sent again."}"""));
            var screen = app.Run("show");
            Assert.Contains("40 Withdrawal Pending", screen);
            Assert.Contains("60 Withdrawal Pending", screen);
            // Only the request not yet confirmed offers the email again.
            Assert.Single(screen.Split('\n'), line => line.Contains("button: Resend Email"));

            // The alert carries the server's message, and the resend names transaction 71, the
            // unconfirmed request.
            Assert.Contains("alert: Withdrawal Request Sent — The email was sent again.", app.Run("tap Resend Email"));
            Assert.Equal("{\"sessionID\": \"S1\",\"withdrawalRequestAccountTranID\": \"71\"}", app.LastRequest("Account/ResendWithdrawalRequestConfirmationEmail"));
        }

        [Fact]
        public void An_award_opens_prize_selection_which_asks_for_a_prize_then_redeems_the_chosen_one()
        {
            // Answers the unclaimed-prizes check as true, supplies the prize options and makes the
            // redemption succeed.
            using var app = StartOnMyTeams(("Account/CheckIfUserHasUnclaimedPrizes", """{"Status":true}"""),
                ("Account/GetUserPrizeOptionsVM", PrizeOptions), ("Account/RedeemPrizes", """{"Status":true,"Message":"Your prizes have been redeemed."}"""));
            Assert.Contains("-> UserAwardPrizeSelectionPage", app.Run("tap Unclaimed Prizes"));
            Assert.Contains("checkbox [Two $35 league credits]: unchecked", app.Run("show"));

            // Redeeming with no prize chosen alerts with the award's description and posts nothing
            // to RedeemPrizes.
            Assert.Contains("alert: Prize not chosen — You must select a prize for every award. Prize not selected for 1st place in Main Event 101.", app.Run("tap Redeem Prizes"));
            Assert.Null(app.LastRequest("Account/RedeemPrizes"));
            // Dismisses the alert so the prize can be picked.
            app.Run("answer OK");

            app.Run("tap Two $35 league credits");
            Assert.Contains("alert: Success — Your prizes have been redeemed.", app.Run("tap Redeem Prizes"));
            // Award 12 with prize 7 is encoded as 12_7.
            Assert.Equal("{\"sessionID\": \"S1\",\"prizeSelections\": \"12_7\"}", app.LastRequest("Account/RedeemPrizes"));
            // Confirming the success alert navigates back to My Teams.
            Assert.Contains("-> MyTeamsPage", app.Run("answer OK"));
        }

        [Fact]
        public void A_refused_redemption_shows_the_servers_message_and_keeps_only_the_last_prize_picked()
        {
            // Uses the same prize data, but the server refuses the redemption.
            using var app = StartOnMyTeams(("Account/CheckIfUserHasUnclaimedPrizes", """{"Status":true}"""),
                ("Account/GetUserPrizeOptionsVM", PrizeOptions), ("Account/RedeemPrizes", """{"Status":false,"Message":"Prize window closed."}"""));
            app.Run("tap Unclaimed Prizes");
            // Picking two prizes for one award leaves only the last one checked, as radio buttons
            // would.
            app.Run("tap $50 cash");
            app.Run("tap Two $35 league credits");
            var screen = app.Run("show");
            Assert.Contains("checkbox [Two $35 league credits]: checked", screen);
            Assert.Contains("checkbox [$50 cash]: unchecked", screen);

            // The failure alert has its own title and shows the server's message; the posted body
            // is still 12_7.
            Assert.Contains("alert: Prizes could not be redeemed — Prize window closed.", app.Run("tap Redeem Prizes"));
            Assert.Equal("{\"sessionID\": \"S1\",\"prizeSelections\": \"12_7\"}", app.LastRequest("Account/RedeemPrizes"));
            app.Run("answer OK");
            // After a refusal the app stays on prize selection instead of returning to My Teams.
            Assert.Contains("page: UserAwardPrizeSelectionPage", app.Run("show"));
        }
    }
}
