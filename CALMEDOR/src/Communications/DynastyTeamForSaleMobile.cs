/*
 * Backs one card in the mobile for-sale list. It carries listing data and the team's roster, and
 * splits the roster into per-position lists. The watch-list flag is observable, and its setter
 * also notifies the three computed watch-list appearance properties. That lets a bound button
 * switch style, text style and icon when the flag is toggled.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Maui.Layouts;
using System;
using System.Collections.Generic;

namespace CALMEDOR.Communications
{
    public partial class DynastyTeamForSaleMobile : ObservableObject
    {
        public int DynastyTeamForSaleID { get; set; }
        public int LeagueID { get; set; }
        public string LeagueName { get; set; }
        public int TeamID { get; set; }
        public string TeamName { get; set; }
        public int SaleStatus { get; set; }
        public int SalePrice { get; set; }
        public DateTime ListingDate { get; set; }
        public string DraftPicksSummary { get; set; }
        public int EntryFee { get; set; }
        public bool IsBestBallLeague { get; set; }
        public bool IsSuperFlex { get; set; }
        public bool IsRotoviz { get; set; }
        public bool IsEmpireLeague { get; set; }
        public int EmpirePotValue { get; set; }

        /// <summary>
        /// The toolkit generates a public OnUsersWatchList property from this field. Setting it
        /// raises PropertyChanged for itself and for each named dependent property, so the UI
        /// rereads those getters.
        /// </summary>
        [ObservableProperty]
        [NotifyPropertyChangedFor(nameof(WatchlistStyle))]
        [NotifyPropertyChangedFor(nameof(WatchlistTextStyle))]
        [NotifyPropertyChangedFor(nameof(WatchlistImageButtonSource))]
        public bool onUsersWatchList;


        public Microsoft.Maui.Controls.Style WatchlistStyle
        {
            get
            {
                if (OnUsersWatchList)
                {
                    // The style is looked up by key in the application-wide resource dictionary on
                    // every get. The "as" cast yields null when the entry is not a Style.
                    return Microsoft.Maui.Controls.Application.Current.Resources["DynastyForSaleWatchlistButtonActive"] as Microsoft.Maui.Controls.Style;
                }
                return Microsoft.Maui.Controls.Application.Current.Resources["DynastyForSaleWatchlistButton"] as Microsoft.Maui.Controls.Style;
            }
        }


        public Microsoft.Maui.Controls.Style WatchlistTextStyle
        {
            get
            {
                if (OnUsersWatchList)
                {
                    return Microsoft.Maui.Controls.Application.Current.Resources["DynastyForSaleWatchlistTextActive"] as Microsoft.Maui.Controls.Style;
                }
                return Microsoft.Maui.Controls.Application.Current.Resources["DynastyForSaleWatchlistText"] as Microsoft.Maui.Controls.Style;
            }
        }

        /// <summary>
        /// Returns an image file name rather than an image object. A true flag selects the white
        /// icon.
        /// </summary>
        public string WatchlistImageButtonSource {
            get { 
                if (OnUsersWatchList)
                {
                    return "icon_favorite_white.png";
                }
                return "icon_favorite.png";
            }
        }

        /// <summary>
        /// No constructor here initializes Roster, so it must be assigned before any position
        /// getter runs.
        /// </summary>
        public List<DynastyForSaleMobile_RosteredPlayer> Roster { get; set; }
        public List<DynastyForSaleMobile_RosteredPlayer> RosteredQBs
        {
            get {
                // Each get builds a new list with FindAll. The match is exact and case-sensitive
                // with no trimming, so a code stored as "QB " would not be counted here.
                return Roster.FindAll(p => p.PositionCode == "QB");
            }
        }

        public List<DynastyForSaleMobile_RosteredPlayer> RosteredRBs
        {
            get
            {
                return Roster.FindAll(p => p.PositionCode == "RB");
            }
        }

        public List<DynastyForSaleMobile_RosteredPlayer> RosteredWRs
        {
            get
            {
                return Roster.FindAll(p => p.PositionCode == "WR");
            }

        }

        public List<DynastyForSaleMobile_RosteredPlayer> RosteredTEs
        {
            get
            {
                return Roster.FindAll(p => p.PositionCode == "TE");
            }
        }

        public List<DynastyForSaleMobile_RosteredPlayer> RosteredKs
        {
            get
            {
                // Kickers are matched by the code "PK", not "K".
                return Roster.FindAll(p => p.PositionCode == "PK");
            }
        }

        public List<DynastyForSaleMobile_RosteredPlayer> RosteredDSTs
        {
            get
            {
                // Defenses are matched by the code "DF".
                return Roster.FindAll(p => p.PositionCode == "DF");
            }
        }

    }
}
