/*
 * Code-behind for the open-leagues lobby page. It binds the page to the injected view model and
 * passes each filter control's selection change to a matching Build method on that view model,
 * several controls sharing one method. On each Loaded it also starts a background loop that
 * re-assigns the leagues list's ItemsSource about every 21 seconds. Unloaded cancels that loop.
 */
using CALMEDOR.ViewModels;
using Syncfusion.Maui.ListView;
namespace CALMEDOR.Pages;

public partial class LobbyLeaguesPage : ContentPage
{
	/// <summary>
	/// The view model is injected and set as BindingContext here. Every handler below casts
	/// BindingContext back to this type, so the cast throws if another object is assigned later.
	/// </summary>
	public LobbyLeaguesPage(LobbyLeaguesPageViewModel mainVM)
	{
		InitializeComponent();
		BindingContext = mainVM;
		this.Loaded += OnLoaded;
		// The null-conditional Cancel covers an Unloaded that arrives before any loop has been
		// started.
		this.Unloaded += (s, e) => _refreshCts?.Cancel();
	}

	/// <summary>
	/// Owns the token of the current refresh loop. It is replaced on every Loaded and cancelled on
	/// Unloaded.
	/// </summary>
	private CancellationTokenSource? _refreshCts;

	private void OnLoaded(object? sender, EventArgs e)
	{
		// This runs on every Loaded, not once in the constructor, so the popup is registered again
		// each time the page is shown.
		BackHandlerService.RegisterPopup(filterPopup);

		// This loop runs until the page unloads or loads again. Each Loaded event cancels the
		// previous loop before starting a new one, so only one refresh loop runs at once.
		_refreshCts?.Cancel();
		_refreshCts = new CancellationTokenSource();
		var token = _refreshCts.Token;
		// The loop runs on a thread-pool thread, so each ItemsSource write is sent to the main
		// thread.
		Task.Run(() =>
		{
			while (!token.IsCancellationRequested)
			{
				// WaitOne returns true as soon as the token is cancelled, so the loop exits at
				// once instead of finishing the 20 s wait. One cycle is 20 s of waiting plus the 1
				// s delay, about 21 s.
				if (token.WaitHandle.WaitOne(20000)) break;
				// Setting null and then assigning the collection again makes the list rebind.
				// Neither call is awaited, so only the one-second delay separates the two writes.
				MainThread.InvokeOnMainThreadAsync(() => CollectionViewLeaguesPage.ItemsSource = null);
				// This delay does not watch the token, so a cancel during it still lets the next
				// assignment run once before the loop condition is checked.
				Task.Delay(1000).Wait();
				// BindingContext is read inside the main-thread callback, so it uses the view
				// model current at that moment.
				MainThread.InvokeOnMainThreadAsync(() => CollectionViewLeaguesPage.ItemsSource = ((LobbyLeaguesPageViewModel)BindingContext).AllOpenLeagues);
			}
		});
	}

	/// <summary>
	/// This handler takes the MAUI SelectionChangedEventArgs, while others take the
	/// Syncfusion.Maui.Inputs type. Each signature has to match the control that raises it.
	/// </summary>
	private void StarterDraftFiltersCollectionView_SelectionChanged(object sender, SelectionChangedEventArgs e)
	{
		var vm = (LobbyLeaguesPageViewModel)this.BindingContext;

		vm.BuildStarterDraftLeagueFilters();
	}

	private void LeagueDraftSpeedCollectionView_SelectionChanged(object sender, Syncfusion.Maui.Inputs.SelectionChangedEventArgs e)
	{
		var vm = (LobbyLeaguesPageViewModel)this.BindingContext;

		vm.BuildDraftSpeedLeagueFilters();
	}

	private void LeagueDraftPickTimeCollectionView_SelectionChanged(object sender, Syncfusion.Maui.Inputs.SelectionChangedEventArgs e)
	{
		var vm = (LobbyLeaguesPageViewModel)this.BindingContext;
		
		vm.BuildDraftPickTimeLeagueFilters();
	}

	private void LeagueMinMaxParticipantsCollectionView_SelectionChanged(object sender, Syncfusion.Maui.Inputs.SelectionChangedEventArgs e)
	{
		var vm = (LobbyLeaguesPageViewModel)this.BindingContext;

		vm.BuildMinMaxParticipantsLeagueFilters();
	}

	/// <summary>
	/// Five org-dues lists share BuildOrgDues100PFilters, so a change in any of them rebuilds the
	/// same filter set.
	/// </summary>
	private void LeagueOrgDues100PClassionView_SelectionChanged(object sender, Syncfusion.Maui.Inputs.SelectionChangedEventArgs e)
	{
		var vm = (LobbyLeaguesPageViewModel)this.BindingContext;

		vm.BuildOrgDues100PFilters();
	}

	private void LeagueOrgDues100PBestBallCollectionView_SelectionChanged(object sender, Syncfusion.Maui.Inputs.SelectionChangedEventArgs e)
	{
		var vm = (LobbyLeaguesPageViewModel)this.BindingContext;

		vm.BuildOrgDues100PFilters();
	}

