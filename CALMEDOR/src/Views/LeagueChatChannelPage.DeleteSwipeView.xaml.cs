/*
 * Builds in code the layout of a swipe-to-delete view for the chat channel page: a 26-by-26 trash
 * icon centered inside a grid that fills its parent, wrapped in an outer grid that is returned.
 */
namespace CALMEDOR.Pages
{
	public partial class LeagueChatChannelPage : ContentPage
	{
		private Grid LoadDataTemplate()
		{
			var deleteImage = new Image
			{
				BackgroundColor = Colors.Transparent,
				HeightRequest = 26,
				WidthRequest = 26,
				Source = (ImageSource)new ImageSourceConverter().ConvertFromInvariantString("icon_trash.png")
			};
			Grid.SetColumn(deleteImage, 0);
			Grid.SetRow(deleteImage, 0);
			// The handler runs each time the icon's binding context is set or changes.
			deleteImage.BindingContextChanged += deleteImage_BindingContextChanged;

			var iconGrid = new Grid
			{
				VerticalOptions = LayoutOptions.Center,
				HorizontalOptions = LayoutOptions.Center
			};
			iconGrid.Children.Add(deleteImage);

			// Fills the available space so the centered icon grid sits in the middle of the swipe
			// area.
			var swipeGrid = new Grid
			{
				HorizontalOptions = LayoutOptions.Fill,
				VerticalOptions = LayoutOptions.Fill
			};
			Grid.SetColumn(swipeGrid, 0);
			swipeGrid.Children.Add(iconGrid);

			var templateGrid = new Grid();
			templateGrid.Children.Add(swipeGrid);
			return templateGrid;
		}
	}
}
