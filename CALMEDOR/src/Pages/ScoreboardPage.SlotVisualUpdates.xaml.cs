/*
 * Keeps the scoreboard page's data fresh and applies each starting slot's player state to the
 * page's controls. The constructor creates two timers on the shared view model: one fetches week
 * scores and the other fills gaps from trivia data. The IsRefreshing query property restarts or
 * pauses both timers. A tap handler opens a player's card. The remaining methods are update
 * actions that match child controls of a grid by StyleId and copy text, colors or images from the
 * slot's Team1Player; Type 1 actions take the slot as an argument, and Type 2 actions capture it
 * in a closure.
 */
using CALMEDOR.Communications;
using CALMEDOR.Utilities;
using CALMEDOR.ViewModels;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
namespace CALMEDOR.Pages;

[QueryProperty(nameof(IsRefreshing), "IsRefreshing")]
public partial class ScoreboardPage : ContentPage
{
	#region Properties
	/// <summary>
	/// The timers are created by this page but stored on this view model, so the page and the view
	/// model share them.
	/// </summary>
	private readonly ScoreboardPageViewModel _vm;
	#endregion

	/// <summary> Controls whether the refresh view shows as refreshing or not </summary>
	public bool IsRefreshing
	{
		get
		{
			// Reads the control's state, so it reports what is shown rather than whether the
			// timers are running.
			return _refreshView.IsRefreshing;
		}
		set
		{
			// A due time of 0 makes each timer fire at once and then repeat at its own rate.
			if (value == true)
			{
				// Get the most recent data
				_vm.ScoreboardRefreshTimer.Change(0, ScoreboardPageViewModel.RefreshRate);
				_vm.TriviaRefreshTimer.Change(0, ScoreboardPageViewModel.TriviaRefreshRate);
			}
			else
			{
				// A due time of Timeout.Infinite disables the timer until Change is called again.
				_vm.ScoreboardRefreshTimer.Change(Timeout.Infinite, ScoreboardPageViewModel.RefreshRate);
				_vm.TriviaRefreshTimer.Change(Timeout.Infinite, ScoreboardPageViewModel.TriviaRefreshRate);
			}

			_refreshView.IsRefreshing = value;
		}
	}
	public ScoreboardPage(ScoreboardPageViewModel vm)
	{
		_vm = vm;
		// The binding context is assigned before InitializeComponent, so the bindings the XAML
		// creates resolve against the view model as they are built.
		BindingContext = _vm;
		InitializeComponent();

		//By fetching data when the page listens for a Frame Refresh, the UI can refresh when relevant data is changed.
		//Because we can't definitively link and update a Grid object, like GridWeek1, to variables in the ScoreboardPageViewModel
		//like _vm.WeekOneCurrentPlayoffBracket, our best bet is to continuously refresh it and <OnPropertyChanged> after we build the new grids. 
		_vm.ScoreboardRefreshTimer = new(async (object? sender) =>
		{
			await _vm.GetWeekScoresAsync().ConfigureAwait(false);
		});
		_vm.TriviaRefreshTimer = new(async (object? sender) =>
		{
			await _vm.GetHolesAndFillFromTrivia().ConfigureAwait(false);
		});

		// Both first fetches start immediately, and the IsRefreshing setter depends on these
		// timers already being assigned.
		_vm.ScoreboardRefreshTimer.Change(0, ScoreboardPageViewModel.RefreshRate);
		_vm.TriviaRefreshTimer.Change(0, ScoreboardPageViewModel.TriviaRefreshRate);

	}

	#region Implementation

	/// <summary>
	/// Opens a player's card if it has data.
	/// </summary>
	/// <param name="sender">Object making the request</param>
	/// <param name="e">Event for this request</param>
	private async void OpenPlayerPopUp(object sender, EventArgs e)
	{
		// An async void handler cannot pass an exception back to its caller, so every failure is
		// routed to ExceptionHandler with this page's error key.
		try
		{
			// Each guard returns silently when the event is not a tap or the sender's binding
			// context is not a player.
			if (e is not TappedEventArgs tappedEventArgs)
				return;

			if (sender is not BindableObject grid)
				return;

			if (grid.BindingContext is not ScoreboardPlayerViewModel playerViewModel)
				return;

			if (string.IsNullOrWhiteSpace(playerViewModel.GameId))  // The player's name was tapped, not something valid
				return;

			// Checking CanExecute first lets the command's own rule block the popup.
			if (_vm.ShowPlayerCardCommand.CanExecute(playerViewModel))
				await _vm.ShowPlayerCardCommand.ExecuteAsync(playerViewModel);
		}
		catch (Exception ex)
		{
			await ExceptionHandler.ShowExceptionError(ex, "ScoreboardPage_Error_READ");
		}
	}

