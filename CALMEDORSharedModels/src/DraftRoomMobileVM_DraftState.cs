/*
 * Holds mobile draft-room state as plain settable properties, with two read-only values derived
 * from them: DraftCurrentState mirrors DraftState, and LastDraftedPlyerFullDetails builds a
 * one-line description of the most recent pick from the LastDrafted fields.
 */
using System;

namespace CALMEDOR.Communications
{
    // draft state info for mobile
    public class DraftRoomMobileVM_DraftState
    {
        public int DraftRound { get; set; }
        public int DraftRoundPick { get; set; }
        public int DraftState { get; set; }
        /// <summary>
        /// Returns DraftState unchanged and has no setter, so the state can only be changed through
        /// DraftState.
        /// </summary>
        public int DraftCurrentState
        {
            get
            {
                return this.DraftState;
            }
        }
        public int PickState { get; set; }
        public int OnClockTeamID { get; set; }
        public string OnClockTeamName { get; set; }
        public int NextOnClockTeamID { get; set; }
        public string NextOnClockTeamName { get; set; }
        public long SecondsUntilDraftStarts { get; set; }
        public int LastDraftOrderUpdateCounter { get; set; }
        public int LastDraftRoomEventID { get; set; }
        public long TimeElapsed { get; set; }
        public int TimePerPick { get; set; }
        public int LastDraftedRoundNumber { get; set; }
        public int LastDraftedRoundPickNumber { get; set; }
        public string LastDraftedFantasyTeamName { get; set; }
        public string LastDraftedLastName { get; set; }
        public string LastDraftedFirstName { get; set; }
        public string LastDraftedPosition { get; set; }
        public string LastDraftedNFLTeam { get; set; }
        public string LastDraftedSportsDataForeignKey { get; set; }
        public string LastDraftedPlyerFullDetails
        {
            get
            {
                // The position is compared after trimming, so "DF " also counts as a defense. For
                // a defense the result is the trimmed team plus " DST" (NFLTeam "NE " gives "NE
                // DST"). Any other position gives "First Last (POS TEAM)", with the position and
                // team trimmed but the names left as they are. Trim is called on the position and
                // team, so both must be non-null.
                if (this.LastDraftedPosition.Trim() == "DF")
                {
                    return this.LastDraftedNFLTeam.Trim() + " DST";
                }
                return this.LastDraftedFirstName + " " + this.LastDraftedLastName + " (" + this.LastDraftedPosition.Trim() + " " + this.LastDraftedNFLTeam.Trim() + ")";
            }
        }
    }
}
