/*
 * Holds the draft room state for one league and the user's team: draft progress, the last player
 * drafted, and the lists of ranked, rostered and queued players. A few read-only properties derive
 * values from stored fields, such as the draft start sound and whether the league type counts as
 * dynasty. SetDraftStateInfo copies the current progress fields into the nested DraftStateInfo
 * object. The constructor creates that object along with the empty player lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CALMEDOR.Communications
{
    public class DraftRoomViewModelForMobile
    {
        public int LeagueID { get; set; }
        public int UsersTeamID { get; set; }

        public int CALMEDORLeagueTypeID { get; set; }
        public string DraftStartSoundEffect
        {
            get
            {
                // League types 2 and 36 each get their own start sound. Every other type,
                // including 0, keeps the default ding file.
                var draftStartSoundEffect = "iphone-ding-sound.mp3";
                switch (CALMEDORLeagueTypeID)
                {
                    case 2:
                        draftStartSoundEffect = "DraftStartBigGorilla.mp3";
                        break;
                    
                    case 36:
                        draftStartSoundEffect = "DraftStartBabyGorilla.mp3";
                        break;

                }
                return draftStartSoundEffect;
            }
        }

        public bool DynastyLeague
        {
            get
            {
                // Only league types 12, 28 and 29 count as dynasty, and the array is rebuilt on
                // each read.
                int[] dynastyLeagueTypeIDArray = { 12, 28, 29};
                return dynastyLeagueTypeIDArray.Contains(CALMEDORLeagueTypeID);
            }
        }


        public bool SlowDraft { get; set; }
        public bool SitAndGoDraft { get; set; }
        public bool SuperflexLeague { get; set; }

        public bool DraftOrderNotificationSent { get; set; }
        public string LeagueName { get; set; }

        public int TeamAutoDraftStatus { get; set; } //For the current team


        //Draft State
        public int DraftState { get; set; }
        public int SecondsUntilDraftStarts { get; set; }

        public string DraftCountdownLabel { get; set; }

        public int PickState { get; set; }
        public int DraftRound { get; set; }
        public int DraftRoundPick { get; set; }
        public int DraftOverallPick { get; set; } //This is the current overall pick in the draft (56th selection of the draft) when the draft pick is not paused and on the clock

        public string OnClockTeamName { get; set; }
        public string NextOnClockTeamName { get; set; }

        public int TimeElapsedForCurrentPick { get; set; }




        //LAST DRAFTED PLAYER INFO
        public string LastDraftedFantasyTeamName { get; set; }
        public int LastDraftedRoundNumber { get; set; }
        public int LastDraftedRoundPickNumber { get; set; }
        public string LastDraftedLastName { get; set; }
        public string LastDraftedFirstName { get; set; }

        public string LastDraftedNFLTeam { get; set; }

        public string LastDraftedPosition { get; set; }
     
        public string LastDraftedSportsDataForeignKey { get; set; }

        public string LastDraftedPlyerFullDetails
        {
            get 
            {
                // Example: "Sam", "Lee", position "WR " and team "ABC " give "Sam Lee (WR ABC)".
                // Position and team are trimmed and must be non-null, while the names are used as
                // stored.
                return LastDraftedFirstName + " " + LastDraftedLastName + " (" + LastDraftedPosition.Trim() +" "+LastDraftedNFLTeam.Trim() + ")"; 
            }
        }




        //Draft State Info
        public DraftRoomMobileVM_DraftState DraftStateInfo { get; set; }


        //Draft Room Players
        public List<DraftRankedPlayerViewModel> DraftRankedPlayers { get; set; } //Left Panel
        public List<RosteredPlayerViewModel> RosteredPlayers { get; set; } //Left Panel


        //Queued Players
        public List<QueuedPlayerForMobile> QueuedPlayers { get; set; }




        //DERIVED MEDIA VALUES
        public void SetDraftStateInfo()
        {
            // The copy is a one-way snapshot. DraftStateInfo holds these seven values only as of
            // this call, so call it again after any of them change, or the nested object keeps the
            // older values.
            DraftStateInfo.DraftState = DraftState;
            DraftStateInfo.SecondsUntilDraftStarts = SecondsUntilDraftStarts;
            DraftStateInfo.PickState = PickState;
            DraftStateInfo.DraftRound = DraftRound;
            DraftStateInfo.DraftRoundPick = DraftRoundPick;
            DraftStateInfo.OnClockTeamName = OnClockTeamName;
            DraftStateInfo.NextOnClockTeamName = NextOnClockTeamName;
        }




        public DraftRoomViewModelForMobile()
        {
            // Creating the lists and DraftStateInfo up front means a new instance can have
            // SetDraftStateInfo called on it, or its lists read, without a null reference.
            DraftRankedPlayers = new List<DraftRankedPlayerViewModel>();
            RosteredPlayers = new List<RosteredPlayerViewModel>();
            QueuedPlayers = new List<QueuedPlayerForMobile>();

            DraftStateInfo = new DraftRoomMobileVM_DraftState();
        }
    }
}
