/*
 * Runs a draft-room page that, each time it appears, queues help snackbars, shades drafted picks,
 * loads notes and lines, colors the Android system bars from the Primary resource, and flattens
 * grouped picks into the mobile list before creating the infinite scrolling service. Grid taps
 * keep one highlighted grid, keyed by pick position, and save editable notes before the selection
 * moves. Deselecting a list item records the expanded group, saves notes, recomputes whether the
 * roster button is enabled from round-one position counts, then expands rounds. Notes are also
 * saved on leaving the page once a pick has been tapped.
 */
namespace CALMEDOR.Pages;

using CALMEDOR.Communications;
using CALMEDOR.Services;

using CALMEDOR.ViewModels;
using CALMEDOR.Services.API;
using Syncfusion.Maui.ListView;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Platform;

public partial class DraftRoomPlayerOnePage : ContentPage
{
    /// <summary>
    /// Pick position of the grid now highlighted; 0 is treated as no earlier highlight, so nothing
    /// is restored.
    /// </summary>
    int skippedPosition;
    DraftViewModel viewModel;
    /// <summary>
    /// Stays null until the first grid tap; only then do tap and disappear handlers save notes.
    /// </summary>
    int? draftPickSelected;

    InfiniteScrollingService infiniteScrollingService;

    DraftRoomPlayerOnePageViewModel pageViewModel;

    /// <summary>
    /// Read from preferences in the constructor; when true the introductory snackbar is not queued.
    /// </summary>
    bool interruptSnackbarShowPlayerDetails = false;

    /// <summary>
    /// Keeps the round title from being reset on later appearances of the same page instance.
    /// </summary>
    bool notRunOnAppearingYet = true;
    protected async override void OnAppearing()
    {
        base.OnAppearing();

        // The view model's own appearing work finishes before any page setup below.
        if (BindingContext is CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel viewModel)
            await viewModel.OnAppearingAsync();

        if(notRunOnAppearingYet)
        {
            RoundTextBlock.Text = $"Round One - {NFLService.GetInstance().CurrentNFLWeek}";
            notRunOnAppearingYet = false;//hack.
        }

        // All remaining setup, including setting _loaded, runs only when the Primary resource
        // exists.
        if (Application.Current.Resources.TryGetValue("Primary", out var primary))
        {
            var color = (Color)primary;

            // ToHex yields a string starting with '#', which Substring(1) drops before splitting
            // into top and bottom colors.
            var splitColor = ColorPickHelper.PickFromMyPalette(color.ToHex().Substring(1), 0);

            if (!interruptSnackbarShowPlayerDetails)
            {
                SnackbarQueueViewModel.EnqueueSnackbarAndShowActionButton("This is your draft room. The picks highlighted with a background color are yours. " + 
                    "Click the player picture/name/team/position on your picks to see the player details and change your rankings",
                    overlayText: "Got It!",
                    tapped: (e) => { SnackBarViewModel.GetInstance().IsSnackbarVisible = false; }, false);
            }

            //Enqueue the bye-week limit message if applicable
            if (DraftResultService.GetInstance().DraftingPlayerByeWeekConstraint != null)
            {
                SnackbarQueueViewModel.EnqueueSnackbarAndShowActionButton($"You can only pick a player with a bye-week of {DraftResultService.GetInstance().DraftingPlayerByeWeekConstraint}",
                    overlayText: "Got It!",
                    tapped: (e) => { SnackBarViewModel.GetInstance().IsSnackbarVisible = false; }, false);
            }

            // If a pick is in both lists, the second loop runs last and leaves it unshaded;
            // GridCard_Tapped ignores shaded picks.
            foreach (var draftPick in DraftRoomEnhancerService.GetInstance().AlreadyDraftedPicks)
                draftPick.IsShading = true;

            foreach (var draftPick in DraftRoomEnhancerService.GetInstance().SoonToBeDraftedPicks)
                draftPick.IsShading = false;

            // Exceptions are swallowed so the bar colors, lines and list setup below still run.
            try //hack for crash here in TryAddPlayerEditableNotes
            {
                var playerEditableNotesForressed = await DraftResultService.GetInstance().TryAddPlayerEditableNotes(DraftResultService.GetInstance().DraftPicks);
            }
            catch(Exception)
            {
            }

            Android.Views.Window window = (await App.GetMainActivityAsync()).Window;
            // Top color goes to the status bar and bottom color to the navigation bar.
            window.SetStatusBarColor(splitColor.TopColor.ToPlatform());
            window.SetNavigationBarColor(splitColor.BottomColor.ToPlatform());

            await DraftResultService.GetInstance().AddAdvLinesToDraftResultsForMobile();

            foreach (var grouping in DraftResultService.GetInstance().DraftPicks)
            {
                // Only the first pick of each group receives the news link.
                var pick = grouping.FirstOrDefault();
                pick.NewsLink = $"{NFLTeam.GetTeamAbbreviationForNewsSites(pick.NFLTeam)}";
            }

            // Groups are flattened in order, so groups [A, B] and [C] become [A, B, C].
            DraftRoomPlayerOnePageViewModel.GetInstance().DraftPicksMobile = DraftResultService.GetInstance().DraftPicks.SelectMany(r => r).ToList();


            await DraftRoomEnhancerService.GetInstance().SetImageForDraftPickForMobile(DraftRoomPlayerOnePageViewModel.GetInstance().DraftPicksMobile);

            //InfiniteScrollingService creation must be on the main thread or will crash
            infiniteScrollingService = new InfiniteScrollingService(roundOne);

            // Set only after every awaited setup step has completed.
            _loaded = true;
        }
    }
    public DraftRoomPlayerOnePage(DraftViewModel draftRoomPageViewModel)
	{
		viewModel = draftRoomPageViewModel;
        // Field and BindingContext hold the same object GetInstance returned, so casts of
        // BindingContext below reach it.
        BindingContext = pageViewModel = CALMEDOR.ViewModels.DraftRoomPlayerOnePageViewModel.GetInstance();

        DraftResultService.GetInstance().DraftType = Enum.DraftType.Draft;

		InitializeComponent();

        // Must follow InitializeComponent, which creates roundOne from the markup.
        roundOne.UseAutoHeightForRealizingItem = false;

        interruptSnackbarShowPlayerDetails = Preferences.Get("InterruptSnackbarShowPlayerDetails", false);
    }

