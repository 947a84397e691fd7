/*
 * Code-behind for the teams page: the constructor builds the view and attaches its view model, one
 * handler scrolls the team list to an index after a rebuild, and another asks the user whether to
 * resend a ready-to-draft notice.
 */
using CALMEDOR.Communications;
using CALMEDOR.ViewModels;
using Syncfusion.Maui.Inputs;

namespace CALMEDOR.Pages;

public partial class MyTeamsPage : ContentPage
{
    #region Public Constructors

    public MyTeamsPage()
	{
		InitializeComponent();
		// The draft handler casts BindingContext to this type, so replacing it with another type
		// would make that cast fail.
		BindingContext = new MyTeamsPageViewModel();
    }

    #endregion Public Constructors

    #region Private Methods

    private void MyTeamsCollectionView_MyTeamsListRebuilt(object sender, int sectionPinnedHeaderIndex)
    {
        TeamListView.ScrollTo(sectionPinnedHeaderIndex);
    }

    private async void TeamRowView_ShowReadyToDraftDialog(MyTeamsTeam myTeamsTeam)
    {
        try
        {
            await MainThread.InvokeOnMainThreadAsync(async () =>
            {

                // The team's DraftStatus text is shown in the message as the user's name.
                string draftUserName = myTeamsTeam.DraftStatus;

                Dialog dialog = new()
                {
                    HasCancelButton = true,
                    CancelButtonText = "No",
                    OkButtonText = "Yes",
                    Title = "Draft Ready",
                    Message = $"CALMEDOR has indicated that {draftUserName} is ready for picking. Would you like us to notify CALMEDOR again that you are ready to draft?"
                };

                // Only a result of exactly true sends the notice; any other result skips it.
                if (await dialog.DisplayWithOkCancelOutside() == true)
                {
                    await ((MyTeamsPageViewModel)BindingContext).NotifyReadyToDraft(myTeamsTeam);
                }
            });
        }
        catch { }
    }

    #endregion Private Methods
}
