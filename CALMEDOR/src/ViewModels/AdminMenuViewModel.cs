/*
 * Backs an admin menu page. It tracks network access from when the page appears until it
 * disappears, and its commands either pop back or move to the league admin route. The league admin
 * command does nothing while the tracked flag says there is no Internet access.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using CALMEDOR.Services;
using MvvmHelpers;
using MvvmHelpers.Commands;
using Xamarin.Forms;
using CALMEDOR.Shared.Models;

namespace CALMEDOR.ViewModels
{
    public class AdminMenuViewModel : ViewModelBase
    {
        private bool networkConnectionFound = true;
        public bool NetworkConnectionFound
        {
            get { return networkConnectionFound; }
            set
            {
                SetProperty(ref networkConnectionFound, value);
                // NetworkConnectionNotFound is computed from the same field, so its change is
                // raised manually.
                OnPropertyChanged("NetworkConnectionNotFound");
            }
        }
        public bool NetworkConnectionNotFound => !networkConnectionFound;
        public AsyncCommand PageAppearingCommand { get; }
        public AsyncCommand PageDisappearingCommand { get; }
        public AsyncCommand CloseCommand { get; }
        public AsyncCommand LeagueAdminCommand { get; }
        public AdminMenuViewModel()
        {
            Title = "Admin Menu";
            PageAppearingCommand = new AsyncCommand(Appearing);
            PageDisappearingCommand = new AsyncCommand(Disappearing);
            CloseCommand = new AsyncCommand(Close);
            LeagueAdminCommand = new AsyncCommand(LeagueAdmin);
        }
        async Task Appearing()
        {
            // Set through the property so the offline indicator reflects the state as soon as the
            // page appears.
            NetworkConnectionFound = Connectivity.NetworkAccess == NetworkAccess.Internet;
            Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;

            await Refresh();
        }
        async Task Disappearing()
        {
            // Removes the handler added on each appearance so handlers do not accumulate across
            // visits.
            Connectivity.ConnectivityChanged -= Connectivity_ConnectivityChanged;
        }

        private void Connectivity_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            if (e.NetworkAccess == NetworkAccess.Internet)
            {
                NetworkConnectionFound = true;
                return;
            }

            NetworkConnectionFound = false;
        }
        async Task Refresh()
        {
            // While online, this method has no further steps after the check.
            if (!networkConnectionFound)
            {
                return;
            }
        }

        async Task Close()
        {
            await Shell.Current.GoToAsync("..");
        }

        async Task LeagueAdmin()
        {
            // Offline taps are ignored without any message.
            if (!networkConnectionFound)
            {
                return;
            }

            string segueLink = $"LeagueAdminPage";
            // A route name without slashes, which Shell resolves relative to the current location.
            await Shell.Current.GoToAsync(segueLink);
        }
    }
}
