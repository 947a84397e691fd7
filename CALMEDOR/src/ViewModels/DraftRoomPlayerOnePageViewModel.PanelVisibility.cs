/*
 * Holds the draft page's bindable UI state in fields that the toolkit's source generator turns
 * into change-notifying properties, so views bind to the generated PascalCase names (for example
 * ShowSearchPanel) rather than to the fields.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace CALMEDOR.ViewModels
{
    [ObservableObject]
    public partial class DraftRoomPlayerOnePageViewModel : BaseViewModel
    {
        #region Properties

        [ObservableProperty]
        bool showPositionsAtMaxMessage;

        [ObservableProperty]
        bool showRankColumnForAvailablePlayers;

        /// <summary>
        /// Setting the generated PlayerSearchText property raises PropertyChanged only when the new
        /// string differs from the current one.
        /// </summary>
        [ObservableProperty]
        string playerSearchText;

        [ObservableProperty]
        bool showSearchPanel;

        [ObservableProperty]
        int searchPanelHeight;

        [ObservableProperty]
        bool queueGridIsVisible;

        [ObservableProperty]
        bool picksGridIsVisible;

        [ObservableProperty]
        bool draftHistoryUnderlineVisible;

        [ObservableProperty]
        bool showDraftHistoryPanel;

        [ObservableProperty]
        bool boardGridIsVisible;

        [ObservableProperty]
        bool draftBoardIsBusy;

        [ObservableProperty]
        string draftBoardSourceUrl;

        [ObservableProperty]
        Style playersMenuButtonStyle;

        #endregion
    }
}
