/*
 * Builds, in code, the row template for a list of draft picks that can be added to a trade offer.
 * Each row is a grid with a bound description label and a button on top, and a one-unit separator
 * below. Styles are looked up by key through FindStyle.
 */
using CommunityToolkit.Maui.Core.Extensions;
using CALMEDOR;
using CALMEDOR.Communications;
using CALMEDOR.ViewModels;
using Microsoft.Extensions.Logging;

namespace CALMEDOR.Pages;

public partial class TradeCreationOtherTeamAssetsPage : ContentPage
{
	private DataTemplate CreateDraftPickTemplate()
	{
		return new DataTemplate(() =>
		{
			var grid = new Grid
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
					new ColumnDefinition(GridLength.Star),
					new ColumnDefinition(new GridLength(56))
				}
			};

			var descriptionLabel = new Label
			{
				Style = FindStyle("TableData"),
				HorizontalOptions = LayoutOptions.Start
			};
			descriptionLabel.SetBinding(Label.TextProperty, nameof(DraftPickForTradeViewModel.DraftPickDescription));
			grid.Add(descriptionLabel, 0, 0);

			var addButton = new Button();
			// Each row's binding context is its pick item, so the command comes from the nearest
			// ancestor whose binding context is the page view model.
			addButton.SetBinding(Button.CommandProperty, new Binding(
				nameof(TradeCreationOtherTeamAssetsPageViewModel.AddDraftPickToTradeOfferCommand),
				source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(TradeCreationOtherTeamAssetsPageViewModel))));
			// "." passes the row's whole pick item as the command parameter.
			addButton.SetBinding(Button.CommandParameterProperty, ".");
			addButton.SetBinding(Button.TextProperty, nameof(DraftPickForTradeViewModel.AddDraftPickToTradeOfferButtonLabel));
			addButton.SetBinding(VisualElement.StyleProperty, nameof(DraftPickForTradeViewModel.AddDraftPickToTradeOfferButtonStyle));
			grid.Add(addButton, 1, 0);

			var separator = new Border
			{
				Style = FindStyle("TableRowSeparator")
			};
			// Spanning both columns makes the separator cross the full row width.
			Grid.SetColumnSpan(separator, 2);
			grid.Add(separator, 0, 1);

			return grid;
		});
	}

	private Style FindStyle(string key)
	{
		// A key found here wins even if its value is not a Style; the cast then yields null
		// instead of falling back to application resources.
		if (Resources != null && Resources.TryGetValue(key, out var pageValue))
		{
			return pageValue as Style;
		}

		if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out var appValue))
		{
			return appValue as Style;
		}

		return null;
	}
}
