using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace CALMEDOR.Shared.Models
{
    // Prize Confirmation Page ViewModel
    public class PrizeConfirmationVM
    {
        // Fields to control how often the user is prompted with this screen if they take the decility later option
        public int MinutesSinceLastDecideLater { get; set; }
        /// <summary>
        /// Both the minute count and the hour count are kept, so a caller may apply its re-prompt
        /// rule at either granularity.
        /// </summary>
        public int HoursSinceLastDecideLater { get; set; }

        // This is used at several places to determine if decide later should be allowed
        public int NumOfPrizeChoicesOutstanding { get; set; }

        public List<LeaguePrizeOptionUserAward> Awards { get; set; }


        /// <summary>
        /// Only Awards is copied, with each award cloned. The three timing and count fields come
        /// back as zero in the copy.
        /// </summary>
        public PrizeConfirmationVM CloneObject()
        {
            PrizeConfirmationVM newVM = new PrizeConfirmationVM();

            // Throws if Awards has been set to null. The constructor keeps it non-null otherwise.
            foreach (LeaguePrizeOptionUserAward lpoua in this.Awards)
            {
                // Each award is cloned so edits to the copy's awards and prize choices do not
                // touch the original objects.
                LeaguePrizeOptionUserAward newAward = lpoua.CloneObject();

                newVM.Awards.Add(newAward);
            }

            return newVM;
        }



        public PrizeConfirmationVM()
        {
            Awards = new List<LeaguePrizeOptionUserAward>();

        }
    }

    // Specific Award for the user
    public class LeaguePrizeOptionUserAward
    {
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

        /// <summary>
        /// Only the IDs, description and league name are copied. SiteUserID, SelectionMade,
        /// SelectedLeaguePrizeOptionPrizeID and both dates keep their defaults in the clone.
        /// </summary>
        public LeaguePrizeOptionUserAward CloneObject()
        {
            LeaguePrizeOptionUserAward newObj = new LeaguePrizeOptionUserAward()
            {
                LeaguePrizeOptionUserAwardID = this.LeaguePrizeOptionUserAwardID,
                LeaguePrizeOptionID = this.LeaguePrizeOptionID,
                AwardLeagueID = this.AwardLeagueID,
                AwardDescription = this.AwardDescription,
                AwardLeagueName = this.AwardLeagueName
            };


            // PrizeOption must not be null here. The constructor creates one, but a later null
            // assignment would make this throw.
            LeaguePrizeOption newPrizeOption = this.PrizeOption.CloneObject();
            newObj.PrizeOption = newPrizeOption;

            return newObj;
        }

        public LeaguePrizeOptionUserAward()
        {
            // Created up front so CloneObject and bindings can reach PrizeOption.PrizeOptions
            // right away.
            PrizeOption = new LeaguePrizeOption();
        }
    }


    public class LeaguePrizeOption
    {
        public int LeaguePrizeOptionID { get; set; }
        public string Description { get; set; }

        public List<LeaguePrizeOptionPrize> PrizeOptions { get; set; }


        public LeaguePrizeOption CloneObject()
        {
            LeaguePrizeOption newObj = new LeaguePrizeOption();

            newObj.LeaguePrizeOptionID = this.LeaguePrizeOptionID;
            newObj.Description = this.Description;

            // Each prize is cloned rather than shared, so selection changes on the copy raise
            // events only on the copy's objects.
            foreach (LeaguePrizeOptionPrize lpop in this.PrizeOptions)
            {
                LeaguePrizeOptionPrize newPrize = lpop.CloneObject();
                newObj.PrizeOptions.Add(newPrize);
            }

            return newObj;
        }

        public LeaguePrizeOption()
        {
            PrizeOptions = new List<LeaguePrizeOptionPrize>();
        }
    }



    // This class represents a prize that is connected to a League Prize Option
    public class LeaguePrizeOptionPrize : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing field for SelectedPrize, so change notification fires only on a real change.
        /// </summary>
        private bool selectedPrize;
        public int LeaguePrizeOptionUserAwardID { get; set; }
        public int LeaguePrizeOptionPrizeID { get; set; }
        public int LeaguePrizeOptionID { get; set; }

        // Controls what order to display the prizes in on the selection screen
        public int ListingOrder { get; set; }

        // 1=cash , 2=site credit 
        public int PrizeType { get; set; }

        // Non zero if the prizeType is 1 - cash
        public decimal CashAmount { get; set; }

        // Credit details if PrizeType is 2 - credit
        public int CreditLeagueAllocationMethodID { get; set; }
        public int CreditLeagueTypeID { get; set; }
        public int CreditEntryFee { get; set; }
        public int NumberOfCredits { get; set; }

        
        // User friendly description
        public string Description { get; set; }

        public bool BestValueOption { get; set; }

        public bool SelectedPrize
        {
            get
            {
                return selectedPrize;
            }

            set
            {
                // This guard keeps repeated sets of the same value from firing PropertyChanged and
                // re-rendering radio-style selections.
                if (value != selectedPrize)
                {
                    selectedPrize = value;
                    NotifyPropertyChanged();
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        // This method is called by the Set accessor of each property.  
        // The CallerMemberName attribute that is applied to the optional propertyName  
           // parameter causes the property name of the caller to be substituted as an argument.  
        private void NotifyPropertyChanged([CallerMemberName] String propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// ListingOrder, PrizeType, CashAmount and the credit fields are not copied, so the clone
        /// carries zero for each of them. Setting SelectedPrize in the initializer raises no event,
        /// because no handler can be attached yet.
        /// </summary>
        public LeaguePrizeOptionPrize CloneObject()
        {
            LeaguePrizeOptionPrize newObj = new LeaguePrizeOptionPrize()
            {
                LeaguePrizeOptionUserAwardID = this.LeaguePrizeOptionUserAwardID,
                LeaguePrizeOptionPrizeID = this.LeaguePrizeOptionPrizeID,
                LeaguePrizeOptionID = this.LeaguePrizeOptionID,
                Description = this.Description,
                BestValueOption = this.BestValueOption,
                SelectedPrize = this.SelectedPrize

            };

            return newObj;

        }
    }

}
