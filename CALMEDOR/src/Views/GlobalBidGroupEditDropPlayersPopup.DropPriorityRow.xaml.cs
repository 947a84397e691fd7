/*
 * Builds in code the visual row shown for each player in the drop-priority list. The row has a
 * priority number, a bold name that truncates, up and down arrow buttons, a remove button and a
 * one-unit separator line. Text and button visibility bind to the row's own item, while the three
 * commands bind to the popup page's view model.
 */
using CALMEDOR.ViewModels;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace CALMEDOR.Views
{
	public partial class GlobalBidGroupEditDropPlayersPopup : PopupPage
	{
		object LoadDataTemplate()
		{
			// Columns are a 16-unit priority slot, a star column that gives the name all leftover
			// width, and three fixed 30-unit button slots. The second row, 1 unit high, holds only
			// the separator.
			var grid = new Grid
			{
				BackgroundColor = Color.White,
				Padding = new Thickness(0, 10, 0, 10),
				ColumnDefinitions =
				{
					new ColumnDefinition{ Width = new GridLength(16) },
					new ColumnDefinition{ Width = GridLength.Star },
					new ColumnDefinition{ Width = new GridLength(30) },
					new ColumnDefinition{ Width = new GridLength(30) },
					new ColumnDefinition{ Width = new GridLength(30) }
				},
				RowDefinitions =
				{
					new RowDefinition{ Height = new GridLength(30) },
					new RowDefinition{ Height = new GridLength(1) }
				}
			};

			var priorityLabel = new Label {
				VerticalOptions = LayoutOptions.Center
			};
			priorityLabel.SetBinding(Label.TextProperty, "Priority");
			// Picks the light or dark resource colour by app theme; each cast throws if the key is
			// missing or not a Color.
			priorityLabel.SetAppThemeColor(Label.TextColorProperty,
				(Color)App.Current.Resources["SystemGrayLight"],
				(Color)App.Current.Resources["SystemGrayDark"]);
			Grid.SetRow(priorityLabel, 0);
			Grid.SetColumn(priorityLabel, 0);
			grid.Children.Add(priorityLabel);

			var nameLabel = new Label {
				VerticalOptions = LayoutOptions.Center,
				FontSize = 15,
				FontAttributes = FontAttributes.Bold,
				Margin = new Thickness(0, -4, 0, 0),
				LineBreakMode = LineBreakMode.TailTruncation
			};
			nameLabel.SetBinding(Label.TextProperty, "PlayerName");
			Grid.SetRow(nameLabel, 0);
			Grid.SetColumn(nameLabel, 1);
			grid.Children.Add(nameLabel);

			var upButton = new ImageButton{
				Source = "arrow_up_circle_gray.png",
				VerticalOptions = LayoutOptions.Center,
				HorizontalOptions = LayoutOptions.End,
				BackgroundColor = Color.Transparent
			};
			// A hidden arrow still leaves its fixed 30-unit column empty, so the other buttons do
			// not shift.
			upButton.SetBinding(VisualElement.IsVisibleProperty, "ShowUpButton");
			// The binding resolves against the page, not the row, so it uses the page's
			// BindingContext; the "." parameter passes the row's item to the command.
			upButton.SetBinding(ImageButton.CommandProperty, new Binding("BindingContext.MovePlayerUpCommand", source: this));
			upButton.SetBinding(ImageButton.CommandParameterProperty, ".");
			Grid.SetRow(upButton, 0);
			Grid.SetColumn(upButton, 2);
			grid.Children.Add(upButton);

			var downButton = new ImageButton{
				Source = "arrow_down_circle_gray.png",
				VerticalOptions = LayoutOptions.Center,
				HorizontalOptions = LayoutOptions.End,
				BackgroundColor = Color.Transparent
			};
			downButton.SetBinding(VisualElement.IsVisibleProperty, "ShowDownButton");
			downButton.SetBinding(ImageButton.CommandProperty, new Binding("BindingContext.MovePlayerDownCommand", source: this));
			downButton.SetBinding(ImageButton.CommandParameterProperty, ".");
			Grid.SetRow(downButton, 0);
			Grid.SetColumn(downButton, 3);
			grid.Children.Add(downButton);

			var removeButton = new ImageButton{
				Source = "icon_remove.png",
				VerticalOptions = LayoutOptions.Center,
				HorizontalOptions = LayoutOptions.End,
				BackgroundColor = Color.Transparent
			};
			// Unlike the arrows, remove has no visibility binding and always shows.
			removeButton.SetBinding(ImageButton.CommandProperty, new Binding("BindingContext.RemovePlayerCommand", source: this));
			removeButton.SetBinding(ImageButton.CommandParameterProperty, ".");
			Grid.SetRow(removeButton, 0);
			Grid.SetColumn(removeButton, 4);
			grid.Children.Add(removeButton);

			var separator = new Frame
			{
				Style = (Style)App.Current.Resources["TableRowSeparatorDark"],
				HeightRequest = 1,
				Margin = new Thickness(-4,0,-3,0)
			};
			Grid.SetRow(separator, 1);
			Grid.SetColumnSpan(separator, 5);
			grid.Children.Add(separator);

			return grid;
		}
	}
}
