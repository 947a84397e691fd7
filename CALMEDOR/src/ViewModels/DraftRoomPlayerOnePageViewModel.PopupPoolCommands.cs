/*
 * Holds the player-pool, roster, draft-history and theme-color bindings of the PlayerOne draft
 * room page, together with its commands. Each position filter command sets PlayersMenuImageSource
 * to an image name and calls FilterBySearch, which rebuilds FilteredPlayerPoolCollection from
 * DraftRoomMobileVM.CALMEDORPlayerPoolCollection using that name and SearchString.
 * ShowAvailablePlayersPanel runs the same filter and then, when the current pick is this user's,
 * drops the players listed in this round's pick list. The other commands navigate through Shell,
 * show alerts, open the draft order popup once, or send a start message through
 * MobileDataSync.SendToComputer.
 */
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Mopups.Services;

namespace CALMEDOR.ViewModels;

[QueryProperty(nameof(LTUID), "LTUID")]
public partial class DraftRoomPlayerOnePageViewModel : BaseViewModel
{
    [ObservableProperty]
    Style teamNameLabelStyle;

    [ObservableProperty]
    Style teamNameLabelSmallStyle;

    [ObservableProperty]
    Services.ObservableRangeCollection<Communications.DraftRankedPlayerViewModel>
            filteredPlayerPoolCollection;

    [ObservableProperty]
    ObservableCollection<Communications.DraftRoomMobileVM_DraftedPlayer> teamRosterCollection;

    [ObservableProperty]
    ObservableCollection<Communications.DraftPickForMobile> draftHistoryCollection;

    [ObservableProperty]
    ObservableCollection<Communications.RosterPositionDrafted> teamRosterPositionSummaryCollection;

    [ObservableProperty]
    Color themeColor1;

    [ObservableProperty]
    Color themeColor2;

    [ObservableProperty]
    Color themeColor3;

    [ObservableProperty]
    Color themeColor4;

    #region Helpers

    [RelayCommand]
    async Task ShowSettings()
    {
        // The route comes from NavParameters.GetLTUIDString, built from the settings page name and
        // this page's LTUID.
        await Shell.Current.GoToAsync(Services.NavParameters.GetLTUIDString("DraftRoomSettings", LTUID));
    }

    [RelayCommand]
    async Task ShowDraftSpeedSettingPopup()
    {
        NotImplemented();
    }

    [RelayCommand]
    async Task ShowDraftOrderPopup()
    {
        // The popup work is queued to the main thread, so the command returns before the popup is
        // pushed.
        MainThread.BeginInvokeOnMainThread(() =>
        {
            // The popup stack is matched by type name suffix, which finds any open
            // DraftOrderPopup.
            var viewModel = Mopups.Services.MopupService.Instance.PopupStack.
                Where(n => n.GetType().ToString().EndsWith("DraftOrderPopup")).FirstOrDefault();

            // An open draft order popup is reused, so repeated taps never stack a second copy.
            if (viewModel != null)
                return;

            Communications.MobileDataSync.MRLogThis("DraftRoomPlayerOnePageViewModel", "ShowDraftOrderPopup");

            // The callback given to the popup runs ShowAvailablePlayersPanel, which rebuilds the
            // available player list.
            MopupService.Instance.PushAsync(new Views.DraftOrderPopup(
                new DraftOrderPopupViewModel(),
                    () => { ShowAvailablePlayersPanelCommand.Execute(true); }

                ));

        });
    }

    [RelayCommand]
    async Task TurnOffAutoDraft()
    {
        await Shell.Current.DisplayAlert("Oops!", "Can only be turned off from the 'Browser' version.", "OK");
    }

    [RelayCommand]
    async Task StartDraft()
    {
        // The message is the command name, the separator "[~*~]", then the LTUID in braces; for
        // LTUID "abc" it ends "LTUID:{abc}".
        var response = await Communications.MobileDataSync.SendToComputer(
                              "FROMMOBILE_StartAutoPick:FROMMOBILE[~*~]" +
                              "LTUID:{" + this.LTUID + "}"
                              );
    }

    #endregion

    #region Commands

