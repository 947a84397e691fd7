/*
 * Adjusts the scoreboard page's layout to the device type and opens or closes its side pane. The
 * constructor can attach click handlers to the four commentary and tips team pickers, sets the
 * view model as binding context, then queues a layout pass. That pass sizes grid rows, columns and
 * margins for small phones, for phones, or for any other device type. The pane methods open
 * PagePhoneSplitView when it is closed: they expand the first picker in each pair that has no
 * selection, reload team lists and collapse the position filter menu. When the pane is already
 * open they close it and reset that menu, and _bindClicked decides whether section header labels
 * stay visible.
 */
using CALMEDOR.Communications;
using CALMEDOR.Style;
using CALMEDOR.ViewModels;
using Microsoft.Maui.Controls;
using Mopups.Services;
using Syncfusion.Maui.Inputs;
using System;
using Track = CALMEDOR.Tracking.Tracking;
#nullable enable

namespace CALMEDOR.Pages;

public partial class ScoreboardPage : ContentPage
{
    /// <summary>
    /// Set once from the constructor argument. When true, the team pickers get click handlers and
    /// are shown, and the layout pass keeps SectionHeaderLabelsGrid visible instead of hiding it
    /// and zeroing the label widths.
    /// </summary>
    private bool _bindClicked = false;

    #region Constructors

    /// <summary>
    /// bindClicked defaults to false, so callers that omit it get team pickers with no Clicked
    /// handlers attached here and whatever visibility the markup gives them.
    /// </summary>
    public ScoreboardPage(ScoreboardPageViewModel viewModel, bool bindClicked = false)
    {
        // Must run first, because the named elements used below are created by it.
        InitializeComponent();

        _bindClicked = bindClicked;
        if (_bindClicked == true)
        {
            // Handlers are attached only on this path, once per page instance.
            Commentary1TeamPicker.Clicked += Commentary1TeamPicker_Clicked;
            Commentary2TeamPicker.Clicked += Commentary2TeamPicker_Clicked;
            Tips1TeamPicker.Clicked += Tips1TeamPicker_Clicked;
            Tips2TeamPicker.Clicked += Tips2TeamPicker_Clicked;

            Commentary1TeamPicker.IsVisible = true;
            Commentary2TeamPicker.IsVisible = true;
            Tips1TeamPicker.IsVisible = true;
            Tips2TeamPicker.IsVisible = true;

            SectionHeaderLabelsGrid.IsVisible = true;
        }

        BindingContext = viewModel;

        // When Technology reports an incorrect device size, the split view goes back to its
        // default size before the layout pass.
        if (Technology.IsIncorrectDeviceSize() == true)
            Technology.ChangeSplitViewToDefaultSize();
        // The layout pass is queued without awaiting, so the constructor returns before row
        // heights and margins are applied.
        Technology.InvokeOnMainThreadAsync(async () => { await PerformAdditionalLayoutChangesBasedOnDevice(); });
    }

