/*
 * Exposes each member the draft room page shows through three small static functions: a getter
 * that returns the value paired with a flag, a setter that writes a value back, and an owner
 * function that returns the object holding the property. Every getter and setter checks its source
 * object for null before touching the property. With no source, a getter yields a default tuple
 * and a setter does nothing. Most accessors work on DraftRoomPlayerOnePageViewModel, while the two
 * PageBindingContext sets work on the page itself. Command members have only a getter and an
 * owner, and several members appear twice under numbered names with identical bodies.
 */
namespace CALMEDOR.Pages;

public partial class DraftRoomPlayerOnePage : global::Microsoft.Maui.Controls.ContentPage
{
	/// <summary>
	/// Returns (RosterViewTeam, true) when a view model is given and (default, false) when it is
	/// null. Because the default of Team may equal a real unset value, only the second item tells
	/// "no source" apart from "source with no team".
	/// </summary>
	private static global::System.ValueTuple<global::CALMEDOR.Communications.Team, bool> GetRosterViewTeam(global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel context)
	{
		// The local is only an alias for the parameter. The null test below reads the parameter,
		// but both names hold the same reference, so the property access that follows cannot see
		// null.
		global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel viewModel = context;
		if (context is not null)
		{
			return new global::System.ValueTuple<global::CALMEDOR.Communications.Team, bool>(viewModel.RosterViewTeam, true);
		}
		// The tuple's default is (default(Team), false), so callers must check the flag before
		// using the first item.
		return default;
	}

	/// <summary>
	/// Writes value into RosterViewTeam. With a null source it returns without dereferencing
	/// anything, so a write made before a view model is attached is dropped rather than kept for
	/// later.
	/// </summary>
	private static void SetRosterViewTeam(global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel context, global::CALMEDOR.Communications.Team value)
	{
		global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel viewModel = context;
		if (context is not null)
		{
			viewModel.RosterViewTeam = value;
			return;
		}
	}

	/// <summary>
	/// Returns the same reference it receives, which is the object that holds RosterViewTeam. For a
	/// null source this gives null.
	/// </summary>
	private static object RosterViewTeamOwner(global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel context)
	{
		return context;
	}

	/// <summary>
	/// The tuple carries the collection reference itself, not a copy of its items. Later Add or
	/// Remove calls on that ObservableCollection are therefore visible through the reference
	/// already returned, without calling this getter again.
	/// </summary>
	private static global::System.ValueTuple<global::System.Collections.ObjectModel.ObservableCollection<global::CALMEDOR.Communications.DraftRoomMobileVM_DraftedPlayer>, bool> GetTeamRosterCollection(global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel context)
	{
		global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel viewModel = context;
		if (context is not null)
		{
			return new global::System.ValueTuple<global::System.Collections.ObjectModel.ObservableCollection<global::CALMEDOR.Communications.DraftRoomMobileVM_DraftedPlayer>, bool>(viewModel.TeamRosterCollection, true);
		}
		return default;
	}

	/// <summary>
	/// Replaces the whole collection reference on the view model. Items in the old instance are not
	/// carried over, and anyone still holding the old reference keeps seeing the old instance until
	/// it reads the property again.
	/// </summary>
	private static void SetTeamRosterCollection(global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel context, global::System.Collections.ObjectModel.ObservableCollection<global::CALMEDOR.Communications.DraftRoomMobileVM_DraftedPlayer> value)
	{
		global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel viewModel = context;
		if (context is not null)
		{
			viewModel.TeamRosterCollection = value;
			return;
		}
	}

	/// <summary>
	/// Owner for TeamRosterCollection: the view model reference unchanged, or null.
	/// </summary>
	private static object TeamRosterCollectionOwner(global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel context)
	{
		return context;
	}

