/*
 * Runs the account screens end to end with canned server answers. Each test starts signed in or
 * out, types into named fields, taps buttons, and checks the screen text, alerts and the bodies
 * sent to Account endpoints. SignIn bundles the three steps of a sign-in attempt. The constants
 * are the lookup, pending-verification and profile answers that the registration, verification and
 * profile tests share. Several checks assert that a request was never sent: failed validation, the
 * code step and confirmation alerts must stop the flow before the server call.
 */
using Xunit;
using static CALMEDOR.Tests.AppRun;

namespace CALMEDOR.Tests
{
    /// <summary>Sign-in, sign-out, forgot password, registration, verification pending and profile.</summary>
    public class SignInTests
    {
        /// <summary>
        /// Ohio is listed first, which is why the State pickers start on Ohio. Picking Texas sends
        /// its ShortName, TX.
        /// </summary>
        const string Lookups = "{\"States\":[{\"Name\":\"Ohio\",\"ShortName\":\"OH\"},{\"Name\":\"Texas\",\"ShortName\":\"TX\"}]," +
            "\"Countries\":[{\"Name\":\"United States\",\"ShortName\":\"US\"}],\"HowDidYouHearAboutUsOptions\":[{\"Name\":\"A friend\",\"ShortName\":\"FRIEND\"}]}";
        /// <summary>
        /// Fills the registration second step and the pending page. SiteUserID 42 and the name and
        /// address come back in the request bodies, and with no Address2 here, address2 goes out
        /// empty.
        /// </summary>
        const string Pending = "{\"UserFound\":true,\"SiteUserID\":42,\"FirstName\":\"Pat\",\"LastName\":\"Lee\",\"Address\":\"1 Main St\",\"City\":\"Columbus\"," +
            "\"State\":\"OH\",\"Country\":\"US\",\"Zip\":\"43004\",\"PhoneNumber1\":\"6145550100\",\"NotEmployee\":true,\"NotFantasyOperator\":true,\"NotAthlete\":true,\"AccurateInfo\":true}";
        /// <summary>
        /// State OH appears as Ohio in the profile picker through the Lookups list.
        /// </summary>
        const string Profile = "{\"FirstName\":\"Pat\",\"LastName\":\"Lee\",\"EmailAddress\":\"pat@example.com\",\"DisplayName\":\"patlee\",\"Address1\":\"1 Main St\"," +
            "\"City\":\"Columbus\",\"State\":\"OH\",\"Country\":\"US\",\"ZIP\":\"43004\",\"PhoneNumber\":\"6145550100\",\"Transactions\":[]}";

        /// <summary>
        /// Returns the wait output joined with the screen, so callers see navigation arrows and
        /// alerts printed during the wait as well as the final page.
        /// </summary>
        static string SignIn(AppRun run, string email, string password)
        {
            run.Run($"type Email address {email}");
            run.Run($"type Password {password}");
            run.Run("tap Sign In");
            return run.Run("wait 500") + run.Run("show");
        }

        [Fact]
        public void SignIn_SendsWhatWasTyped_AndOpensMyTeams()
        {
            // Both login steps succeed. The pre-MFA step carries email and password, and the final
            // Login carries the email again.
            using var run = new AppRun(("Account/LoginPreMFA", Ok("null")), ("Account/Login", Ok("null")));
            run.Start(loggedIn: false);
            var screen = SignIn(run, "pat@example.com", "secret1");
            Assert.Contains("\"email\": \"pat@example.com\",\"password\": \"secret1\"", run.LastRequest("Account/LoginPreMFA"));
            Assert.Contains("\"email\": \"pat@example.com\"", run.LastRequest("Account/Login"));
            Assert.Contains("page: MyTeamsPage", screen);
        }

        [Fact]
        public void SignIn_WrongPassword_ShowsTheServersMessage()
        {
            // A failed pre-MFA answer shows its Message as a label, and Login is never called.
            using var run = new AppRun(("Account/LoginPreMFA", "{\"Status\":false,\"Message\":\"Wrong e-mail or password.\",\"ResultCode\":1}"));
            run.Start(loggedIn: false);
            var screen = SignIn(run, "pat@example.com", "nope");
            Assert.Contains("label: Wrong e-mail or password.", screen);
            Assert.Null(run.LastRequest("Account/Login"));
        }

