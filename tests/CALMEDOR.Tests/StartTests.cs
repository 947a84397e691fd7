/*
 * Checks which first screen the app opens at start, depending on outage status and login state.
 * Each test uses AppRun with canned server answers. Only the outage check is ever overridden, so
 * the session values checked come from AppRun's defaults.
 */
using Xunit;

namespace CALMEDOR.Tests
{
    /// <summary>The program starts: outage, logged out and logged in each open their screen.</summary>
    public class StartTests
    {
        [Fact]
        public void Outage_shows_the_site_outage_screen_with_the_servers_message()
        {
            // A true outage status routes to SiteOutagePage and shows the server's message.
            using var app = new AppRun(("Account/GetSystemOutageStatus", "{\"Status\":true,\"Message\":\"Down until 5pm.\"}"));
            app.Start(loggedIn: false);
            var screen = app.Run("show");
            Assert.Contains("SiteOutagePage", screen);
            Assert.Contains("Down until 5pm.", screen);
        }

        [Fact]
        public void Logged_out_start_shows_the_login_screen_and_keeps_the_servers_session()
        {
            using var app = new AppRun();
            app.Start(loggedIn: false);
            var screen = app.Run("show");
            Assert.Contains("LoginPage", screen);
            Assert.Contains("entry [Email address]", screen);
            Assert.Contains("entry [Password]", screen);
            Assert.Contains("button: Sign In", screen);
            // Start-up sends session ABC123, yet the stored SessionID ends up S1, so the session
            // the server returns replaces the stored one.
            Assert.Equal("{\"sessionID\": \"ABC123\"}", app.LastRequest("Account/GetSessVars"));
            Assert.Equal("S1", app.Phone.Preferences.Get("SessionID", ""));
        }

        [Fact]
        public void Logged_in_start_opens_the_my_teams_tab()
        {
            using var app = new AppRun();
            app.Start(loggedIn: true);
            var screen = app.Run("show");
            Assert.Contains("MyTeamsPage", screen);
            Assert.Contains("*My Teams", screen);
        }

        [Fact]
        public void An_empty_answer_to_the_outage_check_at_start_goes_on_to_the_login_screen()
        {
            // An empty outage answer must produce no error from Start and falls through to the
            // login screen.
            using var app = new AppRun(("Account/GetSystemOutageStatus", ""));
            Assert.DoesNotContain("error:", app.Start(loggedIn: false));
            Assert.Contains("LoginPage", app.Run("show"));
        }
    }
}
