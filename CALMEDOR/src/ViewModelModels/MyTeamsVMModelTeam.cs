/*
 * Wraps one MyTeamsTeam record as a bindable Xamarin.Forms view model for a single team tile. The
 * constructor copies the record's values, picks which week's scores to show from the rollover flag
 * and the weekday, and formats the draft start text. It then assigns DraftCurrState, whose setter
 * sets the mode flags, DraftStatus and the TeamState layout values from the draft state. Most
 * other display values (score text, colors, alert visibility, row heights, league filters) are
 * computed in getters from the copied values on each read. Only the properties whose setters call
 * NotifyPropertyChanged, plus the dependent names raised by those setters, report changes to
 * bindings.
 */
using CALMEDOR.Shared.Models;
using MvvmHelpers;
using MvvmHelpers.Commands;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Xamarin.Forms;

namespace CALMEDOR.ViewModelModels
{
    public class MyTeamsVMModelTeam : INotifyPropertyChanged
    {
        /// <summary>
        /// The three TeamState strings stay empty until the DraftCurrState setter assigns them.
        /// </summary>
        private string teamStateDraftStatusLabel = string.Empty;
        private string teamStateDraftStartInfo = string.Empty;
        private string teamStateDraftStatusOrScore = string.Empty;

        private string draftStartDate = string.Empty;

        /// <summary>
        /// The DraftCurrState setter clears all four mode flags and then sets at most one of them,
        /// so a view can bind each flag to the visibility of its own section.
        /// </summary>
        private bool preDraftMode = false;
        private bool draftInProgressMode = false;
        private bool gamesNotInProgressMode = false;
        private bool gamesInProgressMode = false;

        private int unreadChatMessages = 0;

        /// <summary>
        /// Starting at -1 means any other state passed to the setter counts as a change and runs
        /// the layout logic. If a team's state is -1 itself, the setter does nothing, so the mode
        /// flags stay false and the TeamState layout properties keep their default values.
        /// </summary>
        private int draftCurrState = -1;

        /// <summary>
        /// -1 is also the value that NumberOfPicksAwayMessage shows as "No more picks".
        /// </summary>
        private int picksUntilTurn = -1;

        private bool showUnreadChatMessagesAlert = false;

        /// <summary>
        /// Compared against 0 and 1 in the auto-draft getters. Its -1 start value keeps
        /// ShowTeamOnAutoDraftAlert false until a positive status is assigned.
        /// </summary>
        private int autoDraftStatus = -1;