    /// <summary>
    /// This is the current round's pick list when the pick is this user's, and null otherwise.
    /// ShowAvailablePlayersPanel sets it again on each run.
    /// </summary>
    private Communications.DraftRoomTeamVM_DraftPickList LocalDraftPickList = null;

    [RelayCommand]
    void ShowAvailablePlayersPanel()
    {
        // When it is not this user's pick, no players are excluded and both pick tabs go back to
        // white.
        if(Communications.DraftRoomMobileVM.CurrentPickIsMine == false)
        {
            LocalDraftPickList = null;

            PageTabViewModel.TabCollectionPicks[0].Color1 = PageTabViewModel.TabWhiteColor1;
            PageTabViewModel.TabCollectionPicks[1].Color1 = PageTabViewModel.TabWhiteColor1;
        
        }
        else
        {
            // This needs an entry in MasterUserList with this LTUID; its CurrentRound selects the
            // pick list. A round without a list leaves LocalDraftPickList null.
            int draftRound = Communications.DraftRoom.MasterUserList
                                        .Where(n => n.LTUID == this.LTUID)
                                        .FirstOrDefault().CurrentRound;

            LocalDraftPickList = Communications.DraftRoomMobileVM.DraftPickLists
                                            .Where(n => n.RoundNo == draftRound)
                                            .FirstOrDefault();

            // Red pick tabs show that it is this user's turn.
            PageTabViewModel.TabCollectionPicks[0].Color1 = System.Drawing.Color.Red;
            PageTabViewModel.TabCollectionPicks[1].Color1 = System.Drawing.Color.Red;

        }

        // The pool is filtered by position and search first, so the exclusions below act on the
        // filtered list.
        FilterBySearch();

        // PlayerIDsList holds comma-separated IDs after the first "~". For example, "x~101,205"
        // gives PlayerIDs [101, 205], while "x~" or a string with no "~" gives an empty list.
        if (LocalDraftPickList != null && 
            LocalDraftPickList.PlayerIDsList.Split("~").Length > 1 && 
            LocalDraftPickList.PlayerIDsList.Split("~")[1] != "")
            LocalDraftPickList.PlayerIDs = 
                LocalDraftPickList.PlayerIDsList.Split("~")[1].Split(",")
                    .Select(n => int.Parse(n)).ToList();
        else
        {
            // An empty list makes the Where below keep every player.
            if(LocalDraftPickList != null) LocalDraftPickList.PlayerIDs = new List<int>();
        }

        // Players whose VM.ID is in PlayerIDs are removed. None of the players left is in the
        // list, so the descending key is the same for all of them and the result ends up in
        // ascending DraftRank order.
        FilteredPlayerPoolCollection = new Services.ObservableRangeCollection<Communications.DraftRankedPlayerViewModel>(
            FilteredPlayerPoolCollection
                .Where(n => LocalDraftPickList == null || LocalDraftPickList.PlayerIDs == null || LocalDraftPickList.PlayerIDs.Count == 0 || LocalDraftPickList.PlayerIDs.Contains(n.VM.ID) == false)
                .OrderByDescending(n => LocalDraftPickList != null && LocalDraftPickList.PlayerIDs != null && LocalDraftPickList.PlayerIDs.Count > 0 && LocalDraftPickList.PlayerIDs.Contains(n.VM.ID))
                .ThenBy(n => n.VM.DraftRank)
                .ToList()
        );
    }

