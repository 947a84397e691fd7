/*
 * Holds the renewal screen's state for this partial class. It has the user's account balance,
 * teams split into those still to renew and those already renewed, and flags for message banners
 * and open periods. It also keeps the deadline timestamps for renewal and for requesting an
 * extension.
 */
using System;
using System.Collections.Generic;

namespace CALMEDOR.Communications
{
    public partial class DynastyRenewalViewModel
    {
        public decimal AccountBalance { get; set; }
        public List<DynastyTeamRenewalInfo> TeamsToRenew { get; set; }
        public List<DynastyTeamRenewalInfo> TeamsAlreadyRenewed { get; set; }
        public bool ShowFirstRoundPickDepositMessage { get; set; }
        public bool ShowCreditsAppliedMessage { get; set; }
        public bool OrphanPeriodOpen { get; set; }
        public bool FSBOListingPeriodOpen { get; set; }
        public bool RenewalExtensionPeriodOpen { get; set; }
        /// <summary>
        /// There are two deadlines: the normal one and the one after an extension. The extension
        /// request is bounded by separate open and close times.
        /// </summary>
        public DateTime DynastyRenewalDeadlineDateTime { get; set; }
        public DateTime DynastyRenewalRequestExtensionOpenDateTime { get; set; }
        public DateTime DynastyRenewalRequestExtensionCloseDateTime { get; set; }
        public DateTime DynastyRenewalDeadlineDateTimeAfterExtension { get; set; }

        /// <summary>
        /// The constructor creates both team lists empty, so the screen can bind or iterate them
        /// before any data arrives. Both message flags start false.
        /// </summary>
        public DynastyRenewalViewModel()
        {
            TeamsToRenew = new List<DynastyTeamRenewalInfo>();
            TeamsAlreadyRenewed = new List<DynastyTeamRenewalInfo>();
            ShowFirstRoundPickDepositMessage = false;
            ShowCreditsAppliedMessage = false;
        }

    }
}