        /// <summary>
        /// Assignment order matters here. ShowAsStartsWhenFull, SystemRolledOverForWeek and
        /// DraftStartDate must be set before DraftCurrState, because its setter reads all three
        /// when it builds the status text and chooses the games mode.
        /// </summary>
        public MyTeamsVMModelTeam(CALMEDOR.Shared.Models.MyTeamsTeam team, bool systemRolledOverForWeek)
        {
            LTUID = team.LTUID;
            LeagueID = team.LeagueID;
            CALMEDORLeagueTypeID = team.CALMEDORLeagueTypeID;
            HeadToHeadLeague = team.HeadToHeadLeague;
            MobileTileImageName = team.MobileTileImageName;
            UsersTeamID = team.UsersTeamID;
            // Plain string concatenation with no separator added, so the site URL and the icon
            // path must between them supply any slash.
            TeamLogoUrl = App.webSiteUrl + team.UsersTeamIcon;
            TeamName = team.UsersTeamName;
            LeagueName = team.LeagueName;
            // Taken directly from the raw state value, once. Later changes to DraftCurrState do
            // not update this flag.
            DraftComplete = (team.DraftCurrState == 3);
            ShowAsStartsWhenFull = team.ShowAsStartsWhenFull;
            TradeOffersReceived = team.TradeOffersReceived;
            TradeOffersSentByTeam = team.TradeOffersSentByTeam;
            // Goes through the notifying setter. The events it raises reach no one at this point,
            // because no binding has subscribed yet.
            AutoDraftStatus = team.AutoDraftStatus;

            ShowStartersOnByeWeekAlert = team.ShowStartersOnByeWeekAlert;
            ShowStartersUnlikelyToPlayAlert = team.ShowStartersUnlikelyToPlayAlert;
            ShowTradesOfferedToTeamAlert = team.ShowTradesOfferedToTeamAlert;
            ShowTradesOffersSentByTeamAlert = team.ShowTradesOffersSentByTeamAlert;
            ShowTeamOverRosterCountAlert = team.ShowTeamOverRosterCountAlert;
            ShowTeamUnderRosterCountAlert = team.ShowTeamUnderRosterCountAlert;
            ShowTeamNeedsToTerminatePlayerAlert = team.ShowTeamNeedsToTerminatePlayerAlert;
            ShowUnreadChatMessagesAlert = team.ShowUnreadChatMessagesAlert;
            SystemRolledOverForWeek = systemRolledOverForWeek;
            StartWeek = team.StartWeek;
            WeeklyChallengeLeague = team.WeeklyChallengeLeague;
            PlayoffChallengeLeague = team.PlayoffChallengeLeague;
            CompletedWeeklyChallengeLeague = team.CompletedWeeklyChallengeLeague;
            EmpireLeague = team.EmpireLeague;
            BestBallTournament = team.BestBallTournament;
            ContestPlayoffsLeague = team.ContestPlayoffsLeague;
            BigGorillaEarlyRampageLeague = team.BigGorillaEarlyRampageLeague;
            UsersTeamWins = team.UsersTeamWins;
            UsersTeamLosses = team.UsersTeamLosses;
            UsersTeamTies = team.UsersTeamTies;
            UsersTeamTotalPoints = team.UsersTeamTotalPoints;
            UsersTeamStandingsPlace = team.UsersTeamStandingsPlace;
            UsersTeamStandingsPlaceSuffix = team.UsersTeamStandingsPlaceSuffix;

            // Uses local time. From the moment the system has rolled over to a new week, and
            // through Wednesday, the tile keeps showing last week's result. On any other day, or
            // before rollover, it shows the current week. For example, rollover set on a Tuesday
            // gives LastWeekPoints; the same flag on a Thursday gives CurrentWeekPoints.
            var currDayOfWeek = DateTime.Now.DayOfWeek;
            if (systemRolledOverForWeek
                && (currDayOfWeek == DayOfWeek.Tuesday || currDayOfWeek == DayOfWeek.Wednesday))
            {
                UsersTeamScoreToDisplay = team.LastWeekPoints;
                OpponentsTeamScoreToDisplay = team.LastWeekPointsOpponent;
            }
            else
            {
                UsersTeamScoreToDisplay = team.CurrentWeekPoints;
                OpponentsTeamScoreToDisplay = team.CurrentWeekPointsOpponent;
            }

            // Builds text such as "<day> <month> <date>, 7:30pm ET", or "…, 7pm ET" when the
            // minute is zero, because the ":mm" part is added only for non-zero minutes. " ET" is
            // a literal suffix; the time is not converted to any time zone.
            var y = team.DraftStartDateTime.ToString("ddd MMM d, h");
            if (team.DraftStartDateTime.Minute != 0)
            {
                y += ":" + team.DraftStartDateTime.ToString("mm");
            }
            // "tt" gives the current culture's AM/PM designator, lowercased here. A culture with
            // no designator yields nothing before " ET".
            y += team.DraftStartDateTime.ToString("tt").ToLower() + " ET";
            DraftStartDate = y;

            PicksUntilTurn = team.PicksUntilTurn;
            // Must follow the DraftStartDate assignment, because case 0 of the setter copies
            // DraftStartDate into TeamStateDraftStartInfo.
            DraftCurrState = team.DraftCurrState;

            DynastyLeague = team.DynastyLeague;
            LeagueRosterSize = team.LeagueRosterSize;
            TeamRosterCount = team.TeamRosterCount;
        }

