/*
 * Backs the draft-paused popup: it sets the popup title and exposes a close command that pops the
 * topmost popup through Mopups with animation.
 */
namespace CALMEDOR.ViewModels
{
    using MvvmHelpers;
    using MvvmHelpers.Commands;
    using Mopups.Services;
    using System;

    public class DraftPausedPopupViewModel : MvvmHelpers.BaseViewModel
    {
        public AsyncCommand CloseCommand { get; }

        public DraftPausedPopupViewModel()
        {
            Title = "Draft Paused";

            CloseCommand = new AsyncCommand(Close);

        }

        private async System.Threading.Tasks.Task Close()
        {
            await MopupService.Instance.PopAsync(true);
        }
    }
}
