using Newtonsoft.Json;
using System;

namespace CALMEDOR.Shared.Models
{
    /// <summary>
    /// One league/team tile on My Teams. Several properties use JsonProperty names that differ from
    /// the C# names, so renaming the JSON keys on either side silently leaves those values at zero.
    /// </summary>
    public class MyTeamsTeam
    {
        public string LTUID { get; set; }

        /// <summary>
        /// the ID of the user's league
        /// </summary>
        public int LeagueID { get; set; }

        /// <summary>
        /// the name of the user's league
        /// </summary>
        public string LeagueName { get; set; }

        /// <summary>
        /// the league's entry fee
        /// </summary>
        public int EntryFee { get; set; }

        /// <summary>
        /// indicates whether or not the league is a head to head league (1) or a rotisserie league (0)
        /// </summary>
        public bool HeadToHeadLeague { get; set; }

        /// <summary>
        /// indicates whether the league uses playoffs (1) or not (0)
        /// </summary>
        public bool UsePlayoffs { get; set; }

        /// <summary>
        /// the string indicating which type of playoff rules the league uses
        /// </summary>
        public string PlayoffsConfigCode { get; set; }

        /// <summary>
        /// the number of the next upcoming league week
        /// </summary>
        public int UpcomingLeagueWeek { get; set; }

        /// <summary>
        /// indicates whether or not the team's starting lineup has players on bye
        /// </summary>
        public bool StartingLineupHasByeWeekPlayers { get; set; }

        /// <summary>
        /// the status of the draft
        /// </summary>
        public string DraftStatus { get; set; }

        /// <summary>
        /// the date and time the draft is scheduled to start
        /// </summary>
        public DateTime DraftStartDateTime { get; set; }

        /// <summary>
        /// the team's currently on the clock in the draft
        /// </summary>
        public string TeamonClock { get; set; }

        /// <summary>
        /// the team that will next be on the clock
        /// </summary>
        public string TeamupNext { get; set; }

        /// <summary>
        /// the number of picks until it's the user's team's turn to draft
        /// </summary>
        public int PicksUntilTurn { get; set; }

        /// <summary>
        /// the ID of the user's team
        /// </summary>
        public int UsersTeamID { get; set; }

        /// <summary>
        /// the name of the user's team
        /// </summary>
        public string UsersTeamName { get; set; }

        /// <summary>
        /// the thumbnail of the team's icon if the team's mobile display technique is 'icon'
        /// </summary>
        public string UsersTeamIcon { get; set; }

        /// <summary>
        /// the number of the user team's Wins
        /// </summary>
        public int UsersTeamWins { get; set; }

        /// <summary>
        /// the number of the user team's Losses
        /// </summary>
        public int UsersTeamLosses { get; set; }

        /// <summary>
        /// the number of the user team's Ties
        /// </summary>
        public int UsersTeamTies { get; set; }

        /// <summary>
        /// the number of the team's total fantasy points
        /// </summary>
        public decimal UsersTeamTotalPoints { get; set; }

        /// <summary>
        /// the numeric equivalent of the team's position in the league standings
        /// </summary>
        public int UsersTeamStandingsPlace { get; set; }

        /// <summary>
        /// the appropriate suffix added to UsersTeamStandingsPlace
        /// </summary>
        public string UsersTeamStandingsPlaceSuffix { get; set; }

        /// <summary>
        /// the ID of the opponent for the next week's matchup
        /// </summary>
        public int NextOpponentTeamID { get; set; }

        /// <summary>
        /// the name of the opponent for the next week's matchup
        /// </summary>
        public string NextOpponentTeamName { get; set; }

        /// <summary>
        /// the thumbnail of the team's icon if the team's mobile display technique is 'icon'
        /// </summary>
        public string NextOpponentTeamIcon { get; set; }

        /// <summary>
        /// the fantasy points for the user's team in the current matchup
        /// </summary>
        [JsonProperty("CurrentMatchupMyPoints")]
        public decimal CurrentWeekPoints { get; set; }

        /// <summary>
        /// the fantasy points for the user's team's opponent in the current matchup
        /// </summary>
        [JsonProperty("CurrentMatchupOpponentsPoints")]
        public decimal CurrentWeekPointsOpponent { get; set; }

        /// <summary>
        /// the number of players on the team's roster
        /// </summary>
        [JsonProperty("RosterCount")]
        public int TeamRosterCount { get; set; }

        /// <summary>
        /// the total number of players that each team in the league is allowed to have on their roster.
        /// </summary>
        public int LeagueRosterSize { get; set; }

