/*
 * Backs a page where the user picks rostered players to drop as part of a bid group and ranks
 * those drops by priority. On appearing it parses the bid group from the Shell query string,
 * fetches player details and the team's FAAB state from the web service, then Refresh rebuilds the
 * group and marks matching roster players as already added. Each edit command builds a deep copy,
 * re-sorts it by priority and reassigns CurrentBidGroup, so the change notification fires and
 * DropPlayerSet is re-evaluated. The doNotRefresh flag lets a return from the player card skip
 * reloading, which keeps unsaved edits. SaveBidGroup posts the current group and either navigates
 * to the landing page or shows the server message in a toast.
 */
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Maui.Core;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;
using System.Collections.ObjectModel;


namespace CALMEDOR.ViewModels;

[QueryProperty("BidGroupSerialized", "BidGroupSerialized")]
[INotifyPropertyChanged]
public partial class BidGroupsDropPlayerPageViewModel :  BaseViewModel
{
    readonly IFFPCWebService calmedorWebService;

    /// <summary>
    /// One-shot flag: ShowPlayerCard sets it, and the next AppearingAsync clears it and returns
    /// without reloading.
    /// </summary>
    public bool doNotRefresh = false;

    public BidGroupsDropPlayerPageViewModel(IFFPCWebService calmedorWebService)
    {
       this.calmedorWebService = calmedorWebService;
    }

    /// <summary>
    /// Filled by Shell from the "BidGroupSerialized" query parameter and parsed again by the
    /// BidGroup constructor in both AppearingAsync and Refresh.
    /// </summary>
    public string BidGroupSerialized { get; set; }

    [ObservableProperty]
    ObservableCollection<FAABRosteredPlayer> roster = new();

    [ObservableProperty]
    FAABStateForLeagueTeam fAABStateVM;

    [NotifyPropertyChangedFor(nameof(DropPlayerSet))]
    [ObservableProperty]
    BidGroup currentBidGroup;

    /// <summary>
    /// True only when a group is loaded and it holds at least one drop player; the UI is told of
    /// the change only when CurrentBidGroup itself is reassigned, not when its list is mutated.
    /// </summary>
    public bool DropPlayerSet
    {
        get
        {
            if (CurrentBidGroup == null)
            {
                return false;
            }

            return CurrentBidGroup.BidGroupDropPlayers.Count > 0;
        }
    }



    [ObservableProperty]
    string validationMessage = string.Empty;

    #region Commands

    [RelayCommand]
    async Task AppearingAsync()
    {
        try
        {

            if (doNotRefresh)
            {
                doNotRefresh = false;
                return;
            }

            // The group is rebuilt from the query string on every appearance, so earlier in-memory
            // edits are discarded unless doNotRefresh is set.
            BidGroup tempBidGroup = new BidGroup(BidGroupSerialized);
            tempBidGroup.SortPlayersByPriority();

            FAABBidGroupInputModel inputModel = new FAABBidGroupInputModel(
                SiteSettings.LTUID,
                SiteSettings.SessionID,
                tempBidGroup
            );

            var players = await calmedorWebService.GetBidGroupPlayerDetails(inputModel);
            foreach (BidGroupDropPlayer dp in tempBidGroup.BidGroupDropPlayers)
            {
                // Players are matched by PlayerID; a drop player with no returned match is left
                // without filled details.
                BidGroupPlayer? bgp = players.ToList().Find(x => x.PlayerID == dp.PlayerID);
                if (bgp != null)
                {
                    dp.FillPlayerDetails(bgp);
                }
            } //end foreach BidGroupDropPlayer

            CurrentBidGroup = tempBidGroup;

            // This must finish before Refresh, which reads FAABStateVM.TeamRoster.
            FAABStateVM = await calmedorWebService.GetFAABStateForLeagueTeam(new FAABStateInputModel(SiteSettings.SessionID, SiteSettings.LTUID));

            await Refresh();
        } //end try
        catch (Exception ex)
        { 
            // Any failure, whether parsing or a web call, is shown as the validation message, and
            // the properties assigned before it keep their new values.
            ValidationMessage = ex.Message;
        }
    } //end void Appearing()

    [RelayCommand]
    async Task Back()
    {
        
        await Shell.Current.GoToAsync("..");
    } //end void Back()


