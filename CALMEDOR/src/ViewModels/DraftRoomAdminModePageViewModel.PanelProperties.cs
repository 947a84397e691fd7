/*
 * Holds the bindable state for the panels of the admin draft room page: visibility flags, button
 * styles and image sources for each menu entry, header and message text, and the collections that
 * lists bind to. Each [ObservableProperty] field makes the CommunityToolkit source generator emit
 * a public property with a PascalCase name that raises PropertyChanging and PropertyChanged when
 * set. The class must stay partial so that the generated members merge into it.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace CALMEDOR.ViewModels
{
    public partial class DraftRoomAdminModePageViewModel : BaseViewModel
    {
        /// <summary>
        /// Assign through the generated property, such as RankADPColumnHeader; writing the field
        /// directly skips change notification, so bound views keep showing the old value.
        /// </summary>
        [ObservableProperty]
        private string rankADPColumnHeader;

        [ObservableProperty]
        private bool queueGridIsVisible;

        /// <summary>
        /// Swapping in a new collection instance raises a property change, while adding or removing
        /// items in the existing instance raises none from this property.
        /// </summary>
        [ObservableProperty]
        private Services.ObservableRangeCollection<Communications.QueuedPlayerForMobile> draftQueueCollection;

        [ObservableProperty]
        private bool picksGridIsVisible;

        /// <summary>
        /// The generated setter raises a change only when the new value differs under
        /// EqualityComparer.Default, so assigning the same Style instance again does nothing.
        /// </summary>
        [ObservableProperty]
        private Microsoft.Maui.Controls.Style rostersButtonStyle;

        [ObservableProperty]
        private Microsoft.Maui.Controls.Style draftHistoryButtonStyle;

        [ObservableProperty]
        private bool rostersUnderlineVisible;

        [ObservableProperty]
        private bool draftHistoryUnderlineVisible;

        [ObservableProperty]
        private bool showRostersPanel;

        [ObservableProperty]
        private bool showDraftHistoryPanel;

        [ObservableProperty]
        private Services.ObservableRangeCollection<Communications.Team> leagueTeamsCollection;

        [ObservableProperty]
        private bool boardGridIsVisible;

        [ObservableProperty]
        private bool draftBoardIsBusy;

        [ObservableProperty]
        private string draftBoardSourceUrl;

        [ObservableProperty]
        private bool chatGridIsVisible;

        [ObservableProperty]
        private string chatMessage;

        [ObservableProperty]
        private Microsoft.Maui.Controls.Style playersMenuButtonStyle;

        [ObservableProperty]
        private Microsoft.Maui.Controls.Style queueMenuButtonStyle;

        [ObservableProperty]
        private Microsoft.Maui.Controls.Style picksMenuButtonStyle;

        [ObservableProperty]
        private Microsoft.Maui.Controls.Style boardMenuButtonStyle;

        [ObservableProperty]
        private Microsoft.Maui.Controls.Style chatMenuButtonStyle;

        /// <summary>
        /// No field here has an initializer, so each image source is null until set, and a bound
        /// image shows nothing.
        /// </summary>
        [ObservableProperty]
        private Microsoft.Maui.Controls.ImageSource playersMenuImageSource;

        [ObservableProperty]
        private Microsoft.Maui.Controls.ImageSource queueMenuImageSource;

        [ObservableProperty]
        private Microsoft.Maui.Controls.ImageSource picksMenuImageSource;

        [ObservableProperty]
        private Microsoft.Maui.Controls.ImageSource boardMenuImageSource;

        [ObservableProperty]
        private Microsoft.Maui.Controls.ImageSource chatMenuImageSource;

        [ObservableProperty]
        private Services.ObservableRangeCollection<Communications.DraftRankedPlayerViewModel> filteredPlayerPoolCollection;

        /// <summary>
        /// These four use plain ObservableCollection rather than the range collection above, and
        /// they stay null until assigned, so bound lists show no items.
        /// </summary>
        [ObservableProperty]
        private System.Collections.ObjectModel.ObservableCollection<Communications.DraftRoomMobileVM_DraftedPlayer> teamRosterCollection;

        [ObservableProperty]
        private System.Collections.ObjectModel.ObservableCollection<Communications.DraftPickForMobile> draftHistoryCollection;

        [ObservableProperty]
        private System.Collections.ObjectModel.ObservableCollection<Communications.DraftRoomMobileVM_ChatMessage> chatMessagesCollection;

        [ObservableProperty]
        private System.Collections.ObjectModel.ObservableCollection<Communications.RosterPositionDrafted> teamRosterPositionSummaryCollection;
    }
}