	#region VISUAL STATES
	#region COLOR BINDINGS

	#region Type 1
	/// <summary>
	/// Each lookup uses Single over the grid's direct children, so the grid must hold exactly one
	/// child with that StyleId, or InvalidOperationException is thrown. The cast throws if that
	/// child is not a Label.
	/// </summary>
	private IEnumerable<System.Action<Border, Grid, ScoreboardStartingSlotViewModel>> GetPlayerColorBindings()
	{
		yield return UpdateBorderColor;
		yield return (x, y, z) => UpdateLabelColor((Label)y.Children.OfType<Element>().Where(z => z.StyleId == "Headshot_Label").Single(), z);
		yield return (x, y, z) => UpdateLabelColor((Label)y.Children.OfType<Element>().Where(z => z.StyleId == "FirstInitialAndLastName").Single(), z);
		yield return (x, y, z) => UpdateLabelColor((Label)y.Children.OfType<Element>().Where(z => z.StyleId == "FantasyPoints").Single(), z);
	}

	private void UpdateBorderColor(Border border, Grid grid, ScoreboardStartingSlotViewModel startingSlot1)
	{
		// A border is recolored only when its StyleId is the player's Position plus "_Border", so
		// a Position of P matches only "P_Border".
		if (startingSlot1?.Team1Player is not null && border.StyleId == startingSlot1.Team1Player.Position + "_Border")
		{
			border.Stroke = startingSlot1.Team1Player.GameStatusColor;
		}
	}

	private void UpdateLabelColor(Label label, ScoreboardStartingSlotViewModel startingSlot1)
	{
		// A null slot or a null player leaves the label unchanged.
		if (startingSlot1?.Team1Player is not null)
		{
			label.TextColor = startingSlot1.Team1Player.GameStatusTextColor;
		}
	}
	#endregion

	#region Type 2
	/// <summary>
	/// Applies the same updates as Type 1, but the slot is captured in each closure, so callers
	/// pass only the border and the grid.
	/// </summary>
	private IEnumerable<System.Action<Border, Grid>> GetPlayerColorBindings(ScoreboardStartingSlotViewModel startingSlot1)
	{
		yield return (x, y) => UpdateBorderColor(x, y, startingSlot1);
		yield return (x, y) => UpdateLabelColor((Label)y.Children.OfType<Element>().Where(z => z.StyleId == "Headshot_Label").Single(), startingSlot1);
		yield return (x, y) => UpdateLabelColor((Label)y.Children.OfType<Element>().Where(z => z.StyleId == "FirstInitialAndLastName").Single(), startingSlot1);
		yield return (x, y) => UpdateLabelColor((Label)y.Children.OfType<Element>().Where(z => z.StyleId == "FantasyPoints").Single(), startingSlot1);
	}
	#endregion

	#endregion

	#region DATA BINDINGS
	#region Type 1
	/// <summary>
	/// Every action checks the label's StyleId itself, so running all five over each label writes
	/// only the labels that match.
	/// </summary>
	private IEnumerable<Action<Label, Grid, ScoreboardStartingSlotViewModel>> GetPlayerDataBindings()
	{
		yield return UpdateHeadshotLabelText;
		yield return UpdateImageSource;
		yield return UpdateNameLabelText;
		yield return UpdateFantasyPointsLabelText;
		yield return UpdateGameStatusLabelText;
	}

	#region Text Updates
	private void UpdateHeadshotLabelText(Label label, Grid grid, ScoreboardStartingSlotViewModel startingSlot1)
	{
		if (startingSlot1?.Team1Player is not null && label.StyleId == "Headshot_Label")
		{
			label.Text = startingSlot1.Team1Player.HeadshotImageUrl;
		}

	}

