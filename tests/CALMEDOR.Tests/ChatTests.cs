/*
 * Tests league chat, direct messages, lobby chat and league message threads by feeding canned
 * server answers to AppRun and driving the screens with text commands. League chat bodies travel
 * as base64 of UTF-8 text, both in the answers and in the sent request, while lobby chat and
 * league replies send plain text. LeagueChat answers the activity feed entry that leads into
 * channel 500, the league chat page with the league channel and one direct message channel, and
 * the channel's polling endpoints. Lobby chat and league messages have their own setups. Refusals
 * are answered with raw Status false bodies, and their tests check that the typed text stays in
 * the entry.
 */
using System.Text;
using Xunit;
using static CALMEDOR.Tests.AppRun;

namespace CALMEDOR.Tests
{
    /// <summary>League chat, direct messages, lobby chat and league messages, reached as the program routes to them.</summary>
    public class ChatTests
    {
        static string B64(string text) => Convert.ToBase64String(Encoding.UTF8.GetBytes(text));

        /// <summary>
        /// A message in channel 500. The channel page shows it as "team | decoded text | since", so
        /// ChatMessage(900, 8, "Bears", "Welcome all", "5m") renders as "Bears | Welcome all | 5m".
        /// </summary>
        static string ChatMessage(int id, int author, string team, string text, string since) =>
            $"{{\"ChatChannelMessageID\":{id},\"ChatChannelID\":500,\"AuthorSiteUserID\":{author},\"SincePosted\":\"{since}\",\"MessageBody\":\"{B64(text)}\",\"Author\":{{\"SiteUserID\":{author},\"TeamName\":\"{team}\"}}}}";

        /// <summary>
        /// The channel's latest-activity state. After a send, the test raises
        /// LastPostedChatChannelMessageID to the new id, 901, together with an unviewed-messages
        /// answer holding that message.
        /// </summary>
        static string State(int lastMessageID) =>
            Ok($"{{\"ChatChannelID\":500,\"LastPostedChatChannelMessageID\":{lastMessageID},\"LastChatChannelEventID\":0}}");

        /// <summary>A league chat message in the Activity tab leads to its channel, with the league's chat page under it.</summary>
        static AppRun LeagueChat() => new AppRun(
            ("Chat/GetUserActivityFeedVM", Ok($"{{\"UserActivities\":[{{\"ActivityTypeID\":1,\"LTUID\":\"L1\",\"LeagueID\":11,\"UsersTeamID\":21,\"LeagueName\":\"Gridiron\",\"ActivityTitle\":\"New league chat message\",\"SinceActivity\":\"2m\",\"ActivityDescription\":\"{B64("Bears: Welcome all")}\",\"ChatChannelID\":500}}]}}")),
            ("Team/GetUsersTeamsForNav", Ok("[{\"LTUID\":\"L1\",\"LeagueID\":11,\"UsersTeamID\":21,\"NavLeagueTeamDescription\":\"Gridiron - Sharks\"}]")),
            ("Team/GetLeagueDetailsVMForMobile", Ok("{\"LeagueID\":11,\"DynastyLeague\":true,\"Teams\":[{\"TeamID\":21,\"TeamName\":\"Sharks\"}]}")),
            ("Chat/GetLeagueChatVM", Ok("{\"LeagueChatChannel\":{\"ChatChannelID\":500,\"LeagueChannel\":true,\"ParticipantsList\":\"Gridiron League Chat\",\"LastPostedMessage\":" + ChatMessage(900, 8, "Bears", "Welcome all", "5m") + "},"
                + "\"DirectMessageChannels\":[{\"ChatChannelID\":501,\"ParticipantsList\":\"Bob Smith, Me\"}]}")),
            ("Chat/GetLastPostedMessageForUsersChatChannels", Ok("[]")),
            ("Chat/GetChatChannelVM", Ok("{\"ChatChannelID\":500,\"Title\":\"Gridiron League Chat\",\"Messages\":[" + ChatMessage(900, 8, "Bears", "Welcome all", "5m") + "]}")),
            ("Chat/GetLatestActivityStateForChatChannel", State(900)),
            ("Chat/GetUnviewedChatChannelMessages", Ok("[]")),
            ("Chat/GetChatChannelEvents", Ok("[]")));

