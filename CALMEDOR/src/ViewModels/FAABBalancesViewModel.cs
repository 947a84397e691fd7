/*
 * Shows each league team's FAAB balance, fetched through an injected IFFPCWebService using the
 * session and LTUID values from SiteSettings. Every appearance rechecks connectivity, makes sure
 * the change handler is attached, and refetches the list unless the device is offline. Any
 * exception raised during that work is swallowed.
 */
using CALMEDOR.Communications;
using MvvmHelpers;
using MvvmHelpers.Commands;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CALMEDOR.ViewModels
{
    public class FAABBalancesViewModel : MvvmHelpers.BaseViewModel
    {
        private readonly IFFPCWebService calmedorWebService;

        #region Properties
        private bool networkConnectionFound = true;
        public bool NetworkConnectionFound
        {
            get { return networkConnectionFound; }
            set { SetProperty(ref networkConnectionFound, value); OnPropertyChanged(nameof(NetworkConnectionNotFound)); }
        }
        public bool NetworkConnectionNotFound
        {
            get { return !networkConnectionFound; }
        }
        ObservableRangeCollection<TeamFAABInfo> teamFAABBalances;
        public ObservableRangeCollection<TeamFAABInfo> TeamFAABBalances
        {
            get => teamFAABBalances;
            set => teamFAABBalances = value;
        }
        #endregion

        #region Constructor
        /// <summary>
        /// The web service is supplied by whoever constructs the view model. These commands use
        /// AsyncCommand's default setting, so they are not blocked while a previous run is still in
        /// progress.
        /// </summary>
        public FAABBalancesViewModel(IFFPCWebService calmedorWebService)
        {
            this.calmedorWebService = calmedorWebService;
            Title = "FAAB Balances";
            TeamFAABBalances = new ObservableRangeCollection<TeamFAABInfo>();
            PageAppearingCommand = new AsyncCommand(Appearing);
            CloseCommand = new AsyncCommand(Close);
        }
        #endregion

        #region Commands
        public AsyncCommand PageAppearingCommand { get; }
        public AsyncCommand CloseCommand { get; }
        #endregion

        #region Methods
        private async Task Appearing()
        {
            try
            {
                /// Verify NetWork Connectivity
                NetworkConnectionFound = Connectivity.NetworkAccess == NetworkAccess.Internet;
                // Removing the handler before adding it keeps at most one subscription across
                // repeated appearances, since no disappearing command detaches it; removing a
                // handler that is not attached does nothing.
                Connectivity.ConnectivityChanged -= Connectivity_ConnectivityChanged;
                Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;
                await Refresh();
            }
            catch (Exception)
            {
            }
        }
        private async Task Refresh()
        {
            // While offline, the previously loaded balances stay as they are.
            if (!networkConnectionFound)
            {
                return;
            }
            /// Get the list of FAAB Balances
            var teamFAABBalances = await calmedorWebService.GetFAABBalancesForLeagueTeams(new FAABStateInputModel(SiteSettings.SessionID, SiteSettings.LTUID));
            // Replaces the list, so each appearance shows the fetched teams once.
            TeamFAABBalances.ReplaceRange(teamFAABBalances);
        }
        private async Task Close()
        {
            await Shell.Current.GoToAsync("..");
        }
        /// <summary>
        /// Keeps NetworkConnectionFound, and through its setter NetworkConnectionNotFound, in step
        /// with the device's connection state.
        /// </summary>
        private void Connectivity_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            if (e.NetworkAccess == NetworkAccess.Internet)
            {
                NetworkConnectionFound = true;
                return;
            }
            NetworkConnectionFound = false;
        }
        #endregion
    }
}
