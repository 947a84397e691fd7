/*
 * Builds the XAML page and binds it to the supplied view model.
 */
using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages;

public partial class TradeCreationConfirmPage : ContentPage {
	public TradeCreationConfirmPage(TradeCreationConfirmPageViewModel tradeCreationConfirmPageViewModel) {
		InitializeComponent();
		// Bindings declared in XAML resolve against this object.
		this.BindingContext = tradeCreationConfirmPageViewModel;
	}
}