        /// <summary>
        /// Logs in and opens channel 500 through the Activity tab. Tests that need the league chat
        /// page go back from there.
        /// </summary>
        static void OpenLeagueChatChannel(AppRun app)
        {
            app.Start(loggedIn: true);
            app.Run("tap Activity");
            app.Run("pick New league chat message");
        }

        [Fact]
        public void League_chat_shows_the_channels_opens_one_and_sends_a_message()
        {
            using var app = LeagueChat();
            OpenLeagueChatChannel(app);
            // The league channel row shows the SincePosted of its LastPostedMessage, here "5m".
            var screen = app.Run("tap arrow_left_white.png") + app.Run("show");
            Assert.Contains("LeagueChatPage", screen);
            Assert.Contains("Gridiron League Chat | 5m", screen);
            Assert.Contains("Bob Smith, Me", screen);

            screen = app.Run("pick Gridiron League Chat") + app.Run("show");
            Assert.Contains("Bears | Welcome all | 5m", screen);

            // The type command names the entry by its placeholder "Start typing..." followed by
            // the text to enter.
            app.Run("type Start typing... Go Sharks!");
            // The send is accepted with new id 901. The state and unviewed answers then carry 901,
            // so the page shows the new message.
            app.Answer(("Chat/AddMessageToChatChannel", Ok("901", resultCode: 1)),
                ("Chat/GetLatestActivityStateForChatChannel", State(901)),
                ("Chat/GetUnviewedChatChannelMessages", Ok("[" + ChatMessage(901, 7, "Sharks", "Go Sharks!", "now") + "]")));
            screen = app.Run("tap icon_sendmessage.png") + app.Run("show");
            Assert.Equal("{\"sessionID\": \"S1\",\"ltuid\": \"L1\",\"chatChannelID\": \"500\",\"message\": \"" + B64("Go Sharks!") + "\"}", app.LastRequest("Chat/AddMessageToChatChannel"));
            Assert.Contains("Sharks | Go Sharks! | now", screen);
            // The entry is empty after a successful send.
            Assert.Contains("entry [Start typing...]: \n", screen.ReplaceLineEndings("\n"));

            // Back on the chat page, the poll takes the message just read as read: it fetches no new post
            // (which would raise the unread alert).
            app.Answer(("Chat/GetLeagueChatVM", Ok("{\"LeagueChatChannel\":{\"ChatChannelID\":500,\"LeagueChannel\":true,\"ParticipantsList\":\"Gridiron League Chat\",\"LastPostedMessage\":{\"ReadByUser\":true,"
                    + ChatMessage(901, 7, "Sharks", "Go Sharks!", "now")[1..] + "},\"DirectMessageChannels\":[]}")),
                ("Chat/GetLastPostedMessageForUsersChatChannels", Ok("[{\"ChatChannelID\":500,\"LeagueChannel\":true,\"LastPostedChatChannelMessageID\":901}]")),
                ("Chat/GetChatChannelMessage", Ok(ChatMessage(901, 7, "Sharks", "Go Sharks!", "now"))));
            Assert.Contains("Gridiron League Chat | now", app.Run("tap arrow_left_white.png") + app.Run("wait 1000") + app.Run("show"));
            // Over the whole run, the last-posted poll is called exactly twice.
            Assert.Equal(2, app.Requests().Count(r => r.Contains("Chat/GetLastPostedMessageForUsersChatChannels")));
            // No single message is fetched, because the last posted one is already marked as read.
            Assert.Null(app.LastRequest("Chat/GetChatChannelMessage"));
        }

        [Fact]
        public void League_chat_sends_nothing_for_an_empty_message()
        {
            using var app = LeagueChat();
            OpenLeagueChatChannel(app);
            // With nothing typed, the send tap makes no request.
            app.Run("tap icon_sendmessage.png");
            Assert.Null(app.LastRequest("Chat/AddMessageToChatChannel"));
        }