	/// <summary>
	/// Same shape as the roster getter, but for RosterPositionDrafted items. The same (default,
	/// false) result comes back for a null source, and the collection reference is returned as is.
	/// </summary>
	private static global::System.ValueTuple<global::System.Collections.ObjectModel.ObservableCollection<global::CALMEDOR.Communications.RosterPositionDrafted>, bool> GetTeamRosterPositionSummaryCollection(global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel context)
	{
		global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel viewModel = context;
		if (context is not null)
		{
			return new global::System.ValueTuple<global::System.Collections.ObjectModel.ObservableCollection<global::CALMEDOR.Communications.RosterPositionDrafted>, bool>(viewModel.TeamRosterPositionSummaryCollection, true);
		}
		return default;
	}

	/// <summary>
	/// Swaps in a new summary collection. As with the roster setter, a null source makes this a
	/// silent no-op.
	/// </summary>
	private static void SetTeamRosterPositionSummaryCollection(global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel context, global::System.Collections.ObjectModel.ObservableCollection<global::CALMEDOR.Communications.RosterPositionDrafted> value)
	{
		global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel viewModel = context;
		if (context is not null)
		{
			viewModel.TeamRosterPositionSummaryCollection = value;
			return;
		}
	}

	/// <summary>
	/// Owner for the position summary: returns its argument.
	/// </summary>
	private static object TeamRosterPositionSummaryCollectionOwner(global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel context)
	{
		return context;
	}

	/// <summary>
	/// For a bool property the flag matters most. A view model whose ShowDraftHistoryPanel is false
	/// gives (false, true), while a null view model gives (false, false). Only the second item
	/// differs between the two cases.
	/// </summary>
	private static global::System.ValueTuple<bool, bool> GetShowDraftHistoryPanel(global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel context)
	{
		global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel viewModel = context;
		if (context is not null)
		{
			return new global::System.ValueTuple<bool, bool>(viewModel.ShowDraftHistoryPanel, true);
		}
		return default;
	}

	/// <summary>
	/// Writes the panel visibility flag. Nothing here keeps other visibility flags, such as
	/// BoardGridIsVisible, consistent with it; whatever coupling exists lies in the view model's
	/// own setters.
	/// </summary>
	private static void SetShowDraftHistoryPanel(global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel context, bool value)
	{
		global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel viewModel = context;
		if (context is not null)
		{
			viewModel.ShowDraftHistoryPanel = value;
			return;
		}
	}

	/// <summary>
	/// Owner for ShowDraftHistoryPanel.
	/// </summary>
	private static object ShowDraftHistoryPanelOwner(global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel context)
	{
		return context;
	}

	/// <summary>
	/// Returns the DraftPickForMobile history collection reference paired with true, or (null,
	/// false) for a null source.
	/// </summary>
	private static global::System.ValueTuple<global::System.Collections.ObjectModel.ObservableCollection<global::CALMEDOR.Communications.DraftPickForMobile>, bool> GetDraftHistoryCollection(global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel context)
	{
		global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel viewModel = context;
		if (context is not null)
		{
			return new global::System.ValueTuple<global::System.Collections.ObjectModel.ObservableCollection<global::CALMEDOR.Communications.DraftPickForMobile>, bool>(viewModel.DraftHistoryCollection, true);
		}
		return default;
	}

	/// <summary>
	/// Replaces the history collection reference. A null value is stored as given, because only the
	/// source is checked and the value is not.
	/// </summary>
	private static void SetDraftHistoryCollection(global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel context, global::System.Collections.ObjectModel.ObservableCollection<global::CALMEDOR.Communications.DraftPickForMobile> value)
	{
		global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel viewModel = context;
		if (context is not null)
		{
			viewModel.DraftHistoryCollection = value;
			return;
		}
	}

	/// <summary>
	/// Owner for DraftHistoryCollection.
	/// </summary>
	private static object DraftHistoryCollectionOwner(global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel context)
	{
		return context;
	}

