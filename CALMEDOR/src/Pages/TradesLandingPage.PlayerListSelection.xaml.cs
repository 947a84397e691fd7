/*
 * Sets up the trade page and lists rostered players. The constructor colors the rows of the page's
 * TableData resource in alternating stripes. CreateRosteredPlayerItemTemplate builds each player
 * row in code and gets its styles from FindStyle, which checks the page resources first and then
 * the application resources. Row bindings read the row's item, but a tap on the player name runs a
 * command on the page's view model. OnItemSelected sends the first newly selected player to the
 * view model, but only until the view model reports that a player has been selected.
 */
using CALMEDOR.Audio;
using CALMEDOR.Communications;
using CALMEDOR.Services;
using CALMEDOR.ViewModels;
using FFImageLoading.Maui;
using Microsoft.Maui.Graphics;
using Syncfusion.Maui.ListView;
using System.Collections.ObjectModel;

namespace CALMEDOR.Pages;

public partial class TradesLandingPage : ContentPage
{
	public TradesLandingPage()
	{
		InitializeComponent();

        // Both stripe variants use this one text color, so only the label and background colors
        // differ between rows.
        Color colorText = Color.FromArgb("#E5E7EB");

        // The page resources must contain TableData as this collection type, or the indexer or the
        // cast throws before any row is styled.
        ObservableCollection<LabelValuePair> tableData = (ObservableCollection<LabelValuePair>)Resources["TableData"];
        for (int i = 0; i < tableData.Count; i++)
        {
            // Odd indexes get the #111827 background and even indexes get #1F2937, so the rows
            // alternate starting with index 0; for example, rows 0, 1 and 2 get #1F2937, #111827
            // and #1F2937.
            if (i % 2 != 0)
            {
                tableData[i].ValueLabelColor = Colors.LightGray;
                tableData[i].ValueLabelBackgroundColor = Color.FromArgb("#111827");
                tableData[i].ValueLabelFontColor = colorText;
            }
            else
            {
                tableData[i].ValueLabelColor = Color.FromArgb("#F3F4F6");
                tableData[i].ValueLabelBackgroundColor = Color.FromArgb("#1F2937");
                tableData[i].ValueLabelFontColor = colorText;
            }
        }
    }