        public string LTUID { get; set; }
        public int LeagueID { get; set; }
        public int CALMEDORLeagueTypeID { get; set; }
        public int LeagueRosterSize { get; set; }
        public bool HeadToHeadLeague { get; set; }
        public int UsersTeamID { get; set; }
        public string MobileTileImageName { get; set; }
        public string TeamLogoUrl { get; set; }
        public string TeamName { get; set; }
        public string LeagueName { get; set; }
        public decimal UsersTeamScoreToDisplay { get; set; }
        public decimal OpponentsTeamScoreToDisplay { get; set; }

        /// <summary>
        /// Head-to-head leagues show both scores, each with two decimals. For example, 102.5 and 98
        /// become "102.50-98.00". Other leagues show only the user's score, "102.50". The decimal
        /// separator follows the current culture.
        /// </summary>
        public string ScoreToDisplay
        {
            get
            {
                if (this.HeadToHeadLeague == true)
                {
                    return this.UsersTeamScoreToDisplay.ToString("F2") + "-" + this.OpponentsTeamScoreToDisplay.ToString("F2");
                }
                return this.UsersTeamScoreToDisplay.ToString("F2");
            }
        }

        public string RecordOrStandingsPlaceToDisplayLabel
        {
            get
            {
                if (this.HeadToHeadLeague == true)
                {
                    return "Record";
                }
                return "Place";
            }
        }

        /// <summary>
        /// Head-to-head gives wins-losses, for example 5 wins and 3 losses give "5-3". Other
        /// leagues join the place number and its suffix, for example 2 and "nd" give "2nd".
        /// </summary>
        public string RecordOrStandingsPlaceToDisplay
        {
            get
            {
                if (this.HeadToHeadLeague == true)
                {
                    return this.UsersTeamWins.ToString() + "-" + this.UsersTeamLosses.ToString();
                }
                return this.UsersTeamStandingsPlace.ToString() + this.UsersTeamStandingsPlaceSuffix;
            }
        }

        public bool DraftComplete { get; set; }
        public string DraftStatus { get; set; }
        /// <summary>
        /// Raises a change only when the text actually differs. The constructor sets this before
        /// DraftCurrState so the pre-draft layout can copy it.
        /// </summary>
        public string DraftStartDate
        {
            get
            {
                return this.draftStartDate;
            }

            set
            {
                if (value != this.draftStartDate)
                {
                    this.draftStartDate = value;
                    NotifyPropertyChanged();
                }
            }
        }

        public bool ShowAsStartsWhenFull { get; set; }
        public bool SystemRolledOverForWeek { get; set; }

        public int StartWeek { get; set; }
        public bool WeeklyChallengeLeague { get; set; }
        public bool CompletedWeeklyChallengeLeague { get; set; }
        public bool PlayoffChallengeLeague { get; set; }
        public bool EmpireLeague { get; set; }
        public bool BestBallTournament { get; set; }
        public bool ContestPlayoffsLeague { get; set; }

        public int UsersTeamWins { get; set; }
        public int UsersTeamLosses { get; set; }
        public int UsersTeamTies { get; set; }
        public decimal UsersTeamTotalPoints { get; set; }
        public int UsersTeamStandingsPlace { get; set; }
        public string UsersTeamStandingsPlaceSuffix { get; set; }

        public bool DynastyLeague { get; set; }
        public int TeamRosterCount { get; set; }

        public string TeamRosterCountLabel
        {
            get
            {
                return this.TeamRosterCount.ToString();
            }
        }

        public bool ShowTeamRosterCount
        {
            get
            {
                return this.DynastyLeague;
            }
        }