	/// <summary>
	/// Same bool pattern as the history panel. A real false and a missing source differ only in the
	/// second item.
	/// </summary>
	private static global::System.ValueTuple<bool, bool> GetBoardGridIsVisible(global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel context)
	{
		global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel viewModel = context;
		if (context is not null)
		{
			return new global::System.ValueTuple<bool, bool>(viewModel.BoardGridIsVisible, true);
		}
		return default;
	}

	/// <summary>
	/// Stores the board grid visibility flag on the view model, or does nothing when the source is
	/// null.
	/// </summary>
	private static void SetBoardGridIsVisible(global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel context, bool value)
	{
		global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel viewModel = context;
		if (context is not null)
		{
			viewModel.BoardGridIsVisible = value;
			return;
		}
	}

	/// <summary>
	/// Owner for BoardGridIsVisible.
	/// </summary>
	private static object BoardGridIsVisibleOwner(global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel context)
	{
		return context;
	}

	/// <summary>
	/// Microsoft.Maui.Graphics.Color is a reference type, so a null source yields (null, false). A
	/// view model whose ThemeColor4 is unset yields (null, true).
	/// </summary>
	private static global::System.ValueTuple<global::Microsoft.Maui.Graphics.Color, bool> GetThemeColor4(global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel context)
	{
		global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel viewModel = context;
		if (context is not null)
		{
			return new global::System.ValueTuple<global::Microsoft.Maui.Graphics.Color, bool>(viewModel.ThemeColor4, true);
		}
		return default;
	}

	/// <summary>
	/// Writes ThemeColor4. The color object is stored by reference, and its components are neither
	/// copied nor checked here.
	/// </summary>
	private static void SetThemeColor4(global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel context, global::Microsoft.Maui.Graphics.Color value)
	{
		global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel viewModel = context;
		if (context is not null)
		{
			viewModel.ThemeColor4 = value;
			return;
		}
	}

	/// <summary>
	/// Owner for ThemeColor4.
	/// </summary>
	private static object ThemeColor4Owner(global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel context)
	{
		return context;
	}

	/// <summary>
	/// This is the first of two identical accessor sets for DraftBoardIsBusy, and both read and
	/// write the same property. Editing one set without the other would make two users of the same
	/// property behave differently.
	/// </summary>
	private static global::System.ValueTuple<bool, bool> GetDraftBoardIsBusy1(global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel context)
	{
		global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel viewModel = context;
		if (context is not null)
		{
			return new global::System.ValueTuple<bool, bool>(viewModel.DraftBoardIsBusy, true);
		}
		return default;
	}

	/// <summary>
	/// Writes DraftBoardIsBusy. It has the same effect as SetDraftBoardIsBusy2.
	/// </summary>
	private static void SetDraftBoardIsBusy1(global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel context, bool value)
	{
		global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel viewModel = context;
		if (context is not null)
		{
			viewModel.DraftBoardIsBusy = value;
			return;
		}
	}

	/// <summary>
	/// Owner for the first DraftBoardIsBusy set.
	/// </summary>
	private static object DraftBoardIsBusyOwner1(global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel context)
	{
		return context;
	}

	/// <summary>
	/// Second copy of the DraftBoardIsBusy getter. Its body matches GetDraftBoardIsBusy1 line for
	/// line, so both return (DraftBoardIsBusy, true) or (false, false).
	/// </summary>
	private static global::System.ValueTuple<bool, bool> GetDraftBoardIsBusy2(global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel context)
	{
		global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel viewModel = context;
		if (context is not null)
		{
			return new global::System.ValueTuple<bool, bool>(viewModel.DraftBoardIsBusy, true);
		}
		return default;
	}

	/// <summary>
	/// Second copy of the setter. Calling it and then SetDraftBoardIsBusy1 leaves whichever value
	/// was written last.
	/// </summary>
	private static void SetDraftBoardIsBusy2(global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel context, bool value)
	{
		global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel viewModel = context;
		if (context is not null)
		{
			viewModel.DraftBoardIsBusy = value;
			return;
		}
	}