        /// <summary>
        /// the ID of the league's type
        /// </summary>
        public int CALMEDORLeagueTypeID { get; set; }

        /// <summary>
        /// the name of the image that needs to be displayed on the mobile tile for the league
        /// </summary>
        public string MobileTileImageName { get; set; }

        /// <summary>
        /// the number of starting spots on the user's team that are filled with players that are on bye
        /// </summary>
        public int StartersOnBye { get; set; }

        /// <summary>
        /// the number of starting spots on the user's team's roster that are empty
        /// </summary>
        public int StartingLineupSpotsNotSet { get; set; }

        /// <summary>
        /// indicates whether the user's team has room on its roster
        /// </summary>
        public int RoomOnRoster { get; set; }

        /// <summary>
        /// the user's display name
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// indicates whether the user has a player on his team's roster or not
        /// </summary>
        public bool RosteredPlayer { get; set; }

        /// <summary>
        /// indicates whether the user has a player on his team's bench or not
        /// </summary>
        public bool RosteredPlayerBench { get; set; }

        //draft info

        /// <summary>
        /// the current draft state
        /// </summary>
        public int DraftCurrState { get; set; }

        /// <summary>
        /// the overall pick number that the user's team is up for in the draft (if it's getting ready
        /// to draft, otherwise it is set to zero)
        /// </summary>
        public int DraftOverallPick { get; set; }

        /// <summary>
        /// the number of teams in the league that aren't yet assigned to a human user
        /// </summary>
        public int NumberOfUnownedTeams { get; set; }

        /// <summary>
        /// the ID of the opponent for the previous week's matchup
        /// </summary>
        public int LastOpponentTeamID { get; set; }

        /// <summary>
        /// the name of the opponent for the previous week's matchup
        /// </summary>
        public string LastOpponentTeamName { get; set; }

        /// <summary>
        /// the thumbnail of the team's icon if the team's mobile display technique is 'icon'
        /// </summary>
        public string LastOpponentTeamIcon { get; set; }

        /// <summary>
        /// the fantasy points for the user's team in the previous matchup
        /// </summary>
        [JsonProperty("LastMatchupMyPoints")]
        public decimal LastWeekPoints { get; set; }

        /// <summary>
        /// the fantasy points for the user's team's opponent in the previous matchup
        /// </summary>
        [JsonProperty("LastMatchupOpponentsPoints")]
        public decimal LastWeekPointsOpponent { get; set; }

        /// <summary>
        /// the number of seconds between NOW and the time the draft is scheduled to run
        /// </summary>
        public int SecondsUntilDraftStarts { get; set; }

        /// <summary>
        /// indicates whether the league uses a slow draft
        /// </summary>
        public bool SlowDraft { get; set; }

        /// <summary>
        /// indicates whether the mobile app needs to show the user the draft order is available
        /// alert
        /// </summary>
        public bool DraftOrderNotificationSent { get; set; }

        /// <summary>
        /// indicates whether the league we're looking at uses free agency acquisition budget
        /// </summary>
        public bool FAABAllowed { get; set; }

        /// <summary>
        /// indicates whether the league is a best ball league
        /// </summary>
        public bool BestBall { get; set; }


        /// <summary>
        /// indicates whether the league uses a sit and go draft
        /// </summary>
        public bool SitAndGoDraft { get; set; }

        /// <summary>
        /// indicates whether this is a Dynasty league
        /// </summary>
        public bool DynastyLeague
        {
            get
            {
                // League type IDs 12, 28 and 29 are treated as dynasty; a new dynasty type ID must
                // be added here or it will count as non-dynasty.
                return this.CALMEDORLeagueTypeID == 12 || this.CALMEDORLeagueTypeID == 28 || this.CALMEDORLeagueTypeID == 29;
            }
        }

