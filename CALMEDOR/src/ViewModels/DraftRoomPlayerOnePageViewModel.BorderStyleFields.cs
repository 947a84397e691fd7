/*
 * Declares bindable properties of the PlayerOne draft room page: border and search styles for the
 * position filters, the rank/ADP column switch text, the draft queue, the rosters and
 * draft-history tab styles, and the league teams. Each field marked ObservableProperty gets a
 * generated public property (tEDraftPosBorderFrameStyle becomes TEDraftPosBorderFrameStyle) that
 * raises PropertyChanged when set. The page therefore updates when a new value is assigned to that
 * property, not when the private field is written directly.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace CALMEDOR.ViewModels
{
    [QueryProperty(nameof(LTUID), nameof(LTUID))]
    [ObservableObject]
    public partial class DraftRoomPlayerOnePageViewModel : BaseViewModel
    {
        [ObservableProperty]
        Style tEDraftPosBorderFrameStyle;

        [ObservableProperty]
        Style flexDraftPosBorderFrameStyle;

        [ObservableProperty]
        Style kDraftPosBorderFrameStyle;

        [ObservableProperty]
        Style dSTDraftPosBorderFrameStyle;

        [ObservableProperty]
        Style rookiesOnlyDraftPosBorderFrameStyle;

        [ObservableProperty]
        Style searchFrameStyle;

        [ObservableProperty]
        Style searchIconStyle;

        [ObservableProperty]
        Style searchIconWhiteStyle;

        [ObservableProperty]
        string positionsAtMaxMessage;

        [ObservableProperty]
        bool showADPColumnForAvailablePlayers;

        [ObservableProperty]
        string switchBetweenRankAndADPButtonLabel;

        [ObservableProperty]
        string rankADPColumnHeader;

        /// <summary>
        /// ObservableRangeCollection is from CALMEDOR.Services; replacing the whole collection
        /// raises one property change, while edits inside it raise collection changes instead.
        /// </summary>
        [ObservableProperty]
        Services.ObservableRangeCollection<Communications.QueuedPlayerForMobile> draftQueueCollection;

        [ObservableProperty]
        Style rostersButtonStyle;

        [ObservableProperty]
        Style draftHistoryButtonStyle;

        [ObservableProperty]
        bool rostersUnderlineVisible;

        [ObservableProperty]
        bool showRostersPanel;

        [ObservableProperty]
        Services.ObservableRangeCollection<Communications.Team> leagueTeamsCollection;
    }
}