	/// <summary>
	/// Owner for the second DraftBoardIsBusy set.
	/// </summary>
	private static object DraftBoardIsBusyOwner2(global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel context)
	{
		return context;
	}

	/// <summary>
	/// Returns the board URL string exactly as the view model holds it. No parsing, trimming or
	/// validation happens on this path.
	/// </summary>
	private static global::System.ValueTuple<string, bool> GetDraftBoardSourceUrl(global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel context)
	{
		global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel viewModel = context;
		if (context is not null)
		{
			return new global::System.ValueTuple<string, bool>(viewModel.DraftBoardSourceUrl, true);
		}
		return default;
	}

	/// <summary>
	/// Stores the string without checking it, so a null or malformed value reaches the view model
	/// unchanged.
	/// </summary>
	private static void SetDraftBoardSourceUrl(global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel context, string value)
	{
		global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel viewModel = context;
		if (context is not null)
		{
			viewModel.DraftBoardSourceUrl = value;
			return;
		}
	}

	/// <summary>
	/// Owner for DraftBoardSourceUrl.
	/// </summary>
	private static object DraftBoardSourceUrlOwner(global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel context)
	{
		return context;
	}

	/// <summary>
	/// Commands are read-only here: there is a getter and an owner but no setter, so nothing on
	/// this path can replace NavigatingCommand. The value is typed as the async relay command
	/// interface from CommunityToolkit.Mvvm.
	/// </summary>
	private static global::System.ValueTuple<global::CommunityToolkit.Mvvm.Input.IAsyncRelayCommand, bool> GetNavigatingCommand(global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel context)
	{
		global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel viewModel = context;
		if (context is not null)
		{
			return new global::System.ValueTuple<global::CommunityToolkit.Mvvm.Input.IAsyncRelayCommand, bool>(viewModel.NavigatingCommand, true);
		}
		return default;
	}

	/// <summary>
	/// Owner for NavigatingCommand.
	/// </summary>
	private static object NavigatingCommandOwner(global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel context)
	{
		return context;
	}

	/// <summary>
	/// Unlike the accessors above, this one takes the page, not the view model, and returns
	/// BindingContext typed as object. A caller needing the view model must cast the result, and
	/// that cast fails if a different object was assigned.
	/// </summary>
	private static global::System.ValueTuple<object, bool> GetPageBindingContext1(global::Microsoft.Maui.Controls.ContentPage context)
	{
		global::Microsoft.Maui.Controls.ContentPage page = context;
		if (context is not null)
		{
			return new global::System.ValueTuple<object, bool>(page.BindingContext, true);
		}
		return default;
	}

	/// <summary>
	/// Assigning BindingContext on a MAUI page also changes the inherited context of its child
	/// elements. A write here therefore changes the source of every accessor above that reads
	/// through the page's context.
	/// </summary>
	private static void SetPageBindingContext1(global::Microsoft.Maui.Controls.ContentPage context, object value)
	{
		global::Microsoft.Maui.Controls.ContentPage page = context;
		if (context is not null)
		{
			page.BindingContext = value;
			return;
		}
	}

	/// <summary>
	/// Owner for the first BindingContext set; it returns the page itself, not its context.
	/// </summary>
	private static object PageBindingContextOwner1(global::Microsoft.Maui.Controls.ContentPage context)
	{
		return context;
	}

	/// <summary>
	/// Getter for NavigatingCompletedCommand. Like NavigatingCommand, it has no setter.
	/// </summary>
	private static global::System.ValueTuple<global::CommunityToolkit.Mvvm.Input.IAsyncRelayCommand, bool> GetNavigatingCompletedCommand(global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel context)
	{
		global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel viewModel = context;
		if (context is not null)
		{
			return new global::System.ValueTuple<global::CommunityToolkit.Mvvm.Input.IAsyncRelayCommand, bool>(viewModel.NavigatingCompletedCommand, true);
		}
		return default;
	}

