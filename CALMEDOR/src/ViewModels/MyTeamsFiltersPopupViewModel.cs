/*
 * A filter popup's view model that shows the My Teams filter switches and keeps them in sync with
 * the web service. When the popup appears, it reads the saved value of each filter by numeric ID
 * for the current session and copies each one into a matching bindable bool property. Each Set
 * command then sends one property's current value back under the same numeric ID. The loading flag
 * is shared by all of these: it stays true until the initial read has been applied, and the Set
 * commands do nothing while it is true.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CALMEDOR.ViewModels
{
    [INotifyPropertyChanged]
    public partial class MyTeamsFiltersPopupViewModel : BaseViewModel
    {
        /// <summary>
        /// The service used for the one read in AppearingAsync and for every write in the Set
        /// commands.
        /// </summary>
        private readonly IFFPCWebService calmedorWebService;
        /// <summary>
        /// Starts true and is cleared only at the end of AppearingAsync, so any Set command run
        /// before then returns without contacting the service.
        /// </summary>
        private bool loading = true;

        /// <summary>
        /// Every filter field starts as true, so a switch shows as on until the service supplies a
        /// value for its ID, and stays on if no value arrives.
        /// </summary>
        [ObservableProperty]
        private bool mainEventLeaguesFilter = true;

        [ObservableProperty]
        private bool fantasyProsChampionshipFilter = true;

        /// <summary>
        /// The toolkit upper-cases the first letter of the field name, so the generated property is
        /// SFBestBallTournamentFilter, the name used in the switch and in the Set command below.
        /// </summary>
        [ObservableProperty]
        private bool sFBestBallTournamentFilter = true;

        [ObservableProperty]
        private bool bestBallTournamentFilter = true;

        [ObservableProperty]
        private bool terminatorTournamentFilter = true;

        [ObservableProperty]
        private bool superBracketTournamentFilter = true;

        [ObservableProperty]
        private bool bestBallLeaguesFilter = true;

        [ObservableProperty]
        private bool dynastyLeaguesFilter = true;

        [ObservableProperty]
        private bool empireLeaguesFilter = true;

        [ObservableProperty]
        private bool classicAndVPCashFilter = true;

        [ObservableProperty]
        private bool highStakesFilter = true;

        [ObservableProperty]
        private bool playoffChallengeFilter = true;

        [ObservableProperty]
        private bool weeklyChallengeFilter = true;

        [ObservableProperty]
        private bool notYetDraftedLeaguesFilter = true;

        [ObservableProperty]
        private bool alreadyDraftedLeaguesFilter = true;

        [ObservableProperty]
        private bool postSeasonOnlyLeaguesFilter = true;

        [ObservableProperty]
        private bool hideCompletedWeeklyChallengeTeamsFilter = true;

        [ObservableProperty]
        private bool playerOneLeaguesFilter = true;

        [ObservableProperty]
        private bool babyGorillaChampionshipFilter = true;

        [ObservableProperty]
        private bool chopLeaguesFilter = true;

        /// <summary>
        /// Leaves calmedorWebService null, so AppearingAsync, or any Set command run once loading
        /// is false, would throw a NullReferenceException.
        /// </summary>
        public MyTeamsFiltersPopupViewModel() {}

        /// <summary>
        /// The service passed in is stored once and used by the load and by every Set command.
        /// </summary>
        public MyTeamsFiltersPopupViewModel(IFFPCWebService calmedorWebService)
        {
            this.calmedorWebService = calmedorWebService;
        }


        /// <summary>
        /// The generated command is named AppearingCommand, without the Async suffix, and the Set
        /// commands only start sending values once this method has run to completion.
        /// </summary>
        [RelayCommand]
        private async Task AppearingAsync()
        {
            var model = new MyTeamsInputModel(SiteSettings.SessionID);

            // If this call throws, the method exits before loading is cleared, so the Set commands
            // stay no-ops for the life of this instance.
            IEnumerable<MobileMyTeamsFilter> filters = await calmedorWebService.GetMyTeamsFilters(model);
            foreach(MobileMyTeamsFilter filter in filters)
            {
                // Each ID is mapped to one property, for example ID 13 to
                // BestBallTournamentFilter. An ID with no case is skipped, which leaves its
                // property unchanged. If an ID appears twice, the later entry wins because the
                // assignments run in sequence.
                switch (filter.MyTeamsLeagueFilterID) 
                {
                    case 1:
                        // Setting the generated property, not the field, raises PropertyChanged,
                        // so a bound switch moves to the loaded value.
                        MainEventLeaguesFilter = filter.FilterValue;
                        break;
                    case 2:
                        FantasyProsChampionshipFilter = filter.FilterValue;
                        break;
                    case 3:
                        BestBallLeaguesFilter = filter.FilterValue;
                        break;
                    case 5:
                        DynastyLeaguesFilter = filter.FilterValue;
                        break;
                    case 6:
                        HighStakesFilter = filter.FilterValue;
                        break;
                    case 7:
                        TerminatorTournamentFilter = filter.FilterValue;
                        break;
                    case 8:
                        SuperBracketTournamentFilter = filter.FilterValue;
                        break;
                    case 9:
                        NotYetDraftedLeaguesFilter = filter.FilterValue;
                        break;
                    case 10:
                        AlreadyDraftedLeaguesFilter = filter.FilterValue;
                        break;
                    case 11:
                        PostSeasonOnlyLeaguesFilter = filter.FilterValue;
                        break;
                    case 12:
                        HideCompletedWeeklyChallengeTeamsFilter = filter.FilterValue;
                        break;
                    case 13:
                        BestBallTournamentFilter = filter.FilterValue;
                        break;
                    case 14:
                        SFBestBallTournamentFilter = filter.FilterValue;
                        break;
                    case 15:
                        EmpireLeaguesFilter = filter.FilterValue;
                        break;
                    case 16:
                        ClassicAndVPCashFilter = filter.FilterValue;
                        break;
                    case 17:
                        PlayoffChallengeFilter = filter.FilterValue;
                        break;
                    case 18:
                        WeeklyChallengeFilter = filter.FilterValue;
                        break;
                    case 19:
                        PlayerOneLeaguesFilter = filter.FilterValue;
                        break;
                    case 20:
                        BabyGorillaChampionshipFilter = filter.FilterValue;
                        break;
                    case 21:
                        ChopLeaguesFilter = filter.FilterValue;
                        break;
                }
            }

            // This line is reached only after every loaded value has been assigned, so a command
            // triggered by those assignments still sees loading as true and sends nothing.
            loading = false;
        }

        /// <summary>
        /// Pops the top popup from the Mopups stack, with animation because the argument is true.
        /// </summary>
        [RelayCommand]
        private async Task Close()
        {
            await Mopups.Services.MopupService.Instance.PopAsync(true);
        }

        /// <summary>
        /// Every Set command follows the same pattern: it returns if loading is still set, reads
        /// its property, and sends the session ID, the filter's numeric ID and the bool. The ID
        /// sent must match the ID in the loading switch, or a saved value would come back on a
        /// different switch.
        /// </summary>
        [RelayCommand]
        private async Task SetMainEventLeaguesFilter()
        {
            // This guard stops the value assignments made during AppearingAsync from being written
            // back to the service.
            if (this.loading)
            {
                return;
            }

            // The command reads the property when it runs, so the binding must already have
            // updated the property, or the previous value is sent. For example, turning the switch
            // off sends false only if MainEventLeaguesFilter is already false at this point.
            bool checkedValue = MainEventLeaguesFilter;
            // ID 1 here pairs with case 1 in the loading switch.
            var model = new MyTeamsInputModel(SiteSettings.SessionID, 1, checkedValue);
            await calmedorWebService.SetMyTeamsLeaguesFiltersValue(model);
        }

        [RelayCommand]
        private async Task SetFantasyProsChampionshipFilter()
        {
            if (this.loading)
            {
                return;
            }

            bool checkedValue = FantasyProsChampionshipFilter;
            var model = new MyTeamsInputModel(SiteSettings.SessionID, 2, checkedValue);
            await calmedorWebService.SetMyTeamsLeaguesFiltersValue(model);
        }

        [RelayCommand]
        private async Task SetBestBallTournamentFilter()
        {
            if (this.loading)
            {
                return;
            }

            bool checkedValue = BestBallTournamentFilter;
            // ID 13 matches case 13 in the loading switch; the methods are not in ID order, so
            // check the switch when adding or changing an ID.
            var model = new MyTeamsInputModel(SiteSettings.SessionID, 13, checkedValue);
            await calmedorWebService.SetMyTeamsLeaguesFiltersValue(model);
        }

        [RelayCommand]
        private async Task SetSFBestBallTournamentFilter()
        {
            if (this.loading)
            {
                return;
            }

            bool checkedValue = SFBestBallTournamentFilter;
            // ID 14 pairs with case 14, which loads SFBestBallTournamentFilter.
            var model = new MyTeamsInputModel(SiteSettings.SessionID, 14, checkedValue);
            await calmedorWebService.SetMyTeamsLeaguesFiltersValue(model);
        }

        [RelayCommand]
        private async Task SetTerminatorTournamentFilter()
        {
            if (this.loading)
            {
                return;
            }

            bool checkedValue = TerminatorTournamentFilter;
            // ID 7 pairs with case 7 for the terminator tournament switch.
            var model = new MyTeamsInputModel(SiteSettings.SessionID, 7, checkedValue);
            await calmedorWebService.SetMyTeamsLeaguesFiltersValue(model);
        }

        [RelayCommand]
        private async Task SetSuperBracketTournamentFilter()
        {
            if (this.loading)
            {
                return;
            }

            bool checkedValue = SuperBracketTournamentFilter;
            // ID 8 pairs with case 8 in the loading switch.
            var model = new MyTeamsInputModel(SiteSettings.SessionID, 8, checkedValue);
            await calmedorWebService.SetMyTeamsLeaguesFiltersValue(model);
        }

        [RelayCommand]
        private async Task SetBestBallLeaguesFilter()
        {
            if (this.loading)
            {
                return;
            }

            bool checkedValue = BestBallLeaguesFilter;
            // ID 3 pairs with case 3, which loads BestBallLeaguesFilter, not the best ball
            // tournament filter that uses 13.
            var model = new MyTeamsInputModel(SiteSettings.SessionID, 3, checkedValue);
            await calmedorWebService.SetMyTeamsLeaguesFiltersValue(model);
        }

        [RelayCommand]
        private async Task SetDynastyLeaguesFilter()
        {
            if (this.loading)
            {
                return;
            }

            bool checkedValue = DynastyLeaguesFilter;
            // ID 5 pairs with case 5 for the dynasty leagues switch.
            var model = new MyTeamsInputModel(SiteSettings.SessionID, 5, checkedValue);
            await calmedorWebService.SetMyTeamsLeaguesFiltersValue(model);
        }

        [RelayCommand]
        private async Task SetEmpireLeaguesFilter()
        {
            if (this.loading)
            {
                return;
            }

            bool checkedValue = EmpireLeaguesFilter;
            // ID 15 pairs with case 15 in the loading switch.
            var model = new MyTeamsInputModel(SiteSettings.SessionID, 15, checkedValue);
            await calmedorWebService.SetMyTeamsLeaguesFiltersValue(model);
        }

        [RelayCommand]
        private async Task SetClassicAndVPCashFilter()
        {
            if (this.loading)
            {
                return;
            }

            bool checkedValue = ClassicAndVPCashFilter;
            // ID 16 pairs with case 16, which loads ClassicAndVPCashFilter.
            var model = new MyTeamsInputModel(SiteSettings.SessionID, 16, checkedValue);
            await calmedorWebService.SetMyTeamsLeaguesFiltersValue(model);
        }

        [RelayCommand]
        private async Task SetHighStakesFilter()
        {
            if (this.loading)
            {
                return;
            }

            bool checkedValue = HighStakesFilter;
            // ID 6 pairs with case 6 for the high stakes switch.
            var model = new MyTeamsInputModel(SiteSettings.SessionID, 6, checkedValue);
            await calmedorWebService.SetMyTeamsLeaguesFiltersValue(model);
        }

        [RelayCommand]
        private async Task SetPlayoffChallengeFilter()
        {
            if (this.loading)
            {
                return;
            }

            bool checkedValue = PlayoffChallengeFilter;
            // ID 17 pairs with case 17 in the loading switch.
            var model = new MyTeamsInputModel(SiteSettings.SessionID, 17, checkedValue);
            await calmedorWebService.SetMyTeamsLeaguesFiltersValue(model);
        }

        [RelayCommand]
        private async Task SetWeeklyChallengeFilter()
        {
            if (this.loading)
            {
                return;
            }

            bool checkedValue = WeeklyChallengeFilter;
            // ID 18 pairs with case 18, which loads WeeklyChallengeFilter.
            var model = new MyTeamsInputModel(SiteSettings.SessionID, 18, checkedValue);
            await calmedorWebService.SetMyTeamsLeaguesFiltersValue(model);
        }

        [RelayCommand]
        private async Task SetNotYetDraftedLeaguesFilter()
        {
            if (this.loading)
            {
                return;
            }

            bool checkedValue = NotYetDraftedLeaguesFilter;
            // ID 9 pairs with case 9 for the not yet drafted switch.
            var model = new MyTeamsInputModel(SiteSettings.SessionID, 9, checkedValue);
            await calmedorWebService.SetMyTeamsLeaguesFiltersValue(model);
        }

        [RelayCommand]
        private async Task SetAlreadyDraftedLeaguesFilter()
        {
            if (this.loading)
            {
                return;
            }

            bool checkedValue = AlreadyDraftedLeaguesFilter;
            // ID 10 pairs with case 10, which loads AlreadyDraftedLeaguesFilter.
            var model = new MyTeamsInputModel(SiteSettings.SessionID, 10, checkedValue);
            await calmedorWebService.SetMyTeamsLeaguesFiltersValue(model);
        }

        [RelayCommand]
        private async Task SetPostSeasonOnlyLeaguesFilter()
        {
            if (this.loading)
            {
                return;
            }

            bool checkedValue = PostSeasonOnlyLeaguesFilter;
            // ID 11 pairs with case 11 in the loading switch.
            var model = new MyTeamsInputModel(SiteSettings.SessionID, 11, checkedValue);
            await calmedorWebService.SetMyTeamsLeaguesFiltersValue(model);
        }

        [RelayCommand]
        private async Task SetHideCompletedWeeklyChallengeTeamsFilter()
        {
            if (this.loading)
            {
                return;
            }

            bool checkedValue = HideCompletedWeeklyChallengeTeamsFilter;
            // ID 12 pairs with case 12, which loads HideCompletedWeeklyChallengeTeamsFilter.
            var model = new MyTeamsInputModel(SiteSettings.SessionID, 12, checkedValue);
            await calmedorWebService.SetMyTeamsLeaguesFiltersValue(model);
        }


        /// <summary>
        /// Same guard, read and send pattern as the other Set commands, using ID 19.
        /// </summary>
        [RelayCommand]
        private async Task SetPlayerOneLeaguesFilter()
        {
            if (this.loading)
            {
                return;
            }

            bool checkedValue = PlayerOneLeaguesFilter;
            // ID 19 pairs with case 19, which loads PlayerOneLeaguesFilter.
            var model = new MyTeamsInputModel(SiteSettings.SessionID, 19, checkedValue);
            await calmedorWebService.SetMyTeamsLeaguesFiltersValue(model);
        }

        [RelayCommand]
        private async Task SetBabyGorillaChampionshipFilter()
        {
            if (this.loading)
            {
                return;
            }

            bool checkedValue = BabyGorillaChampionshipFilter;
            // ID 20 pairs with case 20 in the loading switch.
            var model = new MyTeamsInputModel(SiteSettings.SessionID, 20, checkedValue);
            await calmedorWebService.SetMyTeamsLeaguesFiltersValue(model);
        }


        /// <summary>
        /// Same pattern again, using ID 21, the highest ID the loading switch handles.
        /// </summary>
        [RelayCommand]
        private async Task SetChopLeaguesFilter()
        {
            if (this.loading)
            {
                return;
            }

            bool checkedValue = ChopLeaguesFilter;
            // ID 21 pairs with case 21, which loads ChopLeaguesFilter.
            var model = new MyTeamsInputModel(SiteSettings.SessionID, 21, checkedValue);
            await calmedorWebService.SetMyTeamsLeaguesFiltersValue(model);
        }
    }
}