    protected override void OnDisappearing()
    {
        if(draftPickSelected != null)
            DraftResultService.GetInstance().SavePlayerEditableNotesIfNotRecentlySaved();

        base.OnDisappearing();
    }

    private async void OnGridTapped(object sender, TappedEventArgs e)
    {
        //save notes if saved from a different view draft pick round
        if (draftPickSelected != null)
            DraftResultService.GetInstance().SavePlayerEditableNotesIfNotRecentlySaved();

        //clear the snack bar
        SnackBarViewModel.GetInstance().IsSnackbarVisible = false;

        int draftPickPosition;

            // The tapped Grid's BindingContext must be a DraftPickForMobile or this cast throws.
            draftPickPosition = ((DraftPickForMobile)((Grid)sender).BindingContext).DraftPickPosition;

        draftPickSelected = draftPickPosition;

        // Tapping pick 3 then pick 5 returns grid 3's rectangle to Neutral50 before grid 5 is
        // filled Neutral60.
        if (skippedPosition > 0)
        {
            //change the color back
            var skippedGrid = _grids[(int)skippedPosition];
            var skippedRect = skippedGrid.Children.OfType<Rectangle>().FirstOrDefault();
            if (skippedRect != null)
            {
                skippedRect.Fill = Application.Current.Resources["Neutral50"] as SolidColorBrush;
            }
        }

        skippedPosition = draftPickPosition;

        //change the color
        var selectedGrid = _grids[skippedPosition];
        var selectedRect = selectedGrid.Children.OfType<Rectangle>().FirstOrDefault();
        if (selectedRect != null)
        {
            selectedRect.Fill = Application.Current.Resources["Neutral60"] as SolidColorBrush;
        }
    }