	/// <summary>
	/// Owner for NavigatingCompletedCommand.
	/// </summary>
	private static object NavigatingCompletedCommandOwner(global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel context)
	{
		return context;
	}

	/// <summary>
	/// Second copy of the BindingContext getter with the same body. Both return the page's current
	/// context object, or (null, false) for a null page.
	/// </summary>
	private static global::System.ValueTuple<object, bool> GetPageBindingContext2(global::Microsoft.Maui.Controls.ContentPage context)
	{
		global::Microsoft.Maui.Controls.ContentPage page = context;
		if (context is not null)
		{
			return new global::System.ValueTuple<object, bool>(page.BindingContext, true);
		}
		return default;
	}

	/// <summary>
	/// Second BindingContext setter. It behaves the same as SetPageBindingContext1, including the
	/// effect on child elements.
	/// </summary>
	private static void SetPageBindingContext2(global::Microsoft.Maui.Controls.ContentPage context, object value)
	{
		global::Microsoft.Maui.Controls.ContentPage page = context;
		if (context is not null)
		{
			page.BindingContext = value;
			return;
		}
	}

	/// <summary>
	/// Owner for the second BindingContext set.
	/// </summary>
	private static object PageBindingContextOwner2(global::Microsoft.Maui.Controls.ContentPage context)
	{
		return context;
	}

	/// <summary>
	/// Each menu entry (players, queue, picks, board) follows the same sequence of accessors: a
	/// command getter, an image source pair, a style pair, and then a second numbered command
	/// getter. ShowAvailablePlayersPanelCommand is typed as the synchronous IRelayCommand.
	/// </summary>
	private static global::System.ValueTuple<global::CommunityToolkit.Mvvm.Input.IRelayCommand, bool> GetShowAvailablePlayersPanelCommand1(global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel context)
	{
		global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel viewModel = context;
		if (context is not null)
		{
			return new global::System.ValueTuple<global::CommunityToolkit.Mvvm.Input.IRelayCommand, bool>(viewModel.ShowAvailablePlayersPanelCommand, true);
		}
		return default;
	}

	/// <summary>
	/// Owner for the first players command getter.
	/// </summary>
	private static object ShowAvailablePlayersPanelCommandOwner1(global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel context)
	{
		return context;
	}

	/// <summary>
	/// Reads the players menu icon. ImageSource is a reference type, so an unset icon and a null
	/// source both give a null first item, and only the flag tells them apart.
	/// </summary>
	private static global::System.ValueTuple<global::Microsoft.Maui.Controls.ImageSource, bool> GetPlayersMenuImageSource(global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel context)
	{
		global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel viewModel = context;
		if (context is not null)
		{
			return new global::System.ValueTuple<global::Microsoft.Maui.Controls.ImageSource, bool>(viewModel.PlayersMenuImageSource, true);
		}
		return default;
	}

	/// <summary>
	/// Replaces the players menu icon on the view model.
	/// </summary>
	private static void SetPlayersMenuImageSource(global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel context, global::Microsoft.Maui.Controls.ImageSource value)
	{
		global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel viewModel = context;
		if (context is not null)
		{
			viewModel.PlayersMenuImageSource = value;
			return;
		}
	}

	/// <summary>
	/// Owner for PlayersMenuImageSource.
	/// </summary>
	private static object PlayersMenuImageSourceOwner(global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel context)
	{
		return context;
	}

	/// <summary>
	/// Reads the Style applied to the players menu button. The Style object is returned by
	/// reference, not copied.
	/// </summary>
	private static global::System.ValueTuple<global::Microsoft.Maui.Controls.Style, bool> GetPlayersMenuButtonStyle(global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel context)
	{
		global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel viewModel = context;
		if (context is not null)
		{
			return new global::System.ValueTuple<global::Microsoft.Maui.Controls.Style, bool>(viewModel.PlayersMenuButtonStyle, true);
		}
		return default;
	}