        /// <summary>
        /// A count strictly greater than LeagueRosterSize gets the red resource for the current
        /// theme. A count equal to or below the size gets gray. For example, 21 players with a size
        /// of 20 is red, and 20 with a size of 20 is gray. Each key must resolve to a Color in the
        /// application resources for the cast to succeed.
        /// </summary>
        public Color RosterCountColor
        {
            get
            {
                if (this.TeamRosterCount > this.LeagueRosterSize)
                {
                    if (Application.Current.RequestedTheme == OSAppTheme.Dark)
                    {
                        return (Color)Application.Current.Resources["SystemRedDark"];
                    }
                    else
                    {
                        return (Color)Application.Current.Resources["SystemRedLight"];
                    }
                }
                else
                {
                    if (Application.Current.RequestedTheme == OSAppTheme.Dark)
                    {
                        return (Color)Application.Current.Resources["SystemGray3Light"];
                    }
                    else
                    {
                        return (Color)Application.Current.Resources["SystemGrayLight"];
                    }
                }
            }
        }

        /// <summary>
        /// Ors six alert flags, including the computed auto-draft alert. The unlikely-to-play,
        /// under-roster and unread-chat flags are not part of this test, so they alone never open
        /// the section.
        /// </summary>
        public bool ShowAlertsSection
        {
            get
            {
                bool FoundAnyTrueAlert = false;

                if (this.ShowStartersOnByeWeekAlert ||
                    this.ShowTradesOfferedToTeamAlert ||
                    this.ShowTradesOffersSentByTeamAlert ||
                    this.ShowTeamOverRosterCountAlert ||
                    this.ShowTeamNeedsToTerminatePlayerAlert ||
                    this.ShowTeamOnAutoDraftAlert
                    )
                {
                    FoundAnyTrueAlert = true;
                }

                return FoundAnyTrueAlert;
            }
        }

        /// <summary>
        /// Height 1 draws the divider above the alerts and 0 collapses it, following
        /// ShowAlertsSection.
        /// </summary>
        public int AlertsSectionDivingLineRowHeight
        {
            get
            {
                return this.ShowAlertsSection == true ? 1 : 0;
            }
        }

        /// <summary>
        /// Returns 26 when any alert in ShowAlertsSection is on, and 0 otherwise so the grid row
        /// collapses.
        /// </summary>
        public int AlertsSectionRowHeight
        {
            get
            {
                if (this.ShowAlertsSection == false)
                {
                    return 0;
                }
                return 26;
            }
        }

        public bool ShowStartersOnByeWeekAlert { get; set; }
        public bool ShowStartersUnlikelyToPlayAlert { get; set; }
        public bool ShowTradesOfferedToTeamAlert { get; set; }
        public bool ShowTradesOffersSentByTeamAlert { get; set; }
        public int TradeOffersReceived { get; set; }
        public int TradeOffersSentByTeam { get; set; }

        /// <summary>
        /// True for any draft state other than 0 and 3 when the status is positive. For example,
        /// state 1 with status 2 is true, state 3 with status 1 is false, and state -1 with status
        /// 1 is true.
        /// </summary>
        public bool ShowTeamOnAutoDraftAlert
        {
            get
            {
                return (this.DraftCurrState != 0 && this.DraftCurrState != 3 && this.AutoDraftStatus > 0);
            }
        }

        /// <summary>
        /// Only status 1 gets the plain auto-draft icon. Every other value, including 0 and -1,
        /// gets the one-pick icon. AutoDraftAlertLabel below uses the same split for its text.
        /// </summary>
        public string AutoDraftAlertImageSource
        {
            get
            {
                if (this.AutoDraftStatus != 1)
                {
                    return "autodraft1_icon.png";
                }
                return "autodraft.png";
            }
        }

        public string AutoDraftAlertLabel
        {
            get
            {
                if (this.AutoDraftStatus != 1)
                {
                    return "AUTO 1-PK";
                }
                return "AUTO";
            }
        }

        public bool ShowTeamOverRosterCountAlert { get; set; }
        public bool ShowTeamUnderRosterCountAlert { get; set; }
        public bool ShowTeamNeedsToTerminatePlayerAlert { get; set; }

