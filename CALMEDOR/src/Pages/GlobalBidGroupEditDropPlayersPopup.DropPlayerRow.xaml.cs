/*
 * Builds, in code, the view for one row of the drop-player list: a grid whose top row shows the
 * player's priority and name beside move-up, move-down and remove buttons, and whose bottom row is
 * a separator. Labels and button visibility bind to the row's ProposedLeagueBidGroup_DropPlayer
 * item. Each button's command comes from the enclosing GlobalBidGroupEditDropPlayersPopupViewModel
 * and receives the row item as its parameter.
 */
using System.Collections.Generic;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Mopups.Interfaces;
using Mopups.Services;
using CALMEDOR.ViewModels;
using CALMEDOR.Communications;

namespace CALMEDOR.Pages;

public partial class GlobalBidGroupEditDropPlayersPopup : Mopups.Pages.PopupPage
{
	/// <summary>
	/// Returns a new grid on every call, so no views are shared between rows.
	/// </summary>
	object LoadDataTemplate()
	{
		// The 16-unit rank column and three 30-unit button columns are fixed, so the star column
		// gives the name all remaining width; the row heights 30 and 1 hold the title and the
		// separator.
		var grid = new Grid {
			BackgroundColor = Colors.White,
			Padding = new Thickness(0, 10, 0, 10),
			RowDefinitions = {
				new RowDefinition(30),
				new RowDefinition(1)
			},
			ColumnDefinitions = {
				new ColumnDefinition(16),
				new ColumnDefinition(GridLength.Star),
				new ColumnDefinition(30),
				new ColumnDefinition(30),
				new ColumnDefinition(30)
			}
		};

		var rankLabel = new Label {
			VerticalOptions = LayoutOptions.Center
		};
		rankLabel.SetBinding(Label.TextProperty, new Binding(nameof(ProposedLeagueBidGroup_DropPlayer.Priority)));
		// The rank color follows the app theme, using SystemGrayLight in light mode and
		// SystemGrayDark in dark mode.
		rankLabel.SetAppThemeColor(Label.TextColorProperty, (Color)Application.Current.Resources["SystemGrayLight"], (Color)Application.Current.Resources["SystemGrayDark"]);
		grid.Add(rankLabel, (int)Column.RankNumber, (int)Row.Title);

		var playerNameLabel = new Label {
			VerticalOptions = LayoutOptions.Center,
			FontSize = 15,
			FontAttributes = FontAttributes.Bold,
			Margin = new Thickness(0, -4, 0, 0),
			LineBreakMode = LineBreakMode.TailTruncation
		};
		playerNameLabel.SetBinding(Label.TextProperty, new Binding(nameof(ProposedLeagueBidGroup_DropPlayer.PlayerName)));
		grid.Add(playerNameLabel, (int)Column.PlayerName, (int)Row.Title);

		var moveUpButton = new ImageButton {
			Source = ImageSource.FromFile("arrow_up_circle_gray.png"),
			VerticalOptions = LayoutOptions.Center,
			HorizontalOptions = LayoutOptions.End,
			BackgroundColor = Colors.Transparent
		};
		moveUpButton.SetBinding(VisualElement.IsVisibleProperty, new Binding(nameof(ProposedLeagueBidGroup_DropPlayer.ShowUpButton)));
		// The row item has no such command, so the binding walks up to the first ancestor whose
		// BindingContext is the popup's view model.
		moveUpButton.SetBinding(ImageButton.CommandProperty, new Binding(nameof(GlobalBidGroupEditDropPlayersPopupViewModel.MovePlayerUpCommand), source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(GlobalBidGroupEditDropPlayersPopupViewModel))));
		// The path "." passes the whole row item, which tells the command which player to move.
		moveUpButton.SetBinding(ImageButton.CommandParameterProperty, new Binding("."));
		grid.Add(moveUpButton, (int)Column.MoveUp, (int)Row.Title);

		var moveDownButton = new ImageButton {
			Source = ImageSource.FromFile("arrow_down_circle_gray.png"),
			VerticalOptions = LayoutOptions.Center,
			HorizontalOptions = LayoutOptions.End,
			BackgroundColor = Colors.Transparent
		};
		moveDownButton.SetBinding(VisualElement.IsVisibleProperty, new Binding(nameof(ProposedLeagueBidGroup_DropPlayer.ShowDownButton)));
		moveDownButton.SetBinding(ImageButton.CommandProperty, new Binding(nameof(GlobalBidGroupEditDropPlayersPopupViewModel.MovePlayerDownCommand), source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(GlobalBidGroupEditDropPlayersPopupViewModel))));
		moveDownButton.SetBinding(ImageButton.CommandParameterProperty, new Binding("."));
		grid.Add(moveDownButton, (int)Column.MoveDown, (int)Row.Title);

		var removeButton = new ImageButton {
			Source = ImageSource.FromFile("icon_remove.png"),
			VerticalOptions = LayoutOptions.Center,
			HorizontalOptions = LayoutOptions.End,
			BackgroundColor = Colors.Transparent
		};
		removeButton.SetBinding(ImageButton.CommandProperty, new Binding(nameof(GlobalBidGroupEditDropPlayersPopupViewModel.RemovePlayerCommand), source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(GlobalBidGroupEditDropPlayersPopupViewModel))));
		removeButton.SetBinding(ImageButton.CommandParameterProperty, new Binding("."));
		grid.Add(removeButton, (int)Column.Remove, (int)Row.Title);

		var separator = new Border {
			Style = (Style)Application.Current.Resources["TableRowSeparatorDark"],
			HeightRequest = 1,
			Margin = new Thickness(-4, 0, -3, 0)
		};
		// Spanning all five columns makes the line run the full row width.
		grid.Add(separator, 0, (int)Row.Line);
		Grid.SetColumnSpan(separator, 5);

		return grid;
	}
	/// <summary>
	/// These values are cast to int as grid indices, so their order must match the row and column
	/// definitions above.
	/// </summary>
	enum Row { Title, Line }
	enum Column { RankNumber, PlayerName, MoveUp, MoveDown, Remove }
}
