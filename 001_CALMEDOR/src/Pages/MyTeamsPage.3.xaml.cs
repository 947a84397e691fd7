using CALMEDOR.Services;
using CALMEDOR.ViewModels;
using Microsoft.Maui;
using Microsoft.Maui.Controls;

namespace CALMEDOR.Pages;

public partial class MyTeamsPage : ContentPage
{
	private void BuildLayout()
	{
		var nonIRPlayersPanel = new VerticalStackLayout { Padding = 10, Spacing = 10 };
		nonIRPlayersPanel.SetBinding(IsVisibleProperty, nameof(MyTeamsPageViewModel.ShowUserHasNonIRPlayersOnIRPanel), BindingMode.TwoWay);

		var showNonIRPlayersButton = new Button { Text = "Players on IR" };
		showNonIRPlayersButton.SetBinding(Button.CommandProperty, nameof(MyTeamsPageViewModel.ShowNonIRPlayersOnIRCommand));

		var closeNonIRPlayersButton = new Button { Text = "Close" };
		// Same command as the opening button; the command toggles, so this press hides the panel.
		closeNonIRPlayersButton.SetBinding(Button.CommandProperty, nameof(MyTeamsPageViewModel.ShowNonIRPlayersOnIRCommand));
		nonIRPlayersPanel.Children.Add(closeNonIRPlayersButton);

		var teamsList = new CollectionView();
		teamsList.SetBinding(ItemsView.ItemsSourceProperty, nameof(MyTeamsPageViewModel.FilteredTeamsCollection));

		var refreshView = new RefreshView { Content = teamsList };
		// TwoWay lets a pull gesture set RefreshingVM to true.
		refreshView.SetBinding(RefreshView.IsRefreshingProperty, nameof(MyTeamsPageViewModel.RefreshingVM), BindingMode.TwoWay);

		var layout = new Grid
		{
			RowDefinitions =
			{
				new RowDefinition(GridLength.Auto),
				new RowDefinition(GridLength.Star)
			}
		};
		layout.Add(showNonIRPlayersButton, 0, 0);
		layout.Add(refreshView, 0, 1);
		// Shares row 1 with the refresh view and is added after it, so the panel draws over the
		// team list while visible.
		layout.Add(nonIRPlayersPanel, 0, 1);

		Content = layout;
	}
}
