/*
 * Builds the row template for withdrawal requests on the My Teams page and binds the page to the
 * shared view model. The constructor sets MyTeamsVM.Instance as the binding context. In each row,
 * the label text and the resend button's visibility bind to the row item. Both buttons get their
 * commands from the page's view model and pass the item's AccountTranID. Styles and colours come
 * from FindResource, which checks page resources before application ones.
 */
using CALMEDOR.ViewModels;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	[XamlFilePath("Views\\MyTeamsPage.xaml")]
	public partial class MyTeamsPage : ContentPage
	{
        public MyTeamsPage ()
		{
			InitializeComponent ();
            // Every page built here uses the single MyTeamsVM.Instance as its binding context. The
            // template's command bindings resolve through this, so it must be set for the buttons
            // to have commands.
            BindingContext = MyTeamsVM.Instance;
        }

        /// <summary>
        /// Page-level resources win over application-level ones with the same key. The application
        /// dictionary is consulted only when the page has no entry.
        /// </summary>
        object FindResource(string key) =>
            Resources.TryGetValue(key, out var value) ? value : Application.Current.Resources[key];

        DataTemplate LoadDataTemplate() =>
            new DataTemplate(
                () =>
                {
                    // Row 0 takes all remaining height for the content. Row 1 is a fixed one-unit
                    // strip for the separator frame.
                    var outerGrid = new Grid
                    {
                        RowDefinitions =
                        {
                            new RowDefinition { Height = new GridLength(1, GridUnitType.Star) },
                            new RowDefinition { Height = new GridLength(1) }
                        }
                    };

                    // The first column stretches for the label and info icon. The second is fixed
                    // at 140 units, so the resend button sits at the same place in every row.
                    var innerGrid = new Grid
                    {
                        ColumnSpacing = 0,
                        ColumnDefinitions =
                        {
                            new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                            new ColumnDefinition { Width = new GridLength(140) }
                        }
                    };
                    Grid.SetRow(innerGrid, 0);

                    var withdrawalLabel = new Label
                    {
                        TextColor = Color.Black,
                        Padding=new Thickness(5,6,0,0),
                        VerticalOptions=LayoutOptions.Center,
                        FontSize=15,
                        HorizontalOptions=LayoutOptions.Start,
                        HorizontalTextAlignment=TextAlignment.Start
                    };
                    withdrawalLabel.SetBinding(Label.TextProperty, "WithdrawalLabelForMyTeams");

                    var infoButton = new ImageButton
                    {
                        Source="info_icon.gif",
                        HorizontalOptions = LayoutOptions.Start,
                        VerticalOptions = LayoutOptions.Center,
                        BackgroundColor=Color.Transparent,
                        Margin=new Thickness(4,5,0,3)
                    };
                    // With source: this, the path resolves against the page rather than the row
                    // item, reaching the view model's command. The parameter on the next line
                    // still comes from the item.
                    infoButton.SetBinding(ImageButton.CommandProperty, new Binding("BindingContext.ShowWithdrawalRequestStatusInfoCommand", BindingMode.OneWay, source: this));
                    infoButton.SetBinding(ImageButton.CommandParameterProperty, "AccountTranID");

                    var innerStackLayout = new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        Spacing = 0,
                        HorizontalOptions = LayoutOptions.Start,
                        Children =
                        {
                            withdrawalLabel,
                            infoButton
                        }
                    };

                    innerGrid.Children.Add(innerStackLayout);

                    var resendButton = new Button
                    {
                        Text = "Resend Email",
                        Style = (Style)FindResource("ActionButton"),
                        Padding=new Thickness(5,0),
                        Margin=new Thickness(0,0,8,0),
                        HorizontalOptions=LayoutOptions.End,
                        VerticalOptions=LayoutOptions.Center
                    };
                    // Column 1 is the fixed 140-unit column.
                    Grid.SetColumn(resendButton, 1);
                    resendButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.ResendWithdrawalRequestConfirmationEmailCommand", BindingMode.OneWay, source: this));
                    resendButton.SetBinding(Button.CommandParameterProperty, "AccountTranID");
                    // When the item's flag is false the button is hidden, but its 140-unit column
                    // still keeps its width.
                    resendButton.SetBinding(VisualElement.IsVisibleProperty, "ShowResendConfirmationEmailButton");

                    innerGrid.Children.Add(resendButton);

                    outerGrid.Children.Add(innerGrid);

                    // This Frame fills the one-unit bottom row and shows as a Blue4 line under
                    // each row.
                    var footerGrid = new Frame
                    {
                        BackgroundColor = (Color)FindResource("Blue4")
                    };
                    Grid.SetRow(footerGrid, 1);

                    outerGrid.Children.Add(footerGrid);

                    // The outer grid is the root view created for each item the template renders.
                    return outerGrid;
                });
    }
}