	private void LeagueOrgDues100PVarsityMatrixCollectionView_SelectionChanged(object sender, Syncfusion.Maui.Inputs.SelectionChangedEventArgs e)
	{
		var vm = (LobbyLeaguesPageViewModel)this.BindingContext;

		vm.BuildOrgDues100PFilters();
	}

	private void LeagueOrgDues100PTRMCollectionView_SelectionChanged(object sender, Syncfusion.Maui.Inputs.SelectionChangedEventArgs e)
	{
		var vm = (LobbyLeaguesPageViewModel)this.BindingContext;

		vm.BuildOrgDues100PFilters();
	}

	private void LeagueOrgDues100PVuefringeVarsityCollectionView_SelectionChanged(object sender, Syncfusion.Maui.Inputs.SelectionChangedEventArgs e)
	{
		var vm = (LobbyLeaguesPageViewModel)this.BindingContext;

		vm.BuildOrgDues100PFilters();
	}

	private void EntryFeeFilterCollectionView_SelectionChanged(object sender, SelectionChangedEventArgs e)
	{
		var vm = (LobbyLeaguesPageViewModel)this.BindingContext;

		vm.BuildEntryFeeLeagueFilters();
	}

	private void PrizePoolMaximizerCollectionView_SelectionChanged(object sender, SelectionChangedEventArgs e)
	{
		var vm = (LobbyLeaguesPageViewModel)this.BindingContext;

		vm.BuildPrizePoolMaximizerLeagueFilters();
	}

    private void CustomScoringMaximizerCollectionView_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
		var vm = (LobbyLeaguesPageViewModel)this.BindingContext;

		vm.BuildCustomScoringMaximizerLeagueFilters();
	}

	private void DraftPickAssetsCollectionView_SelectionChanged(object sender, SelectionChangedEventArgs e)
	{
		var vm = (LobbyLeaguesPageViewModel)this.BindingContext;

		vm.BuildDraftPickAssetsLeagueFilters();
	}

	private void LeagueFormatSatelliteFilterCollectionView_SelectionChanged(object sender, SelectionChangedEventArgs e)
	{
		var vm = (LobbyLeaguesPageViewModel)this.BindingContext;

		vm.BuildLeagueFormatSatelliteFilters();
	}

	/// <summary>
	/// This handler and the five fixed-fee handlers below all call BuildEntryFeeSatelliteFilters.
	/// </summary>
	private void EntryFeeSatelliteFilterCollectionView_SelectionChanged(object sender, SelectionChangedEventArgs e)
	{
		var vm = (LobbyLeaguesPageViewModel)this.BindingContext;

		vm.BuildEntryFeeSatelliteFilters();
	}

	private void EntryFeeFilter35BC_SelectionChanged(object sender, Syncfusion.Maui.Inputs.SelectionChangedEventArgs e)
	{
		var vm = (LobbyLeaguesPageViewModel)this.BindingContext;

		vm.BuildEntryFeeSatelliteFilters();
	}

	private void EntryFeeFilter77BC_SelectionChanged(object sender, Syncfusion.Maui.Inputs.SelectionChangedEventArgs e)
	{
		var vm = (LobbyLeaguesPageViewModel)this.BindingContext;

		vm.BuildEntryFeeSatelliteFilters();
	}

	private void EntryFeeFilter150BC_SelectionChanged(object sender, Syncfusion.Maui.Inputs.SelectionChangedEventArgs e)
	{
		var vm = (LobbyLeaguesPageViewModel)this.BindingContext;

		vm.BuildEntryFeeSatelliteFilters();
	}

	private void EntryFeeFilter250BC_SelectionChanged(object sender, Syncfusion.Maui.Inputs.SelectionChangedEventArgs e)
	{
		var vm = (LobbyLeaguesPageViewModel)this.BindingContext;

		vm.BuildEntryFeeSatelliteFilters();
	}

	private void EntryFeeFilter500BC_SelectionChanged(object sender, Syncfusion.Maui.Inputs.SelectionChangedEventArgs e)
	{
		var vm = (LobbyLeaguesPageViewModel)this.BindingContext;

		vm.BuildEntryFeeSatelliteFilters();
	}

	/// <summary>
	/// Both this button and the superflex selection below rebuild the dynasty filter through
	/// BuildDraftTypeDynastyFilterController.
	/// </summary>
	private void ApplyDynastyFilterButton_Clicked(object sender, EventArgs e)
	{
		var vm = (LobbyLeaguesPageViewModel)this.BindingContext;

		vm.BuildDraftTypeDynastyFilterController();
	}

	private void SuperflexStartUpFilterCollectionView_SelectionChanged(object sender, SelectionChangedEventArgs e)
	{
		var vm = (LobbyLeaguesPageViewModel)this.BindingContext;

		vm.BuildDraftTypeDynastyFilterController();
	}
}
