using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace CALMEDOR.Shared.Models
{
    // Represents the entire view model for the dynasty renewal controls
    public class DynastyRenewalViewModel
    {
        // Logged in users account balance
        public decimal AccountBalance { get; set; }

        // Teams that need renewal decision
        public List<DynastyTeamRenewalInfo> TeamsToRenew { get; set; }

        // Teams that the user already made renewal decisions on
        public List<DynastyTeamRenewalInfo> TeamsAlreadyRenewed { get; set; }

        // Controls visibility of messages at the top of the panel
        public bool ShowFirstRoundPickDepositMessage { get; set; }
        public bool ShowCreditsAppliedMessage { get; set; }

        // Open Closed values in system settings
        public bool OrphanPeriodOpen { get; set; }
        public bool FSBOListingPeriodOpen { get; set; }
        public bool RenewalExtensionPeriodOpen { get; set; }


        // Special Class-Level Properties
        public DateTime DynastyRenewalDeadlineDateTime { get; set; }
        public DateTime DynastyRenewalRequestExtensionOpenDateTime { get; set; }
        public DateTime DynastyRenewalRequestExtensionCloseDateTime { get; set; }
        public DateTime DynastyRenewalDeadlineDateTimeAfterExtension { get; set; }

        // Constructor
        public DynastyRenewalViewModel() 
        {
            TeamsToRenew = new List<DynastyTeamRenewalInfo>();
            TeamsAlreadyRenewed = new List<DynastyTeamRenewalInfo>();
            ShowFirstRoundPickDepositMessage = false;
            ShowCreditsAppliedMessage = false;
        }

    }


    // Represents a team in the view model for the dynasty renewal controls
    public class DynastyTeamRenewalInfo : INotifyPropertyChanged
    {
        public int PrimaryTeamOwnerSiteUserID { get; set; }

        // ID of the renewal (dbo.DynastyTeamRenewal on primary server)
        public string DbID { get; set; }

        // fields on dbo.DynastyTeamRenewal
        public int LeagueID { get; set; } 
        public string LeagueName { get; set; }
        public int EntryFee { get; set; }
        public int NetEntryFee { get; set; }
        public int TeamID { get; set; }
        public string TeamName { get; set; }
        public int RenewalDecisionCode { get; set; }
        public DateTime RenewalDecisionDateTime { get; set; }
        public DateTime FirstRoundPickDepositDateTime { get; set; }
        public int FirstRoundPickDepositAccountTranID { get; set; }
        public int FirstRoundPickDepositAmount { get; set; }
        public int CreditTranIDUsedToPay { get; set; }



        // Display a simple label telling the user about the first round pick deposit or credit reduction to entry fee groups
        public string DepositInfo
        {
            get
            {
                string depositInfo = String.Empty;

                // Check if using a credit, otherwise check if using a first round deposit instead
                if (this.CreditTranIDUsedToPay != 0)
                {
                    depositInfo = "CR";
                }
                else if (this.FirstRoundPickDepositAccountTranID != 0 && this.FirstRoundPickDepositAccountTranID > 0)
                {
                    // An empty string is returned when neither applies, so the label shows blank.
                    depositInfo = "1st";
                }

                return depositInfo;
            }
        }


        // Special property to account for left over styling problems in binding after adding/creating FSBO team
        private bool listedForSale;


        /// <summary>
        /// The listing state drives five computed properties, so each of them is re-notified here.
        /// Adding a new property that depends on ListedForSale means adding it to this list.
        /// </summary>
        public bool ListedForSale
        {
            get => listedForSale;
            set
            {
                if (value != listedForSale)
                {
                    listedForSale = value;
                    NotifyPropertyChanged();

                    // The names are passed as strings, so a renamed property silently loses its
                    // update.
                    NotifyPropertyChanged("ShowRenewalDeadline");
                    NotifyPropertyChanged("RenewalDeadlineDetails");
                    NotifyPropertyChanged("ShowRequestExtensionButton");
                    NotifyPropertyChanged("OrphanButtonLabel");
                    NotifyPropertyChanged("OrphanStatus");
                }
            }
        }


        // Special property to account for left over styling problems in binding after adding/creating FSBO team
        private int dynastyTeamForSaleID;
        public int DynastyTeamForSaleID
        {
            get => dynastyTeamForSaleID;
            set
            {
                if (value != dynastyTeamForSaleID)
                {
                    dynastyTeamForSaleID = value;
                    NotifyPropertyChanged();
                }
            }
        }

        // Will contain the listed sale price if listed for sale
        // If the team is orphaned (no created list) the listed price will display as 0 in the view
        public int SalePrice { get; set; }

        // The open/closed flag for the renewal extension period
        public bool RenewalExtensionPeriodOpen { get; set; }

        // Controls if the checkbox is enabled
        public bool AllowRenewal { get; set; }

        // Controls the status of the request extension button
        private bool renewalExtensionRequested;
        public bool RenewalExtensionRequested
        {
            get => renewalExtensionRequested;
            set
            {
                if (value != renewalExtensionRequested)
                {
                    renewalExtensionRequested = value;
                    NotifyPropertyChanged();
                    // Only the extension button depends on this flag. Leaving this line out keeps
                    // a requested extension's button visible.
                    NotifyPropertyChanged("ShowRequestExtensionButton");
                }
            }
        }

        // This shows the day the deadline is set for this team
        private DateTime renewalDeadlineDate;
        public DateTime RenewalDeadlineDate
        {
            get => renewalDeadlineDate;
            set
            {
                if (value != renewalDeadlineDate)
                {
                    renewalDeadlineDate = value;
                    NotifyPropertyChanged();
                    // Both the formatted date and the button visibility are re-raised here, as the
                    // setter does for ListedForSale.
                    NotifyPropertyChanged("RenewalDeadlineDetails");
                    NotifyPropertyChanged("ShowRequestExtensionButton");
                }
            }
        }

        // UI Related Properties

        // Controls if the stack showing Renewal Deadline appears (will not appear for teams listed for sale)
        // Can be used in ListView.ItemTemplate etc
        public bool ShowRenewalDeadline
        {
            get
            {
                if (this.ListedForSale)
                {
                    return false;
                }
                else
                {
                    return true;
                }


            }
        }

        // Shows the renewal deadline date (empty for teams listed for sale)
        public string RenewalDeadlineDetails
        {
            get
            {
                if (this.ListedForSale)
                {
                    return String.Empty;
                }
                else
                {
                    // For example, 2025-03-07 renders as "Mar 07, 2025" with the current culture's
                    // month name.
                    return this.RenewalDeadlineDate.ToString("MMM dd, yyyy");
                }


            }
        }

        // Show button if renewal deadline show is true + renewalextension period is open + and RenewalExtension not requested yet
        public bool ShowRequestExtensionButton
        {
            get
            {
                // Order matters. A listed team never shows the button, even when the period is
                // open and no extension was requested.
                if (this.ListedForSale)
                {
                    return false;
                }
                else if(this.RenewalExtensionRequested)
                {
                    return false;
                }
                else
                {
                    return this.RenewalExtensionPeriodOpen;
                }
                
            }
        }

        // Controls if the checkbox is checked or not
        public bool RenewTeam { get; set; }

        // Orphan process settings
        public bool OrphanPeriodOpen { get; set; }
        public bool FSBOListingPeriodOpen { get; set; }

        // The orphan period determines if the orphan button is shown
        public bool ShowOrphanButton
        {
            get
            {
                if (this.OrphanPeriodOpen)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }


        // Helper to change the label of the orphan button depending upon if the team is listed for sale or not
        public string OrphanButtonLabel
        {
            get
            {
                if (this.ListedForSale)
                {
                    // A listed team can only be unorphaned while the orphan period is open.
                    // Otherwise there is no label at all.
                    if (OrphanPeriodOpen)
                    {
                        return "Unorphan";
                    }
                    else
                    {
                        return String.Empty;
                    }

                }
                else
                {
                    if (this.OrphanPeriodOpen)
                    {
                        return "Orphan";
                    }
                    else
                    {
                        return String.Empty;
                    }
                        
                }
            }
        }

        public string OrphanStatus
        {
            get
            {
                // The status depends only on ListedForSale, so every unlisted team in this list
                // reads "Not Renewed".
                if (this.ListedForSale == false)
                {
                    return "Not Renewed";
                }
                else
                {
                    return "Orphaned";
                }
            }
        }

        public string RenewedTeamStatus
        { 
            get 
            {
                if (this.ListedForSale == false)
                {
                    return "Renewed";
                }
                else
                {
                    // For example, SalePrice 250 gives "Listed for Sale ($250)".
                    return "Listed for Sale ($" + this.SalePrice.ToString() + ")";
                }
            }
        
        }


        // Controls vsibility of a add price button shown when the users selects the for sale menu and the team already exists as pending
        public bool ShowEditListPriceButton
        {
            get
            {
               // Neither OrphanPeriodOpen nor FSBOListingPeriodOpen raises a change event, so this
               // only updates when ListedForSale notifies or the item is re-read.
               return (this.ListedForSale && this.FSBOListingPeriodOpen) ? true : false;
            }

        }



        // Constructor
        public DynastyTeamRenewalInfo() 
        {

        }

        // Next up support INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged([CallerMemberName] String propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
           }
        }
    }

    // Dynasty Teams renewal decision extension for mobile requests
    public class DynastyTeamRenewalExtensionRequest
    {
        // PK
        public int DynastyTeamRenewalExtensionRequestID { get; set; }
        public int LeagueID { get; set; }
        public string LeagueName { get; set; }
        public int TeamID { get; set; }
        public string TeamName { get; set; }
        public int OwnerSiteUserID { get; set; }
        public string OwnerFirstName { get; set; }
        public string OwnerLastName { get; set; }
        public string OwnerEmailAddress { get; set; }
        public string OwnerNickName { get; set; }
        public string OwnerDisplayName { get; set; }
        public int RenewalForNFLSeason { get; set; }
        public DateTime RequestDateTime { get; set; }

        // Today's date + 7 applied when the extension request is formally accepted
        public DateTime NewRenewalDeadlineDate { get; set; }
        public string NewRenewalDeadlineDateLabel { get; set; }

    }
}
