/*
 * Turns taps on the page's player lists into view-model commands and then clears the selection so
 * the same row can be tapped again. Each handler takes the first selected item as a rostered
 * player and runs a command only when the view model is not busy and the command's CanExecute
 * allows it. The four rule-set lists share HandleRosteredRuleSetSelectionChangedAsync, passing
 * lambdas that pick their own can-drop flag and button label. Six of the handlers clear the
 * selection by detaching themselves, nulling SelectedItem and reattaching; the my-team handler
 * clears SelectedItems directly, and the remove handler clears nothing.
 */
using CALMEDOR.Communications;
using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class GlobalBidGroupAddDropPlayersPage : ContentPage
{
    private async void XamlMyTeamCollectionView_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        // An empty CurrentSelection ends here, which is the case when the clear at the end of this
        // handler raises SelectionChanged again.
        if (!(e.CurrentSelection.FirstOrDefault() is CreateGlobalBidGroupVM_RosteredPlayer vmRosteredPlayer)) return;
        // Direct cast: the handler relies on the page's BindingContext being this view model.
        var vm = (GlobalBidGroupAddDropPlayersPageViewModel)this.BindingContext;
        // The player card is shown only while the my-team list holds at least one player.
        if (vm.MyTeamPlayersList.Any())
        {
            // The IsBusy check keeps a second tap from starting the command while an earlier run
            // is still going.
            if (vm is { IsBusy: false } && vm.ShowPlayerCardCommand.CanExecute(vmRosteredPlayer))
            {
                await vm.ShowPlayerCardCommand.ExecuteAsync(vmRosteredPlayer);
            }
        }
        // This handler does not detach itself before clearing, so the clear re-enters it and stops
        // at the first check. The null-conditional skips the clear when SelectedItems is null.
        var myTeamCollectionView = (CollectionView)sender;
        myTeamCollectionView.SelectedItems?.Clear();
    }

    private async void XamlRosteredRuleSet1CollectionView_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        // Each rule-set handler passes the same logic, bound to its own flag. Example: with
        // drop-page rule handling on and CanDropRuleSet1Players true, the label is "Add/Drop".
        // With handling off, the helper first sets all four flags to false, so the label becomes
        // "Add". The handler passes itself so the helper can detach and reattach it.
        await HandleRosteredRuleSetSelectionChangedAsync(
            selectedItem: e.CurrentSelection.FirstOrDefault(),
            sender,
            getPlayerPositionFunc: rsc => rsc.Position,
            isDropButtonVisibleFunc: (_, isDropPageRuleHandlingEnabled, canDropRuleSet1Players, rosteredPlayer) =>
                isDropPageRuleHandlingEnabled ? canDropRuleSet1Players : rosteredPlayer.ShowDropButton,
            pricedButtonFunc: (_, _, canDropRuleSet1Players) =>
                canDropRuleSet1Players ? "Add/Drop" : "Add",
            getCanDropFunc: vm => vm.CanDropRuleSet1Players,
            selectionChangedHandler: XamlRosteredRuleSet1CollectionView_SelectionChanged
        );
    }

    private async void XamlRosteredRuleSet2CollectionView_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        await HandleRosteredRuleSetSelectionChangedAsync(
            selectedItem: e.CurrentSelection.FirstOrDefault(),
            sender,
            getPlayerPositionFunc: rsc => rsc.Position,
            isDropButtonVisibleFunc: (_, isDropPageRuleHandlingEnabled, canDropRuleSet2Players, rosteredPlayer) =>
                isDropPageRuleHandlingEnabled ? canDropRuleSet2Players : rosteredPlayer.ShowDropButton,
            pricedButtonFunc: (_, _, canDropRuleSet2Players) => canDropRuleSet2Players ? "Add/Drop" : "Add",
            getCanDropFunc: vm => vm.CanDropRuleSet2Players,
            selectionChangedHandler: XamlRosteredRuleSet2CollectionView_SelectionChanged
        );
    }

    private async void XamlRosteredRuleSet3CollectionView_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        await HandleRosteredRuleSetSelectionChangedAsync(
            selectedItem: e.CurrentSelection.FirstOrDefault(),
            sender,
            getPlayerPositionFunc: rsc => rsc.Position,
            isDropButtonVisibleFunc: (_, isDropPageRuleHandlingEnabled, canDropRuleSet3Players, rosteredPlayer) =>
                isDropPageRuleHandlingEnabled ? canDropRuleSet3Players : rosteredPlayer.ShowDropButton,
            pricedButtonFunc: (_, _, canDropRuleSet3Players) => canDropRuleSet3Players ? "Add/Drop" : "Add",
            getCanDropFunc: vm => vm.CanDropRuleSet3Players,
            selectionChangedHandler: XamlRosteredRuleSet3CollectionView_SelectionChanged
        );
    }

    private async void XamlRosteredRuleSet4CollectionView_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        await HandleRosteredRuleSetSelectionChangedAsync(
            selectedItem: e.CurrentSelection.FirstOrDefault(),
            sender,
            getPlayerPositionFunc: rsc => rsc.Position,
            isDropButtonVisibleFunc: (_, isDropPageRuleHandlingEnabled, canDropRuleSet4Players, rosteredPlayer) =>
                isDropPageRuleHandlingEnabled ? canDropRuleSet4Players : rosteredPlayer.ShowDropButton,
            pricedButtonFunc: (_, _, canDropRuleSet4Players) =>
                canDropRuleSet4Players ? "Add/Drop" : "Add",
            getCanDropFunc: vm => vm.CanDropRuleSet4Players,
            selectionChangedHandler: XamlRosteredRuleSet4CollectionView_SelectionChanged
        );
    }

    /// <summary>
    /// Works out the availability button label for one rule set and runs
    /// ShowPlayerAvailabilityCommand with that text, not with the player. The helper clears the
    /// selection whether or not the command ran.
    /// </summary>
    private async Task HandleRosteredRuleSetSelectionChangedAsync(
        object? selectedItem,
        object sender,
        Func<CreateGlobalBidGroupVM_RosteredPlayer, string> getPlayerPositionFunc,
        Func<string, bool, bool, CreateGlobalBidGroupVM_RosteredPlayer, bool> isDropButtonVisibleFunc,
        Func<string, bool, bool, string> pricedButtonFunc,
        Func<GlobalBidGroupAddDropPlayersPageViewModel, bool> getCanDropFunc,
        EventHandler<SelectionChangedEventArgs> selectionChangedHandler)
    {
        // A null selection or another item type returns before the selection is cleared.
        if (!(selectedItem is CreateGlobalBidGroupVM_RosteredPlayer rosteredPlayer)) return;

        // A pattern match, not a cast, so a mismatched BindingContext skips the command but still
        // reaches the selection clear below.
        if (this.BindingContext is GlobalBidGroupAddDropPlayersPageViewModel vm &&
            vm is { IsBusy: false } && vm.ShowPlayerCardCommand.CanExecute(rosteredPlayer))
        {
            string playerPosition = getPlayerPositionFunc(rosteredPlayer);
            bool isDropPageRuleHandlingEnabled =
                vm.SelectedGlobalBidGroupSettingsWithStatuses.IsDropPageRuleHandlingEnabled;

            // When rule handling is off, all four rule-set flags are reset to false. Every
            // getCanDropFunc then reads false, whichever list was tapped.
            if (isDropPageRuleHandlingEnabled == false)
            {
                vm.CanDropRuleSet1Players = false;
                vm.CanDropRuleSet2Players = false;
                vm.CanDropRuleSet3Players = false;
                vm.CanDropRuleSet4Players = false;
            }

            // This is read after the reset above, so it reflects the cleared value when handling
            // is disabled.
            bool canDropPlayers = getCanDropFunc(vm);

            bool isDropButtonVisible =
                isDropButtonVisibleFunc(playerPosition, isDropPageRuleHandlingEnabled, canDropPlayers, rosteredPlayer);

            string pricedButtonText =
                pricedButtonFunc(playerPosition, isDropPageRuleHandlingEnabled, canDropPlayers);
            // The command gets only the label string, such as "Add" or "Add/Drop".
            await vm.ShowPlayerAvailabilityCommand.ExecuteAsync(pricedButtonText);
        }
        //use this to clear the selected item after intentionally doing something extra above, else ShowPlayerCardCommand is executed a second time
        //using instance remove the previous SelectionChanged EventHandler an re-add it
        if (sender is not CollectionView selectionCollectionView) return;
        // The order matters. The handler is detached before SelectedItem is nulled, so the clear
        // does not re-enter it. It is then reattached so the next tap fires again.
        selectionCollectionView.SelectionChanged -= selectionChangedHandler;
        selectionCollectionView.SelectedItem = null;
        selectionCollectionView.SelectionChanged += selectionChangedHandler;
    }

    /// <summary>
    /// Shows the card for a bench player, then clears the selection in the same detach, null,
    /// reattach order as the rule-set helper.
    /// </summary>
    private async void XamlBenchCollectionView_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        if (!(e.CurrentSelection.FirstOrDefault() is CreateGlobalBidGroupVM_RosteredPlayer vmRosteredPlayer)) return;
        var vm = (GlobalBidGroupAddDropPlayersPageViewModel)this.BindingContext;
        // Same guard as the other lists: the view model must not be busy, and the command's
        // CanExecute must accept this player.
        if (vm is { IsBusy: false } && vm.ShowPlayerCardCommand.CanExecute(vmRosteredPlayer))
        {
            await vm.ShowPlayerCardCommand.ExecuteAsync(vmRosteredPlayer);
        }

        //since we use CollectionView SelectionBackgroundColor="Transparent" the previous selected must be cleared
        //using instance remove the previous SelectionChanged EventHandler an re-add it
        var myTeamCollectionView = (CollectionView)sender;
        // The handler is removed by its own method group, so only this handler is detached, never
        // another list's.
        myTeamCollectionView.SelectionChanged -= XamlBenchCollectionView_SelectionChanged;
        myTeamCollectionView.SelectedItem = null;
        myTeamCollectionView.SelectionChanged += XamlBenchCollectionView_SelectionChanged;
    }

    /// <summary>
    /// Same flow as the bench handler, applied to the my-team player list.
    /// </summary>
    private async void XamlMyTeamPlayerListCollectionView_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        if (!(e.CurrentSelection.FirstOrDefault() is CreateGlobalBidGroupVM_RosteredPlayer vmRosteredPlayer)) return;
        var vm = (GlobalBidGroupAddDropPlayersPageViewModel)this.BindingContext;
        if (vm is { IsBusy: false } && vm.ShowPlayerCardCommand.CanExecute(vmRosteredPlayer))
        {
            await vm.ShowPlayerCardCommand.ExecuteAsync(vmRosteredPlayer);
        }

        //since we use CollectionView SelectionBackgroundColor="Transparent" the previous selected must be cleared
        //using instance remove the previous SelectionChanged EventHandler an re-add it
        var selectionCollectionView = (CollectionView)sender;
        // Detaching first keeps the nulling below from re-running the card command for the same
        // tap.
        selectionCollectionView.SelectionChanged -= XamlMyTeamPlayerListCollectionView_SelectionChanged;
        selectionCollectionView.SelectedItem = null;
        selectionCollectionView.SelectionChanged += XamlMyTeamPlayerListCollectionView_SelectionChanged;
    }

    /// <summary>
    /// Runs AddDropPlayerCommand with the tapped player instead of showing a card.
    /// </summary>
    private async void XamlRemoveMyTeamPlayerCollectionView_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        if (e.CurrentSelection.FirstOrDefault() is not CreateGlobalBidGroupVM_RosteredPlayer rosteredPlayer) return;
        var vm = (GlobalBidGroupAddDropPlayersPageViewModel)this.BindingContext;
        // Unlike the other handlers, this one leaves the selection in place after the command
        // runs.
        if (vm is { IsBusy: false } && vm.AddDropPlayerCommand.CanExecute(rosteredPlayer))
        {
            await vm.AddDropPlayerCommand.ExecuteAsync(rosteredPlayer);
        }
    }
}
