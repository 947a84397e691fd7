/*
 * Holds the figures and state for one dynasty renewal purchase as public fields marked
 * [ObservableProperty]. The CommunityToolkit generator turns each field into a property that
 * raises change notifications, so bound views refresh when a value is set through the property.
 * The constructor reads the Version value from the Environment section of config.FFSettings().
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using Microsoft.Extensions.Configuration;
using CommunityToolkit.Mvvm.ComponentModel;
using CALMEDOR.Services;

namespace CALMEDOR.Communications
{
    [Serializable]
    public partial class DynastyRenewalViewModel : ObservableObject
    {
        /// <summary>
        /// Generated property names drop the leading underscore, so _title becomes Title and
        /// _StripePriceID becomes StripePriceID.
        /// </summary>
        [ObservableProperty] public string _title;
        [ObservableProperty] public decimal _lineItemCost;
        [ObservableProperty] public decimal _transactionFee;
        [ObservableProperty] public decimal _totalPrice;
        [ObservableProperty] public decimal _accountBalance;
        [ObservableProperty] public decimal _taxRate;
        [ObservableProperty] public decimal _tax;
        [ObservableProperty] public string _invoiceNumbers;    // comma-separated string of the invoice row IDs for each of the new teams for a league
        [ObservableProperty] public decimal _result;
        [ObservableProperty] public bool _paymentDue;
        [ObservableProperty] public string _StripePriceID;
        [ObservableProperty] public PaymentInformationViewModel _PaymentInfo;
        [ObservableProperty] public string _BillingAddress;
        [ObservableProperty] public List<DynastyTeamRenewalInfo> _TeamsToRenew;
        [ObservableProperty] public string _WarningMessage;
        [ObservableProperty] public string _Version;
        public DynastyRenewalViewModel(IConfiguration config)
        {
            // Writing the backing field directly raises no change notification; no binding can be
            // attached yet while the constructor runs.
            _Version = config.FFSettings().GetSection("Environment").GetValue<string>("Version");
        }
    }
}
