/*
 * Keeps the state for buying teams in two contests priced at $35 and $200, and works out the
 * amount owed after account credits, auto-applied promo codes and a manual promo reduction. It
 * also supplies labels, visibility flags and row heights, where a height of 0 collapses a row.
 * TotalPurchaseFee does more than return a value. Its getter writes the applied-credit counts,
 * rebuilds PromoCodesAppliedToThisPurchase and sets DisplayManualEntryPromoCodeSection. The
 * labels, flags and row heights read that written state, so they are only current once
 * TotalPurchaseFee has been evaluated after the last change to the quantities or promo inputs.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using System.Collections.Generic;

namespace CALMEDOR.Communications;

public partial class PlayoffChallengeContestsPurchaseViewModel : ObservableObject
{
    /// <summary>
    /// Changing this quantity raises change notifications for the total and for every credit,
    /// promo-code and manual-entry display property, since all of them depend on state that
    /// TotalPurchaseFee recomputes.
    /// </summary>
    [ObservableProperty, NotifyPropertyChangedFor(nameof(TotalPurchaseFee)), NotifyPropertyChangedFor(nameof(LabelFor35DollarCreditApplied)), NotifyPropertyChangedFor(nameof(LabelFor200DollarCreditApplied)), NotifyPropertyChangedFor(nameof(Show35DollarCreditDetails)), NotifyPropertyChangedFor(nameof(Show200DollarCreditDetails)), NotifyPropertyChangedFor(nameof(AppliedCreditsDetailsRowHeight)), NotifyPropertyChangedFor(nameof(AppliedCreditsSeparatorRowHeight)), NotifyPropertyChangedFor(nameof(AppliedAvailablePromoCodeHeaderRowHeight)), NotifyPropertyChangedFor(nameof(AppliedAvailablePromoCodeDetailsRowHeight)),
        NotifyPropertyChangedFor(nameof(AppliedAvailablePromoCodeSeparatorRowHeight)), NotifyPropertyChangedFor(nameof(PromoCodesAppliedToThisPurchase)),
        NotifyPropertyChangedFor(nameof(ManualEntryPromoCodeDetailsRowHeight)), NotifyPropertyChangedFor(nameof(ManualEntryPromoCodeDescriptionRowHeight)), NotifyPropertyChangedFor(nameof(ManualEntryPromoCodeSeparatorRowHeight))]
    int num35DollarContestTeamsToPurchase;

    /// <summary>
    /// Same dependency list as the $35 quantity, because both quantities feed the same credit and
    /// promo calculation.
    /// </summary>
    [ObservableProperty, NotifyPropertyChangedFor(nameof(TotalPurchaseFee)), NotifyPropertyChangedFor(nameof(LabelFor35DollarCreditApplied)), NotifyPropertyChangedFor(nameof(LabelFor200DollarCreditApplied)), NotifyPropertyChangedFor(nameof(Show35DollarCreditDetails)), NotifyPropertyChangedFor(nameof(Show200DollarCreditDetails)), NotifyPropertyChangedFor(nameof(AppliedCreditsDetailsRowHeight)), NotifyPropertyChangedFor(nameof(AppliedCreditsSeparatorRowHeight)), NotifyPropertyChangedFor(nameof(AppliedAvailablePromoCodeHeaderRowHeight)), NotifyPropertyChangedFor(nameof(AppliedAvailablePromoCodeDetailsRowHeight)),
        NotifyPropertyChangedFor(nameof(AppliedAvailablePromoCodeSeparatorRowHeight)), NotifyPropertyChangedFor(nameof(PromoCodesAppliedToThisPurchase)),
        NotifyPropertyChangedFor(nameof(ManualEntryPromoCodeDetailsRowHeight)), NotifyPropertyChangedFor(nameof(ManualEntryPromoCodeDescriptionRowHeight)), NotifyPropertyChangedFor(nameof(ManualEntryPromoCodeSeparatorRowHeight))]
    int num200DollarContestTeamsToPurchase;

    public decimal UserAccountBalance { get; set; }
    public bool DRContestsOpenForSale { get; set; }
    public int LeagueIDFor35DollarContest { get; set; }
    public int LeagueIDFor200DollarContest { get; set; }
    public int MaxTeamsPerUserIn200DollarContest { get; set; }
    public int MaxTeamsPerUserIn35DollarContest { get; set; }
    public int NumUnowned35DollarContestTeams { get; set; }
    public int NumUnowned200DollarContestTeams { get; set; }

    public int Num35DollarContestTeamsOwnedByUser { get; set; }

    public int Num200DollarContestTeamsOwnedByUser { get; set; }

    /// <summary>
    /// Credits the user holds for each contest; TotalPurchaseFee caps the credits applied at the
    /// number of teams being bought.
    /// </summary>
    public int NumCreditsAvailableFor35DollarContestTeams { get; set; }
    public int NumCreditsAvailableFor200DollarContestTeams { get; set; }

    /// <summary>
    /// Iterated in list order by TotalPurchaseFee, so order decides which codes are used when there
    /// are more codes than teams; must be non-null when the total is read, or the foreach throws.
    /// </summary>
    public List<PromoCodeValidForPlayoffChallengePurchase> PromoCodesAvailableFor35DollarContestTeams { get; set; }

    public List<PromoCodeValidForPlayoffChallengePurchase> PromoCodesAvailableFor200DollarContestTeams { get; set; }

    /// <summary>
    /// Rebuilt from scratch on every read of TotalPurchaseFee; the constructor sets it to an empty
    /// list so the promo row heights can read Count before the first calculation.
    /// </summary>
    public List<PromoCodeValidForPlayoffChallengePurchase> PromoCodesAppliedToThisPurchase { get; set; }

    /// <summary>
    /// Written by TotalPurchaseFee, not by the caller; the labels, flags and credit row heights
    /// read these values.
    /// </summary>
    public int NumCreditsAppliedTo35DollarContestTeams { get; set; }
    public int NumCreditsAppliedTo200DollarContestTeams { get; set; }

    public bool CoManagerOptionVisible => true;

    [ObservableProperty, NotifyPropertyChangedFor(nameof(CoManagerDetailsRowHeight))]
    bool coManagerAdded;
    /// <summary>
    /// A 40-unit row when a co-manager is added, otherwise 0 to collapse it.
    /// </summary>
    public int CoManagerDetailsRowHeight
    {
        get
        {
            if (CoManagerAdded == false)
            { return 0; }
            return 40;
        }
    }

    public bool Show200DollarCreditDetails
    {
        get
        {
            return NumCreditsAppliedTo200DollarContestTeams > 0;
        }
    }

    public string LabelFor200DollarCreditApplied
    {
        get
        {
            // Zero yields an empty label, one uses the singular, and anything else uses the
            // plural, e.g. 3 gives "<b>3</b> credits applied to $200 team purchases".
            switch (NumCreditsAppliedTo200DollarContestTeams)
            {
                case 0:
                    return string.Empty;
                case 1:
                    return "<b>1</b> credit applied to $200 team purchases";
                default:
                    return "<b>" + NumCreditsAppliedTo200DollarContestTeams.ToString() + "</b> credits applied to $200 team purchases";
            }
        }
    }

    public bool Show35DollarCreditDetails
    {
        get
        {
            return NumCreditsAppliedTo35DollarContestTeams > 0;
        }
    }

    public string LabelFor35DollarCreditApplied
    {
        get
        {
            // Same singular/plural rule as the $200 label, applied to the $35 credit count.
            switch (NumCreditsAppliedTo35DollarContestTeams)
            {
                case 0:
                    return string.Empty;
                case 1:
                    return "<b>1</b> credit applied to $35 team purchases";
                default:
                    return "<b>" + NumCreditsAppliedTo35DollarContestTeams.ToString() + "</b> credits applied to $35 team purchases";
            }
        }
    }

    public int ResultCode { get; set; }
    public bool Status { get; set; }
    public string Message { get; set; }
    public int LeagueEntryFee { get; set; }

    public int AppliedCreditsDetailsRowHeight
    {
        get
        {
            // The credits row is shown if either contest has at least one credit applied.
            if (NumCreditsAppliedTo35DollarContestTeams <= 0 && NumCreditsAppliedTo200DollarContestTeams <= 0)
            { return 0; }
            return 60;
        }
    }

    public int AppliedCreditsSeparatorRowHeight
    {
        get
        {
            if (NumCreditsAppliedTo35DollarContestTeams <= 0 && NumCreditsAppliedTo200DollarContestTeams <= 0)
            { return 0; }
            return 1;
        }
    }

    public int AppliedAvailablePromoCodeHeaderRowHeight
    {
        get
        {
            // Nonzero only when TotalPurchaseFee has auto-applied at least one promo code.
            if (PromoCodesAppliedToThisPurchase.Count <= 0)
            { return 0; }
            return 20;
        }
    }

    public int AppliedAvailablePromoCodeDetailsRowHeight
    {
        get
        {
            if (PromoCodesAppliedToThisPurchase.Count <= 0)
            { return 0; }
            return 20;
        }
    }

    public int AppliedAvailablePromoCodeSeparatorRowHeight
    {
        get
        {
            if (PromoCodesAppliedToThisPurchase.Count <= 0)
            { return 0; }
            return 1;
        }
    }

    public bool ApplyAvailableCreditsToPurchase { get; set; }
    public bool ApplyAvailablePromoCodeToPurchase { get; set; }

    /// <summary>
    /// Toggling the manual code changes the entry box state, the button text, the description row
    /// and the total, so all of them are notified.
    /// </summary>
    [ObservableProperty, NotifyPropertyChangedFor(nameof(PromoCode)), NotifyPropertyChangedFor(nameof(ManualPromoCodeEntryEnabled)), NotifyPropertyChangedFor(nameof(ManualPromoCodeEntryButtonText)), NotifyPropertyChangedFor(nameof(ManualEntryPromoCodeDescriptionRowHeight)), NotifyPropertyChangedFor(nameof(ManualPromoCodeDescription)), NotifyPropertyChangedFor(nameof(TotalPurchaseFee))]
    bool manualPromoCodeApplied;
    public bool ManualEntryPromoCodeAvailableFor35DollarTeamPurchase { get; set; }
    public bool ManualEntryPromoCodeAvailableFor200DollarTeamPurchase { get; set; }
    public bool DisplayManualEntryPromoCodeSection { get; set; }

    public int ManualEntryPromoCodeDetailsRowHeight
    {
        get
        {
            // Depends on a flag that TotalPurchaseFee sets, so it reflects the last fee
            // calculation.
            if (!DisplayManualEntryPromoCodeSection)
            { return 0; }
            return 40;
        }
    }

    public int ManualEntryPromoCodeDescriptionRowHeight
    {
        get
        {
            // Follows whether a manual code is applied rather than whether the manual-entry
            // section is displayed.
            if (ManualPromoCodeApplied == false)
            { return 0; }
            return 40;
        }
    }

    public int ManualEntryPromoCodeSeparatorRowHeight
    {
        get
        {
            if (DisplayManualEntryPromoCodeSection == false)
            { return 0; }
            return 1;
        }
    }

    public bool ManualPromoCodeEntryEnabled
    {
        get
        {
            // Entry is disabled while a manual code is applied, so a second code cannot be entered
            // until the first is removed.
            switch (ManualPromoCodeApplied)
            {
                case true:
                    return false;
                default:
                    return true;
            }
        }
    }
    public string PromoCode { get; set; }
    public int PromoCodeType { get; set; }
    public int PromoCodePrice { get; set; }
    public int PromoPriceAfterPromoCodeApplied { get; set; }

    public string ManualPromoCodeEntryButtonText
    {
        get
        {
            // The same button toggles between applying and removing the manual code.
            switch (ManualPromoCodeApplied)
            {
                case true:
                    return "Remove";
                default:
                    return "Apply";
            }
        }
    }

    public int PurchaseTotalFee { get; set; }
    public int UserAvailableBalance { get; set; }
    public string PromoCodeDescription { get; set; }
    /// <summary>
    /// Subtracted once from the total while a manual code is applied, however many teams are
    /// bought.
    /// </summary>
    public decimal AmountToReduceLeaguePriceWithPromoCodeApplied { get; set; }
    public string ManualPromoCodeDescription { get; set; }

    public decimal TotalPurchaseFee
    {
        get
        {
            // Starting gross price, e.g. 3 × $35 + 1 × $200 = $305.
            decimal theFee = ((Num35DollarContestTeamsToPurchase * 35) + (Num200DollarContestTeamsToPurchase * 200));

            // balance credits issued to user's balance credits in $35 contest teams first
            if (NumCreditsAvailableFor35DollarContestTeams == 0)
            { NumCreditsAppliedTo35DollarContestTeams = 0; }
            else if (NumCreditsAvailableFor35DollarContestTeams >= Num35DollarContestTeamsToPurchase)
            { NumCreditsAppliedTo35DollarContestTeams = Num35DollarContestTeamsToPurchase; }
            else
            { NumCreditsAppliedTo35DollarContestTeams = NumCreditsAvailableFor35DollarContestTeams; }

            // now balance credits issued to user's balance credits in $200 contest teams next...
            if (NumCreditsAvailableFor200DollarContestTeams == 0)
            { NumCreditsAppliedTo200DollarContestTeams = 0; }
            else if (NumCreditsAvailableFor200DollarContestTeams >= Num200DollarContestTeamsToPurchase)
            { NumCreditsAppliedTo200DollarContestTeams = Num200DollarContestTeamsToPurchase; }
            else
            {
                // Each contest's applied credits equal the smaller of credits held and teams
                // bought, e.g. 1 credit for 3 $35 teams applies 1.
                NumCreditsAppliedTo200DollarContestTeams = NumCreditsAvailableFor200DollarContestTeams;
            }

            // Each credit removes one team's full price: continuing the example, $305 − $35 =
            // $270.
            theFee -= (NumCreditsAppliedTo35DollarContestTeams * 35);
            theFee -= (NumCreditsAppliedTo200DollarContestTeams * 200);

            // reset the promo codes in case the user has already applied a promo code and is changing the qty
            PromoCodesAppliedToThisPurchase = [];

            // see if we have available promo codes to apply next
            int num35TeamsToPurchaseMinusBalanceCredits = Num35DollarContestTeamsToPurchase - NumCreditsAppliedTo35DollarContestTeams;
            // Only teams not already covered by credits can take a promo code: here 2 $35 teams
            // and 1 $200 team remain.
            int num200TeamsToPurchaseMinusBalanceCredits = Num200DollarContestTeamsToPurchase - NumCreditsAppliedTo200DollarContestTeams;

            // Shared by both loops and keyed on the code string, so each code is used at most once
            // across both contests.
            List<string> promosAlreadyApplied = [];

            // apply $200 contest promo codes first because they have a higher value
            foreach (PromoCodeValidForPlayoffChallengePurchase promoCode in PromoCodesAvailableFor200DollarContestTeams)
            {
                // Each code covers one team, and later codes are skipped once no uncovered $200
                // teams remain.
                if (promosAlreadyApplied.Exists(p => p == promoCode.PromoCode) == false && num200TeamsToPurchaseMinusBalanceCredits > 0)
                {
                    PromoCodesAppliedToThisPurchase.Add(promoCode);
                    num200TeamsToPurchaseMinusBalanceCredits = num200TeamsToPurchaseMinusBalanceCredits - 1;
                    promosAlreadyApplied.Add(promoCode.PromoCode);
                    theFee = theFee - 200;
                    // Swaps the full price for the code's price, e.g. a code priced at $150 takes
                    // $270 to $270 − $200 + $150 = $220.
                    theFee = theFee + promoCode.LeaguePriceWithPromoCodeApplied;
                }
            }

            // now apply $35 promo codes
            foreach (PromoCodeValidForPlayoffChallengePurchase promoCode in PromoCodesAvailableFor35DollarContestTeams)
            {
                // A code already used on a $200 team is skipped here, even if it is also in the
                // $35 list.
                if (promosAlreadyApplied.Exists(p => p == promoCode.PromoCode) == false && num35TeamsToPurchaseMinusBalanceCredits > 0)
                {
                    PromoCodesAppliedToThisPurchase.Add(promoCode);
                    num35TeamsToPurchaseMinusBalanceCredits = num35TeamsToPurchaseMinusBalanceCredits - 1;
                    promosAlreadyApplied.Add(promoCode.PromoCode);
                    theFee = theFee - 35;
                    theFee = theFee + promoCode.LeaguePriceWithPromoCodeApplied;
                }
            }

            // see if remaining team purchases are eligibe for a manual entry promo code
            if (num35TeamsToPurchaseMinusBalanceCredits > 0 && ManualEntryPromoCodeAvailableFor35DollarTeamPurchase ||
                num200TeamsToPurchaseMinusBalanceCredits > 0 && ManualEntryPromoCodeAvailableFor200DollarTeamPurchase)
            { DisplayManualEntryPromoCodeSection = true; }
            else
            { DisplayManualEntryPromoCodeSection = false; }

            // Applied after credits and auto-applied codes, so it reduces whatever remains.
            if (ManualPromoCodeApplied == true)
            {
                theFee -= AmountToReduceLeaguePriceWithPromoCodeApplied;
            }

            // Clamped so that credits, codes and the manual reduction together can never produce a
            // negative total.
            if (theFee < 0)
            { theFee = 0; }

            return theFee;
        }
    }
    /// <summary>
    /// Only the applied-promo list is initialised; the two available-promo lists stay null until
    /// assigned.
    /// </summary>
    public PlayoffChallengeContestsPurchaseViewModel()
    {
        PromoCodesAppliedToThisPurchase = [];
    }
}
