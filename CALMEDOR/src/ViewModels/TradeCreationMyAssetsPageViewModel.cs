/*
 * Backs the trade-creation step where the user picks players and draft picks from their own team.
 * The trade offer arrives as a serialized string query parameter. On appearing, the page loads the
 * team's roster and picks from the web service, rebuilds the offer from that string and flags the
 * assets already in the offer. The toggle commands add or remove an asset and keep its
 * AddedToTrade flag in step with the offer. Back and Next pass the offer's current serialized form
 * on in the navigation query, and doNotRefresh lets a return from a player card skip the reload.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;
using System;
using System.Threading.Tasks;

namespace CALMEDOR.ViewModels;

[QueryProperty(nameof(TradeOfferSerialized), nameof(TradeOfferSerialized))]
[INotifyPropertyChanged]
public partial class TradeCreationMyAssetsPageViewModel : BaseViewModel
{
    /// <summary>
    /// Filled by Shell from the query parameter of the same name; Refresh parses it into
    /// CurrentTradeOffer, so it must be set before Appearing runs.
    /// </summary>
    public string TradeOfferSerialized { get; set; } = null;

    /// <summary>
    /// One-shot flag: ShowPlayerCard sets it, and the next Appearing clears it and returns early,
    /// keeping in-memory selections instead of rebuilding them from TradeOfferSerialized.
    /// </summary>
    public bool doNotRefresh = false;

    private readonly IFFPCWebService calmedorWebService;

    [ObservableProperty]
    NewTradeViewModelForMobile myTradeInfoVM = null;
    [ObservableProperty]
    TradeOfferViewModelForMobile currentTradeOffer = null;

    public TradeCreationMyAssetsPageViewModel(IFFPCWebService calmedorWebService) 
    {
        this.calmedorWebService = calmedorWebService;
    }

    [RelayCommand]
    async Task Appearing()
    {
        try
        {
            if (doNotRefresh)
            {
                doNotRefresh = false;
                return;
            }

            // Roster and picks are fetched fresh on each full appearance, so their AddedToTrade
            // flags are marked again only by Refresh.
            MyTradeInfoVM = await calmedorWebService.GetInitiatingTeamInfoForNewTrade(new(SiteSettings.LeagueID, SiteSettings.TeamID));

            await Refresh();
        }
        catch (Exception ex)
        {
            // A failure in the fetch or in rebuilding the offer shows this alert and pops back one
            // page.
            await Shell.Current.DisplayAlert("Error", "Unable to load your team's assets. Please try again.", "OK");
            await Shell.Current.GoToAsync("..");
        }
    }

    private async Task Refresh()
    {
        // Rebuilding from the query string replaces any earlier CurrentTradeOffer; ViewingTeamID
        // tells the offer which side is the user's team.
        CurrentTradeOffer = new TradeOfferViewModelForMobile(TradeOfferSerialized)
        {
            ViewingTeamID = SiteSettings.TeamID
        };

        foreach (var tp in CurrentTradeOffer.PlayersInTrade)
        {
            // Players in the trade who are not on this roster find no match and are skipped.
            var rosterPlayerInTrade = MyTradeInfoVM.InitiatingTeamRoster.Find(x => {  return x.PlayerID == tp.PlayerID; });
            if (rosterPlayerInTrade != null)
            {
                rosterPlayerInTrade.AddedToTrade = true;
            }
        }

        foreach (var tdp in CurrentTradeOffer.DraftPicksInTrade)
        {
            // Picks are matched by SerializedIdentifier, since the offer and the team assets hold
            // separate instances.
            var tdpInTeamAssets = MyTradeInfoVM.InitiatingTeamDraftPicks.Find(x => { return x.SerializedIdentifier == tdp.SerializedIdentifier; });
            if (tdpInTeamAssets != null)
            {
                tdpInTeamAssets.AddedToTrade = true;
            }
        }
    }

    [RelayCommand]
    async Task AddPlayerToTradeOffer(RosteredPlayerForTradeViewModel player)
    {
        if (player == null)
        {
            return;
        }

        // Only players on the user's roster can be toggled; any other PlayerID leaves the offer
        // unchanged.
        var playerOnRoster = MyTradeInfoVM.InitiatingTeamRoster.Find(rp => { return rp.PlayerID == player.PlayerID; });
        if (playerOnRoster == null) { return; }

        // Choosing the same player twice restores the offer; RemoveAll drops every entry with that
        // PlayerID.
        if (CurrentTradeOffer.PlayersOfferedByUsersTeam.Exists(p => { return p.PlayerID == player.PlayerID; }))
        {
            // Remove the player already exists.
            playerOnRoster.AddedToTrade = false;
            CurrentTradeOffer.PlayersOfferedByUsersTeam.RemoveAll(x => { return x.PlayerID == playerOnRoster.PlayerID; });
        }
        else
        {
            // Player does not already exist.
            playerOnRoster.AddedToTrade = true;
            // The passed-in item is added to the offer, while the flag is set on the roster entry
            // found above.
            CurrentTradeOffer.PlayersOfferedByUsersTeam.Add(player);
        }
    }

    [RelayCommand]
    async Task AddDraftPickToTradeOffer(DraftPickForTradeViewModel draftPick)
    {
        if (draftPick == null)
        {
            return;
        }

        var draftPickInTeamAssets = MyTradeInfoVM.InitiatingTeamDraftPicks.Find(dp => { return dp.SerializedIdentifier == draftPick.SerializedIdentifier; });
        if (draftPickInTeamAssets == null) { return; }

        // Same toggle as for players, keyed on SerializedIdentifier instead of PlayerID.
        if (CurrentTradeOffer.DraftPicksOfferedByUsersTeam.Exists(p => { return p.SerializedIdentifier == draftPick.SerializedIdentifier; }))
        {
            // Remove the draft pick, it already exists.
            draftPickInTeamAssets.AddedToTrade = false;
            CurrentTradeOffer.DraftPicksOfferedByUsersTeam.RemoveAll(x => { return x.SerializedIdentifier == draftPickInTeamAssets.SerializedIdentifier; });
        }
        else
        {
            // Draft pick does not already exist.
            draftPickInTeamAssets.AddedToTrade = true;
            CurrentTradeOffer.DraftPicksOfferedByUsersTeam.Add(draftPick);
        }
    }


    [RelayCommand]
    async Task Back()
    {
        // Re-serializing the offer hands the previous page the current selections.
        string backPath = $"..?{nameof(this.TradeOfferSerialized)}={this.CurrentTradeOffer.TradeOfferSerialized}";

        await Shell.Current.GoToAsync(backPath);
    }

    [RelayCommand]
    async Task Next()
    {
        if (AllowTransitionToMyAssetsPage())
        {
            string nextPath = "tradecreationconfirmpage" + $"?{nameof(this.TradeOfferSerialized)}={this.CurrentTradeOffer.TradeOfferSerialized}";

            await Shell.Current.GoToAsync(nextPath);
        }
    }

    private bool AllowTransitionToMyAssetsPage()
    {
        return true;
    }

    [RelayCommand]
    async Task ShowPlayerCard(RosteredPlayerForTradeViewModel playerSelected)
    {
        if (playerSelected == null)
        {
            return;
        }
        // Set before navigating so the return from the player card does not reload and lose the
        // current selections.
        this.doNotRefresh = true;

        string loadPlayerCardPage = $"playercardpage?SourcePageID=1&{nameof(SiteSettings.LeagueID)}={SiteSettings.LeagueID}&{nameof(playerSelected.PlayerID)}={playerSelected.PlayerID}";

        await Shell.Current.GoToAsync(loadPlayerCardPage);
    }
}