    /// <summary>
    /// All control changes run inside a main-thread callback. The branches differ in root rows 0
    /// and 4 (25 and 50 on phones, 50 and 80 otherwise), in the outline border step (phones only)
    /// and in the bottom side column widths (50 versus 80).
    /// </summary>
    private async Task PerformAdditionalLayoutChangesBasedOnDevice(bool invokeOnMainThread = false)
    {
        await Technology.InvokeOnMainThreadAsync(() =>
        {
            var deviceType = Technology.GetDeviceType();

            if (deviceType == DeviceType.SmallPhone)
            {
                // Only the two phone branches add outline borders to named buttons.
                Technology2.ApplyOutlineBorderToNamedButtons(this);

                // On a phone, rows 0 and 4 together take 75 units, against 130 in the last branch.
                TheRootGrid.RowDefinitions[0].Height = 25;
                // With click handlers bound, the header labels stay shown with two 25-unit rows.
                // Without them the grid is hidden and the three labels get zero width, so they
                // take no horizontal space.
                if (_bindClicked == true)
                {
                    SectionHeaderLabelsGrid.IsVisible = true;
                    SectionHeaderLabelsGrid.RowDefinitions[0].Height = 25;
                    SectionHeaderLabelsGrid.RowDefinitions[1].Height = 25;
                }
                else
                {
                    SectionHeaderLabelsGrid.IsVisible = false;
                    CommentaryLabel.WidthRequest = 0;
                    TransactionRequestsLabel.WidthRequest = 0;
                    TipsLabel.WidthRequest = 0;
                }
                TheRootGrid.RowDefinitions[4].Height = 50;

                // These margin values are the same in all three branches.
                TopMarginTop.HeightRequest = 10;
                TopMarginBottom.HeightRequest = 0;
                OppositeTopMarginBottom.HeightRequest = 10;
                TopMarginBottom.HeightRequest = 0;

                // The bottom button grid is hidden but still sized. Two 50-unit side columns
                // surround a star column that takes the rest, e.g. 290 on a 390-wide grid.
                BottomSplitViewButtonsGrid.IsVisible = false;
                BottomSplitViewButtonsGrid.ColumnDefinitions[0].Width = 50;
                BottomSplitViewButtonsGrid.ColumnDefinitions[1].Width = new GridLength(1, GridUnitType.Star);
                BottomSplitViewButtonsGrid.ColumnDefinitions[2].Width = 50;
                BottomSplitViewButtonsGrid.RowDefinitions[0].Height = 50;

                // Every branch shows the top buttons with a 50-unit header buffer.
                TopButtonsGrid.IsVisible = true;
                TopHeaderBuffer.HeightRequest = 50;
            }
            else if (deviceType == DeviceType.Phone)
            {
                // Same settings as the small phone branch, set in a different order.
                Technology2.ApplyOutlineBorderToNamedButtons(this);

                TheRootGrid.RowDefinitions[0].Height = 25;
                TheRootGrid.RowDefinitions[4].Height = 50;

                if (_bindClicked == true)
                {
                    SectionHeaderLabelsGrid.IsVisible = true;
                    SectionHeaderLabelsGrid.RowDefinitions[0].Height = 25;
                    SectionHeaderLabelsGrid.RowDefinitions[1].Height = 25;
                }
                else
                {
                    SectionHeaderLabelsGrid.IsVisible = false;
                    CommentaryLabel.WidthRequest = 0;
                    TransactionRequestsLabel.WidthRequest = 0;
                    TipsLabel.WidthRequest = 0;
                }

                TopMarginTop.HeightRequest = 10;
                TopMarginBottom.HeightRequest = 0;
                OppositeTopMarginBottom.HeightRequest = 10;
                TopMarginBottom.HeightRequest = 0;

                BottomSplitViewButtonsGrid.IsVisible = false;
                BottomSplitViewButtonsGrid.ColumnDefinitions[0].Width = 50;
                BottomSplitViewButtonsGrid.ColumnDefinitions[1].Width = new GridLength(1, GridUnitType.Star);
                BottomSplitViewButtonsGrid.ColumnDefinitions[2].Width = 50;
                BottomSplitViewButtonsGrid.RowDefinitions[0].Height = 50;

                TopButtonsGrid.IsVisible = true;
                TopHeaderBuffer.HeightRequest = 50;
            }
            else
            {
                // Other devices get taller rows 0 and 4 and no outline border step.
                TheRootGrid.RowDefinitions[0].Height = 50;
                TheRootGrid.RowDefinitions[4].Height = 80;

                if (_bindClicked == true)
                {
                    SectionHeaderLabelsGrid.IsVisible = true;
                    SectionHeaderLabelsGrid.RowDefinitions[0].Height = 25;
                    SectionHeaderLabelsGrid.RowDefinitions[1].Height = 25;
                }
                else
                {
                    SectionHeaderLabelsGrid.IsVisible = false;
                    CommentaryLabel.WidthRequest = 0;
                    TransactionRequestsLabel.WidthRequest = 0;
                    TipsLabel.WidthRequest = 0;
                }

                TopMarginTop.HeightRequest = 10;
                TopMarginBottom.HeightRequest = 0;
                OppositeTopMarginBottom.HeightRequest = 10;
                TopMarginBottom.HeightRequest = 0;

                BottomSplitViewButtonsGrid.IsVisible = false;
                // Wider 80-unit side columns, so a 768-wide grid leaves 608 for the star column.
                BottomSplitViewButtonsGrid.ColumnDefinitions[0].Width = 80;
                BottomSplitViewButtonsGrid.ColumnDefinitions[1].Width = new GridLength(1, GridUnitType.Star);
                BottomSplitViewButtonsGrid.ColumnDefinitions[2].Width = 80;
                BottomSplitViewButtonsGrid.RowDefinitions[0].Height = 50;

                TopButtonsGrid.IsVisible = true;
                TopHeaderBuffer.HeightRequest = 50;
            }
        });
    }
    #endregion

