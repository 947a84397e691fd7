/*
 * Connects the league chat page to its view model. The constructor builds the XAML controls, sends
 * the page's appearing and disappearing events to the view model's commands, makes the view model
 * the binding context, and then binds each named control's command, text, visibility, enabled
 * state or item list to a view-model property by path.
 */
using CALMEDOR.ViewModels;
using Microsoft.Maui.Controls.Xaml;
using Syncfusion.Maui.ListView;
namespace CALMEDOR.Pages;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class LeagueChatPage : ContentPage
{
    public LeagueChatPage( LeagueChatPageViewModel vm )
    {
        // This must run first, because the named controls used below are only created here.
        InitializeComponent();
        // The handlers capture vm directly, so these commands run even if BindingContext is later
        // replaced.
        Appearing += ( sender, e ) => vm.AppearingCommand.ExecuteAsync( null );
        Disappearing += ( sender, e ) => vm.DisappearingCommand.ExecuteAsync( null );
        // Each binding below gives only a path, so it resolves against this context.
        BindingContext = vm;
        ViewChatHistoryButton.SetBinding( Button.CommandProperty, nameof( LeagueChatPageViewModel.ShowPreviousLeagueCommand ) );
        CreateLeagueButton.SetBinding( Button.CommandProperty, nameof( LeagueChatPageViewModel.ShowLeaguesModalCommand ) );
        // This dotted string path reads ViewingLeague and then its property, so unlike the nameof
        // paths a misspelling is not caught at compile time.
        LeagueNameLabel.SetBinding( Label.TextProperty, "ViewingLeague.NavLeagueTeamDescription" );
        ViewLeague1Button.SetBinding( Button.CommandProperty, nameof( LeagueChatPageViewModel.ShowLeaguesModalCommand ) );
        ViewLeague2Button.SetBinding( Button.CommandProperty, nameof( LeagueChatPageViewModel.ShowLeaguesModalCommand ) );
        ViewNextLeagueButton.SetBinding( Button.CommandProperty, nameof( LeagueChatPageViewModel.ShowNextLeagueCommand ) );
        ShowRosterButton.SetBinding( Button.CommandProperty, nameof( LeagueChatPageViewModel.ShowRosterCommand ) );
        LiveScoringButton.SetBinding( Button.CommandProperty, nameof( LeagueChatPageViewModel.ShowLiveScoringCommand ) );
        // This control gets two bindings, one for visibility and one for its command.
        UnreadChatsFlyout.SetBinding( VisualElement.IsVisibleProperty, nameof( LeagueChatPageViewModel.ShowUnreadChatMessagesAlert ) );
        UnreadChatsFlyout.SetBinding( Button.CommandProperty, nameof( LeagueChatPageViewModel.ShowLeagueCommand ) );
        LeagueChatChannelListView.SetBinding( SfListView.ItemsSourceProperty, nameof( LeagueChatPageViewModel.LeagueChatChannel ) );
        txtSearchField.SetBinding( VisualElement.IsEnabledProperty, nameof( LeagueChatPageViewModel.DirectMessagesAllowed ) );
        NewChatButton.SetBinding( Button.CommandProperty, nameof( LeagueChatPageViewModel.NewDirectMessageCommand ) );
        NewChatButton2.SetBinding( Button.CommandProperty, nameof( LeagueChatPageViewModel.NewDirectMessageCommand ) );
        DmListView.SetBinding( SfListView.ItemsSourceProperty, nameof( LeagueChatPageViewModel.DirectMessageChannels ) );
    }
}
