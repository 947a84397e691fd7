/*
 * A single league row in the draft lobby. It holds plain values from the server, a few generated
 * observable properties, and many computed display values: a text colour, a font size, a start
 * label, icon file names and visibility flags. These are derived from the unowned-team count, the
 * team count, the draft rounds and fixed lists of league type ids. Bindings refresh a computed
 * value only when one of its inputs is declared to re-announce it.
 */
using System.Net.Http;
using Microsoft.Maui;
using Microsoft.Maui.Animations;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Graphics;
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;
using CommunityToolkit.Mvvm.ComponentModel;
using Syncfusion.Maui.ListView;
using CALMEDOR.Communications;

namespace CALMEDOR.Communications
{
    public partial class DraftLobbyLeague : ObservableObject
    {
        public int LeagueID
        {
            get;
            set;
        }

        public int CALMEDORLeagueTypeID
        {
            get;
            set;
        }

        [ObservableProperty]
        private string leagueName;

        public int EntryFee
        {
            get;
            set;
        }

        public int InitialDepositAmount
        {
            get;
            set;
        }

        public int NumberOfTeams
        {
            get;
            set;
        }

        /// <summary>
        /// A change to NumberOfUnownedTeams also raises change notifications for
        /// NumberOfUnownedTeamsColor and RemainingTeamsIconSource. Other members that read the
        /// count, such as RemainingChopTeamsIconSource, are not re-announced.
        /// </summary>
        [ObservableProperty]
        [NotifyPropertyChangedFor(nameof(NumberOfUnownedTeamsColor))]
        [NotifyPropertyChangedFor(nameof(RemainingTeamsIconSource))]
        public int numberOfUnownedTeams;

        /// <summary>
        /// Counts below 6 use the "Red1" resource: 5 gives Red1, while 6 gives the normal text
        /// colour chosen by SiteSettings.DarkMode. Each key is read from
        /// Application.Current.Resources and cast to Color.
        /// </summary>
        public Color NumberOfUnownedTeamsColor
        {
            get
            {
                if(this.NumberOfUnownedTeams < 6)
                {
                    return (Color)Application.Current.Resources["Red1"];
                }
                else
                {
                    if (SiteSettings.DarkMode)
                    {
                        return (Color)Application.Current.Resources["TextColorDark"];
                    }
                    else
                    {
                        return (Color)Application.Current.Resources["TextColorLight"];
                    }
                }
            }
        }

        /// <summary>
        /// Type ids 14, 30, 33, 34 and 35 get size 16, and every other id gets 24. This is the same
        /// id set that PlayoffChallengeContest checks.
        /// </summary>
        public int NumberOfUnownedTeamsFontSize
        {
            get
            {
                return new List<int>() { 14, 30, 33, 34, 35 }.Contains(this.CALMEDORLeagueTypeID) ? 16 : 24;

            }
        }

        [ObservableProperty]
        DateTime draftStartDateTime;

        public bool ShowDraftStartLabel
        {
            get;
            set;
        }

        [ObservableProperty]
        public bool draftStartsWhenFull;

        /// <summary>
        /// If DraftStartsWhenFull is set, the stored date is ignored. Otherwise the pattern gives
        /// an abbreviated month, the day, a 12-hour time and an AM/PM marker in the current
        /// culture, followed by a space and DraftStartTimeZone. Neither input is declared to
        /// re-announce this label.
        /// </summary>
        public string DraftStartLabel
        {
            get
            {
                if (this.DraftStartsWhenFull)
                {
                    return "STARTS WHEN FULL";
                }
                else
                {
                    return this.DraftStartDateTime.ToString("MMM d h:mm tt") + " " + this.DraftStartTimeZone;                    
                }
            }
        }

        public bool UserOwnsTeamInLeague
        {
            get; set;
        }

        public bool CommishLessDraftRoom
        {
            get;
            set;
        }

