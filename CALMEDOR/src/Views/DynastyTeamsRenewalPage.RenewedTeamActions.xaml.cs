/*
 * Builds the list rows for renewed dynasty teams in code. Each row shows an item's league, team
 * and renewal status, plus an edit button that hands the item to the page view model's
 * ShowRenewedTeamActionsCommand. Resources are looked up in the page first, then in the
 * application.
 */
using CALMEDOR.Shared.Models;
using CALMEDOR.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class DynastyTeamsRenewalPage : ContentPage
	{
		public DynastyTeamsRenewalPage()
		{
			InitializeComponent();
			// The view model gets the page's Navigation so it can push or pop pages itself.
			BindingContext = new DynastyTeamsRenewalViewModel(this.Navigation);
		}

		/// <summary>
		/// Each read returns a new DataTemplate, and that template calls CreateRenewedTeamCell once
		/// per realized cell.
		/// </summary>
		private DataTemplate RenewedTeamTemplate => new DataTemplate(CreateRenewedTeamCell);

		private ViewCell CreateRenewedTeamCell()
		{
			var grid = new Grid
			{
				VerticalOptions = LayoutOptions.Start,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Padding = new Thickness(10, 0, 10, 0),
				RowSpacing = 0,
				ColumnSpacing = 4
			};
			// Row 0 holds the 65-unit content and row 1 is a 1-unit separator line.
			grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(65) });
			grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
			// Columns: league takes leftover width, then team 90, status 75 and the edit icon 21.
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(90) });
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(75) });
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(21) });

			var leagueLabel = new Label
			{
				Margin = new Thickness(0, 0, 5, 0),
				VerticalOptions = LayoutOptions.Center,
				FontSize = 14
			};
			// Cell bindings resolve against the row's DynastyTeamRenewalInfo item.
			leagueLabel.SetBinding(Label.TextProperty, nameof(DynastyTeamRenewalInfo.LeagueName));
			grid.Children.Add(leagueLabel, 0, 0);

			var teamLabel = new Label
			{
				Margin = new Thickness(0, 0, 5, 0),
				VerticalOptions = LayoutOptions.Center,
				FontSize = 14
			};
			teamLabel.SetBinding(Label.TextProperty, nameof(DynastyTeamRenewalInfo.TeamName));
			grid.Children.Add(teamLabel, 1, 0);

			var statusLabel = new Label
			{
				Margin = new Thickness(0, 0, 0, 0),
				VerticalOptions = LayoutOptions.Center,
				FontSize = 14
			};
			statusLabel.SetBinding(Label.TextProperty, nameof(DynastyTeamRenewalInfo.RenewedTeamStatus));
			grid.Children.Add(statusLabel, 2, 0);

			var editButton = new ImageButton
			{
				Source = "icon_edit_green1.png",
				BackgroundColor = Color.Transparent,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center,
				Margin = new Thickness(0, 0, -3, 0)
			};
			editButton.SetBinding(VisualElement.IsVisibleProperty, nameof(DynastyTeamRenewalInfo.ShowEditListPriceButton));
			// The source is the page because the cell's own context is the item, so the command
			// comes from the page's view model.
			editButton.SetBinding(ImageButton.CommandProperty, new Binding("BindingContext.ShowRenewedTeamActionsCommand", source: this));
			// "." passes the whole row item as the command argument.
			editButton.SetBinding(ImageButton.CommandParameterProperty, ".");
			grid.Children.Add(editButton, 3, 0);

			var separator = new Frame
			{
				Style = (Style)FindStaticResource("TableRowSeparatorDark"),
				Margin = new Thickness(-10, 0, -10, 0)
			};
			Grid.SetRow(separator, 1);
			Grid.SetColumnSpan(separator, 4);
			grid.Children.Add(separator);

			return new ViewCell { View = grid };
		}

		private object FindStaticResource(string key)
		{
			// The application dictionary's indexer throws if the key is in neither dictionary.
			return Resources.TryGetValue(key, out var value) ? value : Application.Current.Resources[key];
		}
	}
}
