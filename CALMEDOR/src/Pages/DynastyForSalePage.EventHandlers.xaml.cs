/*
 * Code-behind for a page that browses players for sale, with every handler reading and writing the
 * shared DynastyForSaleViewModel singleton. Resizing splits two player grid rows by the page's
 * Orientation, and orientation radio buttons set the list template's layout. When a CollectionView
 * selection changes, the drop-down grid takes on that view's binding context. The player popup
 * button shows a loading popup and then takes one of two paths. It either runs the view model's
 * position and last-name search, or fetches up to twelve pages from a player-pool endpoint picked
 * by three filters and sends a search or refresh message.
 */
using CommunityToolkit.Maui.Extensions;
using CommunityToolkit.Mvvm.Messaging;
using CommunityToolkit.Mvvm.Messaging.Messages;
using CALMEDOR.Communications;
using CALMEDOR.Helpers;
using CALMEDOR.Messages;
using CALMEDOR.Popups;
using CALMEDOR.Resx;
using CALMEDOR.Services;
using CALMEDOR.ViewModels;
using System.Timers;

namespace CALMEDOR.Pages;

public partial class DynastyForSalePage : ContentPage
{
    public DynastyForSalePage()
    {      
        InitializeComponent();
        // The singleton is used here, so filters and search state outlive any one page instance.
        this.BindingContext = DynastyForSaleViewModel.Instance;
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();


    }

    protected override void OnSizeAllocated(double width, double height)
    {
        base.OnSizeAllocated(width, height);      
        if (Orientation == StackOrientation.Vertical)
        {
            // Vertical gives the first row two thirds: a height of 900 yields rows of 600 and 300.
            // Horizontal swaps these shares.
            this.PlayerGridRow0.Height = new GridLength(height * 2 / 3);
            this.PlayerGridRow1.Height = new GridLength(height * 1 / 3);
        }
        else
        {
            this.PlayerGridRow0.Height = new GridLength(height / 3);
            this.PlayerGridRow1.Height = new GridLength(height * 2 / 3);
        }
        Console.WriteLine($"Rows [{this.PlayerGridRow0.Height}] [{this.PlayerGridRow1.Height}] [{this.DynastyBankTotalRow.Height}]  [{this.DynastyPositionPriorityRow.Height}]");
    }

    private void OnBackButtonClicked(object sender, EventArgs e)
    {
        // Pops the top modal of the app's main page without awaiting it.
        App.Current!.MainPage!.Navigation.PopModalAsync();
    }