        public bool ShowUnreadChatMessagesAlert
        {
            get
            {
                return this.showUnreadChatMessagesAlert;
            }

            set
            {
                if (value != this.showUnreadChatMessagesAlert)
                {
                    this.showUnreadChatMessagesAlert = value;
                    NotifyPropertyChanged();
                }
            }
        }

        public bool BigGorillaEarlyRampageLeague { get; set; }

        /// <summary>
        /// Setting a new value runs two switches in order. The first clears and sets the mode flags
        /// and DraftStatus; the second sets the TeamState layout values, reading DraftStatus as the
        /// first switch left it. Swapping them would put the previous state's text into the labels.
        /// </summary>
        public int DraftCurrState
        {
            get
            {
                return this.draftCurrState;
            }

            set
            {
                if (value != this.draftCurrState)
                {
                    this.draftCurrState = value;

                    // All four flags are reset before the switch, so moving from one state to
                    // another never leaves two modes on. For a state outside 0–4, all four stay
                    // false.
                    PreDraftMode = false;
                    DraftInProgressMode = false;
                    GamesInProgressMode = false;
                    GamesNotInProgressMode = false;

                    switch (draftCurrState)
                    {
                        case 0:
                            PreDraftMode = true;
                            // Reads the value the constructor copied earlier. Changing
                            // ShowAsStartsWhenFull later does not rebuild the text until
                            // DraftCurrState itself changes.
                            if (this.ShowAsStartsWhenFull)
                            {
                                DraftStatus = "Draft Starts\n When Full";
                            }
                            else
                            {
                                DraftStatus = "Draft Starts On";
                            }
                            break;

                        case 1:
                            DraftStatus = "Draft In Progress";
                            DraftInProgressMode = true;
                            break;

                        case 2:
                            DraftStatus = "Draft Paused";
                            DraftInProgressMode = true;
                            break;

                        case 3:
                            DraftStatus = "Draft Complete";
                            // Same weekday and rollover test as the constructor's score choice, so
                            // a completed draft shows "games not in progress" exactly when last
                            // week's scores are on display.
                            if (this.SystemRolledOverForWeek
                                && (DateTime.Now.DayOfWeek == DayOfWeek.Tuesday || DateTime.Now.DayOfWeek == DayOfWeek.Wednesday))
                            {
                                GamesNotInProgressMode = true;
                            }
                            else
                            {
                                GamesInProgressMode = true;
                            }
                            break;

                        case 4:
                            DraftStatus = "Draft Paused Overnight";
                            DraftInProgressMode = true;
                            break;

                        default:
                            //leave at current titles
                            break;
                    }

                    // Sizes and styles the state column of the tile. Pre-draft uses width 110, the
                    // draft-running states 1, 2 and 4 use 136, and the remaining states use 50
                    // with larger bold text.
                    switch (draftCurrState)
                    {
                        case 0:
                            this.TeamStateColWidth = new GridLength(110);
                            this.TeamStateColor = ((Color)Application.Current.Resources["Blue2"]).ToHex();
                            this.TeamStateFontSize = 13;
                            this.TeamStateFontAttributes = FontAttributes.None;
                            this.TeamStateMargin = new Thickness(0, 23, 0, 0);
                            // When the draft starts when full, there is no date to show, so the
                            // start-info line is emptied and only the two-line status label
                            // remains.
                            if (this.ShowAsStartsWhenFull)
                            {
                                this.TeamStateDraftStatusLabelVisible = true;
                                this.TeamStateDraftStatusLabel = this.DraftStatus;
                                this.TeamStateDraftStartInfo = string.Empty;
                            }
                            else
                            {
                                this.TeamStateDraftStatusLabelVisible = true;
                                this.TeamStateDraftStatusLabel = this.DraftStatus;
                                this.TeamStateDraftStartInfo = this.DraftStartDate;
                            }
                            break;

                        case 1:
                        case 2:
                        case 4:
                            this.TeamStateColWidth = new GridLength(136);
                            this.TeamStateColor = ((Color)Application.Current.Resources["Blue2"]).ToHex();
                            this.TeamStateFontSize = 13;
                            this.TeamStateFontAttributes = FontAttributes.None;
                            this.TeamStateMargin = new Thickness(0, 23, 0, 0);
                            this.TeamStateDraftStatusLabelVisible = true;
                            this.TeamStateDraftStatusLabel = this.DraftStatus;
                            break;

                        case 3:
                            //Draft Complete
                            this.TeamStateColWidth = new GridLength(50);
                            this.TeamStateDraftStatusLabelVisible = false;
                            this.TeamStateDraftStatusLabel = string.Empty;
                            // A completed draft shows the fixed text "0.0" here; the actual score
                            // is exposed separately through ScoreToDisplay.
                            this.TeamStateDraftStatusOrScore = "0.0";
                            this.TeamStateColor = ((Color)Application.Current.Resources["Blue2"]).ToHex();
                            this.TeamStateFontSize = 16;
                            this.TeamStateFontAttributes = FontAttributes.Bold;
                            this.TeamStateMargin = new Thickness(0, 14, 0, 0);
                            break;

                        // Unknown states show "-" in MediumPurple. DraftStatus keeps whatever text
                        // it held before, because the first switch's default branch leaves it
                        // unchanged.
                        default:
                            this.TeamStateColWidth = new GridLength(50);
                            this.TeamStateDraftStatusLabelVisible = false;
                            this.TeamStateDraftStatusLabel = string.Empty;
                            this.TeamStateDraftStatusOrScore = "-";
                            this.TeamStateColor = Color.MediumPurple.ToHex();
                            this.TeamStateFontSize = 16;
                            this.TeamStateFontAttributes = FontAttributes.Bold;
                            this.TeamStateMargin = new Thickness(0, 14, 0, 0);
                            break;
                    }

                    // The mode and label setters above already raise their own events when the
                    // value changes. These calls raise the six names again after the whole layout
                    // is set. Width, color, font and margin have no change event and are picked up
                    // only when a binding reads them.
                    NotifyPropertyChanged("PreDraftMode");
                    NotifyPropertyChanged("DraftInProgressMode");
                    NotifyPropertyChanged("GamesNotInProgressMode");
                    NotifyPropertyChanged("GamesInProgressMode");
                    NotifyPropertyChanged("TeamStateDraftStatusLabel");
                    NotifyPropertyChanged("TeamStateDraftStartInfo");
                }
            }
        }