    private void GridCard_Tapped(object sender, TappedEventArgs e)
    {
        // Shaded picks, those already drafted, never open the player card.
        if (e.Parameter is DraftPickForMobile draftPickForMobile && !draftPickForMobile.IsShading)
            pageViewModel.ShowPlayerCardForDraftPickCommand.Execute(draftPickForMobile);
    }

    private async void afterDeselect(object sender, ItemSelectionChangedEventArgs e)
    {
        if (sender is SfListView sfListview)
        { 
            ((DraftRoomPlayerOnePageViewModel)BindingContext).selectedDraftPositionGroupExpanded = ((DraftPickGroup)sfListview.SelectedItem)?.DraftPickPosition;
            DraftResultService.GetInstance().SavePlayerEditableNotesIfNotRecentlySaved();

            UpdateUIForDraftCheck();
            await ((DraftRoomPlayerOnePageViewModel)BindingContext).ExpandRoundsForDrafting();
        }
    }

    private void UpdateUIForDraftCheck()
    {
        // Computed before the null check, so a missing selection passes a null abbreviation.
        char playerPositionTypeFull = DraftRoomEnhancerService.GetInstance().TurnPositionAbreviationToCharFull(DraftRoomEnhancerService.GetInstance().SelectedDraftPickForMobile?.PlayerPositionAbreviation);

        // With no selection or a bye pick the button is simply enabled.
        if (DraftRoomEnhancerService.GetInstance().SelectedDraftPickForMobile != null && !DraftRoomEnhancerService.GetInstance().SelectedDraftPickForMobile.IsBye)
        {
            if (playerPositionTypeFull == 'Q')
            {
                // Quarterbacks are capped at one: with one already counted, 1 < 1 is false and the
                // button disables.
                DraftRoomPlayerOnePageViewModel.GetInstance().BtnRosterForDraftEnabled = DraftRoomPlayerOnePageViewModel.GetInstance().NestedDraftRoundPlayerCountsForRoundOne.NumberQBs < 1;
            }
            else if (playerPositionTypeFull == 'R')
            {
                // Other positions share App.MAXCOUNTFORROSTERPOSITION; a character matching none
                // of the six branches leaves the button state unchanged.
                DraftRoomPlayerOnePageViewModel.GetInstance().BtnRosterForDraftEnabled = DraftRoomPlayerOnePageViewModel.GetInstance().NestedDraftRoundPlayerCountsForRoundOne.NumberRBs < App.MAXCOUNTFORROSTERPOSITION;
            }
            else if (playerPositionTypeFull == 'W')
            {
                DraftRoomPlayerOnePageViewModel.GetInstance().BtnRosterForDraftEnabled = DraftRoomPlayerOnePageViewModel.GetInstance().NestedDraftRoundPlayerCountsForRoundOne.NumberWRs < App.MAXCOUNTFORROSTERPOSITION;
            }
            else if (playerPositionTypeFull == 'E')
            {
                DraftRoomPlayerOnePageViewModel.GetInstance().BtnRosterForDraftEnabled = DraftRoomPlayerOnePageViewModel.GetInstance().NestedDraftRoundPlayerCountsForRoundOne.NumberTEs < App.MAXCOUNTFORROSTERPOSITION;
            }
            else if (playerPositionTypeFull == 'K')
            {
                DraftRoomPlayerOnePageViewModel.GetInstance().BtnRosterForDraftEnabled = DraftRoomPlayerOnePageViewModel.GetInstance().NestedDraftRoundPlayerCountsForRoundOne.NumberKs < App.MAXCOUNTFORROSTERPOSITION;
            }
            else if (playerPositionTypeFull == 'D')
            {
                DraftRoomPlayerOnePageViewModel.GetInstance().BtnRosterForDraftEnabled = DraftRoomPlayerOnePageViewModel.GetInstance().NestedDraftRoundPlayerCountsForRoundOne.NumberDEFs < App.MAXCOUNTFORROSTERPOSITION;
            }
        }
        else DraftRoomPlayerOnePageViewModel.GetInstance().BtnRosterForDraftEnabled = true;

        // Nested data is refreshed after the button state is decided.
        DraftRoomPlayerOnePageViewModel.GetInstance().UpdateForAllNestedData();
    }
}
