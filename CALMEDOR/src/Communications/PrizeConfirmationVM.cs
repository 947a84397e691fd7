/*
 * Models the prize awards a user chooses between and lets the whole tree be copied. A
 * PrizeConfirmationVM holds awards, and each LeaguePrizeOptionUserAward owns one LeaguePrizeOption
 * that lists its LeaguePrizeOptionPrize choices. CloneObject at each level creates a new object
 * and calls CloneObject on the level below, so the copy has its own lists and objects down to the
 * prizes. LeaguePrizeOptionPrize raises change notifications for SelectedPrize. PrizeSelectionInfo
 * pairs a user ID with a list of awards.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using System;
using System.Collections.Generic;

namespace CALMEDOR.Communications
{
    public class PrizeConfirmationVM
    {
        public int MinutesSinceLastDecideLater { get; set; }
        public int HoursSinceLastDecideLater { get; set; }
        public int  NumOfPrizeChoicesOutstanding { get; set; }
        public List<LeaguePrizeOptionUserAward> Awards { get; set; }

        public PrizeConfirmationVM CloneObject()
        {
            // The new object's constructor supplies the empty Awards list that this loop fills.
            // Awards keep their original order.
            PrizeConfirmationVM newObject = new PrizeConfirmationVM();
            
            foreach (var award in this.Awards)
            {
                LeaguePrizeOptionUserAward copiedAward = award.CloneObject();
                newObject.Awards.Add(copiedAward);
            }
            return newObject;
        }

        public PrizeConfirmationVM()
        {
            Awards = new List<LeaguePrizeOptionUserAward>();

        }

    }

    public class LeaguePrizeOptionUserAward
    {
        
        public LeaguePrizeOptionUserAward CloneObject()
        {
            // PrizeOption is cloned rather than shared, so changes to the copy's prize choices do
            // not reach the source. PrizeOption must be non-null, and the constructor sets it for
            // new instances.
            var newObject = new LeaguePrizeOptionUserAward()
            {
                LeaguePrizeOptionUserAwardID = this.LeaguePrizeOptionUserAwardID,
                LeaguePrizeOptionID = this.LeaguePrizeOptionID,
                AwardLeagueID = this.AwardLeagueID,
                AwardDescription = this.AwardDescription,
                AwardLeagueName = this.AwardLeagueName,
            };
            var clonedPrizeOption = this.PrizeOption.CloneObject();
            newObject.PrizeOption = clonedPrizeOption;

            return newObject;
        }

        public int LeaguePrizeOptionUserAwardID { get; set; }
        public int SiteUserID { get; set; }
        public int LeaguePrizeOptionID { get; set; }
        public bool SelectionMade { get; set; }
        public int SelectedLeaguePrizeOptionPrizeID { get; set; }
        public DateTime SelectionDateTime { get; set; }
        public int AwardLeagueID { get; set; }
        public string AwardDescription { get; set; }
        public DateTime AwardDateTime { get; set; }

        public string AwardLeagueName { get; set; }
        public LeaguePrizeOption PrizeOption { get; set; }

        public LeaguePrizeOptionUserAward()
        {
            this.PrizeOption = new LeaguePrizeOption();
        }
    }

    public class LeaguePrizeOption
    {
        public LeaguePrizeOption CloneObject()
        {
            var newObject = new LeaguePrizeOption();
            newObject.LeaguePrizeOptionID = this.LeaguePrizeOptionID;
            newObject.Description = this.Description;

            // Each prize is cloned into the fresh list from the constructor, so adding or removing
            // choices on the copy leaves the source list unchanged.
            foreach (var prizeOption in this.PrizeOptions)
            {
                LeaguePrizeOptionPrize clonedPrizeOption = prizeOption.CloneObject();
                newObject.PrizeOptions.Add(clonedPrizeOption);
            }

            return newObject;
        }
        public int LeaguePrizeOptionID { get; set; }
        public string Description { get; set; }

        public List<LeaguePrizeOptionPrize> PrizeOptions { get; set; }

        public LeaguePrizeOption()
        {
            this.PrizeOptions = new List<LeaguePrizeOptionPrize>();
        }
    }

    public partial class LeaguePrizeOptionPrize : ObservableObject
    {
        /// <summary>
        /// The CommunityToolkit source generator turns this field into a SelectedPrize property
        /// that raises PropertyChanged when its value changes.
        /// </summary>
        [ObservableProperty]
        public bool selectedPrize;

        public LeaguePrizeOptionPrize CloneObject()
        {
            // SelectedPrize is copied through the generated property, so a clone starts with the
            // same selection as its source and can then change independently.
            return new LeaguePrizeOptionPrize
            {
                LeaguePrizeOptionUserAwardID = this.LeaguePrizeOptionUserAwardID,
                LeaguePrizeOptionPrizeID = this.LeaguePrizeOptionPrizeID,
                LeaguePrizeOptionID = this.LeaguePrizeOptionID,
                Description = this.Description,
                BestValueOption = this.BestValueOption,
                SelectedPrize = this.SelectedPrize
            };
        }

        public int LeaguePrizeOptionUserAwardID { get; set; }
        public int LeaguePrizeOptionPrizeID { get; set; }
        public int LeaguePrizeOptionID { get; set; }
        public int ListingOrder { get; set; }

        public int PrizeType { get; set; }

        public decimal CashAmount { get; set; }
        public int CreditLeagueAllocationMethodID { get; set; }
        public int CreditLeagueTypeID { get; set; }

        public int CreditEntryFee { get; set; }
        public int NumberOfCredits { get; set; }

        public string Description { get; set; }

        public bool BestValueOption { get; set; }
    }

    public class PrizeSelectionInfo
    {
        public int SiteUserID { get; set; }
        public List<LeaguePrizeOptionUserAward> Awards { get; set; }
        public PrizeSelectionInfo()
        {
            // An empty list lets awards be added straight away without a null check.
            Awards = new List<LeaguePrizeOptionUserAward>();

        }
    }
}