	private void UpdateImageSource(Label label, Grid grid, ScoreboardStartingSlotViewModel startingSlot1)
	{
		// SingleOrDefault yields null when the grid has no Headshot_Image, so the pattern fails
		// and nothing is set. Two or more matching images throw an exception.
		if (startingSlot1?.Team1Player is not null &&
			label.StyleId == "Headshot_Label" &&
			grid.Children.OfType<Element>().Where(x => x.StyleId == "Headshot_Image").SingleOrDefault() is Image image)
		{
			// The URL string becomes an ImageSource through MAUI's implicit conversion from
			// string.
			image.Source = startingSlot1.Team1Player.HeadshotImageUrl;
		}
	}

	private void UpdateNameLabelText(Label label, Grid grid, ScoreboardStartingSlotViewModel startingSlot1)
	{
		if (startingSlot1?.Team1Player is null)
			return;

		// One action serves two StyleIds, and a label with neither is left alone.
		if (label.StyleId == "FirstInitialAndLastName")
			label.Text = startingSlot1.Team1Player.FirstInitialAndLastName;

		if (label.StyleId == "SlotLabel")
			label.Text = startingSlot1.SlotLabelShortened;
	}

	private void UpdateFantasyPointsLabelText(Label label, Grid grid, ScoreboardStartingSlotViewModel startingSlot1)
	{
		// Only the part before the first "_" is compared, so "FantasyPoints" and
		// "FantasyPoints_Team2" both match. A null StyleId gives null here and matches nothing.
		if (startingSlot1?.Team1Player is not null && label.StyleId?.Split("_").First() == "FantasyPoints")
		{
			// "0.##" keeps at most two decimals and drops trailing zeros: 12.456 becomes "12.46"
			// and 10.0 becomes "10".
			label.Text = startingSlot1.Team1Player.FantasyPoints.ToString("0.##");
		}
	}

	private void UpdateGameStatusLabelText(Label label, Grid grid, ScoreboardStartingSlotViewModel startingSlot1)
	{
		if (startingSlot1?.Team1Player is not null && label.StyleId == "GameStatusLabel_Team1")
		{
			label.Text = startingSlot1.Team1Player.GameStatusLabel;
		}
	}
	#endregion
	#endregion

	#region Type 2
	private IEnumerable<Action<Label, Grid>> GetPlayerDataBindings(ScoreboardStartingSlotViewModel startingSlot1)
	{
		yield return (x, y) => UpdateHeadshotLabelText(x, y, startingSlot1);
		yield return (x, y) => UpdateImageSource(x, y, startingSlot1);
		yield return (x, y) => UpdateNameLabelText(x, y, startingSlot1);
		yield return (x, y) => UpdateFantasyPointsLabelText(x, y, startingSlot1);
		yield return (x, y) => UpdateGameStatusLabelText(x, y, startingSlot1);
	}
	#endregion
	#endregion

	#region Popup Bindings
	private void SetupPopupPointBindings(Label label, ScoreboardStartingSlotViewModel startingSlot1)
	{
		if (startingSlot1?.Team1Player is null)
			return;

		if (label.StyleId == "PopupScoreboardPlayersHeader")
		{
			// The header uses one decimal ("0.#"), so 12.46 is shown as "(12.5)".
			label.Text = $"{startingSlot1.Team1Player.FirstInitialAndLastName} ({startingSlot1.Team1Player.FantasyPoints:0.#})";
			label.TextColor = startingSlot1.Team1Player.GameStatusTextColor;
		}
	}
	#endregion

	#region Helpers
	/// <summary>
	/// Each helper returns the single direct child of the given grid that has the StyleId, so which
	/// side the result belongs to depends on the grid passed in.
	/// </summary>
	private static Label GetAwayNameLabel(Grid grid)
	{
		return (Label)grid.Children.OfType<Element>().Where(z => z.StyleId == "FirstInitialAndLastName").Single();
	}

	private static Label GetHomeNameLabel(Grid grid)
	{
		return (Label)grid.Children.OfType<Element>().Where(z => z.StyleId == "FirstInitialAndLastName").Single();
	}

	private static Label GetAwayFantasyPointsLabel(Grid grid)
	{
		return (Label)grid.Children.OfType<Element>().Where(z => z.StyleId == "FantasyPoints").Single();
	}

	private static Label GetHomeFantasyPointsLabel(Grid grid)
	{
		return (Label)grid.Children.OfType<Element>().Where(z => z.StyleId == "FantasyPoints").Single();
	}

	private static Label GetHeadshotLabel(Grid grid)
	{
		return (Label)grid.Children.OfType<Element>().Where(z => z.StyleId == "Headshot_Label").Single();
	}
	#endregion

	#endregion

	#endregion
}