        /// <summary>
        /// Raises a change under the NumberOfPicksAwayMessage name, because that getter builds its
        /// spans from this value.
        /// </summary>
        public int PicksUntilTurn
        {
            get
            {
                return this.picksUntilTurn;
            }

            set
            {
                if (value != this.picksUntilTurn)
                {
                    this.picksUntilTurn = value;
                    NotifyPropertyChanged("NumberOfPicksAwayMessage");
                }
            }
        }

        /// <summary>
        /// Every getter that reads the auto-draft status is derived, so each of their names is
        /// raised here. That includes the alert-section visibility and row heights, because
        /// ShowAlertsSection depends on ShowTeamOnAutoDraftAlert.
        /// </summary>
        public int AutoDraftStatus
        {
            get
            {
                return this.autoDraftStatus;
            }

            set
            {
                if (value != this.autoDraftStatus)
                {
                    this.autoDraftStatus = value;
                    NotifyPropertyChanged("ShowTeamOnAutoDraftAlert");
                    NotifyPropertyChanged("AlertsSectionDivingLineRowHeight");
                    NotifyPropertyChanged("AlertsSectionRowHeight");
                    NotifyPropertyChanged("AutoDraftAlertImageSource");
                    NotifyPropertyChanged("AutoDraftAlertLabel");
                    NotifyPropertyChanged("ShowAlertsSection");
                }
            }
        }