    #region Pane Open Methods

    /// <summary>
    /// There are three outcomes. If the pane is closed and the value ParametersToString returns for
    /// index 2 parses as a Guid, the pane opens and waiver wire claim teams load for that slot. If
    /// it is closed and nothing parses, it opens with a null slot. If it is already open, it closes
    /// whatever obj holds.
    /// </summary>
    public void OpenPaneClicked(object? obj)
    {
        if (Guid.TryParse(ParametersToString(obj, 2), out Guid slotGuid) == true && PagePhoneSplitView.IsPaneOpen == false)
        {
            PagePhoneSplitView.IsPaneOpen = true;
            // In each picker pair, the first picker with no selection (SelectedIndex below 0) is
            // expanded and its partner hidden. E.g. Commentary1 chosen but Commentary2 not expands
            // Commentary2 and hides Commentary1. Only the both-selected case sets both visible
            // again in this method.
            if (Commentary1TeamPicker.Picker.SelectedIndex < 0)
            {
                Commentary1TeamPicker.IsExpanded = true;
                Commentary2TeamPicker.IsVisible = false;
            }
            else if (Commentary2TeamPicker.Picker.SelectedIndex < 0)
            {
                Commentary2TeamPicker.IsExpanded = true;
                Commentary1TeamPicker.IsVisible = false;
            }
            else
            {
                Commentary1TeamPicker.IsVisible = true;
                Commentary2TeamPicker.IsVisible = true;
            }

            if (Tips1TeamPicker.Picker.SelectedIndex < 0)
            {
                Tips1TeamPicker.IsExpanded = true;
                Tips2TeamPicker.IsVisible = false;
            }
            else if (Tips2TeamPicker.Picker.SelectedIndex < 0)
            {
                Tips2TeamPicker.IsExpanded = true;
                Tips1TeamPicker.IsVisible = false;
            }
            else
            {
                Tips1TeamPicker.IsVisible = true;
                Tips2TeamPicker.IsVisible = true;
            }

            // The overlay is hidden and both team lists refreshed as the pane opens. The two
            // collapse calls return tasks that are discarded, so this method does not wait for
            // them.
            EmailHelpOverlayGrid.IsVisible = false;
            LoadFreeAgencyAnnouncementTeamList();
            LoadWaiverWireClaimTeamList(slotGuid);
            _ = FantasyPositionFilterMenuGrid.CollapseAllPickers();
            _ = FantasyPositionFilterMenuGrid.CollapseAllButtons();

            // The transaction requests label is light grey here, while OpenFreeAgencyPaneClicked
            // makes it white.
            TransactionRequestsLabel.TextColor = Color.FromArgb("#CCCCCC");

            // On an incorrect device size the split view is widened to full size while open, and
            // set back to default on close.
            if (Technology.IsIncorrectDeviceSize() == true)
                Technology.ChangeSplitViewToFullSize();
        }
        else if (PagePhoneSplitView.IsPaneOpen == false)
        {
            // Same opening steps, but with no slot Guid the waiver wire claim list is loaded with
            // null.
            PagePhoneSplitView.IsPaneOpen = true;
            if (Commentary1TeamPicker.Picker.SelectedIndex < 0)
            {
                Commentary1TeamPicker.IsExpanded = true;
                Commentary2TeamPicker.IsVisible = false;
            }
            else if (Commentary2TeamPicker.Picker.SelectedIndex < 0)
            {
                Commentary2TeamPicker.IsExpanded = true;
                Commentary1TeamPicker.IsVisible = false;
            }
            else
            {
                Commentary1TeamPicker.IsVisible = true;
                Commentary2TeamPicker.IsVisible = true;
            }

            if (Tips1TeamPicker.Picker.SelectedIndex < 0)
            {
                Tips1TeamPicker.IsExpanded = true;
                Tips2TeamPicker.IsVisible = false;
            }
            else if (Tips2TeamPicker.Picker.SelectedIndex < 0)
            {
                Tips2TeamPicker.IsExpanded = true;
                Tips1TeamPicker.IsVisible = false;
            }
            else
            {
                Tips1TeamPicker.IsVisible = true;
                Tips2TeamPicker.IsVisible = true;
            }

            EmailHelpOverlayGrid.IsVisible = false;
            LoadFreeAgencyAnnouncementTeamList();
            LoadWaiverWireClaimTeamList(null);
            _ = FantasyPositionFilterMenuGrid.CollapseAllPickers();
            _ = FantasyPositionFilterMenuGrid.CollapseAllButtons();

            TransactionRequestsLabel.TextColor = Color.FromArgb("#CCCCCC");

            if (Technology.IsIncorrectDeviceSize() == true)
                Technology.ChangeSplitViewToFullSize();
        }
        else
        {
            // Closing resets the position filter menu and, on an incorrect device size, restores
            // the default split view size.
            PagePhoneSplitView.IsPaneOpen = false;

            FantasyPositionFilterMenuGrid.Reset();
            if (Technology.IsIncorrectDeviceSize() == true)
                Technology.ChangeSplitViewToDefaultSize();
        }
    }

