using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

using Xamarin.Forms;

namespace CALMEDOR.Shared.Models
{
    // Mobile ViewModel to support the mobile Dynasty Teams For Sale panel
    public class DynastyForSaleMobileVM
    {
        // This will represent the total number of teams for sale without filtering
        public int TotalTeamsForSale { get; set; }
        // This will represent the number of teams remaining for sale based on applied filters
        public int TotalFilteredTeamsForSale { get; set; }
        // Number of teams for sale displayed
        public int TeamsForSaleDisplayed { get; set; }


        public List<DynastyTeamForSaleMobile> TeamsForSale { get; set; }
        public List<DynastyForSaleMobile_RosteredPlayer> RosteredPlayers { get; set; }


        public DynastyForSaleMobileVM()
        {
            TeamsForSale = new List<DynastyTeamForSaleMobile>();
            RosteredPlayers = new List<DynastyForSaleMobile_RosteredPlayer>();
        }
    }




    // This will mirror the DynastyTeamForSaleTeam table joined with Rostered Players
    public class DynastyTeamForSaleMobile : INotifyPropertyChanged
    {


        /// <summary>
        /// This ID is the listing key. TeamID alone does not identify a listing.
        /// </summary>
        public int DynastyTeamForSaleID { get; set; }

        public int LeagueID { get; set; }
        public string LeagueName { get; set; }
        public int TeamID { get; set; }
        public string TeamName { get; set; }

        // 1-active, 2-sold, 3-admin removal 4-user removal 5-expired (weekly expiration chron)
        public int SaleStatus { get; set; }
        public int SalePrice { get; set; }

        // Date this team was originally listed for sale
        public DateTime ListingDate { get; set; }

        // Summary of the draft picks
        public string DraftPicksSummary { get; set; }

        // Below all items for support of the Features button group at the bottom of the ListView
        public int EntryFee { get; set; }
        public bool IsBestBallLeague { get; set; }
        public bool IsSuperFlex { get; set; }
        public bool IsRotoviz { get; set; }
        public bool IsEmpireLeague { get; set; }
        public int EmpirePotValue { get; set; }

        // Private property used to track if the team is on the users watch list
        private bool _isWatchlist { get; set; }
        public bool OnUsersWatchList
        {
            get => _isWatchlist;
            set
            {
                // Only the three derived style properties are raised. OnUsersWatchList itself is
                // never notified, so a binding to it is not updated.
                if (value != _isWatchlist)
                {
                    _isWatchlist = value;
                    NotifyPropertyChanged("WatchlistStyle");
                    NotifyPropertyChanged("WatchlistTextStyle");
                    NotifyPropertyChanged("WatchlistImageButtonSource");
                }
            }
        }






        // UI Related
        public Style WatchlistStyle
        {
            get
            {
                if (this.OnUsersWatchList)
                {
                    // The 'as' cast yields null when the key holds something other than a Style,
                    // which leaves the default style. A missing key throws.
                    return Application.Current.Resources["DynastyForSaleWatchlistButtonActive"] as Style;
                }
                else
                {
                    return Application.Current.Resources["DynastyForSaleWatchlistButton"] as Style;
                }


            }
        }

        public Style WatchlistTextStyle
        {
            get
            {
                if (this.OnUsersWatchList)
                {
                    return Application.Current.Resources["DynastyForSaleWatchlistTextActive"] as Style;
                }
                else
                {
                    return Application.Current.Resources["DynastyForSaleWatchlistText"] as Style;
                }


            }
        }

        public string WatchlistImageButtonSource
        {
            get
            {
                if (this.OnUsersWatchList)
                {
                    return "icon_favorite_white.png";
                }
                else
                {
                    return "icon_favorite.png";
                }

            }
        }




        // Provide the class with a list of all rostered players (non dynamically passed in for support of list paging)
        public List<DynastyForSaleMobile_RosteredPlayer> Roster { get; set; }

        // Dynamic Roster Support that takes a list of all rostered players and determines positions dynamically
        public List<DynastyForSaleMobile_RosteredPlayer> RosteredQBs
        {
            get
            {
                // Each get scans the whole Roster again and returns a new list. Roster must be set
                // before binding, since it is never initialized and FindAll on null throws.
                return this.Roster.FindAll(p => p.PositionCode == "QB");
            }
        }
        public List<DynastyForSaleMobile_RosteredPlayer> RosteredRBs
        {
            get
            {
                return this.Roster.FindAll(p => p.PositionCode == "RB");
            }
        }
        public List<DynastyForSaleMobile_RosteredPlayer> RosteredWRs
        {
            get
            {
                return this.Roster.FindAll(p => p.PositionCode == "WR");
            }
        }
        public List<DynastyForSaleMobile_RosteredPlayer> RosteredTEs
        {
            get
            {
                return this.Roster.FindAll(p => p.PositionCode == "TE");
            }
        }
        public List<DynastyForSaleMobile_RosteredPlayer> RosteredKs
        {
            get
            {
                // Kickers are stored under the code "PK", not "K".
                return this.Roster.FindAll(p => p.PositionCode == "PK");
            }
        }
        public List<DynastyForSaleMobile_RosteredPlayer> RosteredDSTs
        {
            get
            {
                // Defenses are stored under the code "DF".
                return this.Roster.FindAll(p => p.PositionCode == "DF");
            }
        }

        // Required to support the onpropertychanged method in UI
        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged([CallerMemberName] String propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

    }


