/*
 * Carries the draft-room snapshot a mobile client receives: league and draft flags, current pick
 * and clock information, the most recent pick, and ranked, rostered and queued player lists. The
 * constructor creates empty lists and a DraftStateInfo object. SetDraftStateInfo copies the flat
 * pick and clock fields into that object. Two smaller types describe chat messages, formatting
 * sender prefix, text and time for display, and raw draft-room events.
 */
using System;
using System.Collections.Generic;

namespace CALMEDOR.Shared.Models
{
    public class DraftRoomViewModelForMobile
    {
        public int LeagueID { get; set; }

        public int UsersTeamID { get; set; }

        public int CALMEDORLeagueTypeID { get; set; }

        public bool SlowDraft { get; set; }

        public bool SitAndGoDraft { get; set; }

        public bool SuperflexLeague { get; set; }

        public bool DraftOrderNotificationSent { get; set; }

        public string LeagueName { get; set; }
        public int TeamAutoDraftStatus { get; set; }
        public int DraftState { get; set; }
        public int SecondsUntilDraftStarts { get; set; }
        public string DraftCountdownLabel { get; set; }
        public int PickState { get; set; }
        public int DraftRound { get; set; }
        public int DraftRoundPick { get; set; }
        public int DraftOverallPick { get; set; }
        public string OnClockTeamName { get; set; }
        public string NextOnClockTeamName { get; set; }
        public int TimeElapsedForCurrentPick { get; set; }
        public string LastDraftedFantasyTeamName { get; set; }
        public int LastDraftedRoundNumber { get; set; }
        public int LastDraftedRoundPickNumber { get; set; }
        public string LastDraftedLastName { get; set; }
        public string LastDraftedFirstName { get; set; }
        public string LastDraftedNFLTeam { get; set; }
        public string LastDraftedPosition { get; set; }
        public string LastDraftedSportsDataForeignKey { get; set; }

        /// <summary>
        /// Formats the last pick as names followed by position and team in parentheses, e.g. "A B
        /// (WR ABC)". LastDraftedPosition and LastDraftedNFLTeam must be non-null because both are
        /// trimmed; null names become empty text in the concatenation.
        /// </summary>
        public string LastDraftedPlyerFullDetails 
        { 
            get 
            {
                return this.LastDraftedFirstName + " " + this.LastDraftedLastName + " (" + this.LastDraftedPosition.Trim() + " " + this.LastDraftedNFLTeam.Trim() + ")";
            } 
        }

        public DraftRoomMobileVM_DraftState DraftStateInfo { get; set; }

        public List<DraftRankedPlayerViewModel> DraftRankedPlayers { get; set; }

        public List<RosteredPlayerViewModel> RosteredPlayers { get; set; }

        public List<QueuedPlayerForMobile> QueuedPlayers { get; set; }

        /// <summary>
        /// Copies seven flat fields into DraftStateInfo, so call it after those fields are
        /// populated, such as after deserialization, or DraftStateInfo keeps older values.
        /// DraftCountdownLabel, TimeElapsedForCurrentPick and the last-drafted fields are not
        /// copied. Throws if DraftStateInfo has been set to null.
        /// </summary>
        public void SetDraftStateInfo()
        {
            this.DraftStateInfo.DraftState = this.DraftState;
            this.DraftStateInfo.SecondsUntilDraftStarts = this.SecondsUntilDraftStarts;
            this.DraftStateInfo.PickState = this.PickState;
            this.DraftStateInfo.DraftRound = this.DraftRound;
            this.DraftStateInfo.DraftRoundPick = this.DraftRoundPick;
            this.DraftStateInfo.OnClockTeamName = this.OnClockTeamName;
            this.DraftStateInfo.NextOnClockTeamName = this.NextOnClockTeamName;
        }

        /// <summary>
        /// Starts every collection empty and creates DraftStateInfo, so a freshly built instance
        /// can be iterated or filled without null checks.
        /// </summary>
        public DraftRoomViewModelForMobile()
        {
            this.DraftRankedPlayers = new List<DraftRankedPlayerViewModel>();
            this.RosteredPlayers = new List<RosteredPlayerViewModel>();
            this.QueuedPlayers = new List<QueuedPlayerForMobile>();
            this.DraftStateInfo = new DraftRoomMobileVM_DraftState();
        }
    }

    public class DraftRoomMobileVM_ChatMessage
    {
        public DateTime DateSubmitted { get; set; }
        public string TeamName { get; set; }
        public string MessageText { get; set; }

        public int MessageTypeID { get; set; }


        /// <summary>
        /// Types 1 and 2 use fixed sender prefixes. Every other type, including unlisted ones,
        /// prefixes the trimmed TeamName, which must then be non-null.
        /// </summary>
        public string TeamNameLabel
        {
            get
            {
                switch (this.MessageTypeID)
                {
                    case 0:
                        return this.TeamName.Trim() + ": ";
                    case 1:
                        return "CALMEDOR Commish: ";
                    case 2:
                        return "System Alert: ";
                    case 4:
                        return this.TeamName.Trim() + ": ";
                    case 5:
                        return this.TeamName.Trim() + ": ";
                    default:
                        return this.TeamName.Trim() + ": ";
                }
            }
        }

        /// <summary>
        /// Types 4 and 5 ignore MessageText and return fixed text that begins with a space, to
        /// follow the team-name prefix. All other types return the trimmed message, which must be
        /// non-null.
        /// </summary>
        public string MessageLabel
        {
            get
            {
                switch (this.MessageTypeID)
                {
                    case 0:
                        return this.MessageText.Trim();
                    case 1:
                        return this.MessageText.Trim();
                    case 2:
                        return this.MessageText.Trim();
                    case 4:
                        return " has entered the draft room";
                    case 5:
                        return " has left the draft room";
                    default:
                        return this.MessageText.Trim();
                }
            }
        }

        public string MessageTime
        {
            get
            {
                // Uses a 12-hour clock with the current culture's AM/PM designator, so 14:05 gives
                // "02:05 PM".
                return this.DateSubmitted.ToString("hh:mm tt");
            }
        }
    }

    public class DraftRoomMobileVM_DraftRoomEvent
    {
        public int DraftRoomEventID { get; set; }
        public DateTime EventTimestamp { get; set; }
        public int EventTypeID { get; set; }
        public int LeagueID { get; set; }
        public string PlayerID1 { get; set; }

    }
}