    /// <summary>
    /// Builds the row template that shows one rostered player in the trade list.
    /// </summary>
    private DataTemplate CreateRosteredPlayerItemTemplate()
    {
        // The factory runs for each row it creates, so every row gets its own controls, and the
        // bindings with no source resolve against that row's item.
        return new DataTemplate(() =>
        {
            // The 41-unit row holds the content and the 1-unit row holds the separator. The fixed
            // columns total 47 + 78 + 56 = 181 units, and the star column for the name takes
            // whatever width is left.
            Grid rowGrid = new Grid
            {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.Fill,
                RowSpacing = 1,
                RowDefinitions =
                {
                    new RowDefinition(new GridLength(41)),
                    new RowDefinition(new GridLength(1))
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition(new GridLength(47)),
                    new ColumnDefinition(GridLength.Star),
                    new ColumnDefinition(new GridLength(78)),
                    new ColumnDefinition(new GridLength(56))
                }
            };

            // If loading HeadshotImageUrl fails, the placeholder image is shown instead, so the
            // column is not left empty.
            CachedImage headshotImage = new CachedImage
            {
                Style = FindStyle("PlayerImage"),
                BackgroundColor = Colors.Transparent,
                ErrorPlaceholder = "anonymous_player.png"
            };
            headshotImage.SetBinding(CachedImage.SourceProperty, "HeadshotImageUrl");
            Grid.SetRow(headshotImage, 0);
            Grid.SetColumn(headshotImage, 0);
            rowGrid.Children.Add(headshotImage);

            Grid playerGrid = new Grid
            {
                RowSpacing = 0,
                ColumnSpacing = 0,
                Margin = new Thickness(0, 0, 5, 0),
                ColumnDefinitions =
                {
                    new ColumnDefinition(GridLength.Auto),
                    new ColumnDefinition(GridLength.Auto)
                },
                RowDefinitions =
                {
                    new RowDefinition(new GridLength(20)),
                    new RowDefinition(new GridLength(16))
                }
            };
            Grid.SetRow(playerGrid, 0);
            Grid.SetColumn(playerGrid, 1);

            Label nameLabel = new Label { Style = FindStyle("PlayerCardLink") };
            nameLabel.SetBinding(Label.TextProperty, "FirstInitialAndLastName");
            Grid.SetRow(nameLabel, 0);
            Grid.SetColumn(nameLabel, 0);
            Grid.SetColumnSpan(nameLabel, 4);

            TapGestureRecognizer nameTap = new TapGestureRecognizer();
            // The command binding searches up the tree for an ancestor whose BindingContext is
            // TradesLandingPageViewModel, so the command comes from the page view model rather
            // than from the row item.
            nameTap.SetBinding(TapGestureRecognizer.CommandProperty,
                new Binding("ShowPlayerCardCommand",
                    source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(TradesLandingPageViewModel))));
            // The "." path passes the whole row item as the command parameter.
            nameTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
            nameLabel.GestureRecognizers.Add(nameTap);
            playerGrid.Children.Add(nameLabel);

            HorizontalStackLayout detailsLayout = new HorizontalStackLayout
            {
                Spacing = 0,
                HorizontalOptions = LayoutOptions.Fill
            };
            // The position and team labels are stacked horizontally inside this layout, which sits
            // under the name in row 1 of playerGrid.
            Grid.SetRow(detailsLayout, 1);

            Label positionLabel = new Label { Margin = new Thickness(0, 0, 4, 0) };
            positionLabel.SetBinding(Label.TextProperty, "Position");
            // The style is bound per item, so each row's position label can look different based
            // on its item's value.
            positionLabel.SetBinding(VisualElement.StyleProperty, "PositionColorStyle");
            Grid.SetRow(positionLabel, 1);
            Grid.SetColumn(positionLabel, 0);
            detailsLayout.Children.Add(positionLabel);

            Label teamLabel = new Label { Style = FindStyle("PlayerTeam") };
            teamLabel.SetBinding(Label.TextProperty, "NFLTeam");
            Grid.SetRow(teamLabel, 1);
            Grid.SetColumn(teamLabel, 1);
            detailsLayout.Children.Add(teamLabel);

            playerGrid.Children.Add(detailsLayout);
            rowGrid.Children.Add(playerGrid);

            // This grid has no column definitions, so its two labels stack in one column, with the
            // opponent above the kickoff time.
            Grid opponentGrid = new Grid
            {
                RowSpacing = 0,
                RowDefinitions =
                {
                    new RowDefinition(new GridLength(20)),
                    new RowDefinition(new GridLength(16))
                }
            };
            Grid.SetRow(opponentGrid, 0);
            Grid.SetColumn(opponentGrid, 2);

            Label opponentLabel = new Label { Style = FindStyle("TableOpponent") };
            opponentLabel.SetBinding(Label.TextProperty, "NextGameOpponent");
            Grid.SetRow(opponentLabel, 0);
            opponentGrid.Children.Add(opponentLabel);

            Label kickoffLabel = new Label { Style = FindStyle("TableOppDate") };
            kickoffLabel.SetBinding(Label.TextProperty, "NextGameKickoff");
            Grid.SetRow(kickoffLabel, 1);
            opponentGrid.Children.Add(kickoffLabel);

            rowGrid.Children.Add(opponentGrid);

            Label pointsLabel = new Label { Style = FindStyle("TableData") };
            pointsLabel.SetBinding(Label.TextProperty, "AvgFantasyPoints");
            Grid.SetRow(pointsLabel, 0);
            Grid.SetColumn(pointsLabel, 3);
            rowGrid.Children.Add(pointsLabel);

            Border separator = new Border { Style = FindStyle("TableRowSeparator") };
            Grid.SetRow(separator, 1);
            Grid.SetColumn(separator, 0);
            // The separator spans all four columns so that the line runs across the whole row.
            Grid.SetColumnSpan(separator, 4);
            rowGrid.Children.Add(separator);

            return rowGrid;
        });
    }

    /// <summary>
    /// The page resources are searched first, so a page style overrides an application style with
    /// the same key. It returns null if the key is missing or the value is not a Style. For
    /// example, a key defined only at application level fails the first lookup and is then found by
    /// the second.
    /// </summary>
    private Style? FindStyle(string key)
    {
        // When Application.Current is null, the ?? false treats the second lookup as not found.
        if (Resources.TryGetValue(key, out object value) || (Application.Current?.Resources.TryGetValue(key, out value) ?? false))
        {
            return value as Style;
        }
        return null;
    }

    /// <summary>
    /// Handles selection changes of the SfListView.
    /// </summary>
    /// <remarks>When an item is selected and the BindingContext (TradesLandingPageViewModel) has no player
    /// selected yet, the view model's SelectPlayerCommand is executed with the selected item.</remarks>
    /// <param name="sender">The control that triggered the event, usually the SfListView.</param>
    /// <param name="e">The event data containing details about the item that was selected.</param>
    private void OnItemSelected(object sender, ItemSelectionChangedEventArgs e)
    {
        // Only the first added item is used. On a pure deselection AddedItems is empty, so the
        // result is null and nothing happens.
        RosteredPlayerForTradeViewModel? selectedItem = e.AddedItems?.Count > 0 ? e.AddedItems[0] as RosteredPlayerForTradeViewModel : null;
        // The hard cast assumes the BindingContext is TradesLandingPageViewModel; any other type
        // throws InvalidCastException.
        if (BindingContext != null && ((TradesLandingPageViewModel)BindingContext).PlayerSelected == false)
        {
            if (selectedItem != null)
            {
                ((TradesLandingPageViewModel)BindingContext).SelectPlayerCommand.Execute(selectedItem);
            }
        }
    }
}