	/// <summary>
	/// Stores a new players button style, or does nothing when the source is null.
	/// </summary>
	private static void SetPlayersMenuButtonStyle(global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel context, global::Microsoft.Maui.Controls.Style value)
	{
		global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel viewModel = context;
		if (context is not null)
		{
			viewModel.PlayersMenuButtonStyle = value;
			return;
		}
	}

	/// <summary>
	/// Owner for PlayersMenuButtonStyle.
	/// </summary>
	private static object PlayersMenuButtonStyleOwner(global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel context)
	{
		return context;
	}

	/// <summary>
	/// Second players command getter, with a body identical to the first.
	/// </summary>
	private static global::System.ValueTuple<global::CommunityToolkit.Mvvm.Input.IRelayCommand, bool> GetShowAvailablePlayersPanelCommand2(global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel context)
	{
		global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel viewModel = context;
		if (context is not null)
		{
			return new global::System.ValueTuple<global::CommunityToolkit.Mvvm.Input.IRelayCommand, bool>(viewModel.ShowAvailablePlayersPanelCommand, true);
		}
		return default;
	}

	/// <summary>
	/// Owner for the second players command getter.
	/// </summary>
	private static object ShowAvailablePlayersPanelCommandOwner2(global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel context)
	{
		return context;
	}

	/// <summary>
	/// ShowQueueCommand is typed as IAsyncRelayCommand, unlike the players, picks and board
	/// commands, which are IRelayCommand. Code that treats all four menu commands alike has to
	/// allow for this difference in interface.
	/// </summary>
	private static global::System.ValueTuple<global::CommunityToolkit.Mvvm.Input.IAsyncRelayCommand, bool> GetShowQueueCommand1(global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel context)
	{
		global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel viewModel = context;
		if (context is not null)
		{
			return new global::System.ValueTuple<global::CommunityToolkit.Mvvm.Input.IAsyncRelayCommand, bool>(viewModel.ShowQueueCommand, true);
		}
		return default;
	}

	/// <summary>
	/// Owner for the first queue command getter.
	/// </summary>
	private static object ShowQueueCommandOwner1(global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel context)
	{
		return context;
	}

	/// <summary>
	/// Getter for the queue menu icon. It follows the same (value, true) or (null, false) rule as
	/// the other image sources.
	/// </summary>
	private static global::System.ValueTuple<global::Microsoft.Maui.Controls.ImageSource, bool> GetQueueMenuImageSource(global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel context)
	{
		global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel viewModel = context;
		if (context is not null)
		{
			return new global::System.ValueTuple<global::Microsoft.Maui.Controls.ImageSource, bool>(viewModel.QueueMenuImageSource, true);
		}
		return default;
	}

	/// <summary>
	/// Replaces the queue menu icon.
	/// </summary>
	private static void SetQueueMenuImageSource(global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel context, global::Microsoft.Maui.Controls.ImageSource value)
	{
		global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel viewModel = context;
		if (context is not null)
		{
			viewModel.QueueMenuImageSource = value;
			return;
		}
	}

	/// <summary>
	/// Owner for QueueMenuImageSource.
	/// </summary>
	private static object QueueMenuImageSourceOwner(global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel context)
	{
		return context;
	}

	/// <summary>
	/// Reads the queue button style by reference.
	/// </summary>
	private static global::System.ValueTuple<global::Microsoft.Maui.Controls.Style, bool> GetQueueMenuButtonStyle(global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel context)
	{
		global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel viewModel = context;
		if (context is not null)
		{
			return new global::System.ValueTuple<global::Microsoft.Maui.Controls.Style, bool>(viewModel.QueueMenuButtonStyle, true);
		}
		return default;
	}

	/// <summary>
	/// Writes the queue button style; a null source makes this a no-op.
	/// </summary>
	private static void SetQueueMenuButtonStyle(global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel context, global::Microsoft.Maui.Controls.Style value)
	{
		global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel viewModel = context;
		if (context is not null)
		{
			viewModel.QueueMenuButtonStyle = value;
			return;
		}
	}