    /// <summary>
    /// Repeats the null-slot opening steps of OpenPaneClicked, but notifies the Android keyboard
    /// manager instead of resizing the split view. An open pane goes to DoOpenWhoIsStartingPane,
    /// which closes it.
    /// </summary>
    public void OpenWhoIsStartingPaneClicked(object? sender)
    {
        if (PagePhoneSplitView.IsPaneOpen == false)
        {
            PagePhoneSplitView.IsPaneOpen = true;
            if (Commentary1TeamPicker.Picker.SelectedIndex < 0)
            {
                Commentary1TeamPicker.IsExpanded = true;
                Commentary2TeamPicker.IsVisible = false;
            }
            else if (Commentary2TeamPicker.Picker.SelectedIndex < 0)
            {
                Commentary2TeamPicker.IsExpanded = true;
                Commentary1TeamPicker.IsVisible = false;
            }
            else
            {
                Commentary1TeamPicker.IsVisible = true;
                Commentary2TeamPicker.IsVisible = true;
            }

            if (Tips1TeamPicker.Picker.SelectedIndex < 0)
            {
                Tips1TeamPicker.IsExpanded = true;
                Tips2TeamPicker.IsVisible = false;
            }
            else if (Tips2TeamPicker.Picker.SelectedIndex < 0)
            {
                Tips2TeamPicker.IsExpanded = true;
                Tips1TeamPicker.IsVisible = false;
            }
            else
            {
                Tips1TeamPicker.IsVisible = true;
                Tips2TeamPicker.IsVisible = true;
            }

            EmailHelpOverlayGrid.IsVisible = false;
            LoadFreeAgencyAnnouncementTeamList();
            LoadWaiverWireClaimTeamList(null);
            _ = FantasyPositionFilterMenuGrid.CollapseAllPickers();
            _ = FantasyPositionFilterMenuGrid.CollapseAllButtons();

            TransactionRequestsLabel.TextColor = Color.FromArgb("#CCCCCC");

            // Only on Android, the page and sender are passed to the keyboard manager's toggle
            // handler with empty event args.
            if (DeviceInfo.Platform == DevicePlatform.Android)
                AndroidKeyboardManager.OnKeyboardToggled(this, sender, EventArgs.Empty);
        }
        else
        {
            DoOpenWhoIsStartingPane();
        }
    }