    /// <summary>
    /// Parses the serialized group again, fills each drop player from its team-roster entry and
    /// flags that entry AddedToBidGroup, then publishes the roster.
    /// </summary>
    async Task Refresh()
    {
        BidGroup tempBidGroup = new BidGroup(BidGroupSerialized);
        tempBidGroup.SortPlayersByPriority();

        foreach (BidGroupDropPlayer? dp in tempBidGroup.BidGroupDropPlayers)
        {
            FAABRosteredPlayer? player = FAABStateVM.TeamRoster.Find(x => x.PlayerID == dp.PlayerID);
            if (player != null)
            {
                dp.FillPlayerDetails(player);
                player.AddedToBidGroup = true;
            }
        } //end foreach BidGroupDropPlayer

        this.CurrentBidGroup = tempBidGroup;

        // The new collection holds the same player objects as TeamRoster, so later AddedToBidGroup
        // changes made through TeamRoster apply to the displayed items.
        this.Roster = new ObservableCollection<FAABRosteredPlayer>(FAABStateVM.TeamRoster);
    } //end void Refresh()

    [RelayCommand]
    async Task ShowPlayerCard(FAABRosteredPlayer playerSelected)
    {
        if (playerSelected == null)
        {
            return;
        }
        // Set before navigating so that coming back from the player card does not reload the
        // group.
        doNotRefresh = true;

        string url = $"playercardpage?" +
            $"SourcePageID=1&" +
            $"LeagueID={SiteSettings.LeagueID}&" +
            $"PlayerID={playerSelected.PlayerID}";
        await Shell.Current.GoToAsync(url);
    } //end ShowPlayerCard()



    [RelayCommand]
    async Task DropPlayer(FAABRosteredPlayer player)
    {
        if (player == null)
        {
            return;
        }

        BidGroupDropPlayer? dp = null;

        // Only players on the team's roster can be dropped; anything else is ignored.
        FAABRosteredPlayer? rosterPlayer = FAABStateVM.TeamRoster.Find(rp => rp.PlayerID == player.PlayerID);
        if (rosterPlayer == null)
        {
            return;
        }

        // A player who is already requested in this group cannot also be added as a drop.
        if (!CurrentBidGroup.BidGroupRequestedPlayers.Exists(p => p.PlayerID == player.PlayerID))
        {
            // The new drop goes to the bottom, for example existing priorities 1 and 3 give 4, and
            // an empty list gives 1.
            int priority = CurrentBidGroup.BidGroupDropPlayers.Count == 0
                ? 1
                : CurrentBidGroup.BidGroupDropPlayers.Max(p => p.Priority) + 1;
            dp = new BidGroupDropPlayer(player, priority);

            // The copy is changed and then reassigned, rather than adding to the current group, so
            // that the property change notification fires.
            BidGroup tempBidGroup = CurrentBidGroup.DeepCopy();
            tempBidGroup.BidGroupDropPlayers.Add(dp); 

            tempBidGroup.SortPlayersByPriority();

            CurrentBidGroup = tempBidGroup;
            
            rosterPlayer.AddedToBidGroup = true;
        }
    }

    [RelayCommand]
    async Task MovePlayerUp(BidGroupDropPlayer player)
    {
        if (player == null)
        {
            return;
        }

        if (CurrentBidGroup.BidGroupDropPlayers.Exists(p => p.PlayerID == player.PlayerID))
        {
            BidGroupDropPlayer? musap = CurrentBidGroup.BidGroupDropPlayers.Find(p => p.PlayerID == player.PlayerID);

            // The list is kept sorted by priority, so index minus one is the next-higher-ranked
            // drop.
            int moveIndex = CurrentBidGroup.BidGroupDropPlayers.IndexOf(musap);
            if (moveIndex > 0)
            {
                int priority = musap.Priority;
                // Swaps ranks with the neighbour, for example index 2 with priority 3 becomes 2
                // and index 1 becomes 3; these items are changed in place before the copy is
                // taken.
                CurrentBidGroup.BidGroupDropPlayers[moveIndex].Priority = priority - 1;
                CurrentBidGroup.BidGroupDropPlayers[moveIndex - 1].Priority = priority;

                BidGroup tempBidGroup = CurrentBidGroup.DeepCopy();

                tempBidGroup.SortPlayersByPriority();

                CurrentBidGroup = tempBidGroup;
            } //end if (moveIndex > 0)
        } //end if (BidGroupDropPlayers.Exists(p => p.PlayerID == 
    }