    [RelayCommand]
    void FilterByQB()
    {
        // Each filter command stores only an image name. FilterBySearch reads the position code
        // out of that name, so the names must keep these codes.
        PlayersMenuImageSource = "qb.png";
        FilterBySearch();
    }
    [RelayCommand]
    void FilterByRB()
    {
        PlayersMenuImageSource = "rb.png";
        FilterBySearch();
    }
    [RelayCommand]
    void FilterByWR()
    {
        PlayersMenuImageSource = "wr.png";
        FilterBySearch();
    }
    [RelayCommand]
    void FilterByTE()
    {
        PlayersMenuImageSource = "te.png";
        FilterBySearch();
    }
    [RelayCommand]
    void FilterByFlex()
    {
        PlayersMenuImageSource = "flex.png";
        FilterBySearch();
    }
    [RelayCommand]
    void FilterByK()
    {
        PlayersMenuImageSource = "k.png";
        FilterBySearch();
    }
    [RelayCommand]
    void FilterByDST()
    {
        PlayersMenuImageSource = "dst.png";
        FilterBySearch();
    }
    [RelayCommand]
    void FilterByRookies()
    {
        PlayersMenuImageSource = "rook.png";
        FilterBySearch();
    }
    [RelayCommand]
    void FilterBySearch()
    {
        // Each clause holds unless its code appears in the image name. With "flex.png" only the
        // flex clause applies and keeps exact RB, WR and TE. "rook.png" contains "k", so the K
        // clause is exempted when "rook" is present. Each call rebuilds from the full pool, not
        // from the current list.
        FilteredPlayerPoolCollection = new Services.ObservableRangeCollection<Communications.DraftRankedPlayerViewModel>(
            Communications.DraftRoomMobileVM.CALMEDORPlayerPoolCollection
                .Where(p =>
                    (PlayersMenuImageSource.ToString().Contains("dst") == false || p.Position.Contains("DST")) &&
                    (PlayersMenuImageSource.ToString().Contains("qb") == false || p.Position.Contains("QB")) &&
                    (PlayersMenuImageSource.ToString().Contains("rb") == false || p.Position.Contains("RB")) &&
                    (PlayersMenuImageSource.ToString().Contains("wr") == false || p.Position.Contains("WR")) &&
                    (PlayersMenuImageSource.ToString().Contains("te") == false || p.Position.Contains("TE")) &&
                    (PlayersMenuImageSource.ToString().Contains("flex") == false || p.Position == "RB" || p.Position == "WR" || p.Position == "TE") &&
                    (PlayersMenuImageSource.ToString().Contains("k") == false || PlayersMenuImageSource.ToString().Contains("rook") || p.Position.Contains("K")) &&
                    (PlayersMenuImageSource.ToString().Contains("rook") == false || p.IsRookie == "Y") &&
                    (string.IsNullOrEmpty(SearchString) || p.CALMEDORFullName.ToLower().Contains(SearchString) || p.CALMEDORTeam.ToLower().Contains(SearchString))
                )
                .ToList()
        );
    }
    [RelayCommand]
    void SearchPlayers()
    {
        FilterBySearch();
    }

    /// <summary>
    /// This is always lowercase or empty, and it is matched against lowercased player names and
    /// teams in FilterBySearch.
    /// </summary>
    private string SearchString = "";

    [RelayCommand]
    void SearchPlayersTextChanged()
    {
        // When TestForText() returns true the term is the lowercased SearchTextBox; otherwise it
        // becomes empty, which turns off the name and team filter.
        SearchString = TestForText() == true ? SearchTextBox.ToLower() : "";
        FilterBySearch();
    }

    [RelayCommand]
    async Task AvailablePlayerAction(Communications.DraftRankedPlayerViewModel viewModel)
    {
        await Shell.Current.DisplayAlert("AvailablePlayerAction",
            (viewModel != null ? viewModel.VM.CALMEDORFullName : "null"),
            "OK", "Cancel");
    }

    [RelayCommand]
    async Task ShowPlayerCard(Communications.DraftRankedPlayerViewModel viewModel)
    {
        // Without a player there is nothing to show, so the command does nothing.
        if (viewModel == null) return;

        // The card route takes the player's RealCALMEDOR_ID and SportsDataContentID as query
        // values.
        string navString = $"ShowPlayerCardEx?ffpcid={viewModel.VM.RealCALMEDOR_ID}&sportsdatacontentid={viewModel.VM.SportsDataContentID}";
        await Shell.Current.GoToAsync(navString);
    }

    [RelayCommand]
    async Task ShowPlayerStatsSection(Communications.DraftRankedPlayerViewModel viewModel)
    {
        await Shell.Current.DisplayAlert("ShowPlayerCard",
            (viewModel != null ? viewModel.VM.CALMEDORFullName : "null"),
            "OK", "Cancel");
    }

    [RelayCommand]
    async Task SortByColumn(string columnHeader)
    {
        NotImplemented();
    }

    #endregion

    #region Data Interactions

    #endregion

    #region Public Methods

    #endregion
}
