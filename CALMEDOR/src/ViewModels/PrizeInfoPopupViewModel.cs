/*
 * Backs a popup that loads prize details for one league when it appears and closes itself through
 * Mopups. The caller must set LobbyLeague before the Appearing command runs, because its LeagueID
 * is what gets sent to the web service.
 */
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;
using Mopups.Services;
using Application = Microsoft.Maui.Controls.Application;

namespace CALMEDOR.ViewModels;

public partial class PrizeInfoPopupViewModel : ObservableObject
{
    [ObservableProperty]
    public DraftLobbyLeague lobbyLeague;

    [ObservableProperty]
    private string prizeDetails = String.Empty;

    private readonly IFFPCWebService calmedorWebService;
    
    public PrizeInfoPopupViewModel(IFFPCWebService calmedorWebService)
    {
        this.calmedorWebService = calmedorWebService;
    }

    [RelayCommand]
    async Task Appearing()
    {
        var inputModel = new PrizeInfoInputModel(LobbyLeague.LeagueID);
        // The response's Data is turned into display text with ToString; setting PrizeDetails
        // raises change notification.
        PrizeDetails = (await calmedorWebService.GetPrizeIconInfoForLeague(inputModel)).Data.ToString();
    }

    [RelayCommand]
    async Task Close()
    {
       // Pops the topmost popup on the stack, with animation.
       await MopupService.Instance.PopAsync(true);
    }
}
