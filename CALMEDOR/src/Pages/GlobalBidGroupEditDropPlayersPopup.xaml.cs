using CALMEDOR.ViewModels;
using Mopups.Services;
using Mopups.Pages;
using CommunityToolkit.Maui.Behaviors;

namespace CALMEDOR.Pages;

public partial class GlobalBidGroupEditDropPlayersPopup : PopupPage
{
	TaskCompletionSource<string> _taskCompletionSource;

	/// <summary>
	/// Created fresh on every appearance, so read it after the popup is shown.
	/// </summary>
	public Task<string> PopupClosedTask => _taskCompletionSource.Task;

	public GlobalBidGroupEditDropPlayersPopup(GlobalBidGroupEditDropPlayersPopupViewModel viewModel)
	{
        // Must run first: builds the XAML tree and the Appearing behavior.
        InitializeComponent();
		BindingContext = viewModel;
		// The drop-player rows are built by LoadDataTemplate.
		BindableLayout.SetItemTemplate(DropPlayersLayout, new DataTemplate(LoadDataTemplate));
    }

	protected override void OnAppearing()
	{
		base.OnAppearing();
		_taskCompletionSource = new TaskCompletionSource<string>();
	}

	protected override void OnDisappearing()
	{
		base.OnDisappearing();
		// The result is the hidden label bound to PopupAction: "updated" or "cancelled".
		_taskCompletionSource.SetResult(lblPopupAction.Text);
	}
}