    // A pared down version that contains only the fields we need to show with a view that is specific to just one team
    public class DynastyForSaleMobile_RosteredPlayer
    {
        public string PlayerID { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string PositionCode { get; set; }
        public string NFLTeamCode { get; set; }

        public string FirstInitialLastNamePositionAndTeam { get; set; }
        public string PlayerFullDetails
        {
            get
            {
                // PositionCode and NFLTeamCode must be non-null or Trim throws. The names are not
                // trimmed. For example, "Joe Smith QB (KC)".
                return this.FirstName + " " + this.LastName + " " + this.PositionCode.Trim() + " (" + this.NFLTeamCode.Trim() + ")";
            }
        }
    }



    // Needed to take care of the initial popup at the front end which retrieves basic info about the purchase
    public class DynastyTeamForSaleInfoVM
    {
        // Base stuff
        public int DynastyTeamForSaleID { get; set; }
        public int LeagueID { get; set; }
        public string LeagueName { get; set; }

        // Pricing info
        public int SalePrice { get; set; }
        public int SaleStatus { get; set; }
        public int DepositAmount { get; set; }

        // Membership eligibility restrictions
        public bool UserAllowedToOwnTeam { get; set; }
        public int SellingOwnerSiteUserID { get; set; }
        public string SellingOwnerSiteUserEmailAddress { get; set; }

        /// <summary>
        /// This code goes with UserAllowedToOwnTeamInfoMessage. The shown code does not define what
        /// its values mean.
        /// </summary>
        public int UserAllowedToOwnTeamResultCode { get; set; }

        public string UserAllowedToOwnTeamInfoMessage { get; set; }

    }


    // A model similiar to ClaimRequest, BidRequest etc.
    public class DynastyTeamForSalePurchaseRequest : INotifyPropertyChanged
    {
        public int DynastyTeamForSalePurchaseRequestID { get; set; }
        public int DynastyTeamForSaleID { get; set; }
        public int LeagueID { get; set; }
        public string LeagueName { get; set; }
        public int TeamID { get; set; }
        public string TeamName { get; set; }

        public int CurrentOwnerSiteUserID { get; set; }
        public string CurrentOwnerEmailAddress { get; set; }
        public string CurrentOwnerFirstName { get; set; }
        public string CurrentOwnerLastName { get; set; }
        public string CurrentOwnerNickname { get; set; }


        public int SalePrice { get; set; }
        public int DepositAmount { get; set; }


        public DateTime PurchaseRequestDateTime { get; set; }


        public int PurchasingSiteUserID { get; set; }
        public string PurchasingSiteUserEmailAddress { get; set; }
        public string PurchasingSiteUserFirstName { get; set; }
        public string PurchasingSiteUserLastName { get; set; }
        public string PurchasingSiteUserNickname { get; set; }


        // Promo Code Changes (3-12-2022)
        private string promoCode;
        public string PromoCode
        {
            get => promoCode;
            set
            {
                // Every promo-dependent property is re-raised here, because they are all computed
                // from PromoCode.
                if (value != promoCode)
                {
                    promoCode = value;
                    NotifyPropertyChanged();

                    // Set related things
                    NotifyPropertyChanged("ShowPromoCodeAppliedSection");
                    NotifyPropertyChanged("AppliedPromoCodeDetailsRowHeight");
                    NotifyPropertyChanged("ShowEnterManualPromoCodeSection");
                    NotifyPropertyChanged("EnterPromoCodeRowHeight");
                    NotifyPropertyChanged("BuyersPurchasePrice");
                }
            }
        }
        public int PromoPrice { get; set; }
        public int PromoCodeType { get; set; }
        public int PromoCodeAmount { get; set; }

        // Not storing the promo code actually used in the DB
        public decimal BuyersPurchasePrice
        {
            get
            {
                // With no promo code, the buyer pays SalePrice plus DepositAmount. For example,
                // 200 + 50 gives 250.
                decimal finalPurchasePrice = this.SalePrice + this.DepositAmount;

                // PromoCode must not be null. The backing field starts null, so Trim throws until
                // a value is assigned.
                if (this.PromoCode.Trim() != String.Empty)
                {
                    // With a promo code, PromoPrice replaces SalePrice. For example, 150 + 50
                    // gives 200, and a negative total is floored at 0.
                    finalPurchasePrice = PromoPrice + DepositAmount;

                    if (finalPurchasePrice < 0)
                    {
                        finalPurchasePrice = 0;
                    }

                }

                return finalPurchasePrice;
            }
        }
        public decimal AmountReturnedToSeller
        {
            get
            {
                // The seller is paid from SalePrice, not PromoPrice, so a promo lowers the buyer's
                // cost but not the seller's return.
                return this.SalePrice + this.DepositAmount;
            }
        }
        public bool ShowPromoCodeAppliedSection
        {
            get
            {
                // IsNullOrEmpty runs after Trim, so a null PromoCode throws before the null check
                // can apply.
                if (String.IsNullOrEmpty(this.PromoCode.Trim()))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }
        public int AppliedPromoCodeDetailsRowHeight
        {
            get
            {
                if (!String.IsNullOrEmpty(this.PromoCode.Trim()))
                {
                    // The two row heights are always opposite: 40 and 0 swap, so only one promo
                    // section takes space at a time.
                    return 40;
                }
                else
                {
                    return 0;
                }
            }
        }
        public bool ShowEnterManualPromoCodeSection
        {
            get
            {
                return (String.IsNullOrEmpty(this.PromoCode.Trim())) ? true : false;

            }
        }
        public int EnterPromoCodeRowHeight
        {
            get
            {
                if (!String.IsNullOrEmpty(this.PromoCode.Trim()))
                {
                    return 0;
                }
                else
                {
                    return 40;
                }
            }
        }

        public string PromoCodeDescription { get; set; }
        public decimal AmountToReduceLeaguePriceWithPromoCodeApplied { get; set; }




        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged([CallerMemberName] String propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }


    }

}
