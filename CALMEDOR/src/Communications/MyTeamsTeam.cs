/*
 * Models one of the user's teams for a My Teams tile. Server JSON fills the plain properties, some
 * through Newtonsoft JsonProperty key names, and read-only properties turn them into display text,
 * colors, image sources and row heights. Draft state, picks until turn and auto-draft status are
 * generated observable properties whose setters also notify the derived properties that read them,
 * so a bound view refreshes without a reload. Score, score color and team state also read the
 * local day of the week. Colors come from the app resource dictionary, which must hold the named
 * keys.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Maui.Controls.Shapes;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CALMEDOR.Communications
{
    public partial class MyTeamsTeam : ObservableObject
    {
        #region Available Properties
        /// <summary>
        /// When true, and only on a Tuesday or Wednesday by the local clock, the score properties
        /// switch to last matchup's points and MyTeamsState reports 4.
        /// </summary>
        public bool SystemRolledOverForWeek { get; set; }
        public string MobileTileImageName { get; set; }
        /// <summary>
        /// Drives the league-family flags below by membership in fixed ID lists; no ID appears in
        /// more than one list, so at most one of those eight flags is true.
        /// </summary>
        public int CALMEDORLeagueTypeID { get; set; }
        public string LTUID { get; set; }
        public int LeagueID { get; set; }
        public int UsersTeamID { get; set; }
        public string LeagueName { get; set; }
        /// <summary>
        /// Newtonsoft reads this property from the JSON key UsersTeamName rather than TeamName.
        /// </summary>
        [JsonProperty ("UsersTeamName")] // for v1.3 api update
        public string TeamName { get; set; }
        public string UsersTeamIcon { get; set; }
        public bool HeadToHeadLeague { get; set; }
        /// <summary>
        /// Matters only for a draft not yet started: it picks the "when full" status text and
        /// blanks the start date info, though a PlayerOne league overrides it.
        /// </summary>
        public bool ShowAsStartsWhenFull { get; set; }
        /// <summary>
        /// Generates DraftCurrState, whose setter also notifies MyTeamsState, DraftStatus and
        /// DraftComplete. It starts at -1, which every reader treats like a draft not yet started
        /// (MyTeamsState 1, scheduled status text); 3 means complete.
        /// </summary>
        [ObservableProperty]
        [NotifyPropertyChangedFor(nameof(MyTeamsState))]
        [NotifyPropertyChangedFor(nameof(DraftStatus))]
        [NotifyPropertyChangedFor(nameof(DraftComplete))]
        private int draftCurrState = -1;

        public DateTime DraftStartDateTime { get; set; }

        /// <summary>
        /// Builds day name, month, day and hour, adding minutes only when not on the hour: 13:00
        /// ends in "1pm ET" and 13:30 in "1:30pm ET". The AM/PM marker comes from the current
        /// culture and is lowercased; the ET suffix is fixed text and the stored time is not
        /// converted.
        /// </summary>
        public string DraftStartDate
        {
            get
            {
                var testDraftStartDateToDisplay = DraftStartDateTime.ToString("ddd MMM d, h");

                if (DraftStartDateTime.Minute != 0)
                {
                    testDraftStartDateToDisplay += ":" + DraftStartDateTime.ToString("mm");
                }

                testDraftStartDateToDisplay += DraftStartDateTime.ToString("tt").ToLower() + " ET";

                return testDraftStartDateToDisplay;
            }
        }

        /// <summary>
        /// Generates PicksUntilTurn; -1 means no picks left and 0 means it is the team's turn,
        /// which NumberOfPicksAwayMessage renders differently, so changes notify that property.
        /// </summary>
        [ObservableProperty]
        [NotifyPropertyChangedFor(nameof(NumberOfPicksAwayMessage))]
        private int picksUntilTurn = -1;

        public int LeagueRosterSize { get; set; }

        public bool DynastyLeague { get; set; }

        public bool DraftComplete
        {
            get
            {
                return DraftCurrState == 3;
            }
        }

        /// <summary>
        /// For state 0 a PlayerOne league wins over ShowAsStartsWhenFull; any unlisted state,
        /// including the initial -1, shows the same "Draft Starts On" text as a scheduled draft.
        /// The \n splits the label over two lines.
        /// </summary>
        public string DraftStatus
        {
            get
            {
                var displayStatusText = string.Empty;

                switch (DraftCurrState)
                {
                    case 0:
                        if (PlayerOneLeague)
                        {
                            displayStatusText = "Start Draft\n Anytime";
                        }
                        else if (ShowAsStartsWhenFull)
                        {
                            displayStatusText = "Draft Starts\n When Full";
                        }
                        else
                        {
                            displayStatusText = "Draft Starts On";
                        }
                        break;


                    case 1:
                        displayStatusText = "Draft In Progress";

                        break;


                    case 2:
                        displayStatusText = "Draft Paused";
                        break;

                    case 3:
                        displayStatusText = "Draft Complete";
                        break;

                    case 4:
                        displayStatusText = "Draft Paused Overnight";
                        break;

                    default:
                        displayStatusText = "Draft Starts On";
                        break;

                }

                return displayStatusText;
            }
        }

        /// <summary>
        /// Returns one of three rich texts: -1 gives "No more picks", 0 gives a bold red "You are
        /// on the clock", and any other value, say 3, gives "You are 3 picks away" with the number
        /// bold, green and size 14. Dark mode here comes from SiteSettings.DarkMode rather than the
        /// system theme.
        /// </summary>
        public FormattedString NumberOfPicksAwayMessage
        {
            get
            {
                var textDescriptionColor1 = Colors.Black;

                var textPicksAwayNumberColor = Colors.Red;

                // Looked up before any branch, so the Green1 resource is read for every state.
                var picksAwayGreenColor = (Color)Application.Current.Resources["Green1"];

                if (SiteSettings.DarkMode)
                {
                    textDescriptionColor1 = Colors.White;
                }

                // if Draft is complete, draftComplete will = True
                var draftComplete = PicksUntilTurn == -1;

                if (draftComplete)
                {
                    return new FormattedString
                    {
                        Spans =
                        {
                            new Span
                            {
                                Text = "No more picks", TextColor = textDescriptionColor1
                            }
                        }
                    };
                }


                // if Draft Started
                var draftStarted = PicksUntilTurn == 0;

                if (draftStarted)
                {
                    return new FormattedString
                    {
                        Spans =
                        {
                            new Span
                            {
                                Text = "You are on the clock",
                                FontAttributes = FontAttributes.Bold,
                                TextColor = textPicksAwayNumberColor
                            }
                        }
                    };
                }

                
                return new FormattedString
                {
                    Spans =
                    {
                        new Span { Text = "You are ", TextColor= textDescriptionColor1 },
                        new Span { Text = PicksUntilTurn.ToString(), FontSize = 14, TextColor= picksAwayGreenColor, FontAttributes = FontAttributes.Bold },
                        new Span { Text = " picks away", TextColor= textDescriptionColor1 }
                    }
                };
            }
        }

        public bool BigGorillaEarlyRampageLeague { get; set; }

        /// <summary>
        /// Filled from the JSON key RosterCount.
        /// </summary>
        [JsonProperty("RosterCount")]
        public int TeamRosterCount { get; set; }

        public string TeamRosterCountLabel
        {
            get
            {
                return TeamRosterCount.ToString();
            }
        }

        /// <summary>
        /// Follows the server-sent DynastyLeague flag, not DynastyLeagueForFilters, which tests
        /// league type IDs.
        /// </summary>
        public bool ShowTeamRosterCount
        {
            get
            {
                return DynastyLeague;
            }
        }

        /// <summary>
        /// Red when the roster holds more players than LeagueRosterSize, e.g. 21 against 20, and
        /// gray when equal or fewer; the light or dark variant follows the system theme.
        /// </summary>
        public Color RosterCountColor
        {
            get
            {
                if (Application.Current.RequestedTheme == AppTheme.Dark)
                {
                    if (TeamRosterCount > LeagueRosterSize)
                    {
                        return (Color)Application.Current.Resources["SystemRedDark"];
                    }

                    return (Color)Application.Current.Resources["SystemGray3Light"];
                }
                else
                {
                    if (TeamRosterCount > LeagueRosterSize)
                    {
                        return (Color)Application.Current.Resources["SystemRedLight"];
                    }

                    return (Color)Application.Current.Resources["SystemGrayLight"];
                }

            }
        }

        public string TeamStateDraftStatusOrScore { get; set; }

        /// <summary>
        /// Empty for PlayerOne and starts-when-full leagues, whose DraftStatus text already carries
        /// the whole message; otherwise the formatted start date, whatever the draft state.
        /// </summary>
        public string TeamStateDraftStartInfo
        {
            get
            {
                if (PlayerOneLeague)
                {
                    return string.Empty;
                }

                if (ShowAsStartsWhenFull)
                {
                    return string.Empty;
                }

                return DraftStartDate;
            }
        }

        /// <summary>
        /// The four score properties are filled from the JSON matchup keys named in their
        /// attributes.
        /// </summary>
        [JsonProperty("CurrentMatchupMyPoints")]
        public decimal CurrentWeekPoints { get; set; }

        [JsonProperty("CurrentMatchupOpponentsPoints")]
        public decimal CurrentWeekPointsOpponent { get; set; }

        [JsonProperty("LastMatchupMyPoints")]
        public decimal LastWeekPoints { get; set; }

        [JsonProperty("LastMatchupOpponentsPoints")]
        public decimal LastWeekPointsOpponent { get; set; }

        /// <summary>
        /// Uses last matchup's points only when rolled over and today is Tuesday or Wednesday, else
        /// the current ones. Head-to-head shows both scores with two decimals, e.g. 101.5 and 98
        /// give "101.50-98.00" in a culture using a dot; other leagues show only the team's own
        /// score. ScoreColor repeats the same week choice, so both must change together.
        /// </summary>
        public string ScoreToDisplay
        {
            get
            {
                var chosenDayOfWeek = DateTime.Now.DayOfWeek;

                decimal myScoreChosenWeek = 0m;
                decimal myOpponentsScoreChosenWeek = 0m;

                // if system has already rolled over, use score for last week
                if (SystemRolledOverForWeek)
                {
                    if (chosenDayOfWeek == DayOfWeek.Tuesday || chosenDayOfWeek == DayOfWeek.Wednesday)
                    {
                        myScoreChosenWeek = LastWeekPoints;
                        myOpponentsScoreChosenWeek = LastWeekPointsOpponent;
                    }
                    else
                    {
                        myScoreChosenWeek = CurrentWeekPoints;
                        myOpponentsScoreChosenWeek = CurrentWeekPointsOpponent;
                    }
                }
                else
                {
                    myScoreChosenWeek = CurrentWeekPoints;
                    myOpponentsScoreChosenWeek = CurrentWeekPointsOpponent;
                }

                if (HeadToHeadLeague)
                {
                    return myScoreChosenWeek.ToString("F2") + "-" + myOpponentsScoreChosenWeek.ToString("F2");
                }
                else
                {
                    return myScoreChosenWeek.ToString("F2");
                }

            }
        }

        /// <summary>
        /// Chooses the week as ScoreToDisplay does. In head-to-head leagues leading gives Green1
        /// and trailing gives Red1; a tie, and every other league type, gives Gray3.
        /// </summary>
        public Color ScoreColor
        {
            get
            {
                var chosenDayOfWeek = DateTime.Now.DayOfWeek;

                decimal myScoreChosenWeek = 0m;
                decimal myOpponentsScoreChosenWeek = 0m;

                // if system has already rolled over, use score for last week
                if (SystemRolledOverForWeek)
                {
                    if (chosenDayOfWeek == DayOfWeek.Tuesday || chosenDayOfWeek == DayOfWeek.Wednesday)
                    {
                        myScoreChosenWeek = LastWeekPoints;
                        myOpponentsScoreChosenWeek = LastWeekPointsOpponent;
                    }
                    else
                    {
                        myScoreChosenWeek = CurrentWeekPoints;
                        myOpponentsScoreChosenWeek = CurrentWeekPointsOpponent;
                    }
                }
                else
                {
                    myScoreChosenWeek = CurrentWeekPoints;
                    myOpponentsScoreChosenWeek = CurrentWeekPointsOpponent;
                }



                if (HeadToHeadLeague)
                {
                    if (myScoreChosenWeek > myOpponentsScoreChosenWeek)
                    {
                        return (Color)Application.Current.Resources["Green1"];
                    }
                    if (myScoreChosenWeek < myOpponentsScoreChosenWeek)
                    {
                        return (Color)Application.Current.Resources["Red1"];
                    }
                }


                return (Color)Application.Current.Resources["Gray3"];
            }
        }

        public int UsersTeamWins { get; set; }

        public int UsersTeamLosses { get; set; }

        public int UsersTeamTies { get; set; }

        public decimal UsersTeamTotalPoints { get; set; }

        public int UsersTeamStandingsPlace { get; set; }

        public string UsersTeamStandingsPlaceSuffix { get; set; }

        /// <summary>
        /// Branches on HeadToHeadLeague as RecordOrStandingsPlaceToDisplay does, so caption and
        /// value always match.
        /// </summary>
        public string RecordOrStandingsPlaceToDisplayLabel
        {
            get
            {

                if (HeadToHeadLeague)
                {
                    return "Record";
                }
                else
                {
                    return "Place";
                }

            }
        }

        /// <summary>
        /// Head-to-head shows wins-losses, e.g. 5 and 3 give "5-3", with ties left out; other
        /// leagues join place and suffix, e.g. 2 and "nd" give "2nd".
        /// </summary>
        public string RecordOrStandingsPlaceToDisplay
        {
            get
            {
                if (HeadToHeadLeague)
                {
                    return UsersTeamWins.ToString() + "-" + UsersTeamLosses.ToString();
                }
                else
                {
                    return UsersTeamStandingsPlace.ToString() + UsersTeamStandingsPlaceSuffix;
                }

            }
        }


        public bool ShowStartersOnByeWeekAlert { get; set; }

        public bool ShowStartersUnlikelyToPlayAlert { get; set; }

        public bool ShowTradesOfferedToTeamAlert { get; set; }

        public bool ShowTradesOffersSentByTeamAlert { get; set; }

        public bool ShowTeamOnAutoDraftAlert { get; set; }

        /// <summary>
        /// Generates AutoDraftStatus; 1 selects the full auto-draft icon and the AUTO label, and
        /// any other value, including the initial -1, selects the one-pick variants.
        /// </summary>
        [ObservableProperty]
        [NotifyPropertyChangedFor(nameof(ShowTeamOnAutoDraftAlert))]
        [NotifyPropertyChangedFor(nameof(AutoDraftAlertImageSource))]
        [NotifyPropertyChangedFor(nameof(AutoDraftAlertLabel))]
        [NotifyPropertyChangedFor(nameof(ShowAlertsSection))]
        private int autoDraftStatus = -1;

        public bool ShowTeamOverRosterCountAlert { get; set; }

        public bool ShowTeamUnderRosterCountAlert { get; set; }

        public bool ShowTeamNeedsToTerminatePlayerAlert { get; set; }

        public int TradeOffersReceived { get; set; }

        [JsonProperty("TradeOffersSent")] // re-named for MyTeams v1.6 api
        public int TradeOffersSentByTeam { get; set; }

        public string AutoDraftAlertImageSource
        {
            get
            {
                if (AutoDraftStatus == 1)
                {
                    return "autodraft.png";
                }

                return "autodraft1_icon.png";
            }
        }

        public string AutoDraftAlertLabel
        {
            get
            {
                if (AutoDraftStatus == 1)
                {
                    return "AUTO";
                }

                return "AUTO 1-PK";
            }
        }

        /// <summary>
        /// Generates UnreadChatMessages with change notification; it has no effect on
        /// ShowAlertsSection.
        /// </summary>
        [ObservableProperty]
        private int unreadChatMessages;

        /// <summary>
        /// Generates the ShowUnreadChatMessagesAlert property with change notification.
        /// </summary>
        [ObservableProperty]
        public bool showUnreadChatMessagesAlert;


        /// <summary>
        /// True when any of six alert flags is set: bye week, trades offered, trades sent, over
        /// roster, needs to terminate a player, or auto-draft; the unlikely-to-play and
        /// under-roster flags do not count. Both row-height properties collapse to 0 when it is
        /// false.
        /// </summary>
        public bool ShowAlertsSection
        {
            get
            {
                var showAlertsSectionHere = false;

                if (ShowStartersOnByeWeekAlert || ShowTradesOfferedToTeamAlert 
                    || ShowTradesOffersSentByTeamAlert || ShowTeamOverRosterCountAlert
                    || ShowTeamNeedsToTerminatePlayerAlert || ShowTeamOnAutoDraftAlert)
                {
                    showAlertsSectionHere = true;
                }

                return showAlertsSectionHere;
            }
        }

        /// <summary>
        /// 7 while the alerts section shows, 0 to collapse the divider row.
        /// </summary>
        public int AlertsSectionDivingLineRowHeight
        {
            get
            {
                if (ShowAlertsSection == false)
                {
                    return 0;
                }

                return 7;
            }
        }

        /// <summary>
        /// 26 while the alerts section shows, 0 to collapse the row.
        /// </summary>
        public int AlertsSectionRowHeight
        {
            get
            {
                if (ShowAlertsSection == false)
                {
                    return 0;
                }

                return 26;
            }
        }

        /// <summary>
        /// Each league-family flag builds a new list on every read and tests CALMEDORLeagueTypeID
        /// against it; an ID missing from every list leaves all of them false.
        /// </summary>
        public bool BestBallCashLeague
        {
            get
            {
                var bestBallLeagueIDs = new List<int> { 5, 6, 7, 8, 24, 25, 26, 27 };

                if (bestBallLeagueIDs.Contains(CALMEDORLeagueTypeID))
                {
                    return true;
                }

                return false;
            }
        }

        public bool DynastyLeagueForFilters
        {
            get
            {
                var dynastyLeagueIDs = new List<int> { 12, 28, 29 };

                if (dynastyLeagueIDs.Contains(CALMEDORLeagueTypeID))
                {
                    return true;
                }

                return false;
            }
        }

        public bool TerminatorLeague
        {
            get
            {
                var leagueIDs = new List<int> { 13, 31, 32 };

                if (leagueIDs.Contains(CALMEDORLeagueTypeID))
                {
                    return true;
                }

                return false;
            }
        }

        public bool HighStakesLeague
        {
            get
            {
                var highStakesLeagueIDs = new List<int> { 15, 16, 17, 18, 19, 20, 21 };

                if (highStakesLeagueIDs.Contains(CALMEDORLeagueTypeID))
                {
                    return true;
                }

                return false;
            }
        }

        public bool SuperBracketLeague
        {
            get
            {
                var superBracketLeagueIDs = new List<int> { 9, 22 };

                if (superBracketLeagueIDs.Contains(CALMEDORLeagueTypeID))
                {
                    return true;
                }

                return false;
            }
        }

        public bool BestBallTournamentLeague
        {
            get
            {
                var bestBallTournLeagueIDs = new List<int> { 40, 45, 50 };

                if (bestBallTournLeagueIDs.Contains(CALMEDORLeagueTypeID))
                {
                    return true;
                }

                return false;
            }
        }

        public bool SFBestBallTournamentLeague
        {
            get
            {
                var bestBallTournLeagueIDs = new List<int> { 55, 65, 75 };

                if (bestBallTournLeagueIDs.Contains(CALMEDORLeagueTypeID))
                {
                    return true;
                }

                return false;
            }
        }

        public bool ClassicOrVPCashLeague
        {
            get
            {
                var thisLeagueIDs = new List<int> { 3, 4, 10, 11 };

                if (thisLeagueIDs.Contains(CALMEDORLeagueTypeID))
                {
                    return true;
                }

                return false;
            }
        }

        public bool CompletedWeeklyChallengeLeague { get; set; }

        public bool EmpireLeague { get; set; }

        public bool WeeklyChallengeLeague { get; set; }

        public bool PlayoffChallengeLeague { get; set; }

        public bool ChopLeague { get; set; }

        public bool PlayerOneLeague { get; set; }

        /// <summary>
        /// Folds draft state into four tile states: 0 and any unknown value give 1, states 1, 2 and
        /// 4 give 2, and 3 gives 3, or 4 when the week has rolled over and today is Tuesday or
        /// Wednesday. The day check reads DateTime.Now on each call.
        /// </summary>
        public int MyTeamsState
        {
            get
            {
                if (DraftCurrState == 0)
                {
                    // represents not yet started
                    return 1;
                }

                if (DraftCurrState == 1)
                {
                    // represents  started
                    return 2;
                }

                if (DraftCurrState == 2)
                {
                    return 2;
                }

                if (DraftCurrState == 3)
                {
                    if (SystemRolledOverForWeek)
                    {
                        if (DateTime.Now.DayOfWeek == DayOfWeek.Tuesday || DateTime.Now.DayOfWeek == DayOfWeek.Wednesday)
                        {
                            return 4;
                        }
                    }

                    // represents complete, team score in progress
                    return 3;
                }

                if (DraftCurrState == 4)
                {
                    return 2;
                }

                return 1;
            }
        }

        /// <summary>
        /// Uses the bundled fallback icon when MobileTileImageName is null or empty; otherwise
        /// appends the trimmed name plus ".png" to the league type images folder, so " abc " gives
        /// the folder plus "abc.png". The string converts implicitly to ImageSource.
        /// </summary>
        public ImageSource TeamLeagueTypeImageSource
        {
            get
            {
                var iconImageFolder = SiteSettings.LeagueTypeCategoriesImagesFolder;

                var imageSourceToUse = iconImageFolder;

                if (string.IsNullOrEmpty(MobileTileImageName) == true)
                {
                    imageSourceToUse = "icon_game_fbg.png";
                }
                else
                {
                    imageSourceToUse += MobileTileImageName.Trim() + ".png";
                }

                return imageSourceToUse;
            }
        }

        /// <summary>
        /// A null UsersTeamIcon adds nothing to the concatenation, leaving only the site URL.
        /// </summary>
        public ImageSource TeamLogoUrl
        {
            get
            {
                return SiteSettings.WebSiteUrl + UsersTeamIcon?.ToString();
            }
        }

        #endregion
    }
}
