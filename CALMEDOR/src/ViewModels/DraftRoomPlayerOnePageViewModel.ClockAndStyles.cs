/*
 * Declares more bindable properties of the same draft room view model: the on-the-clock view model
 * and its pick, status, clock and team texts, the draft order cells, and per-position frame, label
 * and border styles. Shell navigation fills LTUID from the query parameter named LTUID.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CALMEDOR.Communications;
using CALMEDOR.Services;
using Microsoft.Maui.Controls;

namespace CALMEDOR.ViewModels;

[QueryProperty(nameof(LTUID), "LTUID")]
public partial class DraftRoomPlayerOnePageViewModel : BaseViewModel
{
    [ObservableProperty]
    private PlayerOneOnTheClockVM onTheClockVM;

    [ObservableProperty]
    private string onTheClockPickLabel;

    [ObservableProperty]
    private string pickStatusInfo;

    [ObservableProperty]
    private string pickClockInfo;

    [ObservableProperty]
    private string pickTeamInfo;

    /// <summary>
    /// Assigning a new collection raises one property change, while edits inside the existing
    /// collection raise collection-change events instead.
    /// </summary>
    [ObservableProperty]
    private ObservableRangeCollection<DraftOrderCell> draftOrderCells;

    //The following styles are used for binding the page colors.
    [ObservableProperty]
    private Style qBFrameStyle;

    [ObservableProperty]
    private Style rBFrameStyle;
    [ObservableProperty]
    private Style wRFrameStyle;

    [ObservableProperty]
    private Style tEFrameStyle;

    [ObservableProperty]
    private Style flexFrameStyle;

    [ObservableProperty]
    private Style kFrameStyle;

    [ObservableProperty]
    private Style dSTFrameStyle;

    [ObservableProperty]
    private Style rookiesOnlyFrameStyle;
    /// <summary>
    /// Each position filter has a label style that pairs with the frame style above it, from QB
    /// through rookies.
    /// </summary>
    [ObservableProperty]
    private Style qBLabelStyle;

    [ObservableProperty]
    private Style rBLabelStyle;

    [ObservableProperty]
    private Style wRLabelStyle;

    [ObservableProperty]
    private Style tELabelStyle;

    [ObservableProperty]
    private Style flexLabelStyle;

    [ObservableProperty]
    private Style kLabelStyle;

    [ObservableProperty]
    private Style dSTLabelStyle;

    [ObservableProperty]
    private Style rookiesOnlyLabelStyle;

    /// <summary>
    /// The TE, Flex, K, DST and rookies border styles continue in the border-style fields of this
    /// class, so every position has a frame, label and border style.
    /// </summary>
    [ObservableProperty]
    private Style qBDraftPosBorderFrameStyle;

    [ObservableProperty]
    private Style rBDraftPosBorderFrameStyle;
    [ObservableProperty]
    private Style wRDraftPosBorderFrameStyle;
}