	/// <summary>
	/// Owner for QueueMenuButtonStyle.
	/// </summary>
	private static object QueueMenuButtonStyleOwner(global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel context)
	{
		return context;
	}

	/// <summary>
	/// Second queue command getter. It returns the same async command instance as
	/// GetShowQueueCommand1.
	/// </summary>
	private static global::System.ValueTuple<global::CommunityToolkit.Mvvm.Input.IAsyncRelayCommand, bool> GetShowQueueCommand2(global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel context)
	{
		global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel viewModel = context;
		if (context is not null)
		{
			return new global::System.ValueTuple<global::CommunityToolkit.Mvvm.Input.IAsyncRelayCommand, bool>(viewModel.ShowQueueCommand, true);
		}
		return default;
	}

	/// <summary>
	/// Owner for the second queue command getter.
	/// </summary>
	private static object ShowQueueCommandOwner2(global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel context)
	{
		return context;
	}

	/// <summary>
	/// Picks menu command getter, typed as the synchronous IRelayCommand.
	/// </summary>
	private static global::System.ValueTuple<global::CommunityToolkit.Mvvm.Input.IRelayCommand, bool> GetShowPicksCommand1(global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel context)
	{
		global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel viewModel = context;
		if (context is not null)
		{
			return new global::System.ValueTuple<global::CommunityToolkit.Mvvm.Input.IRelayCommand, bool>(viewModel.ShowPicksCommand, true);
		}
		return default;
	}

	/// <summary>
	/// Owner for the first picks command getter.
	/// </summary>
	private static object ShowPicksCommandOwner1(global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel context)
	{
		return context;
	}

	/// <summary>
	/// Reads the picks menu icon.
	/// </summary>
	private static global::System.ValueTuple<global::Microsoft.Maui.Controls.ImageSource, bool> GetPicksMenuImageSource(global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel context)
	{
		global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel viewModel = context;
		if (context is not null)
		{
			return new global::System.ValueTuple<global::Microsoft.Maui.Controls.ImageSource, bool>(viewModel.PicksMenuImageSource, true);
		}
		return default;
	}

	/// <summary>
	/// Replaces the picks menu icon, or does nothing for a null source.
	/// </summary>
	private static void SetPicksMenuImageSource(global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel context, global::Microsoft.Maui.Controls.ImageSource value)
	{
		global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel viewModel = context;
		if (context is not null)
		{
			viewModel.PicksMenuImageSource = value;
			return;
		}
	}

	/// <summary>
	/// Owner for PicksMenuImageSource.
	/// </summary>
	private static object PicksMenuImageSourceOwner(global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel context)
	{
		return context;
	}

	/// <summary>
	/// Reads the picks button style.
	/// </summary>
	private static global::System.ValueTuple<global::Microsoft.Maui.Controls.Style, bool> GetPicksMenuButtonStyle(global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel context)
	{
		global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel viewModel = context;
		if (context is not null)
		{
			return new global::System.ValueTuple<global::Microsoft.Maui.Controls.Style, bool>(viewModel.PicksMenuButtonStyle, true);
		}
		return default;
	}

	/// <summary>
	/// Stores the picks button style as given, without checking the value.
	/// </summary>
	private static void SetPicksMenuButtonStyle(global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel context, global::Microsoft.Maui.Controls.Style value)
	{
		global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel viewModel = context;
		if (context is not null)
		{
			viewModel.PicksMenuButtonStyle = value;
			return;
		}
	}

	/// <summary>
	/// Owner for PicksMenuButtonStyle.
	/// </summary>
	private static object PicksMenuButtonStyleOwner(global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel context)
	{
		return context;
	}

	/// <summary>
	/// Second picks command getter with the same body as the first.
	/// </summary>
	private static global::System.ValueTuple<global::CommunityToolkit.Mvvm.Input.IRelayCommand, bool> GetShowPicksCommand2(global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel context)
	{
		global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel viewModel = context;
		if (context is not null)
		{
			return new global::System.ValueTuple<global::CommunityToolkit.Mvvm.Input.IRelayCommand, bool>(viewModel.ShowPicksCommand, true);
		}
		return default;
	}

