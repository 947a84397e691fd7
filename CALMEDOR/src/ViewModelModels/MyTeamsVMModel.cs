/*
 * Wraps a MyTeamsViewModelForMobile for the My Teams screen. It copies the scalar settings across,
 * reuses the incoming purchase, filter and withdrawal lists as they are, and rebuilds the team
 * list by wrapping each source team in a MyTeamsVMModelTeam.
 */
using CALMEDOR.Shared.Models;
using System.Collections.Generic;

namespace CALMEDOR.ViewModelModels
{
    public class MyTeamsVMModel
    {
        public decimal AccountBalance { get; set; }
        public decimal AndroidAppVersion { get; set; }
        public string SeasonMode { get; set; }
        public bool SystemRolledOverForWeek { get; set; }
        public int NFLWeek { get; set; }

        public List<MyTeamsVMModelTeam> Teams { get; set; }
        public List<MyTeamsMainEventPurchase> MainEventPurchases { get; set; }
        public List<IncompletePurchase> IncompletePurchases { get; set; }
        public List<MobileMyTeamsFilter> Filters { get; set; }
        public List<WithdrawalRequest> UsersWithdrawals { get; set; }

        public bool DisplayCarousel { get; set; }
        public bool NonEligiblePlayersOnIR { get; set; }
        public NonEligiblePlayersOnIRForUserVM NonEligiblePlayersOnIRVM { get; set; }

        /// <summary>
        /// Scalars are copied by value, but the list and view-model properties are assigned by
        /// reference, so this object shares those instances with vm. vm.Teams must not be null, or
        /// the loop below throws.
        /// </summary>
        public MyTeamsVMModel(MyTeamsViewModelForMobile vm)
        {
            //Loop through vm.Teams to create a new list of MyTeamsVMModelTeam.

            AccountBalance = vm.UserAccountBalance;
            AndroidAppVersion = vm.AndroidAppVersion;
            SeasonMode = vm.SeasonMode;
            SystemRolledOverForWeek = vm.SystemRolledOverForWeek;
            NFLWeek = vm.NFLWeek;
            // Only Teams gets a fresh list, because its elements are converted rather than reused.
            Teams = new List<MyTeamsVMModelTeam>();

            MainEventPurchases = vm.MainEventPurchases;
            IncompletePurchases = vm.IncompletePurchases;
            Filters = vm.Filters;
            UsersWithdrawals = vm.UsersWithdrawals;

            DisplayCarousel = vm.DisplayCarousel;
            NonEligiblePlayersOnIR = vm.NonEligiblePlayersOnIR;
            NonEligiblePlayersOnIRVM = vm.NonEligiblePlayersOnIRVM;

            foreach (var team in vm.Teams)
            {
                // Each team is given the rolled-over flag already copied above, so the assignment
                // order matters.
                MyTeamsVMModelTeam newTeam = new MyTeamsVMModelTeam(team, SystemRolledOverForWeek); 
                Teams.Add(newTeam);
            }
        }
    }
}
