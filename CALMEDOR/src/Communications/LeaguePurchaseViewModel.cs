/*
 * Holds the data for buying a league spot and turns it into display flags, option labels and a
 * payable total. Plain properties carry the result, league type, fee, promo, deposit and credit
 * values. CommunityToolkit's ObservableProperty generates public properties from the lowercase
 * bool fields, and their NotifyPropertyChangedFor attributes raise change events for the getters
 * that read them. Derived values are recomputed on each read. TotalPurchaseFee combines the base
 * fee, an applied manual promo reduction, an optional co-manager fee and a deposit choice, and
 * clamps the result at zero.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace CALMEDOR.Communications;

public partial class LeaguePurchaseViewModel : ObservableObject
{
    public int                                ResultCode                               { get; set; }
    public bool                               Status                                   { get; set; }
    public string?                            Message                                  { get; set; }

    public int                                LeagueID                                 { get; set; }
    public string?                            LeagueName                               { get; set; }
    public int                                CALMEDORLeagueTypeID                         { get; set; }
    public bool                               VegasDraft                               { get; set; }
    public int                                DynastyVegasDraftLiveEventFee            { get; set; }
    public int                                LeagueEntryFee                           { get; set; }           // Total fee to purchase a league spot.
    public int                                LeagueEntryFeeExcludingInitialDeposits   { get; set; }           // Total fee to purchase a league spot. (Does NOT include initial deposits)
    /// <summary>
    /// Fixed to true; nothing here can change it.
    /// </summary>
    public bool                               CoManagerOptionVisible                      => true;
    /// <summary>
    /// Generates CoManagerAdded; a change refreshes ShowCoManagerAtVegasDraftOption. It also gates
    /// the co-manager fee inside TotalPurchaseFee.
    /// </summary>
    [ObservableProperty] [NotifyPropertyChangedFor(nameof(ShowCoManagerAtVegasDraftOption))]
    private bool                            coManagerAdded;
    /// <summary>
    /// Uses plain int formatting, not currency formatting, so a CoManagerAtVegasDraftFee of 150
    /// gives "CO-MANAGER AT VEGAS DRAFT? ($150)".
    /// </summary>
    public string                             CoManagerAtVegasDraftDescription         => "CO-MANAGER AT VEGAS DRAFT? ($" + CoManagerAtVegasDraftFee.ToString() + ")";
    [ObservableProperty] [NotifyPropertyChangedFor(nameof(TotalPurchaseFee))]
    private bool                            coManagerAtVegasDraftAdded;
    /// <summary>
    /// True when CALMEDORLeagueTypeID matches one of the three listed IDs; the array is rebuilt on
    /// every read.
    /// </summary>
    public bool                               DynastyLeague                            { get { return new[] { 12, 28, 29 }.Contains(CALMEDORLeagueTypeID); } }
    /// <summary>
    /// True for type IDs 15 through 21; such leagues have the deposit forced on by
    /// DepositOptionEnabled.
    /// </summary>
    public bool                               HighStakesLeague                         { get { return new[] { 15, 16, 17, 18, 19, 20, 21 }.Contains(CALMEDORLeagueTypeID); } } 
    public bool                               ShowDynastyLiveInVegasFeeDetails         { get { return DynastyLeague && VegasDraft; } }
    public bool                               ShowDynastyInitialDepositDetails         { get { return DynastyLeague && InitialDepositAmount > 0; } }
    public bool                               ShowCoManagerAtVegasDraftOption          { get { return CoManagerAdded && CoManagerAtVegasDraftOptionAvailable; } }
    public bool                               ShowDiscounts                               => Discounts.Count > 0;
    /// <summary>
    /// Uses a strict comparison: with PurchaseTotalFee 500 the option shows for
    /// InitialDepositAmount 200 but stays hidden when both are 500.
    /// </summary>
    public bool                               ShowDepositOption                        { get { return DepositOptionAvailable && PurchaseTotalFee > InitialDepositAmount; } }
    public List<DiscountForLeaguePurchase>    Discounts                                { get; set; }
    /// <summary>
    /// Adds the Price of each discount, giving 0 for an empty list. Discounts must be assigned
    /// before this or ShowDiscounts is read, because the constructor leaves it unset.
    /// </summary>
    public decimal                            TotalDiscounts   { get {
                                                                        decimal totalDiscounts = 0;

                                                                        foreach (var discount in Discounts)
                                                                            totalDiscounts += discount.Price;

                                                                        return totalDiscounts;
                                                                    } }
    public bool                               ApplyAvailablePromoCodeToPurchase        { get; set; }
    public bool                               ManualEntryPromoCodeAvailableForPurchase { get; set; }
    /// <summary>
    /// Generates ManualPromoCodeApplied; a toggle refreshes the promo text, the entry field state,
    /// the button label and the total. While it is true, TotalPurchaseFee subtracts
    /// AmountToReduceLeaguePriceWithPromoCodeApplied.
    /// </summary>
    [ObservableProperty] [NotifyPropertyChangedFor(nameof(PromoCode))] [NotifyPropertyChangedFor(nameof(ManualPromoCodeEntryEnabled))] [NotifyPropertyChangedFor(nameof(ManualPromoCodeEntryButtonText))] [NotifyPropertyChangedFor(nameof(ManualPromoCodeDescription))] [NotifyPropertyChangedFor(nameof(TotalPurchaseFee))]
    private bool                            manualPromoCodeApplied;
    public string                             PromoCode                                { get; set; }
    public bool                               ManualPromoCodeEntryEnabled              { get { return !ManualPromoCodeApplied; } }
    /// <summary>
    /// The same button removes an applied code, so its label follows the applied state rather than
    /// the entry text.
    /// </summary>
    public string                             ManualPromoCodeEntryButtonText           { get { return ManualPromoCodeApplied ? "Remove" : "Apply"; } }
    public int                                PromoCodeType                            { get; set; }   
    public decimal                            AmountToReduceLeaguePriceWithPromoCodeApplied    { get; set; }
    public int                                PromoCodePrice                           { get; set; }
    public int                                PromoPriceAfterPromoCodeApplied          { get; set; }
    public string?                            ManualPromoCodeDescription               { get; set; }

    public bool                               DepositOptionAvailable                   { get; set; }
    public int                                DepositOnlyFee                           { get; set; }
    public int                                InitialDepositAmount                     { get; set; }
    /// <summary>
    /// "C0" formats as currency in the current culture with no decimals, so 100 gives "$100" under
    /// en-US.
    /// </summary>
    public string                             DepositOptionDescription                 { get { return "Deposit Only? (" + DepositOnlyFee.ToString("C0") + ")"; } }
    /// <summary>
    /// Generates DepositOptionSelected; a change refreshes the total, but the selection only
    /// affects cost while DepositOptionAvailable is true.
    /// </summary>
    [ObservableProperty] [NotifyPropertyChangedFor(nameof(TotalPurchaseFee))]
    private bool                            depositOptionSelected;
    /// <summary>
    /// Reading this for a high-stakes league sets DepositOptionSelected to true, which raises its
    /// own change event and TotalPurchaseFee's, and returns false so the choice stays locked on.
    /// For other leagues it returns true and leaves the selection as it is. The forced selection
    /// happens only once something reads this property.
    /// </summary>
    public bool                               DepositOptionEnabled                     { get {
                                                                                                if (HighStakesLeague)
                                                                                                {
                                                                                                    DepositOptionSelected = true;
                                                                                                    return false;
                                                                                                }
                                                                                                else
                                                                                                {
                                                                                                    return true;
                                                                                                }
                                                                                            } }

    public bool                               CoManagerAtVegasDraftOptionAvailable     { get; set; }
    public int                                CoManagerAtVegasDraftFee                 { get; set; }
    public int                                PurchaseTotalFee                         { get; set; }   // League Entry Fee plus fees for co manager live event and/or vegas draft
    /// <summary>
    /// Without a deposit: PurchaseTotalFee 500, an applied promo reducing by 50, and both
    /// co-manager flags with a fee of 150 give 450 + 150 = 600. A reduction of 600 on that same 500
    /// with no co-manager gives -100, which is returned as 0.
    /// </summary>
    public decimal                            TotalPurchaseFee     { get {
                                                                            decimal cost                      = 0;
                                                                            // Widened to decimal so the decimal promo reduction
                                                                            // can be subtracted without truncation.
                                                                            decimal totalPurchaseFee          = PurchaseTotalFee;
                                                                            decimal coManagerAndLiveEventFees = 0;

                                                                            if(ManualPromoCodeApplied)
                                                                                totalPurchaseFee -= AmountToReduceLeaguePriceWithPromoCodeApplied;

                                                                            // Both flags are needed, so a ticked Vegas-draft
                                                                            // option adds nothing once the co-manager itself is
                                                                            // removed.
                                                                            if (CoManagerAdded && CoManagerAtVegasDraftAdded)
                                                                                coManagerAndLiveEventFees += CoManagerAtVegasDraftFee;

                                                                            // A chosen deposit takes the place of the full fee
                                                                            // and ignores any promo reduction. Example:
                                                                            // DepositOnlyFee 100 with a 150 co-manager fee gives
                                                                            // 250, but gives 100 when CALMEDORLeagueTypeID is 1.
                                                                            if (DepositOptionAvailable && DepositOptionSelected)
                                                                            {
                                                                                if(CALMEDORLeagueTypeID == 1)
                                                                                    cost = DepositOnlyFee;
                                                                                else
                                                                                    cost = DepositOnlyFee + coManagerAndLiveEventFees;
                                                                            }
                                                                            else
                                                                                cost = totalPurchaseFee + coManagerAndLiveEventFees;

                                                                            // With non-negative fees, only a promo reduction
                                                                            // larger than PurchaseTotalFee can make the cost
                                                                            // negative.
                                                                            if (cost < 0)
                                                                                cost = 0;

                                                                            return cost; 
                                                                        } }
    public int                                UserAvailableBalance                     { get; set; }
    public string?                            PromoCodeDescription                     { get; set; }

    public bool                               ApplyAvailableCreditToPurchase           { get; set; }
    public int                                CreditTranID                             { get; set; }
    public string?                            CreditDescription                        { get; set; }
    public int                                CreditEntryFee                           { get; set; }   // Fee after credit is applied


    /// <summary>
    /// Sets nothing; callers fill every value, including Discounts, after construction.
    /// </summary>
    public LeaguePurchaseViewModel()
    {
    }
}