    /// <summary>
    /// Differs from OpenWhoIsStartingPaneClicked only in the white transaction label text. When the
    /// pane is open, DoOpenFreeAgencyPane closes it.
    /// </summary>
    public void OpenFreeAgencyPaneClicked(object? sender)
    {
        if (PagePhoneSplitView.IsPaneOpen == false)
        {
            PagePhoneSplitView.IsPaneOpen = true;
            if (Commentary1TeamPicker.Picker.SelectedIndex < 0)
            {
                Commentary1TeamPicker.IsExpanded = true;
                Commentary2TeamPicker.IsVisible = false;
            }
            else if (Commentary2TeamPicker.Picker.SelectedIndex < 0)
            {
                Commentary2TeamPicker.IsExpanded = true;
                Commentary1TeamPicker.IsVisible = false;
            }
            else
            {
                Commentary1TeamPicker.IsVisible = true;
                Commentary2TeamPicker.IsVisible = true;
            }

            if (Tips1TeamPicker.Picker.SelectedIndex < 0)
            {
                Tips1TeamPicker.IsExpanded = true;
                Tips2TeamPicker.IsVisible = false;
            }
            else if (Tips2TeamPicker.Picker.SelectedIndex < 0)
            {
                Tips2TeamPicker.IsExpanded = true;
                Tips1TeamPicker.IsVisible = false;
            }
            else
            {
                Tips1TeamPicker.IsVisible = true;
                Tips2TeamPicker.IsVisible = true;
            }

            EmailHelpOverlayGrid.IsVisible = false;
            LoadFreeAgencyAnnouncementTeamList();
            LoadWaiverWireClaimTeamList(null);
            _ = FantasyPositionFilterMenuGrid.CollapseAllPickers();
            _ = FantasyPositionFilterMenuGrid.CollapseAllButtons();

            TransactionRequestsLabel.TextColor = Color.FromArgb("#FFFFFF");

            if (DeviceInfo.Platform == DevicePlatform.Android)
                AndroidKeyboardManager.OnKeyboardToggled(this, sender, EventArgs.Empty);
        }
        else
        {
            DoOpenFreeAgencyPane();
        }
    }

    /// <summary>
    /// Records a tracking event and leaves the pane as it is.
    /// </summary>
    public void OpenScoreboardPaneClicked(object? sender)
    {
        Track.TrackScoreboardPageOpened();
    }

    /// <summary>
    /// When closed, the pane opens through OpenPaneClicked with a null argument. When open, it
    /// closes with the same steps as OpenPaneClicked's close branch.
    /// </summary>
    public void DoOpenWhoIsStartingPane()
    {
        if (PagePhoneSplitView.IsPaneOpen == false)
            OpenPaneClicked(null);
        else
        {
            PagePhoneSplitView.IsPaneOpen = false;

            FantasyPositionFilterMenuGrid.Reset();
            if (Technology.IsIncorrectDeviceSize() == true)
                Technology.ChangeSplitViewToDefaultSize();
        }
    }

    /// <summary>
    /// When closed, this calls OpenFreeAgencyPaneClicked, which then takes its opening branch. That
    /// method calls back here only when the pane is open, so the two never loop into each other.
    /// </summary>
    public void DoOpenFreeAgencyPane()
    {
        if (PagePhoneSplitView.IsPaneOpen == false)
            OpenFreeAgencyPaneClicked(null);
        else
        {
            PagePhoneSplitView.IsPaneOpen = false;

            FantasyPositionFilterMenuGrid.Reset();
            if (Technology.IsIncorrectDeviceSize() == true)
                Technology.ChangeSplitViewToDefaultSize();
        }
    }

    /// <summary>
    /// When closed, only the tracking call runs and the pane stays closed. When open, the pane
    /// closes as in the other two methods.
    /// </summary>
    public void DoOpenScoreboardPane()
    {
        if (PagePhoneSplitView.IsPaneOpen == false)
            OpenScoreboardPaneClicked(null);
        else
        {
            PagePhoneSplitView.IsPaneOpen = false;

            FantasyPositionFilterMenuGrid.Reset();
            if (Technology.IsIncorrectDeviceSize() == true)
                Technology.ChangeSplitViewToDefaultSize();
        }
    }
    #endregion
}