        [Fact]
        public void Direct_message_asks_for_a_recipient_then_creates_the_channel_and_opens_it()
        {
            using var app = LeagueChat();
            // The member list holds the requesting user (7) and two others. Creating the channel
            // answers id 502.
            app.Answer(("Chat/GetCreateLeagueDirectMessageChannelVM", Ok("{\"LeagueMembers\":[{\"SiteUserID\":7,\"DisplayName\":\"Me Myself\",\"TeamName\":\"Sharks\",\"RequestingUser\":true},"
                    + "{\"SiteUserID\":8,\"DisplayName\":\"Bob Smith\",\"TeamName\":\"Bears\"},{\"SiteUserID\":9,\"DisplayName\":\"Sam Lee\",\"TeamName\":\"Lions\"}]}")),
                ("Chat/CreateLeagueDirectMessageChatChannel", Ok("502", resultCode: 1)));
            OpenLeagueChatChannel(app);
            app.Run("tap arrow_left_white.png");
            var screen = app.Run("tap NEW") + app.Run("show");
            Assert.Contains("checkbox: unchecked | Bob Smith | Bears", screen);
            // The requesting user is left out of the recipient list.
            Assert.DoesNotContain("Me Myself", screen);

            // Next with nobody ticked alerts and creates no channel.
            Assert.Contains("alert: Add Recipients — Select at least one user to add to the direct message channel", app.Run("tap Next"));
            app.Run("answer OK");
            Assert.Null(app.LastRequest("Chat/CreateLeagueDirectMessageChatChannel"));

            app.Run("tap Bob Smith");
            Assert.Contains("checkbox: checked | Bob Smith | Bears", app.Run("show"));

            screen = app.Run("tap Next") + app.Run("show");
            // The participant list joins the requesting user's id and each ticked id with a colon:
            // 7 and 8 give "7:8".
            Assert.Equal("{\"sessionID\": \"S1\",\"ltuid\": \"L1\",\"chatParticipantsSiteUserIDList\": \"7:8\"}", app.LastRequest("Chat/CreateLeagueDirectMessageChatChannel"));
            Assert.Contains("LeagueChatChannelPage", screen);
            // The new channel is opened by the id the create call returned.
            Assert.Equal("{\"sessionID\": \"S1\",\"ltuid\": \"L1\",\"chatChannelID\": \"502\"}", app.LastRequest("Chat/GetChatChannelVM"));
        }

        /// <summary>
        /// Message i gets ChatID 41+i and the time label "9:0i AM", so three messages show 9:00,
        /// 9:01 and 9:02 AM, all from nickname bob.
        /// </summary>
        static string SiteChat(params string[] messages) =>
            Ok("[" + string.Join(",", messages.Select((m, i) => $"{{\"ChatID\":{41 + i},\"SiteUserID\":8,\"DateSubmittedLabel\":\"9:0{i} AM\",\"Nickname\":\"bob\",\"MessageText\":\"{m}\"}}")) + "]");

        /// <summary>
        /// Opens the lobby's CHAT tab with one message shown and leaves the given text in the
        /// "Enter message" entry, ready to submit.
        /// </summary>
        static AppRun LobbyChat(string message)
        {
            var app = new AppRun(("DraftLobby/GetSiteChatMessages", SiteChat("Anyone drafting tonight?")));
            app.Start(loggedIn: true);
            app.Run("tap Lobby");
            app.Run("tap CHAT");
            app.Run("type Enter message " + message);
            return app;
        }

