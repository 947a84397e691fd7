namespace CALMEDOR.Pages;

public partial class TradeCreationConfirmPage : ContentPage
{
	/// <summary>
	/// View model arrives by constructor injection; page only sets it as binding context.
	/// </summary>
	public TradeCreationConfirmPage(ViewModels.TradeCreationConfirmPageViewModel viewModelArg)
	{
		InitializeComponent();

		// Set after InitializeComponent so bindings resolve against this view model.
		BindingContext = viewModelArg;
	}
}