        public int UnreadChatMessages
        {
            get
            {
                return this.unreadChatMessages;
            }

            set
            {
                if (value != this.unreadChatMessages)
                {
                    this.unreadChatMessages = value;
                }
            }
        }

        /// <summary>
        /// Each mode flag raises its own change only when its value flips. A DraftCurrState change
        /// that keeps a flag the same produces no event from that setter.
        /// </summary>
        public bool PreDraftMode
        {
            get
            {
                return this.preDraftMode;
            }

            set
            {
                if (value != this.preDraftMode)
                {
                    this.preDraftMode = value;
                    NotifyPropertyChanged();
                }
            }
        }

        public bool DraftInProgressMode
        {
            get
            {
                return this.draftInProgressMode;
            }

            set
            {
                if (value != this.draftInProgressMode)
                {
                    this.draftInProgressMode = value;
                    NotifyPropertyChanged();
                }
            }
        }

        public bool GamesNotInProgressMode
        {
            get
            {
                return this.gamesNotInProgressMode;
            }

            set
            {
                if (value != this.gamesNotInProgressMode)
                {
                    this.gamesNotInProgressMode = value;
                    NotifyPropertyChanged();
                }
            }
        }

        public bool GamesInProgressMode
        {
            get
            {
                return this.gamesInProgressMode;
            }

            set
            {
                if (value != this.gamesInProgressMode)
                {
                    this.gamesInProgressMode = value;
                    NotifyPropertyChanged();
                }
            }
        }

        public string TeamStateDraftStatusLabel
        {
            get
            {
                return this.teamStateDraftStatusLabel;
            }

            set
            {
                if (value != this.teamStateDraftStatusLabel)
                {
                    this.teamStateDraftStatusLabel = value;
                    NotifyPropertyChanged();
                }
            }
        }

