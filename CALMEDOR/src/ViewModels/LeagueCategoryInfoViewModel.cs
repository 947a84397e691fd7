/*
 * Builds the address of an embedded page from a Shell query parameter and provides commands for
 * page appearance, navigation events and going back.
 */
using System;
using System.Threading.Tasks;
using MvvmHelpers.Commands;

namespace CALMEDOR.ViewModels
{
    /// <summary>
    /// Shell fills TargetUrl from the "TargetUrl" query parameter during navigation, and Appearing
    /// reads it from there.
    /// </summary>
    [QueryProperty("TargetUrl", "TargetUrl")]
    public class LeagueCategoryInfoViewModel : MvvmHelpers.BaseViewModel
    {
        string sourcePageUrl;

        public string TargetUrl { get; set; }

        public string SourcePageUrl
        {
            get => sourcePageUrl;
            set
            {
                SetProperty(ref sourcePageUrl, value);
            }
        }

        public AsyncCommand PageAppearingCommand { get; }

        public AsyncCommand OnNavigatingCommand { get; }

        public AsyncCommand OnNavigatingCompletedCommand { get; }

        public AsyncCommand BackCommand { get; }

        public LeagueCategoryInfoViewModel()
        {
            Title = "League Category Info";

            PageAppearingCommand = new AsyncCommand(Appearing);
            OnNavigatingCommand = new AsyncCommand(OnNavigating);
            OnNavigatingCompletedCommand = new AsyncCommand(OnNavigatingCompleted);
            BackCommand = new AsyncCommand(Back);
        }

        async Task Appearing()
        {
            // Appends a fixed query string, so "/rules" becomes "/rules?device=mobile"; a null
            // TargetUrl gives just "?device=mobile".
            SourcePageUrl = this.TargetUrl + "?device=mobile";

            IsBusy = false;
        }

        async Task OnNavigating()
        {
        }

        async Task OnNavigatingCompleted()
        {
        }

        async Task Back()
        {
            // ".." pops one level of Shell navigation.
            await Shell.Current.GoToAsync("..");
        }
    }
}