    [RelayCommand]
    async Task MovePlayerDown(BidGroupDropPlayer player)
    {
        if (player == null)
        {
            return;
        }

        if (CurrentBidGroup.BidGroupDropPlayers.Exists(p => p.PlayerID == player.PlayerID))
        {
            int maxIndex = CurrentBidGroup.BidGroupDropPlayers.Count - 1;

            BidGroupDropPlayer? mdap = CurrentBidGroup.BidGroupDropPlayers.Find(p => p.PlayerID == player.PlayerID);

            //if we couldn't find the player, then move on
            int moveIndex = CurrentBidGroup.BidGroupDropPlayers.IndexOf(mdap);
            // Not found gives -1, and the last item cannot move further down.
            if ((moveIndex != -1) && (moveIndex < maxIndex))
            {
                int priority = mdap.Priority;
                // Mirror of MovePlayerUp, for example priority 2 becomes 3 and the item below
                // takes 2.
                CurrentBidGroup.BidGroupDropPlayers[moveIndex].Priority = priority + 1;
                CurrentBidGroup.BidGroupDropPlayers[moveIndex + 1].Priority = priority;

                BidGroup tempBidGroup = CurrentBidGroup.DeepCopy();
                tempBidGroup.SortPlayersByPriority();

                CurrentBidGroup = tempBidGroup;
            } //end if ((moveIndex != -1) && (moveIndex < maxIndex))
        } //end if BidGroupDropPlayers.Exists(p => p.PlayerID == player.PlayerID
    }

    [RelayCommand]
    async Task RemovePlayer(BidGroupDropPlayer player)
    {
        if (player == null)
        {
            return;
        }

        // A drop whose player is no longer on the team roster is left in place.
        FAABRosteredPlayer rosterPlayer = FAABStateVM.TeamRoster.Find(rp => rp.PlayerID == player.PlayerID);
        if (rosterPlayer == null)
        {
            return;
        }

        if (CurrentBidGroup.BidGroupDropPlayers.Exists(p => p.PlayerID == player.PlayerID))
        {
            BidGroup tempBidGroup = CurrentBidGroup.DeepCopy();

            // Remaining priorities are not renumbered, for example removing 2 from 1, 2, 3 leaves
            // 1 and 3; DropPlayer's Max + 1 still gives a fresh value.
            tempBidGroup.BidGroupDropPlayers.RemoveAll(p => p.PlayerID == player.PlayerID);
            tempBidGroup.SortPlayersByPriority();

            CurrentBidGroup = tempBidGroup;

            // Clears the roster flag so that the player shows as available again.
            rosterPlayer.AddedToBidGroup = false;
        } //end if(BidGroupDropPlayers.Exists(p => p.PlayerID == player.PlayerID)
    } //end void RemovePlayer()

    [RelayCommand]
    async Task SaveBidGroup()
    {
        ValidationMessage = string.Empty;
        FAABBidGroupInputModel inputModel = new FAABBidGroupInputModel(SiteSettings.LTUID, SiteSettings.SessionID, CurrentBidGroup);
        ResponseModel rm = await calmedorWebService.SaveBidGroup(inputModel);

        if (rm.Status == true)
        {
            // This absolute route replaces the navigation stack, leaving the landing page on top.
            string url = $"//MyTeamsPage/setlineuppage/bidgroupslandingpage";
            await Shell.Current.GoToAsync(url);
            ValidationMessage = "Bid group created successfully.";
        }
        else
        {
            ValidationMessage = rm.Message;
            CancellationTokenSource cts = new CancellationTokenSource();
            // Short toast with font size 14; Show is not awaited, so the command returns right
            // away.
            var toast = Toast.Make(ValidationMessage, ToastDuration.Short, 14);
            _ = toast.Show(cts.Token);
        }
    } //end void SaveBidGroup()


    #endregion

} //end partial class BidGroupsDropPlayerPageViewModel
