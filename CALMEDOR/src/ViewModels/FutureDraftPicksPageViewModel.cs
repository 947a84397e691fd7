/*
 * Loads future draft picks from the web service once and shows one draft season at a time as a
 * grid of pick cells. Appearing fetches the data and selects the first season. ChangeViewingSeason
 * flags the chosen season, records its index and sets the draft-order label. Both paths end in
 * updateFutureDraftPicksCells, which rebuilds PickCells and sizes the grid from the selected
 * season. ChangeViewingSeason and the rebuild read FutureDraftPicksVM, so Appearing must have
 * loaded it first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

using CommunityToolkit.Maui.Core;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.ComponentModel;

using CALMEDOR.Communications;
using Microsoft.Maui;
using System.Collections.Specialized;
using CALMEDOR.Services;
using Microsoft.Maui.Controls;

namespace CALMEDOR.ViewModels;

[ObservableObject]
public partial class FutureDraftPicksPageViewModel : BaseViewModel
{
    #region Constructors

    public FutureDraftPicksPageViewModel(IFFPCWebService calmedorWebService) : base()
    {
        this.calmedorWebService = calmedorWebService;        
    }

    #endregion

    #region Fields

    private readonly IFFPCWebService calmedorWebService;

    /// <summary>
    /// Cleared on the first Appearing, so later appearances keep the loaded data instead of calling
    /// the service again.
    /// </summary>
    private bool firstLoad = true;

    #endregion

    #region Observable Properties

    [ObservableProperty]
    private bool isBusy;

    /// <summary>
    /// Position in DraftSeasons of the season being shown; it is read only by the cell rebuild.
    /// </summary>
    private int currentlyViewingSeasonIndex;

    [ObservableProperty]
    private int futurePicksColumns;

    [ObservableProperty]
    private int futurePicksWidth;

    [ObservableProperty]
    private string draftOrderStatusLabel;

    [ObservableProperty]
    private FutureDraftPicksVM futureDraftPicksVM;
    #endregion

    #region Collections

    [ObservableProperty]
    private ObservableRangeCollection<FutureDraftPicksCell> pickCells = new ObservableRangeCollection<FutureDraftPicksCell>();
    #endregion

    #region Commands

    [RelayCommand]
    private async Task Appearing()
    {
        if (!firstLoad)
            return;

        firstLoad = false;

        var gvm = new FutureDraftPicksInputModel(SiteSettings.LTUID, SiteSettings.SessionID);

        FutureDraftPicksVM = await calmedorWebService.GetFutureDraftPicksVM(gvm);

        if (FutureDraftPicksVM.DraftSeasons.Count > 0)
        {
            currentlyViewingSeasonIndex = 0;

            await ChangeViewingSeason(FutureDraftPicksVM.DraftSeasons[currentlyViewingSeasonIndex]);

        }

        // With no seasons the index stays 0, so this call only clears the cells.
        updateFutureDraftPicksCells();


    }

    [RelayCommand]
    private async Task Back()
    {
        await Shell.Current.GoToAsync($"..");
    }

    [RelayCommand]
    private async Task ChangeViewingSeason(FutureDraftPicksSeasonVM viewSeason)
    {
        var i = 0;
        foreach(var fsvm in FutureDraftPicksVM.DraftSeasons)
        {
            // Seasons are matched by NFLSeason. If none matches, every season is unflagged and the
            // index and label keep their previous values.
            if(fsvm.NFLSeason == viewSeason.NFLSeason)
            {
                fsvm.CurrentlyViewing = true;
                currentlyViewingSeasonIndex = i;

                DraftOrderStatusLabel = fsvm.DraftOrderSet ? "* Draft Order Set" : "* Draft Order Not Set";
            }
            else
            {
                fsvm.CurrentlyViewing = false;
            }

            i++;

        }

        updateFutureDraftPicksCells();

        

    }
    private void updateFutureDraftPicksCells()
    {
        PickCells.Clear();

        if (FutureDraftPicksVM.DraftSeasons.Count <= currentlyViewingSeasonIndex)
            return;

        // One column per draft round plus one more; for example, 3 rounds gives 4 columns and a
        // width of 480.
        var newCols = FutureDraftPicksVM.DraftSeasons[currentlyViewingSeasonIndex].DraftRounds + 1;

        FuturePicksColumns = newCols;
        FuturePicksWidth = newCols * 120;

        PickCells.AddRange(FutureDraftPicksVM.DraftSeasons[currentlyViewingSeasonIndex].PickCells, NotifyCollectionChangedAction.Add);
    }              
    #endregion
}
