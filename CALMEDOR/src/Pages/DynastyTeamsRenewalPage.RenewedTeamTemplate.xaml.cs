/*
 * Builds the item template for the renewed-teams list: each row is a grid showing league, team and
 * status text bound to the row item, plus an edit image button and a thin separator line beneath.
 * The button's visibility comes from the row item, but its command comes from the page's view
 * model, and the row item is passed in as the parameter. The separator's style is looked up first
 * in the page's resources, then in the application's.
 */
using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages;
// All the code in this file is included in all platforms.
public partial class DynastyTeamsRenewalPage : ContentPage
{
    protected override void OnAppearing()
	{
		base.OnAppearing();
		
	}

    private DataTemplate CreateRenewedTeamTemplate()
    {
        // The factory runs once per realized row, so each row gets its own grid and labels whose
        // bindings resolve against that row's item.
        return new DataTemplate(() =>
        {
            // Row 0 sizes to its content and row 1 is one unit tall for the separator; the star
            // column takes what is left, e.g. a 400-wide row gives 400 - 20 padding - 186 fixed -
            // 12 spacing = 182.
            var grid = new Grid
            {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.Fill,
                Padding = new Thickness(10, 0, 10, 0),
                RowSpacing = 0,
                ColumnSpacing = 4,
                RowDefinitions =
                {
                    new RowDefinition(GridLength.Auto),
                    new RowDefinition(new GridLength(1))
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition(GridLength.Star),
                    new ColumnDefinition(new GridLength(90)),
                    new ColumnDefinition(new GridLength(75)),
                    new ColumnDefinition(new GridLength(21))
                }
            };

            var leagueLabel = new Label
            {
                Margin = new Thickness(0, 0, 5, 0),
                VerticalOptions = LayoutOptions.Center,
                FontSize = 14
            };
            leagueLabel.SetBinding(Label.TextProperty, new Binding("LeagueName"));
            Grid.SetRow(leagueLabel, 0);
            Grid.SetColumn(leagueLabel, 0);
            grid.Children.Add(leagueLabel);

            var teamLabel = new Label
            {
                Margin = new Thickness(0, 0, 5, 0),
                VerticalOptions = LayoutOptions.Center,
                FontSize = 14
            };
            teamLabel.SetBinding(Label.TextProperty, new Binding("TeamName"));
            Grid.SetRow(teamLabel, 0);
            Grid.SetColumn(teamLabel, 1);
            grid.Children.Add(teamLabel);

            var statusLabel = new Label
            {
                Margin = new Thickness(0, 0, 0, 0),
                VerticalOptions = LayoutOptions.Center,
                FontSize = 14
            };
            statusLabel.SetBinding(Label.TextProperty, new Binding("RenewedTeamStatus"));
            Grid.SetRow(statusLabel, 0);
            Grid.SetColumn(statusLabel, 2);
            grid.Children.Add(statusLabel);

            var editButton = new ImageButton
            {
                Source = ImageSource.FromFile("icon_edit_green1.png"),
                BackgroundColor = Colors.Transparent,
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(0, 0, -3, 0)
            };
            // Visibility is read from the row item, so rows whose item is false show an empty
            // column 3.
            editButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowEditListPriceButton"));
            // The row's binding context is the item, so the command is found on the nearest
            // ancestor whose binding context is the page view model.
            editButton.SetBinding(ImageButton.CommandProperty, new Binding("ShowRenewedTeamActionsCommand",
                source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(DynastyTeamsRenewalPageViewModel))));
            // "." passes the whole row item to the command.
            editButton.SetBinding(ImageButton.CommandParameterProperty, new Binding("."));
            Grid.SetRow(editButton, 0);
            Grid.SetColumn(editButton, 3);
            grid.Children.Add(editButton);

            // The -10 side margins cancel the grid's 10 padding so the line reaches both row
            // edges.
            var separator = new Border
            {
                Margin = new Thickness(-10, 0, -10, 0)
            };
            // If neither dictionary has the key, the separator keeps its default style, and a
            // non-Style value becomes null.
            if (Resources.TryGetValue("TableRowSeparatorDark", out var separatorStyle)
                || Application.Current?.Resources.TryGetValue("TableRowSeparatorDark", out separatorStyle) == true)
            {
                separator.Style = separatorStyle as Style;
            }
            Grid.SetRow(separator, 1);
            Grid.SetColumnSpan(separator, 4);
            grid.Children.Add(separator);

            return grid;
        });
    }
}
