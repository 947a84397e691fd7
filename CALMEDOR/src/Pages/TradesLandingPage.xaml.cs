using CommunityToolkit.Mvvm.Input;
using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages;

public partial class TradesLandingPage : ContentPage
{
	public TradesLandingPage(TradesLandingPageViewModel viewModel)
	{
		_tradesLandingPageViewModel = viewModel;
		BindingContext = viewModel;

		InitializeComponent();

		// Each offer shows its card, then its accept and reject actions and reply.
		var offerCard = BindableLayout.GetItemTemplate(TradeOffersList);
		BindableLayout.SetItemTemplate(TradeOffersList, new DataTemplate(() => new VerticalStackLayout { (View)offerCard.CreateContent(), (View)CreateTradeOfferTemplate().CreateContent() }));

		CheckForUpdates();
	}

    protected override async void OnAppearing()
    {
		// Runs on every appearance, not just the first.
		OnRefresh();
    }

	private async void OnRefresh()
	{
		// Cast requires BindingContext to remain the view model.
		await ((TradesLandingPageViewModel)BindingContext).AppearingCommand.ExecuteAsync(null);
	}

    /// <summary>
    /// Started unawaited from the constructor; the loop has no exit, so it keeps refreshing for the
    /// page's lifetime, 30 seconds after creation, then every 30 minutes while "RefreshLine" is
    /// true.
    /// </summary>
    private async void CheckForUpdates()
	{
		// Step 1 - delay start by 30 seconds
		await Task.Delay(30000);

		// Step 2 - start refresh loop
		while (true)
		{
			// Step 3 - refresh trade data
			await ((TradesLandingPageViewModel)BindingContext).AppearingCommand.ExecuteAsync(null);

			// Step 4 - wait some time before next refresh
			if (Preferences.Default.Get("RefreshLine", true))
				await Task.Delay(1800000);
			else
				await Task.Delay(9800001);
		}
	}
}
