/*
 * Holds bindable display state for the draft room page: per-position styles for frames, labels and
 * draft-position borders, search box styles, a max-positions message, column visibility flags for
 * the available-players grid, and search text and panel visibility. Each field carries the
 * toolkit's ObservableProperty attribute, so the source generator emits a public property that
 * raises change notifications for bound views. The fields hold no logic here, and only assignments
 * through the generated properties notify the view; writing a field directly does not.
 */
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR;
using CALMEDOR.Models;
using CALMEDOR.Models.Boards;
using CALMEDOR.Services;
using CALMEDOR.Views;
using CALMEDOR.Views.LoadingViews;
using CALMEDOR.Views.PopupPages;
using Microsoft.Maui.Controls;

namespace CALMEDOR.ViewModels;

[QueryProperty(nameof(LTUID), nameof(LTUID))]
[ObservableObject]
public partial class DraftRoomPageViewModel: BaseViewModel
{
    /// <summary>
    /// The generated property capitalises the first letter, so this field surfaces as TEFrameStyle,
    /// and view bindings must use that name.
    /// </summary>
    [ObservableProperty]
    Style? tEFrameStyle;

    [ObservableProperty]
    Style? flexFrameStyle;

    [ObservableProperty]
    Style? kFrameStyle;

    [ObservableProperty]
    Style? dSTFrameStyle;

    [ObservableProperty]
    Style? rookiesOnlyFrameStyle;






    [ObservableProperty]
    Style? qBLabelStyle;

    [ObservableProperty]
    Style? rBLabelStyle;

    [ObservableProperty]
    Style? wRLabelStyle;

    [ObservableProperty]
    Style? tELabelStyle;

    [ObservableProperty]
    Style? flexLabelStyle;

    [ObservableProperty]
    Style? kLabelStyle;

    [ObservableProperty]
    Style? dSTLabelStyle;

    [ObservableProperty]
    Style? rookiesOnlyLabelStyle;




    [ObservableProperty]
    Style? qBDraftPosBorderFrameStyle;

    [ObservableProperty]
    Style? rBDraftPosBorderFrameStyle;

    [ObservableProperty]
    Style? wRDraftPosBorderFrameStyle;

    [ObservableProperty]
    Style? tEDraftPosBorderFrameStyle;

    [ObservableProperty]
    Style? flexDraftPosBorderFrameStyle;

    [ObservableProperty]
    Style? kDraftPosBorderFrameStyle;

    [ObservableProperty]
    Style? dSTDraftPosBorderFrameStyle;

    [ObservableProperty]
    Style? rookiesOnlyDraftPosBorderFrameStyle;



    // Search box style properties
    [ObservableProperty]
    Style? searchFrameStyle;

    [ObservableProperty]
    Style? searchIconStyle;

    [ObservableProperty]
    Style? searchIconWhiteStyle;

    // Max positions message properties
    [ObservableProperty]
    bool showPositionsAtMaxMessage;

    /// <summary>
    /// The message text is a separate property from the flag above, so setting one does not change
    /// the other.
    /// </summary>
    [ObservableProperty]
    string? positionsAtMaxMessage;

    // Column visibility properties for Available Players grid
    [ObservableProperty]
    bool showADPColumnForAvailablePlayers;

    [ObservableProperty]
    bool showRankColumnForAvailablePlayers;

    // Search
    [ObservableProperty]
    string? playerSearchText;

    /// <summary>
    /// Holds only panel visibility; the search text lives in its own property.
    /// </summary>
    [ObservableProperty]
    bool showSearchPanel;
}