        [Fact]
        public void SignIn_AccountNeedingACode_ReachesMyTeamsOnlyAfterTheCode()
        {
            // CheckMFALoginPage answering true stops sign-in at the code screen. ValidateMFACode
            // first answers 2, which the test expects to be rejected.
            using var run = new AppRun(("Account/LoginPreMFA", Ok("null")), ("Account/CheckMFALoginPage", Ok("true")),
                ("Account/ResendMFA", Ok("null", resultCode: 1)), ("Account/ValidateMFACode", Ok("2")), ("Account/Login", Ok("null")));
            run.Start(loggedIn: false);
            var screen = SignIn(run, "pat@example.com", "secret1");
            Assert.Contains("label: Enter the verification code", screen);
            Assert.DoesNotContain("page: MyTeamsPage", screen);
            // This body keys the email as "Email", unlike the lowercase "email" of the login
            // calls.
            Assert.Equal("{\"Email\": \"pat@example.com\"}", run.LastRequest("Account/CheckMFALoginPage"));
            Assert.Null(run.LastRequest("Account/Login"));
            run.Run("type Verification code 111111");
            run.Run("tap Verify");
            Assert.Contains("label: The code you have entered is incorrect, please generate a new code.", run.Run("wait 300") + run.Run("show"));
            Assert.Null(run.LastRequest("Account/Login"));
            // With the answer switched to 1, the next Verify passes. The app then logs in with the
            // email and password typed on the sign-in screen before the code step.
            run.Answer(("Account/ValidateMFACode", Ok("1")));
            run.Run("type Verification code 123456");
            run.Run("tap Verify");
            var shown = run.Run("wait 500") + run.Run("show");
            Assert.Contains("\"MFACode\": \"123456\"", run.LastRequest("Account/ValidateMFACode"));
            Assert.Contains("\"email\": \"pat@example.com\",\"password\": \"secret1\"", run.LastRequest("Account/Login"));
            Assert.Contains("page: MyTeamsPage", shown);
        }

        [Fact]
        public void SignIn_EmptyFields_SendNothing()
        {
            // No answers are registered: empty fields must fail locally without reaching
            // LoginPreMFA.
            using var run = new AppRun();
            run.Start(loggedIn: false);
            run.Run("tap Sign In");
            Assert.Contains("label: Invalid email/password", run.Run("show"));
            Assert.Null(run.LastRequest("Account/LoginPreMFA"));
        }

        [Fact]
        public void SignOut_FromMoreTab_LogsOutAndStartsAgain()
        {
            using var run = new AppRun(("Account/GetMembershipRolesForUser", Ok("[]")), ("Account/Logout", Ok("null")));
            run.Start(loggedIn: true);
            // Re-answers the session call as logged out, so the restart after Log Out goes through
            // LoadingPage and lands on LoginPage.
            run.Answer(("Account/GetSessVars", Ok("{\"SessionID\":\"S1\",\"IsLoggedIn\":false,\"SiteUserID\":0,\"NFLWeek\":3}")));
            run.Run("tap More");
            var shown = run.Run("tap Log Out") + run.Run("wait 2000") + run.Run("show");
            Assert.Equal("{\"sessionID\": \"S1\"}", run.LastRequest("Account/Logout"));
            Assert.Contains("-> LoadingPage", shown);
            Assert.Contains("page: LoginPage", shown);
        }

