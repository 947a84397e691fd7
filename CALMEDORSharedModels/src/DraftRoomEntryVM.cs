using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;


namespace CALMEDOR.Communications
{
    public class DraftRoomEntryVM
    {
        public int LeagueID { get; set; }
        public string LeagueName { get; set; }
        public int CALMEDORLeagueTypeID { get; set; }
        public DateTime DraftStartDateTime { get; set; }
        // draft room opens X days prior to draft starting
        public DateTime DraftRoomOpensDateTime
        {
            get
            {
                // Fourteen days before draft start, matching the 1209600 seconds used below.
                return this.DraftStartDateTime.AddDays(-14);
            }
        }
        // used for countdown clock - available when the draft is not started yet
        public int SecondsUntilDraftStarts { get; set; }
        public int SecondsUntilDraftRoomOpens
        {
            get
            {
                // 14 days is 14 × 86400 = 1209600 seconds; goes negative once the room is open,
                // e.g. 3 days out gives 259200 − 1209600 = −950400.
                return this.SecondsUntilDraftStarts - 1209600;  // 14d
            }
        }
        // slow draft or sit n go
        public bool SlowDraft { get; set; }
        public bool SitAndGoDraft { get; set; }
        // determines whether pre draft time is flexible  or fixed
        // draft order must not be created AND it must be either a fast draft 
        // i.e. sitandgo or the notification has time to be sent (3 hours) but hasnt been sent yet
        // if notification has been sent then it is fixed
        public bool DraftOrderNotificationSent { get; set; }
        public int DraftCurrState { get; set; }
        // current pick details
        public int DraftOverallPick { get; set; }
        public int DraftRound { get; set; }
        public int RoundPick { get; set; }
        public string TimeOnPickClock { get; set; }
        /// <summary>
        /// Exact inverse of PreDraftFlexibleStartTime while state is 0; both are false once the
        /// draft has left pre-draft.
        /// </summary>
        public bool PreDraftFixedStartTime
        {
            get
            {
                // if not 0/predraft then this doesnt apply
                if (this.DraftCurrState == 0)
                {
                    if (SitAndGoDraft && !DraftOrderNotificationSent)
                    {
                        return false;// if flag is False it assumes its a flexible start time -> meaning draft order is not created
                    }
                    // slow draft within 3 hours of draft start AND Draft Order not sent
                    if (this.SlowDraft == true && DraftOrderNotificationSent == false && DynastyLeague == false)
                    {
                        return false;// if flag is False it assumes its a flexible start time -> meaning draft order is not created
                    }
                    // draft order sent means join cannot be done anymore for slow draft
                    return true;
                }
                return false; // not relevant becasue draft has started
            }
        }
        public bool PreDraftFlexibleStartTime
        {
            get
            {
                // if not 0/predraft then this doesnt apply
                if (this.DraftCurrState == 0)
                {
                    if (SitAndGoDraft && !DraftOrderNotificationSent)
                    {
                        return true;// if flag is True it assumes its a flexible start time -> meaning draft order is not created
                    }
                    // Dynasty Leagues dont use 3 hour window for flex starts - but they need to lock after the final round
                    if (this.SlowDraft == true && DraftOrderNotificationSent == false && DynastyLeague == false)
                    {
                        return true;// if flag is True it assumes its a flexible start time -> meaning draft order is not created
                    }
                    // draft order sent means join cannot be done anymore for slow draft
                    return false;
                }
                return false; // not relevant becasue draft has started
            }
        }
        public bool InProgressDraft
        {
            get
            {
                return DraftCurrState == 1;
            }
        }
        public bool PausedDraft
        {
            get
            {
                // States 2 and 4 both count as paused; 1 is in progress and 3 is completed.
                return DraftCurrState == 2 || DraftCurrState == 4;
            }
        }
        public bool CompletedDraft
        {
            get
            {
                return DraftCurrState == 3;
            }
        }
        // state is dependent on time elapsed
        public string DraftStateInfo1 { get; set; }
        public string DraftStateInfo2 { get; set; }
        public string DraftStateInfo3 { get; set; }
        public bool ShowCountdownClockIcon
        {
            get
            {
                return !String.IsNullOrEmpty(DraftStateInfo3);
            }
        }
        public bool ShowEnterDraftRoomButton
        {
            get
            {
                // Shown for every state but completed, including pre-draft.
                return DraftCurrState == 3 ? false : true;
            }
        }
        public bool ShowTeamManagementButton
        {
            get
            {
                // Dynasty leagues get team management in every draft state.
                if (DynastyLeague)
                {
                    return true;
                }
                return DraftCurrState == 3 ? true : false;
            }
        }
        // dynasty leagues can manage outside of the draft room window during the initial drafts...
        public bool DynastyLeague { get; set; }
        // teams in league for drop downs
        public List<DraftRoomDoorTeam> TeamsAndOwners { get; set; }
        public DraftRoomEntryVM()
        {
            // Starts empty so drop-down binding never sees null.
            this.TeamsAndOwners = new List<DraftRoomDoorTeam>();
        }
    }
    // team wrapper class
    public class DraftRoomDoorTeam : INotifyPropertyChanged
    {
        // need to update these when the image changes!
        string teamLogo;
        string teamName;
        string ownerDisplayName;

        bool experiencedUser;

        public string TeamLogo
        {
            get 
            {
                return teamLogo;
            }
            set 
            {
                if (value != teamLogo)
                {
                    // update value
                    teamLogo = value;
                    // send message to update
                    NotifyPropertyChanged("TeamLogoImageUrl");
                }
            }
        }
        public string TeamName 
        {
            get
            {
                return teamName;
            }
            set
            {
                if (value != teamName)
                {
                    // update value
                    teamName = value;
                }
            }
        }
        public int TeamID { get; set; }
        public bool TeamIsOwned { get; set; }
        public string OwnerDisplayName
        {
            get
            {
                return ownerDisplayName;
            }
            set
            {
                if (value != ownerDisplayName)
                {
                    // update value
                    ownerDisplayName = value;
                }
            }
        }
        public string TeamLogoImageUrl
        {
            get
            {
                // Throws when TeamLogo is null; set a logo before binding.
                return SiteSettings.TeamLogosFolder + this.TeamLogo.Trim();
            }
        }
        public bool ExperiencedUser
        {
            get
            {
                return experiencedUser;
            }
            set
            {
                if (value != experiencedUser)
                {
                    // update value
                    experiencedUser = value;
                }
            }
        }
        // update property
        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
