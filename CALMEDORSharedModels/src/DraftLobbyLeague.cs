/*
 * Models the mobile draft lobby: a request for one lobby category, a category tile, and the league
 * rows listed in the lobby. The category and league classes implement INotifyPropertyChanged only
 * for the properties the lobby refreshes in place. All other properties are plain auto-properties
 * and raise nothing. Computed properties turn raw values into image file names, labels, colors and
 * show/hide flags. The setters of their source values also raise change events for those computed
 * names, so bound views redraw both. Color getters read from
 * Xamarin.Forms.Application.Current.Resources, so they need a running application that defines
 * those keys.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;  //added 2020-07-15 - need for Observable Collections in ViewModel
using System.Runtime.CompilerServices; //added 2020-07-15 - need for Observable collections in ViewModels

namespace CALMEDOR.Shared.Models
{
    /// <summary>
    /// Request for one lobby category, identified by CALMEDORLeagueTypeCategoryID. The two-argument
    /// constructor leaves GetLeagues at its default of false, while the three-argument one sets it
    /// explicitly.
    /// </summary>
    public class LeagueTypeCategoryInputModel
    {
        public string SessionID { get; set; }

        //which Day brick tile did we click to drill to the draft lobby (will always be set)
        public int CALMEDORLeagueTypeCategoryID { get; set; }

        //Some of the data will have gotten populated on the previous API endpoint request, but the refreshes of the data are a lot more tricky, so I 
        //may need to used two different WebAPI endpoints - for initial drill in vs refresh. (08-18-2020)
        public bool GetLeagues { get; set; }

        /// <summary>
        /// initial drill to Draft Lobby
        /// </summary>
        /// <param name="sessionID"></param>
        /// <param name="calmedorLeagueTypeCategoryID"></param>
        public LeagueTypeCategoryInputModel(string sessionID, int calmedorLeagueTypeCategoryID)
        {
            SessionID = sessionID;
            CALMEDORLeagueTypeCategoryID = calmedorLeagueTypeCategoryID;
            
        }

        /// <summary>
        /// refresh within Draft Lobby
        /// </summary>
        /// <param name="sessionID"></param>
        /// <param name="calmedorLeagueTypeCategoryID"></param>
        /// <param name="getLeagues"></param>
        public LeagueTypeCategoryInputModel(string sessionID, int calmedorLeagueTypeCategoryID, bool getLeagues)
        {
            SessionID = sessionID;
            CALMEDORLeagueTypeCategoryID = calmedorLeagueTypeCategoryID;
            GetLeagues = getLeagues;
            
        }
    }

    /// <summary>
    /// One category tile and its lobby header. Only ShowOpenTeamsCount and OpenTeamsCount raise
    /// PropertyChanged, so changes to any other property send no notification to a bound view.
    /// </summary>
    public class CALMEDORLeagueTypeCategory : INotifyPropertyChanged
    {
        public int CALMEDORLeagueTypeCategoryID { get; set; }

        public string MobileTileImageName { get; set; }

        public string MobileLobbyTitleImageName { get; set; }

        public string Title { get; set; }

        public string Description { get; set; }

        public int PrimaryCALMEDORLeagueTypeID { get; set; }

        private bool showOpenTeamsCount;

        public bool ShowOpenTeamsCount
        {
            get { return this.showOpenTeamsCount; }
            set
            {
                // The equality check means assigning the current value again raises no event,
                // which keeps bindings from redrawing for nothing.
                if (value != this.showOpenTeamsCount)
                {
                    showOpenTeamsCount = value;
                    this.NotifyPropertyChanged(nameof(ShowOpenTeamsCount));
                }
            }
        }

        private int openTeamsCount;

        public int OpenTeamsCount
        {
            get { return this.openTeamsCount; }
            set
            {
                if (value != this.openTeamsCount)
                {
                    openTeamsCount = value;
                    this.NotifyPropertyChanged(nameof(OpenTeamsCount));
                }
            }
        }

        public int MaxTeamsSold { get; set; }

        /// <summary>
        /// Builds the tile image path as the folder prefix plus the trimmed MobileTileImageName
        /// plus ".png", e.g. " sunday " gives the folder followed by "sunday.png". When the name is
        /// null or empty, the prefix is dropped and the bare "icon_game_fbg.png" is returned
        /// instead.
        /// </summary>
        public string LeagueTypeCategoryImageUrl
        {
            get
            {
                string imageURL = SiteSettings.LeagueTypeCategoriesFolder;
                if (string.IsNullOrEmpty(MobileTileImageName))
                {
                    imageURL = "icon_game_fbg.png";
                }
                else
                {
                    imageURL = imageURL + this.MobileTileImageName.Trim() + ".png";
                }

                return imageURL;

            }
        }

        /// <summary>
        /// Same rule as LeagueTypeCategoryImageUrl, but driven by MobileLobbyTitleImageName, with
        /// the same bare fallback name when that is null or empty.
        /// </summary>
        public string LeagueTypeCategoryLobbyTitleImageUrl
        {
            get
            {
                string imageURL = SiteSettings.LeagueTypeCategoriesFolder;
                if (string.IsNullOrEmpty(MobileLobbyTitleImageName))
                {
                    imageURL = "icon_game_fbg.png";
                }
                else
                {
                    imageURL = imageURL + this.MobileLobbyTitleImageName.Trim() + ".png";
                }

                return imageURL;

            }
        }

        /// <summary>
        /// allow user to drill to Rules page in browser
        /// </summary>
        public string RulesPageUrl { get; set; }

        public int PlayoffsContestLeagueID { get; set; }

        /// <summary>
        /// in some view models - best to have a collection of Leagues as a property of our Draft Lobby -- example List<DraftLobbyLeague>
        /// </summary>
        public List<DraftLobbyLeague> Leagues { get; set; }

        /// <summary>
        /// Leaves Leagues null, so a caller must assign the list before enumerating or adding to
        /// it.
        /// </summary>
        public CALMEDORLeagueTypeCategory()
        {

        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged for the given name; the null check skips the call when no handler
        /// is attached. Every caller here passes nameof(...) explicitly, so the CallerMemberName
        /// default is never relied on.
        /// </summary>
        private void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }

        }
    }

    /// <summary>
    /// One league row in the lobby. LeagueName, NumberOfUnownedTeams, DraftStartDateTime and
    /// DraftStartsWhenFull raise change events, and the same setters also raise the names of the
    /// computed properties that depend on them. Every other input is a plain property.
    /// </summary>
    public class DraftLobbyLeague : INotifyPropertyChanged
    {
        public int LeagueID { get; set; }

        public int CALMEDORLeagueTypeID { get; set; }

        private string leagueName;

        public string LeagueName
        {
            get { return this.leagueName; }
            set
            {
                // String comparison here is by value, so reassigning an equal name raises nothing.
                if (value != this.leagueName)
                {
                    leagueName = value;
                    this.NotifyPropertyChanged(nameof(LeagueName));
                }
            }
        }

        public int EntryFee { get; set; }

        public int InitialDepositAmount { get; set; }

        public int NumberOfTeams { get; set; }

        private int numberOfUnownedTeams;
        public int NumberOfUnownedTeams
        {
            get { return this.numberOfUnownedTeams; }
            set
            {
                if (value != this.numberOfUnownedTeams)
                {
                    numberOfUnownedTeams = value;
                    // RemainingTeamsIconSource and NumberOfUnownedTeamsColor are computed from
                    // this count, so their names are raised too. Without these calls, a bound icon
                    // and color would keep showing the old count.
                    this.NotifyPropertyChanged(nameof(NumberOfUnownedTeams));
                    this.NotifyPropertyChanged(nameof(RemainingTeamsIconSource)); 
                    this.NotifyPropertyChanged(nameof(NumberOfUnownedTeamsColor));

                }
            }
        }

        private DateTime draftStartDateTime;
        public DateTime DraftStartDateTime
        {
            get { return draftStartDateTime; }
            set
            {
                if (value != draftStartDateTime)
                {
                    draftStartDateTime = value;
                    // DraftStartLabel formats this value, so it is raised alongside it.
                    this.NotifyPropertyChanged(nameof(DraftStartDateTime));
                    this.NotifyPropertyChanged(nameof(DraftStartLabel));

                }
            }
        }

        public bool ShowDraftStartLabel { get; set; }

        /// <summary>
        /// to show appropriate icon - commish /commishless/conflicted
        /// </summary>
        public bool UserOwnsTeamInLeague { get; set; }

        /// <summary>
        /// to show appropriate icon - commish /commishless/conflicted
        /// </summary>
        public bool CommishLessDraftRoom { get; set; }

        private bool draftStartsWhenFull;

        public bool DraftStartsWhenFull
        {
            get { return draftStartsWhenFull; }
            set
            {
                if (value != draftStartsWhenFull)
                {
                    draftStartsWhenFull = value;
                    this.NotifyPropertyChanged(nameof(DraftStartsWhenFull));
                    // DraftStartLabel switches to fixed text when this flag is true, so it must be
                    // re-read whenever the flag flips.
                    this.NotifyPropertyChanged(nameof(DraftStartLabel));

                }
            }
        }


        /// <summary>
        /// source of information for type of rounds associated with this League -- 15 or 18
        /// </summary>
        public bool SuperflexScoring { get; set; }

        public bool SlimRoster { get; set; }

        public int RosterSize { get; set; }

        /// <summary>
        /// not sure if this property needed on model
        /// </summary>
        public int DraftRounds { get; set; }

        /// <summary>
        /// source of information for 15 vs 18 roster size
        /// </summary>
        public string FormatText { get; set; }

        /// <summary>
        /// hover information for TestFormat- e.g. EXPENDABLE 15, SLIM ROSTER 15, 
        /// </summary>
        public string FormatHoverText { get; set; }

        public string DraftStartTimeZone { get; set; }

        /// <summary>
        /// allow user to drill to Rules page in browser
        /// </summary>
        public string RulesPageUrl { get; set; }

        /// <summary>
        /// Returns "STARTS WHEN FULL" whenever DraftStartsWhenFull is set, ignoring the date.
        /// Otherwise it gives the abbreviated month, the day without a leading zero, 12-hour time
        /// and the AM/PM designator under the current culture, then a space and DraftStartTimeZone
        /// as given.
        /// </summary>
        public string DraftStartLabel
        {
            get
            {
                if (DraftStartsWhenFull)
                {
                    return "STARTS WHEN FULL";
                }
                return this.DraftStartDateTime.ToString("MMM d h:mm tt") + " " + DraftStartTimeZone;
            }
        }

        /// <summary>
        /// Picks the icon from CommishLessDraftRoom alone; UserOwnsTeamInLeague plays no part in
        /// this getter.
        /// </summary>
        public string CommishStatusIconSource
        {
            get
            {
                if (this.CommishLessDraftRoom)
                {
                    return "icon_commishless.png";
                }
                return "icon_commish.png";
            }
        }

        /// <summary>
        /// Builds the icon name from the raw count, e.g. 7 unowned teams gives "Lobby_7_12Trn.png",
        /// so each count value maps to its own file name. The icon is displayed only when
        /// ShowRemainingTeamsIcon is true.
        /// </summary>
        public string RemainingTeamsIconSource
        {
            get
            {
                return "Lobby_" + NumberOfUnownedTeams.ToString() + "_12Trn.png";
            }
        }

        /// <summary>
        /// Counts below 6 use the "Red1" resource and all others use "Black": 5 is red, 6 is black.
        /// The resource value is cast to Color, so each key must hold a Color.
        /// </summary>
        public Xamarin.Forms.Color NumberOfUnownedTeamsColor
        {
            get
            {
                if (this.NumberOfUnownedTeams < 6)
                {
                    return (Xamarin.Forms.Color)Xamarin.Forms.Application.Current.Resources["Red1"];
                }
                return (Xamarin.Forms.Color)Xamarin.Forms.Application.Current.Resources["Black"];
            }
        }

        /// <summary>
        /// Type IDs in the fixed list get 16 and every other type gets 24. The list is the same one
        /// PlayoffChallengeContest tests. This value is not raised by any setter, so it is read
        /// only when the binding is first evaluated.
        /// </summary>
        public int NumberOfUnownedTeamsFontSize
        {
            get
            {
                if (new List<int> { 14, 30, 33, 34, 35 }.Contains(this.CALMEDORLeagueTypeID))
                {
                    return 16;
                }
                return 24;
            }
        }

        /// <summary>
        /// True only when DraftRounds is one of the even values 18 through 28, e.g. 20 shows the
        /// icon while 19 or 15 do not. DraftRoundsIconSource supplies the image this flag gates.
        /// </summary>
        public bool ShowDraftRoundsIcon
        {
            get
            {
                List<int> specialDrafts = new List<int> { 18, 20, 22, 24, 26, 28 }; //CHECKED ICONS 01-14-21
                if (specialDrafts.IndexOf(this.DraftRounds) == -1)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Gated on CALMEDORLeagueTypeID rather than on RosterSize. The list contains every ID in
        /// PlayoffChallengeContest plus 23, 70, 71 and 72.
        /// </summary>
        public bool ShowRosterSizeIcon
        {
            get
            {
                List<int> sliders = new List<int> { 14, 23, 30, 33, 34, 35, 70, 71, 72 };
                if (sliders.IndexOf(this.CALMEDORLeagueTypeID) == -1)
                {
                    return false;
                }
                return true;
            }
        }

        public string DraftRoundsIconSource
        {
            get
            {
                return "rounds_" + this.DraftRounds.ToString() + ".png";
            }
        }
        /// <summary>
        /// Uses the same "rounds_" prefix as DraftRoundsIconSource, so a roster size of 15 and 15
        /// draft rounds map to the same file, "rounds_15.png".
        /// </summary>
        public string RosterSizeIconSource
        {
            get
            {
                return "rounds_" + RosterSize.ToString() + ".png";
            }
        }

        /// <summary>
        /// only show icon when Lobby grid wants us to - only 12 team leagues
        /// </summary>
        public bool ShowRemainingTeamsIcon
        {
            get
            {
                return NumberOfTeams == 12;
            }
        }

        /// <summary>
        /// ShowRemainingTeamsIcon and ShowRemainingTeamsGrid are exact opposites, so exactly one of
        /// them is true for any team count: 12 teams gives the icon, while 10 or 14 give the grid.
        /// </summary>
        public bool ShowRemainingTeamsGrid
        {
            get
            {
                return NumberOfTeams != 12;
            }
        }


        /// <summary>
        /// True when CALMEDORLeagueTypeID is in the fixed list. Membership is tested with IndexOf,
        /// so order or duplicates in the list do not change the result.
        /// </summary>
        public bool PlayoffChallengeContest
        {
            get
            {
                List<int> playoffChallenge = new List<int> { 14, 30, 33, 34, 35 };
                if (playoffChallenge.IndexOf(this.CALMEDORLeagueTypeID) == -1)
                {
                    return false;
                }
                return true;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Same null-guarded raise as in CALMEDORLeagueTypeCategory; each class raises its own
        /// PropertyChanged event through its own copy.
        /// </summary>
        private void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }

        }
    }
    
}