        public string TeamStateDraftStartInfo
        {
            get
            {
                return this.teamStateDraftStartInfo;
            }

            set
            {
                if (value != this.teamStateDraftStartInfo)
                {
                    this.teamStateDraftStartInfo = value;
                    NotifyPropertyChanged();
                }
            }
        }
        public string TeamStateDraftStatusOrScore
        {
            get
            {
                return this.teamStateDraftStatusOrScore;
            }

            set
            {
                if (value != this.teamStateDraftStatusOrScore)
                {
                    this.teamStateDraftStatusOrScore = value;
                    NotifyPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Only head-to-head leagues color the score. Leading is green, trailing is red, and a tie
        /// is gray, for example 98 vs 102.5 is red. Other leagues are always gray.
        /// </summary>
        public Color ScoreColor
        {
            get
            {
                if (this.HeadToHeadLeague)
                {
                    if (this.UsersTeamScoreToDisplay > this.OpponentsTeamScoreToDisplay)
                    {
                        return (Color)Application.Current.Resources["Green1"];
                    }
                    else if (this.UsersTeamScoreToDisplay < this.OpponentsTeamScoreToDisplay)
                    {
                        return (Color)Application.Current.Resources["Red1"];
                    }
                    else
                    {
                        return (Color)Application.Current.Resources["Gray3"];
                    }
                }
                else
                {
                    return (Color)Application.Current.Resources["Gray3"];
                }
            }
        }

        public string TeamStateColor { get; set; }
        public double TeamStateFontSize { get; set; }
        public GridLength TeamStateColWidth { get; set; }
        public bool TeamStateDraftStatusLabelVisible { get; set; }
        public FontAttributes TeamStateFontAttributes { get; set; }
        public Thickness TeamStateMargin { get; set; }

        /// <summary>
        /// Returns a string, which becomes an ImageSource through Xamarin.Forms' implicit string
        /// conversion.
        /// </summary>
        public ImageSource TeamLeagueTypeImageSource
        {
            get
            {
                var imagePath = CALMEDOR.Shared.Models.SiteSettings.LeagueTypeCategoriesFolder;
                // A null or empty tile name falls back to the default icon. A name of only spaces
                // is not empty, so it trims to "" and gives the folder followed by ".png".
                if (string.IsNullOrEmpty(this.MobileTileImageName))
                {
                    imagePath = "icon_game_fbg.png";
                }
                else
                {
                    // For example, a folder value followed by "abc" becomes that folder +
                    // "abc.png". Surrounding spaces in the name are trimmed first.
                    imagePath = imagePath + this.MobileTileImageName.Trim() + ".png";
                }
                return imagePath;
            }
        }

        /// <summary>
        /// The text color comes from App.darkMode rather than the theme test used by
        /// RosterCountColor.
        /// </summary>
        public FormattedString NumberOfPicksAwayMessage
        {
            get
            {
                var standardColor = Color.Black;
                if (App.darkMode)
                {
                    standardColor = Color.White;
                }

                // -1 gives "No more picks" and 0 gives the bold on-the-clock line, which sets no
                // color of its own. Any other value, including other negatives, gives the
                // three-span message.
                if (this.PicksUntilTurn == -1)
                {
                    return new FormattedString { Spans = { new Span { Text = "No more picks", ForegroundColor = standardColor} } };
                }
                else if (this.PicksUntilTurn == 0)
                {
                    return new FormattedString { Spans = { new Span { Text = "You are on the clock", FontAttributes = FontAttributes.Bold} } };
                }
                else
                {
                    // For example, 3 renders "You are " + bold "3" at size 14 + " picks away".
                    // Only the two plain spans get the standard color.
                    return new FormattedString { Spans = { new Span { Text = "You are ", ForegroundColor = standardColor}, new Span { Text = this.PicksUntilTurn.ToString(), FontSize = 14, FontAttributes = FontAttributes.Bold}, new Span { Text = " picks away", ForegroundColor = standardColor } } };
                }
            }
        }

        /// <summary>
        /// Each league-type filter below is a fixed set of CALMEDORLeagueTypeID values, tested by
        /// membership. An ID outside every set matches no filter.
        /// </summary>
        public bool BestBallCashLeague
        {
            get
            {
                // A new list is built on every read. The eight ID sets in these filters share no
                // value, so at most one filter is true for any given ID.
                return (new List<int> { 5, 6, 7, 8, 24, 25, 26, 27 }.Contains(this.CALMEDORLeagueTypeID));
            }
        }

        public bool DynastyLeagueForFilters
        {
            get
            {
                return (new List<int> { 12, 28, 29 }.Contains(this.CALMEDORLeagueTypeID));
            }
        }

        public bool TerminatorLeague
        {
            get
            {
                return (new List<int> { 13, 31, 32 }.Contains(this.CALMEDORLeagueTypeID));
            }
        }

        public bool HighStakesLeague
        {
            get
            {
                return (new List<int> { 15, 16, 17, 18, 19, 20, 21 }.Contains(this.CALMEDORLeagueTypeID));
            }
        }

        public bool SuperBracketLeague
        {
            get
            {
                return (new List<int> { 9, 22 }.Contains(this.CALMEDORLeagueTypeID));
            }
        }

        public bool BestBallTournamentLeague
        {
            get
            {
                return (new List<int> { 40, 45, 50 }.Contains(this.CALMEDORLeagueTypeID));
            }
        }

        public bool SFBestBallTournamentLeague
        {
            get
            {
                return (new List<int> { 55, 65, 75 }.Contains(this.CALMEDORLeagueTypeID));
            }
        }

        public bool ClassicOrVPCashLeague
        {
            get
            {
                return (new List<int> { 3, 4, 10, 11 }.Contains(this.CALMEDORLeagueTypeID));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        // This method is called by the Set accessor of each property.
        // The CallerMemberName attribute that is applied to the optional propertyName
        // parameter causes the property name of the caller to be substituted as an argument.
        private void NotifyPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
        {
            // The event is null until a binding subscribes, so changes raised during the
            // constructor are skipped here.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