        [Fact]
        public void Lobby_chat_shows_the_messages_refreshes_them_on_its_timer_and_posts_one()
        {
            using var app = LobbyChat("Who needs a kicker?");
            // Each row shows the time label, then the nickname in bold HTML, then the text.
            Assert.Contains("9:00 AM | <b>[bob]: </b>Anyone drafting tonight?", app.Run("show"));

            app.Answer(("DraftLobby/GetSiteChatMessages", SiteChat("Anyone drafting tonight?", "Count me in", "Kelce <3")));
            // The wait gives the lobby's refresh timer time to fetch the three-message answer
            // registered just before it.
            app.Run("wait 7500");
            Assert.Contains("9:01 AM | <b>[bob]: </b>Count me in", app.Run("show"));
            // The Html label gets the text encoded, so "<3" shows as typed.
            Assert.Contains("9:02 AM | <b>[bob]: </b>Kelce &lt;3", app.Run("show"));

            var screen = app.Run("tap Submit");
            // Lobby messages go out as plain text, not base64 like league chat, along with the
            // site user id.
            Assert.Equal("{\"siteUserID\": \"7\",\"message\": \"Who needs a kicker?\"}", app.LastRequest("DraftLobby/InsertSiteChatMessage"));
            Assert.Contains("toast: Your message has been successfully posted.", screen);
            // After a successful post the entry is cleared.
            Assert.Contains("entry [Enter message]: \n", app.Run("show").ReplaceLineEndings("\n"));
        }

        [Fact]
        public void Lobby_chat_shows_the_servers_refusal_and_keeps_the_message()
        {
            using var app = LobbyChat("Buy my team");
            app.Answer(("DraftLobby/InsertSiteChatMessage", "{\"Status\":false,\"Message\":\"Selling is not allowed here.\"}"));
            Assert.Contains("alert: The message could not be submitted — Selling is not allowed here.", app.Run("tap Submit"));
            // The refused text stays in the entry so that it can be sent again.
            Assert.Contains("entry [Enter message]: Buy my team", app.Run("show"));
        }

        /// <summary>
        /// One thread (301, "Trade talk") with an opening message and one reply, answered before
        /// Start.
        /// </summary>
        static AppRun MessageThread()
        {
            var app = new AppRun(
                ("Team/GetLeagueMessagesVM", Ok("{\"Messages\":[{\"MessageID\":301,\"AuthorTeamName\":\"Bears\",\"MessageTopic\":\"Trade talk\",\"MessageDate\":\"2025-09-01T14:05:00\",\"NumReplies\":1}]}")),
                ("Team/GetLeagueMessageThreadVM", Ok("{\"OpeningMessage\":{\"MessageID\":301,\"AuthorTeamName\":\"Bears\",\"MessageBody\":\"Anyone want a WR?\",\"MessageDate\":\"2025-09-01T14:05:00\"},"
                    + "\"Replies\":[{\"MessageID\":301,\"ReplyBody\":\"Which one?\",\"ReplyDate\":\"2025-09-01T15:10:00\",\"AuthorTeamName\":\"Lions\"}]}")));
            app.Start(loggedIn: true);
            return app;
        }

        [Fact]
        public void League_messages_show_the_threads_open_one_and_post_a_reply()
        {
            using var app = MessageThread();
            // The go command navigates straight to the league messages route.
            var screen = app.Run("go leaguemessagespage") + app.Run("show");
            Assert.Contains("label: [Bears]: Trade talk [tap]", screen);
            Assert.Contains("label: 2", screen);

            screen = app.Run("tap [Bears]: Trade talk") + app.Run("show");
            Assert.Contains("[Bears]: Anyone want a WR?", screen);
            Assert.Contains("[Lions]: Which one?", screen);

            app.Run("type Enter reply Your RB for my WR");
            screen = app.Run("tap Submit");
            // Only the end of the body is pinned: the thread's messageID and the typed reply as
            // plain text.
            Assert.EndsWith("\"messageID\": \"301\",\"messageBody\": \"Your RB for my WR\"}", app.LastRequest("Team/PostReplyOnMessageThread"));
            Assert.Contains("toast: Your message has been successfully posted.", screen);
        }

        [Fact]
        public void A_refused_reply_shows_the_servers_message_and_keeps_the_text()
        {
            using var app = MessageThread();
            app.Answer(("Team/PostReplyOnMessageThread", "{\"Status\":false,\"Message\":\"The thread is closed.\"}"));
            app.Run("go leaguemessagespage");
            app.Run("tap [Bears]: Trade talk");
            app.Run("type Enter reply Too late?");
            Assert.Contains("alert: The message could not be submitted — The thread is closed.", app.Run("tap Submit"));
            // After the refusal the reply text stays in the entry.
            Assert.Contains("entry [Enter reply]: Too late?", app.Run("show"));
        }
    }
}