    private void OnForSaleSelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        CollectionView? cv = sender as CollectionView;
        // This passes the CollectionView's own binding context, not the selected item. Any other
        // sender passes null.
        Microsoft.Maui.Controls.BindableObject.SetInheritedBindingContext(this.DropDownPlayerGrid, cv?.BindingContext);
    }

    private async void OnPlayerPopupButtonClicked(object sender, EventArgs e)
    {
        LoadingViewPopup.ShowLoadingPopup();
        await Task.Delay(200);
        // This search-only path hides the popup and returns without sending any message.
        if (DynastyForSaleViewModel.Instance.ForSaleOrRookieSearchOnly == true)
        {
            await DynastyForSaleViewModel.Instance.SearchForPlayerWithPositionAndLastName();
            LoadingViewPopup.HideLoadingPopup();
            return;
        }
        int count = 0;
        // Pages are fetched when SearchForX is false, or when the search text has at least three
        // characters. With SearchForX true and text "Sm", fetching is skipped but SearchForPlayer
        // is still sent.
        if (DynastyForSaleViewModel.Instance.SearchForX == false || (string.IsNullOrEmpty(DynastyForSaleViewModel.Instance.SearchText) == false && DynastyForSaleViewModel.Instance.SearchText.Length >= 3))
        {
            // The twelve pages, 0 to 11, are requested one after another, each awaited.
            foreach (int page in Enumerable.Range(0, 12))
            {
                // The first element is true only when the owner filter's FirstName is "[All
                // Dynasty Teams]". A null filter gives false, which picks a team endpoint with
                // teamId 0. A draft filter of 0 picks the unfiltered endpoints; any other value is
                // passed to the draft-pick endpoints.
                var endpoint = (OwnerTeamFilter: DynastyForSaleViewModel.Instance.OwnerTeamFilter?.FirstName == "[All Dynasty Teams]", IncludeNonDynastyForSale: DynastyForSaleViewModel.Instance.IncludeNonDynastyForSale == true, DynastyForSaleViewModel.Instance.OverallPickDraftYearFilter);
                switch (endpoint)
                {
                    case (OwnerTeamFilter: true, IncludeNonDynastyForSale: true, 0):
                        // A missing Data or Players counts as zero.
                        count += (await APIHelper.GetFullPlayerPoolAsync(page)).Data?.Players?.Count() ?? 0;
                        break;
                    case (OwnerTeamFilter: true, IncludeNonDynastyForSale: true, not 0):
                        count += (await APIHelper.GetFullPlayerPoolFilteredByDraftPickPageNumberAsync(DynastyForSaleViewModel.Instance.OverallPickDraftYearFilter.Value, page)).Data?.Players?.Count() ?? 0;
                        break;
                    case (OwnerTeamFilter: true, IncludeNonDynastyForSale: not true, 0):
                        count += (await APIHelper.GetFullPlayerPoolListedForSaleAsync(page)).Data?.Players?.Count() ?? 0;
                        break;
                    case (OwnerTeamFilter: true, IncludeNonDynastyForSale: not true, not 0):
                        count += (await APIHelper.GetFullPlayerPoolListedForSaleFilteredByDraftPickPageNumberAsync(DynastyForSaleViewModel.Instance.OverallPickDraftYearFilter.Value, page)).Data?.Players?.Count() ?? 0;
                        break;
                    case (OwnerTeamFilter: not true, IncludeNonDynastyForSale: true, 0):
                        count += (await APIHelper.GetFullTeamPlayerPoolAsync(page, teamId: DynastyForSaleViewModel.Instance.OwnerTeamFilter?.Id ?? 0)).Data?.Players?.Count() ?? 0;
                        break;
                    case (OwnerTeamFilter: not true, IncludeNonDynastyForSale: true, not 0):
                        count += (await APIHelper.GetFullTeamPlayerPoolFilteredByDraftPickPageNumberAsync(DynastyForSaleViewModel.Instance.OverallPickDraftYearFilter.Value, page, teamId: DynastyForSaleViewModel.Instance.OwnerTeamFilter?.Id ?? 0)).Data?.Players?.Count() ?? 0;
                        break;
                    case (OwnerTeamFilter: not true, IncludeNonDynastyForSale: not true, 0):
                        count += (await APIHelper.GetFullTeamPlayerPoolListedForSaleAsync(page, teamId: DynastyForSaleViewModel.Instance.OwnerTeamFilter?.Id ?? 0)).Data?.Players?.Count() ?? 0;
                        break;
                    case (OwnerTeamFilter: not true, IncludeNonDynastyForSale: not true, not 0):
                        // This endpoint takes the draft filter, the team id and then the page,
                        // unlike the others.
                        count += (await APIHelper.GetFullPlayerPoolListedForSaleFilteredByDraftPickPageNumberAndTeamNumberAsync(DynastyForSaleViewModel.Instance.OverallPickDraftYearFilter.Value, DynastyForSaleViewModel.Instance.OwnerTeamFilter?.Id ?? 0, page)).Data?.Players?.Count() ?? 0;
                        break;
                    default:
                        count += (await APIHelper.GetFullPlayerPoolAsync(page)).Data?.Players?.Count() ?? 0;
                        break;
                }
            }
        }
        // Awaiting the sent message means the loading popup closes only after it completes.
        if (DynastyForSaleViewModel.Instance.SearchForX == true)
        {
            await WeakReferenceMessenger.Default.Send(new SearchForPlayer(this, new EventArgs()));
        }
        else
        {
            await WeakReferenceMessenger.Default.Send(new RefreshDataView(this, new EventArgs()));
        }
        LoadingViewPopup.HideLoadingPopup();   
    }

    private void OnOrientationChanged(object sender, EventArgs e)
    {
        switch(sender)
        {
            case RadioButton radioButton:
                // A null Value falls back to Horizontal. The value's text must parse as a
                // StackOrientation name such as "Vertical". If it does not, the template keeps its
                // current orientation, and senders that are not RadioButtons are ignored.
                if (Enum.TryParse(typeof(StackOrientation), (radioButton.Value ?? StackOrientation.Horizontal).ToString(), out object? result) == true
                    && result is StackOrientation stackOrientation)
                {
                    this.AvailablePlayerListDataTemplate.Orientation = stackOrientation;
                }
                break;
        }
    }
}
