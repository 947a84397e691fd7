using System;
using System.Collections.Generic;

namespace CALMEDOR.Shared.Models
{
    // Represents a simle viewmodel for sharing the Withrawal Request user interface between different platforms
    public class WithdrawalRequestViewModel
    {
        // This controls whether the gui will allow the user to submit a request
        // Will be set to false if a pending request already exists
        // Otherwise could be false if amount eligible for withdrawal is zero
        public bool AllowWithdrawals { get; set; }
        // User address 1
        public string UserAddress1 { get; set; }
        // User address 2
        public string UserAddress2 { get; set; }
        // User city
        public string UserCity { get; set; }
        // User State
        public string UserState { get; set; }
        // User Country
        public string UserCountry { get; set; }
        // User Zip
        public string UserZip { get; set; }

        // AmountEligibleForWithdrawal
        public decimal AmountEligibleForWithdrawal { get; set; }
        
        // List of WithdrawalTypes - the view model should be setup so that the only one included is the one the user will have access to under current settings
        public List<WithdrawalType> WithdrawalTypesAvailable { get; set; }

        // CALMEDOR Form Content for contest entry (might differe per platform so leave it up tot he view to determine which form ID to use)
        public List<CALMEDORFormContent> MobileFormContent { get; set; }

        // List of States for drop down
        public List<Lookup> States { get; set; }

        // List of Countries for Drop Down
        public List<Lookup> Countries { get; set; }

        // List of withdrawal types converted into Lookups for the MAUI drop down
        public List<Lookup> WithdrawalTypesAsLookup { get; set; }

        // Method to convert the List of WithdrawalTypesAvailable into a list of Lookups for the drop down control
        public void PopulateWithdrawalTypesAsLookup()
        { 
            // Each call appends to WithdrawalTypesAsLookup without clearing it, so calling this
            // twice lists every withdrawal type twice in the drop down.
            foreach (WithdrawalType wt in WithdrawalTypesAvailable)
            {
                // TypeID fills LookupID, Type and ShortName (as text), ParentShortName is empty
                // and every entry is marked Valid so the picker shows it. SortOrder is not carried
                // over, so the lookup order is the order of WithdrawalTypesAvailable.
                Lookup wtAsLU = new Lookup(wt.TypeID, wt.TypeID, wt.Label, wt.TypeID.ToString(), String.Empty, true);
                WithdrawalTypesAsLookup.Add(wtAsLU);
            }
        }

        // Constructor
        public WithdrawalRequestViewModel() 
        {
            // Initialize strings to string.empty
            UserAddress1 = String.Empty;
            // Blank strings rather than null let views bind or concatenate the address fields
            // before they are loaded.
            UserAddress2 = String.Empty;
            UserCity = String.Empty;
            UserState = String.Empty;
            UserCountry = String.Empty;
            UserZip = String.Empty;

            // Initialize lists
            WithdrawalTypesAvailable = new List<WithdrawalType>();
            // Every list starts empty so PopulateWithdrawalTypesAsLookup and bindings can iterate
            // without null checks.
            MobileFormContent = new List<CALMEDORFormContent>();
            States = new List<Lookup>();
            Countries = new List<Lookup>();
            WithdrawalTypesAsLookup = new List<Lookup>();
        }
    }

    // Represents a Withdrawal Type
    public class WithdrawalType
    {
        // typeID
        public int TypeID { get; set; }

        // Name of the Type for labels or DropDown list display
        public string Label { get; set; }


        // Controls the order that the withdrawal types are displayed in a drop down list
        public int SortOrder { get; set; }


    }

    // class mirrors the db CALMEDORFormContent
    public class CALMEDORFormContent
    {
        /// <summary>
        /// FormID tells which form a piece of content belongs to, so a view can choose the rows for
        /// its own platform.
        /// </summary>
        public int FormContentID { get; set; }
        public int FormID { get; set; }

        // Formerly CALMEDORFormContent.SectionAlphaCode 
        // This houses an integer to assist in displaying the contentin the desired order
        public int SectionID { get; set; }

        // The actual HTML of the content
        public string HtmlContent { get; set; }


        // Field to support previewing in groups
        public int PreviewGroupID { get; set; }

        // Fields to support tracking within the view models
        public string SectionDescription { get; set; }
    }
}
