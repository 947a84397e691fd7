/*
 * Holds the amounts and choices behind a league purchase screen, and derives the row heights,
 * labels and final amount that the view binds to. Raw amounts such as PurchaseTotalFee,
 * DepositOnlyFee and CoManagerAtVegasDraftFee are set from outside and raise no change notice. The
 * user toggles for co-manager, co-manager at the Vegas draft, manual promo code and deposit raise
 * PropertyChanged for themselves and for some derived properties, so the view re-reads them. A
 * visible detail row is 40 high, a visible separator is 1, and 0 hides either. TotalPurchaseFee
 * combines the promo reduction, the co-manager fee and the deposit choice, and never goes below
 * zero.
 */
using System;using System.Collections.Generic;using System.Linq;using System.Text;using System.ComponentModel;using System.Runtime.CompilerServices;namespace CALMEDOR.Shared.Models{public class LeaguePurchaseViewModel:INotifyPropertyChanged{public int ResultCode { get; set; }public bool Status { get; set; }public string Message { get; set; }public int LeagueID { get; set; }public string LeagueName { get; set; }public int CALMEDORLeagueTypeID { get; set; }public bool VegasDraft { get; set; }public int DynastyVegasDraftLiveEventFee { get; set; }public int LeagueEntryFee { get; set; }// Eg: 150 dollars in a 200 dollar league
public int LeagueEntryFeeExcludingInitialDeposits { get; set; }// Eg: 100 dollars in a 200 dollar league
/// <summary>
/// DiscountsRowHeight and TotalDiscounts read this list without a null check, so it must be
/// assigned before the view binds.
/// </summary>
public List<DiscountForLeaguePurchase> Discounts { get; set; }
/// <summary>
/// Setting this raises no notification, so the applied-credit rows only reflect a value set before
/// binding.
/// </summary>
public bool ApplyAvailableCreditToPurchase { get; set; }
/// <summary>
/// PurchaseTotalFee is the starting figure for TotalPurchaseFee and also decides whether the
/// deposit rows show.
/// </summary>
public int CreditTranID { get; set; }public string CreditDescription { get; set; }public int CreditEntryFee { get; set; }public bool ApplyAvailablePromoCodeToPurchase { get; set; }public bool ManualEntryPromoCodeAvailableForPurchase { get; set; }public string PromoCode { get; set; }public int PromoCodeType { get; set; }public int PromoCodePrice { get; set; }public int PromoPriceAfterPromoCodeApplied { get; set; }public bool DepositOptionAvailable { get; set; }public int DepositOnlyFee { get; set; }public int InitialDepositAmount { get; set; }public bool CoManagerAtVegasDraftOptionAvailable { get; set; }public int CoManagerAtVegasDraftFee { get; set; }public int PurchaseTotalFee { get; set; }// Exluding Manual Promocode applied
/// <summary>
/// Both setters notify only on a real change, which avoids redundant refreshes. The co-manager
/// toggle refreshes both co-manager row heights, while the Vegas toggle refreshes the total.
/// </summary>
public int UserAvailableBalance { get; set; }public string PromoCodeDescription { get; set; }public bool CoManagerOptionVisible => true;private bool coManagerAdded;public bool CoManagerAdded{get => coManagerAdded;set{if(value != coManagerAdded){coManagerAdded= value;NotifyPropertyChanged(nameof(CoManagerAdded));NotifyPropertyChanged(nameof(CoManagerDetailsRowHeight));NotifyPropertyChanged(nameof(CoManagerAtVegasDraftOptionRowHeight));}}}private bool coManagerAtVegasDraftAdded;public bool CoManagerAtVegasDraftAdded{get => coManagerAtVegasDraftAdded;set{if(value != coManagerAtVegasDraftAdded){coManagerAtVegasDraftAdded = value;NotifyPropertyChanged(nameof(CoManagerAtVegasDraftAdded));NotifyPropertyChanged(nameof(TotalPurchaseFee));}}}
/// <summary>
/// The Vegas option row needs both the co-manager toggle and the option to be available.
/// DynastyLeague matches the type ID against a fixed set of three values.
/// </summary>
public int CoManagerDetailsRowHeight{get{if (CoManagerAdded)return 40;return 0;}}public int CoManagerAtVegasDraftOptionRowHeight{get{if (CoManagerAdded && CoManagerAtVegasDraftOptionAvailable)return 40;return 0;}}public string CoManagerAtVegasDraftDescription => $"CO-MANAGER AT VEGAS DRAFT? (${CoManagerAtVegasDraftFee})";public bool DynastyLeague { get { var dynastyTypes = new int[] { 12, 28, 29 }; return dynastyTypes.Contains(CALMEDORLeagueTypeID); } }
/// <summary>
/// A type ID from 15 to 21 counts as high stakes, and this is what locks the deposit option in
/// DepositOptionEnabled.
/// </summary>
public bool HighStakesLeague { get { var highStakesLeagueTypes = new int[] { 15, 16, 17, 18, 19, 20, 21 }; return highStakesLeagueTypes.Contains(CALMEDORLeagueTypeID); } }
/// <summary>
/// Dynasty detail and separator rows appear only when the league is dynasty and the matching Vegas
/// flag is set or the deposit is above zero.
/// </summary>
public int DynastyLiveInVegasFeeDetailsRowHeight{get{if (DynastyLeague && VegasDraft)return 40;return 0;}}public int DynastyLiveInVegasFeeSeparatorRowHeight{get{if (DynastyLeague && VegasDraft)return 1;return 0;}}public int DynastyInitialDepositDetailsRowHeight{get{if (DynastyLeague && InitialDepositAmount > 0)return 40;return 0;}}public int DynastyInitialDepositSeparatorRowHeight{get{if (DynastyLeague && InitialDepositAmount > 0)return 1;return 0;}}public int AppliedCreditDetailsRowHeight{get{if (ApplyAvailableCreditToPurchase)return 40;return 0;}}public int AppliedCreditSeparatorRowHeight => ApplyAvailableCreditToPurchase == true ? 1 : 0;public int AppliedAvailablePromoCodeDetailsRowHeight{get{if (ApplyAvailablePromoCodeToPurchase)return 40;return 0;}}public int AppliedAvailablePromoCodeSeparatorRowHeight => ApplyAvailablePromoCodeToPurchase == true ? 1 : 0;public int ManualEntryPromoCodeDetailsRowHeight{get{if (ManualEntryPromoCodeAvailableForPurchase)return 40;return 0;}}public int ManualEntryPromoCodeDescriptionRowHeight{get{if (ManualPromoCodeApplied)return 40;return 0;}}public int ManualEntryPromoCodeSeparatorRowHeight => ManualEntryPromoCodeAvailableForPurchase == true ? 1: 0;
public int DiscountsRowHeight{get{if (Discounts.Count == 0)return 0;return 40;}}public int DiscountsSeparatorRowHeight => Discounts.Count == 0 ? 0 : 1;
/// <summary>
/// TotalDiscounts adds up the Price values, so discounts of 10 and 15 give 25. Applying or removing
/// a manual promo code refreshes the button text, the entry state, the description row and the
/// total together.
/// </summary>
public decimal TotalDiscounts{get{decimal result = 0;foreach (var discount in Discounts){result = result + discount.Price;}return result;}}private bool manualPromoCodeApplied;public bool ManualPromoCodeApplied {get => manualPromoCodeApplied;set{if (value != manualPromoCodeApplied){manualPromoCodeApplied = value;NotifyPropertyChanged(nameof(ManualPromoCodeApplied));NotifyPropertyChanged(nameof(PromoCode));NotifyPropertyChanged(nameof(ManualPromoCodeEntryEnabled));NotifyPropertyChanged(nameof(ManualPromoCodeEntryButtonText));NotifyPropertyChanged(nameof(ManualEntryPromoCodeDescriptionRowHeight));NotifyPropertyChanged(nameof(ManualPromoCodeDescription));NotifyPropertyChanged(nameof(TotalPurchaseFee));}}}public bool ManualPromoCodeEntryEnabled => !ManualPromoCodeApplied;public string ManualPromoCodeEntryButtonText { get { if (ManualPromoCodeApplied) return "Remove"; return "Apply"; } }
/// <summary>
/// The deposit rows hide when the full fee does not exceed the initial deposit, so 200 against 200
/// hides them. Reading DepositOptionEnabled for a high-stakes league forces DepositOptionSelected
/// to true, which raises notices, and then returns false to lock the choice.
/// </summary>
public decimal AmountToReduceLeaguePriceWithPromoCodeApplied { get; set; }public string ManualPromoCodeDescription { get; set; }public int DepositOptionRowHeight{get{if (DepositOptionAvailable == false)return 0;if (PurchaseTotalFee <= InitialDepositAmount)return 0;return 40;}}public int DepositOptionSeparatorRowHeight{get{if (DepositOptionAvailable == false)return 0;if (PurchaseTotalFee <= InitialDepositAmount)return 0;return 1;}}private bool depositOptionSelected;public bool DepositOptionSelected{get => depositOptionSelected;set{if (value != depositOptionSelected){depositOptionSelected = value;NotifyPropertyChanged(nameof(DepositOptionSelected));NotifyPropertyChanged(nameof(TotalPurchaseFee));}}}public string DepositOptionDescription => $"Deposit Only? ({DepositOnlyFee:C0})";public bool DepositOptionEnabled{get{if (HighStakesLeague){DepositOptionSelected = true;return false;}return true;}}
/// <summary>
/// For example, a fee of 200, a promo reduction of 50 and a co-manager Vegas fee of 25 give 175. If
/// the deposit is selected with DepositOnlyFee 100, type 1 pays 100, dropping the co-manager fee,
/// and other types pay 125.
/// </summary>
public decimal TotalPurchaseFee{get{decimal result = 0;decimal coManagerAmount = 0;decimal leaguePurchaseFee = PurchaseTotalFee;if (ManualPromoCodeApplied)leaguePurchaseFee = leaguePurchaseFee - AmountToReduceLeaguePriceWithPromoCodeApplied;if (CoManagerAdded && CoManagerAtVegasDraftAdded)coManagerAmount = coManagerAmount + CoManagerAtVegasDraftFee;if (DepositOptionAvailable && DepositOptionSelected){if (CALMEDORLeagueTypeID == 1){result = DepositOnlyFee;}else{result = DepositOnlyFee + coManagerAmount;}}else{result = leaguePurchaseFee + coManagerAmount;}if (result < 0) result = 0;return result;}}
#region INotifyPropertyChanged impementation
/// <summary>
/// Callers pass names with nameof; if a caller leaves the name out, CallerMemberName supplies the
/// calling member's name.
/// </summary>
public event PropertyChangedEventHandler PropertyChanged;private void NotifyPropertyChanged([CallerMemberName] string propertyName = ""){if (PropertyChanged != null)PropertyChanged.Invoke(this, new PropertyChangedEventArgs(propertyName));}
#endregion
}}
