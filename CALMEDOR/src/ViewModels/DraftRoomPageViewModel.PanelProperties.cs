/*
 * Holds the bindable state of the draft room's panels as private fields marked
 * [ObservableProperty]. From each field the CommunityToolkit source generator emits a public
 * PascalCase property that raises PropertyChanged when its value changes. The fields cover panel
 * and grid visibility flags, menu button styles and icons, text for the rank/ADP switch and chat,
 * the draft board URL, and the collections bound to player, queue, roster and history lists.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;
using CALMEDOR.Localization;
using CALMEDOR.Services;
using CALMEDOR.ViewModels.Modals;
using CALMEDOR.Views;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Layouts;
using Newtonsoft.Json;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using Font = Microsoft.Maui.Controls.Font;
using Label = Microsoft.Maui.Controls.Label;
using Grid = Microsoft.Maui.Controls.Grid;
using Microsoft.Maui.Controls.Shapes;
using Colors = Microsoft.Maui.Graphics.Colors;

namespace CALMEDOR.ViewModels
{
    [QueryProperty(nameof(LTUID), "LTUID")]
    public partial class DraftRoomPageViewModel : BaseViewModel
    {
        /// <summary>
        /// Views bind to the generated SearchPanelHeight. Assigning the field directly bypasses the
        /// setter and raises no change notification, so code should set the property.
        /// </summary>
        [ObservableProperty]
        int searchPanelHeight;

        [ObservableProperty]
        string switchBetweenRankAndADPButtonLabel;

        [ObservableProperty]
        string rankADPColumnHeader;

        [ObservableProperty]
        bool queueGridIsVisible;

        /// <summary>
        /// Assigning a new collection raises PropertyChanged for DraftQueueCollection. Edits to the
        /// items go through the collection's own notifications instead.
        /// </summary>
        [ObservableProperty]
        ObservableRangeCollection<QueuedPlayerForMobile> draftQueueCollection;

        [ObservableProperty]
        bool picksGridIsVisible;

        /// <summary>
        /// Rosters and draft history each have a Style and an underline flag, so each element can
        /// be bound on its own.
        /// </summary>
        [ObservableProperty]
        Style rostersButtonStyle;

        [ObservableProperty]
        Style draftHistoryButtonStyle;

        [ObservableProperty]
        bool rostersUnderlineVisible;

        [ObservableProperty]
        bool draftHistoryUnderlineVisible;

        [ObservableProperty]
        bool showRostersPanel;

        [ObservableProperty]
        bool showDraftHistoryPanel;

        [ObservableProperty]
        ObservableRangeCollection<Team> leagueTeamsCollection;

        [ObservableProperty]
        
        bool boardGridIsVisible;

        [ObservableProperty]
        bool draftBoardIsBusy;

        [ObservableProperty]
        string draftBoardSourceUrl;

        [ObservableProperty]
        bool chatGridIsVisible;

        [ObservableProperty]
        string chatMessage;

        /// <summary>
        /// Each of the five menu entries (players, queue, picks, board, chat) has a Style here and
        /// an ImageSource below.
        /// </summary>
        [ObservableProperty]
        Style playersMenuButtonStyle;

        [ObservableProperty]
        Style queueMenuButtonStyle;

        [ObservableProperty]
        Style picksMenuButtonStyle;

        [ObservableProperty]
        Style boardMenuButtonStyle;

        [ObservableProperty]
        Style chatMenuButtonStyle;

        [ObservableProperty]
        ImageSource playersMenuImageSource;

        [ObservableProperty]
        ImageSource queueMenuImageSource;

        [ObservableProperty]
        ImageSource picksMenuImageSource;

        [ObservableProperty]
        ImageSource boardMenuImageSource;

        [ObservableProperty]
        ImageSource chatMenuImageSource;

        [ObservableProperty]
        ObservableRangeCollection<DraftRankedPlayerViewModel> filteredPlayerPoolCollection;

        /// <summary>
        /// ObservableCollection raises CollectionChanged for each item added or removed, while
        /// replacing the instance raises PropertyChanged for TeamRosterCollection.
        /// </summary>
        [ObservableProperty]
        ObservableCollection<DraftRoomMobileVM_DraftedPlayer> teamRosterCollection;

        [ObservableProperty]
        ObservableCollection<DraftPickForMobile> draftHistoryCollection;

    }
}