	/// <summary>
	/// Owner for the second picks command getter.
	/// </summary>
	private static object ShowPicksCommandOwner2(global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel context)
	{
		return context;
	}

	/// <summary>
	/// Board menu command getter, the last of the four menu groups. It has the same shape as the
	/// players and picks groups.
	/// </summary>
	private static global::System.ValueTuple<global::CommunityToolkit.Mvvm.Input.IRelayCommand, bool> GetShowBoardCommand1(global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel context)
	{
		global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel viewModel = context;
		if (context is not null)
		{
			return new global::System.ValueTuple<global::CommunityToolkit.Mvvm.Input.IRelayCommand, bool>(viewModel.ShowBoardCommand, true);
		}
		return default;
	}

	/// <summary>
	/// Owner for the first board command getter.
	/// </summary>
	private static object ShowBoardCommandOwner1(global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel context)
	{
		return context;
	}

	/// <summary>
	/// Reads the board menu icon. It is separate from BoardGridIsVisible, so changing the icon does
	/// not change the grid's visibility on this path.
	/// </summary>
	private static global::System.ValueTuple<global::Microsoft.Maui.Controls.ImageSource, bool> GetBoardMenuImageSource(global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel context)
	{
		global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel viewModel = context;
		if (context is not null)
		{
			return new global::System.ValueTuple<global::Microsoft.Maui.Controls.ImageSource, bool>(viewModel.BoardMenuImageSource, true);
		}
		return default;
	}

	/// <summary>
	/// Replaces the board menu icon.
	/// </summary>
	private static void SetBoardMenuImageSource(global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel context, global::Microsoft.Maui.Controls.ImageSource value)
	{
		global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel viewModel = context;
		if (context is not null)
		{
			viewModel.BoardMenuImageSource = value;
			return;
		}
	}

	/// <summary>
	/// Owner for BoardMenuImageSource.
	/// </summary>
	private static object BoardMenuImageSourceOwner(global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel context)
	{
		return context;
	}

	/// <summary>
	/// Reads the board button style.
	/// </summary>
	private static global::System.ValueTuple<global::Microsoft.Maui.Controls.Style, bool> GetBoardMenuButtonStyle(global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel context)
	{
		global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel viewModel = context;
		if (context is not null)
		{
			return new global::System.ValueTuple<global::Microsoft.Maui.Controls.Style, bool>(viewModel.BoardMenuButtonStyle, true);
		}
		return default;
	}

	/// <summary>
	/// Writes the board button style, or does nothing when the source is null.
	/// </summary>
	private static void SetBoardMenuButtonStyle(global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel context, global::Microsoft.Maui.Controls.Style value)
	{
		global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel viewModel = context;
		if (context is not null)
		{
			viewModel.BoardMenuButtonStyle = value;
			return;
		}
	}

	/// <summary>
	/// Owner for BoardMenuButtonStyle.
	/// </summary>
	private static object BoardMenuButtonStyleOwner(global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel context)
	{
		return context;
	}

	/// <summary>
	/// Second board command getter, identical to GetShowBoardCommand1.
	/// </summary>
	private static global::System.ValueTuple<global::CommunityToolkit.Mvvm.Input.IRelayCommand, bool> GetShowBoardCommand2(global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel context)
	{
		global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel viewModel = context;
		if (context is not null)
		{
			return new global::System.ValueTuple<global::CommunityToolkit.Mvvm.Input.IRelayCommand, bool>(viewModel.ShowBoardCommand, true);
		}
		return default;
	}

	/// <summary>
	/// Owner for the second board command getter; like every owner here, it returns its argument
	/// unchanged.
	/// </summary>
	private static object ShowBoardCommandOwner2(global::CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel context)
	{
		return context;
	}
}