        [Fact]
        public void ForgotPassword_SendsTheEmail_AndShowsTheAnswer()
        {
            using var run = new AppRun(("Account/ForgotPassword", Ok("null", message: "Reset instructions sent.")));
            run.Start(loggedIn: false);
            run.Run("tap Forgot Password");
            // The first tap with no email must show the required message. The second sends the
            // session and email and shows the server's Message in an alert.
            run.Run("tap Send Me Reset Instructions");
            Assert.Contains("label: Email is required.", run.Run("show"));
            run.Run("type Email Address pat@example.com");
            var shown = run.Run("tap Send Me Reset Instructions") + run.Run("wait 300");
            Assert.Equal("{\"sessionID\": \"S1\",\"email\": \"pat@example.com\"}", run.LastRequest("Account/ForgotPassword"));
            Assert.Contains("alert: Forgot Password — Reset instructions sent.", shown);
        }

        [Fact]
        public void Register_FillsTheLists_SendsBothSteps()
        {
            // RegisterUserWithoutVerification answers resultCode 501, and
            // SaveDetailsForUnverifiedUser answers resultCode 1. The Done step is then expected to
            // reach MyTeamsPage.
            using var run = new AppRun(("Account/GetRegistrationViewModel", Ok(Lookups)),
                ("Account/RegisterUserWithoutVerification", Ok("null", resultCode: 501)),
                ("Account/GetUserVerificationPendingVM", Ok(Pending)),
                ("Account/SaveDetailsForUnverifiedUser", Ok("null", resultCode: 1)));
            run.Start(loggedIn: false);
            run.Run("tap Register");
            run.Run("wait 500");
            // The empty form fails on the username first.
            run.Run("tap Create Account");
            Assert.Contains("label: User Name is required.", run.Run("show"));
            foreach (var line in new[] { "Username patlee", "Email pat@example.com", "Confirm Email pat@example.com", "Password secret1", "Confirm Password secret1" })
                run.Run("type " + line);
            run.Run("tap Create Account");
            run.Run("wait 500");
            Assert.Equal("{\"sessionID\": \"S1\",\"email\": \"pat@example.com\",\"username\": \"patlee\",\"password\": \"secret1\"}",
                run.LastRequest("Account/RegisterUserWithoutVerification"));
            Assert.Contains("picker [State]: Ohio (Ohio, Texas)", run.Run("show"));
            foreach (var step in new[] { "pick Texas", "pick A friend", "tap Over18", "tap NotRelatedToCALMEDOREmployee", "tap NotSiblingOfCALMEDOREmployee",
                "tap I understand I will be disqualified if any of the above is found to be false" })
                run.Run(step);
            var shown = run.Run("tap Done") + run.Run("wait 500");
            var body = run.LastRequest("Account/SaveDetailsForUnverifiedUser");
            // The second step sends the email typed in the first step, with names from Pending.
            // The picked state goes as TX, and the hear-about-us choice goes as its Name, "A
            // friend", not its ShortName.
            Assert.Contains("\"pendingUserEmailAddress\": \"pat@example.com\",\"firstName\": \"Pat\"", body);
            Assert.Contains("\"stateCode\": \"TX\"", body);
            Assert.Contains("\"whereDidYouHearAboutUs\": \"A friend\"", body);
            Assert.Contains("-> MyTeamsPage", shown);
        }

        [Fact]
        public void VerificationPending_SendsWhatWasTyped_AndShowsTheAnswer()
        {
            // resultCode 2 with a Message, which the page is expected to show as a label.
            using var run = new AppRun(("Account/GetRegistrationViewModel", Ok(Lookups)), ("Account/GetUserVerificationPendingVM", Ok(Pending)),
                ("Account/VerifyUserIdentity", Ok("null", resultCode: 2, message: "We still cannot verify you.")));
            run.Start(loggedIn: false);
            // No built code leads here: sign-in (ResultCode 6) and registration (501) open registrationpage's second step; only the unbuilt Xamarin view models route here.
            run.Run("go userverificationpendingpage?UserVerificationPendingEmail=pat@example.com");
            Assert.Contains("entry [First Name]: Pat", run.Run("wait 500") + run.Run("show"));
            // Typing a field name with no text clears it, so Verify must stop with the required
            // message.
            run.Run("type City");
            run.Run("tap Verify");
            Assert.Contains("label: City is required.", run.Run("show"));
            run.Run("type City Dublin");
            run.Run("pick Texas");
            run.Run("tap Verify");
            var shown = run.Run("wait 300") + run.Run("show");
            Assert.Contains("\"siteUserID\": \"42\",\"firstName\": \"Pat\",\"lastName\": \"Lee\",\"address\": \"1 Main St\",\"address2\": \"\",\"city\": \"Dublin\"",
                run.LastRequest("Account/VerifyUserIdentity"));
            Assert.Contains("\"state\": \"TX\"", run.LastRequest("Account/VerifyUserIdentity"));
            Assert.Contains("label: We still cannot verify you.", shown);
        }

