/*
 * Handles swipes on the chat page's direct message and league channel lists, and keeps the page's
 * MainPageViewModel reference. When a swipe starts, the swiped channel is remembered. On a left
 * swipe, the shared ChannelsViewModel updates that channel by its league key inside a data source
 * update batch. When a left swipe ends, the whole channel list of that kind is fetched again.
 */
using CommunityToolkit.Maui.Behaviors;
using CALMEDOR.Communications;
using CALMEDOR.DraftRoom;
using CALMEDOR.Pages.Popups;
using CALMEDOR.Pages.Users;
using CALMEDOR.Services;
using CALMEDOR.ViewModels;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls.Shapes;
using Mopups.Services;
using Syncfusion.Maui.ListView;
using Point = Microsoft.Maui.Graphics.Point;

namespace CALMEDOR.Pages;

public partial class LeagueChatPage : ContentPage
{
    MainPageViewModel mainPageViewModel;

    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();

        // Only a MainPageViewModel is stored; any other binding context leaves the previous
        // reference in place.
        if (BindingContext is MainPageViewModel viewModel)
        {
            mainPageViewModel = viewModel;
           
        }
    }
    private async void lvDMChannel_SwipeStarted(object sender, Syncfusion.Maui.ListView.SwipeStartingEventArgs e)
    {
        // BeginUpdate and EndUpdate bracket the awaited channel update, so the list applies its
        // changes as one refresh.
        sflvDMChannels.DataSource.BeginUpdate();
        // ItemData is cast directly, so every item in this list must be a LeagueChatChannel.
        LeagueChatChannel channel = (LeagueChatChannel)e.ItemData;

        forSwipingViewingLeagueChatChannel = channel;
        if (e.Direction == Syncfusion.Maui.ListView.SwipeDirection.Left)
        {
            await ChannelsViewModel.Instance.UpdateDirectMessageChannel(channel.LeagueKey);
        }
        sflvDMChannels.DataSource.EndUpdate();
    }

    private LeagueChatChannel forSwipingViewingLeagueChatChannel;

    private async void lvDMChannel_SwipeEnded(object sender, Syncfusion.Maui.ListView.SwipeEndedEventArgs e)
    {
        if(e.Direction == Syncfusion.Maui.ListView.SwipeDirection.Left)
        {
            await ChannelsViewModel.Instance.GetDirectMessageChannels();    
        }
    }

    private async void lvLeagueChannel_SwipeStarted(object sender, Syncfusion.Maui.ListView.SwipeStartingEventArgs e)
    {
        sflvLeagueChannel.DataSource.BeginUpdate();
        LeagueChatChannel channel = (LeagueChatChannel)e.ItemData;
        forSwipingViewingLeagueChatChannel = channel;
        if (e.Direction == Syncfusion.Maui.ListView.SwipeDirection.Left)
        {
            await ChannelsViewModel.Instance.UpdateLeagueChatChannel(channel.LeagueKey);
        }
        sflvLeagueChannel.DataSource.EndUpdate();
    }

    private async void lvLeagueChannel_SwipeEnded(object sender, Syncfusion.Maui.ListView.SwipeEndedEventArgs e)
    {
        if (e.Direction == Syncfusion.Maui.ListView.SwipeDirection.Left)
        {
            await ChannelsViewModel.Instance.GetLeagueChatChannels();
        }
    }
}
