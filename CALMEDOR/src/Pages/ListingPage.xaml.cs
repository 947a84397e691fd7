/*
 * Builds in code a placeholder page whose only content is a label centred in a vertical stack,
 * with no bindings or view model.
 */
namespace CALMEDOR.Pages;

public class ListingPage : ContentPage
{
    public ListingPage()
    {
        Title = "ListingPage";
        Content = new VerticalStackLayout
        {
            Children =
            {
                new Label
                {
                    Text = "Listing Page",
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Center,
                },
            },
        };
    }
}