        /// <summary>
        /// Picks between two fixed image names based only on CommishLessDraftRoom.
        /// </summary>
        public string CommishStatusIconSource
        {
            get
            {
                if(this.CommishLessDraftRoom)
                {
                    return @"icon_commishless.png";
                }
                else
                {
                    return @"icon_commish.png";
                }
            }
        }

        /// <summary>
        /// The file name is built from the count, so a count of 3 gives "lobby_3_12trn.png"; each
        /// count needs its own asset. ShowRemainingTeamsIcon shows this icon only for 12-team
        /// leagues.
        /// </summary>
        public string RemainingTeamsIconSource
        {
            get
            {
                string SourceFileName = @"lobby_" + this.NumberOfUnownedTeams.ToString() + @"_12trn.png";
                return SourceFileName;
            }
        }

        /// <summary>
        /// Same as RemainingTeamsIconSource but with the "_18trn" suffix, so 3 gives
        /// "lobby_3_18trn.png".
        /// </summary>
        public string RemainingChopTeamsIconSource
        {
            get
            {
                string SourceFileName = @"lobby_" + this.NumberOfUnownedTeams.ToString() + @"_18trn.png";
                return SourceFileName;
            }
        }

        public bool SuperflexScoring
        {
            get;
            set;
        }

        public bool SlimRoster
        {
            get;
            set;
        }

        /// <summary>
        /// True only for the listed round counts. For example, 14 and 18 give true, while 16 gives
        /// false because it is not in the list.
        /// </summary>
        public bool ShowDraftRoundsIcon
        {
            get
            {
                if (new List<int>() { 14, 18, 20, 22, 24, 26, 28 }.IndexOf(this.DraftRounds) == -1)
                {
                    return false;
                }
                else
                {
                    return true;
                }        
            }
        }

        /// <summary>
        /// Keyed on the league type id, not on RosterSize, so a league outside the listed ids hides
        /// the icon whatever its roster size.
        /// </summary>
        public bool ShowRosterSizeIcon
        {
            get
            {
                if (new List<int>() { 14, 23, 30, 33, 34, 35, 70, 71, 72 }.IndexOf(this.CALMEDORLeagueTypeID) == -1)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        public int RosterSize
        {
            get;
            set;
        }

        public int DraftRounds
        {
            get;
            set;
        }

        public string DraftRoundsIconSource
        {
            get
            {
                string SourceFileName = @"rounds_" + this.DraftRounds.ToString() + @".png";
                return SourceFileName;
            }
        }

        /// <summary>
        /// Uses the same "rounds_" prefix as DraftRoundsIconSource, so a RosterSize of 20 and a
        /// DraftRounds of 20 point to the same "rounds_20.png".
        /// </summary>
        public string RosterSizeIconSource
        {
            get
            {
                string SourceFileName = @"rounds_" + this.RosterSize.ToString() + @".png";
                return SourceFileName;
            }
        }

        /// <summary>
        /// ShowRemainingTeamsIcon and ShowRemainingTeamsGrid are exact opposites: 12 teams shows
        /// the icon, and any other count, including 0, shows the grid.
        /// </summary>
        public bool ShowRemainingTeamsIcon
        {
            get
            {
                if (this.NumberOfTeams == 12)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public bool ShowRemainingTeamsGrid
        {
            get
            {
                if (this.NumberOfTeams != 12)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public string FormatText
        {
            get;
            set;
        }

        public string FormatHoverText
        {
            get;
            set;
        }

        public string DraftStartTimeZone
        {
            get;
            set;
        }

        public string RulesPageUrl
        {
            get;
            set;
        }

        /// <summary>
        /// True for type ids 14, 30, 33, 34 and 35, the same set that selects the smaller
        /// unowned-teams font.
        /// </summary>
        public bool PlayoffChallengeContest
        {
            get
            {
                if (new List<int>() { 14, 30, 33, 34, 35 }.IndexOf(this.CALMEDORLeagueTypeID) == -1)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }
    }
}