        /// <summary>
        /// indicates whether the countdown to a scheduled draft should be displayed as "starts when full." this
        /// applies to slow draft and sit and go draft leagues whose draft order notification hasn't been sent
        /// and that aren't dynasty leagues.
        /// </summary>
        public bool ShowAsStartsWhenFull
        {
            get
            {
                // This is true only for slow or sit-and-go drafts that are not dynasty and whose
                // draft order notification has not been sent. In that case the UI shows "starts
                // when full" instead of the countdown.
                if ((this.SlowDraft || this.SitAndGoDraft) &&
                    (this.DraftOrderNotificationSent == false) &&
                    (this.DynastyLeague == false))
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// draft timer label: the number of seconds until the draft starts
        /// </summary>
        public string DraftCountdownLabel
        {
            get
            {
                // This returns raw seconds with no formatting, so 3725 shows as "3725". The value
                // can be zero or negative if the server sends it that way.
                return this.SecondsUntilDraftStarts.ToString();
            }
        }

        /// <summary>
        /// indicates if this team was chopped from a Weekly Challenge league
        /// </summary>
        public bool Chopped { get; set; }

        /// <summary>
        /// indicates in which league week the team was knocked out
        /// </summary>
        public int ChoppedLeagueWeek { get; set; }

        /// <summary>
        /// indicates what NFL week the user was knocked out
        /// </summary>
        public int ChoppedNFLWeek { get; set; }

        /// <summary>
        /// get the number of trade offers the user's team has received but not yet responded to
        /// </summary>
        public int TradeOffersReceived { get; set; }

        /// <summary>
        /// the number of outstanding trade offers the team has sent to other teams in the league
        /// </summary>
        [JsonProperty("TradeOffersSent")]
        public int TradeOffersSentByTeam { get; set; }

        /// <summary>
        /// 0 = team is not on auto draft
        /// 1 = team is on auto draft
        /// </summary>
        public int AutoDraftStatus { get; set; }

        /// <summary>
        /// the week the league starts in
        /// </summary>
        public int StartWeek { get; set; }

        /// <summary>
        /// if the league is a weekly challenge league, this will be true.
        /// </summary>
        public bool WeeklyChallengeLeague { get; set; }

        /// <summary>
        /// indicates whether the weekly challenge league is completed for the team
        /// </summary>
        public bool CompletedWeeklyChallengeLeague { get; set; }

        /// <summary>
        /// if the league is a playoff challenge league, this will be true.
        /// </summary>
        public bool PlayoffChallengeLeague { get; set; }

        /// <summary>
        /// if the league is a empire league, this will be true.
        /// </summary>
        public bool EmpireLeague { get; set; }

        /// <summary>
        /// if the league is a beest ball tournament, this will be true.
        /// </summary>
        public bool BestBallTournament { get; set; }

        /// <summary>
        /// if the league is a playoff contest lueague, this will be true.
        /// </summary>
        public bool ContestPlayoffsLeague { get; set; }

        /// <summary>
        /// indicates whether to show the alert for starters on a bye week.
        /// </summary>
        public bool ShowStartersOnByeWeekAlert { get; set; }

        /// <summary>
        /// indicates whether to show the alert for starters unlikely to play.
        /// </summary>
        public bool ShowStartersUnlikelyToPlayAlert { get; set; }

        /// <summary>
        /// indicates whether to show the alert for trades offered to the team.
        /// </summary>
        public bool ShowTradesOfferedToTeamAlert { get; set; }

        /// <summary>
        /// indicates whether to show the alert for trade offers sent by the team.
        /// </summary>
        public bool ShowTradesOffersSentByTeamAlert { get; set; }

        /// <summary>
        /// indicates whether to show the alert for the team being on auto draft.
        /// </summary>
        public bool ShowTeamOnAutoDraftAlert { get; set; }

        /// <summary>
        /// indicates whether to show the alert for the team being over the roster count.
        /// </summary>
        public bool ShowTeamOverRosterCountAlert { get; set; }

        /// <summary>
        /// indicates whether to show the alert for the team being under the roster count.
        /// </summary>
        public bool ShowTeamUnderRosterCountAlert { get; set; }

        /// <summary>
        /// indicates whether to show the alert for the team needing to terminate a player.
        /// </summary>
        public bool ShowTeamNeedsToTerminatePlayerAlert { get; set; }

        /// <summary>
        /// indicates whether the team has unread chat messages in it
        /// </summary>
        public bool ShowUnreadChatMessagesAlert { get; set; }

        /// <summary>
        /// indicates whether the League belongs to a Big Gorilla Rampage league
        /// </summary>
        public bool BigGorillaEarlyRampageLeague { get; set; }

        /// <summary>
        /// Every numeric field defaults to zero and every string to null until the JSON fills them.
        /// </summary>
        public MyTeamsTeam()
        {

        }

        /// <summary>
        /// Sets only the league and team identity; every other value keeps its default.
        /// </summary>
        public MyTeamsTeam(int leagueID, string leagueName, int teamID, string teamName)
        {
            this.LeagueID = leagueID;
            this.LeagueName = leagueName;
            this.UsersTeamID = teamID;
            this.UsersTeamName = teamName;
        }
    }
}