        [Fact]
        public void Profile_ShowsTheUser_SavesAChange_AndConfirmsAnEmailChange()
        {
            using var run = new AppRun(("Account/GetRegistrationViewModel", Ok(Lookups)), ("Account/GetUserProfile", Ok(Profile)),
                ("Account/GetUserAccountBalance", Ok("\"25.00\"")), ("Account/UpdateUserProfile", Ok("null", message: "Profile updated.")),
                ("Account/CreateChangeEmailAddressRequest", Ok("null", message: "Confirmation sent.")), ("Account/DeactivateYourAccount", Ok("null", message: "Account deactivated.")));
            run.Start(loggedIn: true);
            run.Run("tap Profile");
            var screen = run.Run("wait 500") + run.Run("show");
            Assert.Contains("entry [Display Name]: patlee", screen);
            Assert.Contains("picker [State]: Ohio", screen);
            // Clearing City blocks Update before any request is sent.
            run.Run("type City");
            run.Run("tap Update");
            Assert.Contains("label: City is required.", run.Run("show"));
            Assert.Null(run.LastRequest("Account/UpdateUserProfile"));
            run.Run("type City Dublin");
            // The alert title is fixed, and its text is the server's Message. The body keeps State
            // as OH from the profile.
            Assert.Contains("alert: Account updated — Profile updated.", run.Run("tap Update") + run.Run("wait 300"));
            Assert.Contains("\"city\": \"Dublin\",\"state\": \"OH\"", run.LastRequest("Account/UpdateUserProfile"));
            run.Run("answer OK");
            // Deactivating needs a duration first. After 6 Months is picked, a confirm alert
            // appears, and the request goes out only after it is answered OK, sending 6 as
            // durationInMonths.
            Assert.Contains("label: Please select a self-exclusion duration period.", run.Run("tap Deactivate Your Account") + run.Run("show"));
            run.Run("pick 6 Months");
            Assert.Contains("alert: Self Exclusion — Are you sure you want to deactivate your CALMEDOR account?", run.Run("tap Deactivate Your Account"));
            Assert.Null(run.LastRequest("Account/DeactivateYourAccount"));
            Assert.Contains("alert: Operation Complete — Account deactivated.", run.Run("answer OK") + run.Run("wait 300"));
            Assert.Equal("{\"sessionID\": \"S1\",\"durationInMonths\": \"6\"}", run.LastRequest("Account/DeactivateYourAccount"));
            run.Run("answer OK");
            // Change opens the email confirmation popup. The request is only sent when its send
            // button is tapped.
            run.Run("tap Change");
            Assert.Contains("popup: ConfirmChangeEmailAddressPopup", run.Run("show"));
            Assert.Null(run.LastRequest("Account/CreateChangeEmailAddressRequest"));
            Assert.Contains("alert: Operation Completed — Confirmation sent.", run.Run("tap Send confirmation email") + run.Run("wait 300"));
            Assert.Equal("{\"sessionID\": \"S1\"}", run.LastRequest("Account/CreateChangeEmailAddressRequest"));
            run.Run("answer OK");
            // "Change#2" picks the second Change button, which opens the phone popup. Its request
            // keys the session as "SessionID", unlike the other bodies.
            Assert.Contains("popup: ConfirmChangePhoneNumberPopup", run.Run("tap Change#2") + run.Run("show"));
            run.Run("tap Send confirmation email");
            Assert.Equal("{\"SessionID\": \"S1\"}", run.LastRequest("Account/CreateChangePhoneNumberRequest"));
        }
    }
}
