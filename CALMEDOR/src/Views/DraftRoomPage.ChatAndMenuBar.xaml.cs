/*
 * Builds the draft room's chat panel and five-tab menu bar in code. Every control uses a path
 * binding with no explicit source, so each one resolves against the binding context the view
 * inherits. The property paths come from DraftRoomViewModel via nameof, so a renamed view-model
 * member breaks the build rather than failing silently at runtime. BuildMenuBar fills each column
 * through the shared BuildMenuTab helper.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CALMEDOR.ViewModels;
using MvvmHelpers.Commands;
using CALMEDOR.Constants;
using SplatterOverlay;
using CALMEDOR.Services;
using MvvmHelpers;
using CALMEDOR.Shared.Models;
using Syncfusion.ListView.XForms;
using Rg.Plugins.Popup.Services;
using BindingContext = CALMEDOR.ViewModels.DraftRoomViewModel;
using CALMEDOR.Helpers;
using Plugin.GoogleAnalytics;
using Xamarin.CommunityToolkit.Effects;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DraftRoomPage : ContentPage
    {
        /// <summary>
        /// Returns a grid that stacks the message list above a text entry with a send button.
        /// </summary>
        private View BuildChatGrid()
        {
            // The star row gives the message list all space left over once the auto-sized input
            // row has been measured.
            var chatGrid = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Star },
                    new RowDefinition { Height = GridLength.Auto }
                }
            };
            // The whole chat panel, input included, shows or hides with ChatGridIsVisible.
            chatGrid.SetBinding(VisualElement.IsVisibleProperty, nameof(DraftRoomViewModel.ChatGridIsVisible));

            var chatList = new SfListView();
            chatList.SetBinding(SfListView.ItemsSourceProperty, nameof(DraftRoomViewModel.ChatMessages));
            chatGrid.Children.Add(chatList, 0, 0);

            var inputGrid = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Auto }
                }
            };

            var chatEntry = new Entry();
            // TwoWay makes typed text reach ChatMessage, where InsertChatMessageCommand can read
            // it. It also lets the view model clear the entry by resetting that property.
            chatEntry.SetBinding(Entry.TextProperty, new Binding(nameof(DraftRoomViewModel.ChatMessage), BindingMode.TwoWay));
            inputGrid.Children.Add(chatEntry, 0, 0);

            var sendButton = new Button();
            // Only a command is bound, so the button's enabled state follows the command's
            // CanExecute.
            sendButton.SetBinding(Button.CommandProperty, nameof(DraftRoomViewModel.InsertChatMessageCommand));
            inputGrid.Children.Add(sendButton, 1, 0);

            chatGrid.Children.Add(inputGrid, 0, 1);

            return chatGrid;
        }

        /// <summary>
        /// Lays out the Players, Queue, Picks, Board and Chat tabs in order, one per column.
        /// </summary>
        private View BuildMenuBar()
        {
            // Five star columns split the bar width equally, so each tab gets one fifth.
            var menuBar = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Star }
                }
            };

            // Each call passes the same command name twice, so all three tap targets inside a tab
            // run that one command.
            menuBar.Children.Add(BuildMenuTab(
                nameof(DraftRoomViewModel.ShowPlayersCommand),
                nameof(DraftRoomViewModel.PlayersMenuImageSource),
                nameof(DraftRoomViewModel.PlayersMenuButtonStyle),
                nameof(DraftRoomViewModel.ShowPlayersCommand)), 0, 0);

            menuBar.Children.Add(BuildMenuTab(
                nameof(DraftRoomViewModel.ShowQueueCommand),
                nameof(DraftRoomViewModel.QueueMenuImageSource),
                nameof(DraftRoomViewModel.QueueMenuButtonStyle),
                nameof(DraftRoomViewModel.ShowQueueCommand)), 1, 0);

            menuBar.Children.Add(BuildMenuTab(
                nameof(DraftRoomViewModel.ShowPicksCommand),
                nameof(DraftRoomViewModel.PicksMenuImageSource),
                nameof(DraftRoomViewModel.PicksMenuButtonStyle),
                nameof(DraftRoomViewModel.ShowPicksCommand)), 2, 0);

            menuBar.Children.Add(BuildMenuTab(
                nameof(DraftRoomViewModel.ShowBoardCommand),
                nameof(DraftRoomViewModel.BoardMenuImageSource),
                nameof(DraftRoomViewModel.BoardMenuButtonStyle),
                nameof(DraftRoomViewModel.ShowBoardCommand)), 3, 0);

            menuBar.Children.Add(BuildMenuTab(
                nameof(DraftRoomViewModel.ShowChatCommand),
                nameof(DraftRoomViewModel.ChatMenuImageSource),
                nameof(DraftRoomViewModel.ChatMenuButtonStyle),
                nameof(DraftRoomViewModel.ShowChatCommand)), 4, 0);

            return menuBar;
        }

        /// <summary>
        /// Builds one tab: a stack layout holding an image button and a styled button, with a tap
        /// recognizer on the whole tab.
        /// </summary>
        private static View BuildMenuTab(string commandPath, string imageSourcePath, string buttonStylePath, string buttonCommandPath)
        {
            var tab = new StackLayout();

            var tapGesture = new TapGestureRecognizer();
            // The tab-wide tap recognizer makes taps on the layout's padding or gaps also run the
            // command.
            tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, commandPath);
            tab.GestureRecognizers.Add(tapGesture);

            var imageButton = new ImageButton();
            // The image button binds to commandPath, the same path as the tap recognizer.
            imageButton.SetBinding(ImageButton.CommandProperty, commandPath);
            imageButton.SetBinding(ImageButton.SourceProperty, imageSourcePath);
            tab.Children.Add(imageButton);

            var button = new Button();
            // Binding Style lets the view model swap styles, for example to mark the active tab,
            // without touching this page.
            button.SetBinding(VisualElement.StyleProperty, buttonStylePath);
            // This button takes its own path argument, so it can run a different command from the
            // image button and tap area.
            button.SetBinding(Button.CommandProperty, buttonCommandPath);
            tab.Children.Add(button);

            return tab;
        }
    }
}
