/*
 * Shows a team-picking popup and returns the chosen team id to the caller through a task that
 * completes when the popup disappears.
 */
using CALMEDOR.Communications;
using CALMEDOR.ViewModels;

using Mopups.Pages;


namespace CALMEDOR.Pages;

public partial class LeagueTeamSelectorPopup : PopupPage
{
	private TaskCompletionSource<int> _taskCompletionSource;

	/// <summary>
	/// Read this only after the popup has appeared, because each appearance creates a fresh source
	/// and replaces the previous one.
	/// </summary>
	public Task<int> PopupClosedTask => _taskCompletionSource.Task;

	public LeagueTeamSelectorPopup (LeagueTeamSelectorPopupViewModel leagueTeamSelectorPopupViewModel)
	{
		InitializeComponent ();

		BindingContext = leagueTeamSelectorPopupViewModel;
	}

	protected override void OnAppearing ()
	{
		base.OnAppearing ();

		_taskCompletionSource = new TaskCompletionSource<int> ();
	}

	/// <summary>
	/// The label text must be numeric, since Convert.ToInt32 gives 0 for null text and throws on
	/// non-numeric text.
	/// </summary>
	protected override void OnDisappearing ()
	{
		base.OnDisappearing ();

		// fetch selected team id
		int selectedTeamID = Convert.ToInt32(lblSelectedTeamID.Text);

		// set result
		_taskCompletionSource.SetResult (selectedTeamID);
	}
}
