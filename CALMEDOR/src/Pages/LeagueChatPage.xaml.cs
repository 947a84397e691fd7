/*
 * Code-behind for a page with two Syncfusion list views of channels, one for league channels and
 * one for direct message channels, whose swipe views offer a notification toggle and, for direct
 * messages, a hide action. When a swipe starts, the stored row index is cleared. When it ends, the
 * index is recorded and the notification icon is set from that channel's muted state. Tapping a
 * swipe image runs a command that reads the stored index, calls the view model, and then closes
 * the swipe. The swipe images are captured, and given their tap recognizers, the first time their
 * BindingContextChanged event fires.
 */
using System;
using Syncfusion.Maui.ListView;
using CALMEDOR.Communications;
using CALMEDOR.ViewModels;
using Microsoft.Maui.Controls;

namespace CALMEDOR.Pages;

public partial class LeagueChatPage : ContentPage
{
	/// <summary>
	/// Row of the league channel from the last finished swipe, or -1 while a swipe is in progress
	/// or none has ended; the tap command reads it.
	/// </summary>
	private int leagueChannelIndex = -1;
	private int dmChannelIndex = -1;

	//*** UI Elements ***
	private Image leagueChatChannelNotificationImage;
	private Image directMessageChannelNotificationImage;
	private Image hideChannelImage;
	private LeagueChatPageViewModel vm;

    public LeagueChatPage(LeagueChatPageViewModel leagueChatPageViewModel)
	{
		try
		{
			InitializeComponent();

			//Set up the binding context
			BindingContext = leagueChatPageViewModel;
			// Kept as a typed reference so handlers can index the channel collections and call
			// view model methods.
			vm = leagueChatPageViewModel;
		}
		catch (Exception)
		{

		}
	}

	private async void ChangeLeagueChannelNotificationsState()
	{
		//Ensure a channel is selected for swipe
		if (leagueChannelIndex >= 0)
		{
			var tapItemIndex = leagueChannelIndex;

			// The index refers to the view model's collection, so it is only correct while the
			// list shows that collection in the same order.
			var channel = vm.LeagueChatChannel[tapItemIndex];

			await vm.ChangeChannelNotificationsState(channel);
		}

		//Reset the swipe
		sflvLeagueChannel.ResetSwipeItem(false);
	}

	private void lvLeagueChannel_SwipeStarted(Object sender, SwipeStartingEventArgs e)
	{
		//Ensure no index is okay
		leagueChannelIndex = -1;
	}

	private void lvLeagueChannel_SwipeEnded(Object sender, Syncfusion.Maui.ListView.SwipeEndedEventArgs e)
	{
		// The index becomes valid here only after the swipe settles, so a tap before this point
		// finds -1 and skips the view model call.
		leagueChannelIndex = e.Index;

		if (leagueChatChannelNotificationImage is not null && leagueChannelIndex >= 0)
		{
			var channel = vm.LeagueChatChannel[leagueChannelIndex];

			// A muted channel shows the "on" icon and an unmuted one the "off" icon.
			if (channel.ChannelMuted)
				leagueChatChannelNotificationImage.Source = ImageSource.FromFile("icon_notifications_on.png");
			else
				leagueChatChannelNotificationImage.Source = ImageSource.FromFile("icon_notifications_off.png");
		}
	}

	private void leagueChannelNotificationImage_BindingContextChanged(object sender, EventArgs e)
	{
		if (leagueChatChannelNotificationImage is null)
		{
			// Only the first image that raises the event is kept; later binding changes skip this
			// block, so the tap recognizer is added just once.
			leagueChatChannelNotificationImage = sender as Image;

			var parent = leagueChatChannelNotificationImage.Parent as View;
			// The recognizer goes on the image's parent, so the tap area is the whole container
			// around the icon.
			parent.GestureRecognizers.Add(
				new TapGestureRecognizer
				{
					Command = new Command(ChangeLeagueChannelNotificationsState)
				});

			leagueChatChannelNotificationImage.Source = ImageSource.FromFile("icon_notifications_off.png");
		}
	}

	//Direct message channel methods


	private async void ChangeDMChannelNotificationsState()
	{
		//Ensure a channel is selected for swipe
		if (dmChannelIndex >= 0)
		{
			var tapItemIndex = dmChannelIndex;

			var channel = vm.DirectMessageChannels[tapItemIndex];

			await vm.ChangeChannelNotificationsState(channel);
		}

		//Reset the swipe
		sflvDMChannels.ResetSwipeItem(false);
	}

	private async void HideDMChannel()
	{
		//Ensure a channel is selected for swipe
		if (dmChannelIndex >= 0)
		{
			var tapItemIndex = dmChannelIndex;

			// The same dmChannelIndex serves both the notification toggle and the hide action,
			// because both sit in the same swipe view.
			var channel = vm.DirectMessageChannels[tapItemIndex];

			await vm.HideChannel(channel);
		}

		//Reset the swipe
		sflvDMChannels.ResetSwipeItem(false);
	}

	private void lvDMChannel_SwipeStarted(Object sender, SwipeStartingEventArgs e)
	{
		//Ensure no index is okay
		dmChannelIndex = -1;
	}

	private void lvDMChannel_SwipeEnded(Object sender, Syncfusion.Maui.ListView.SwipeEndedEventArgs e)
	{
		dmChannelIndex = e.Index;

		if (directMessageChannelNotificationImage is not null && dmChannelIndex >= 0)
		{
			var channel = vm.DirectMessageChannels[dmChannelIndex];

			if (channel.ChannelMuted)
				directMessageChannelNotificationImage.Source = ImageSource.FromFile("icon_notifications_on.png");
			else
				directMessageChannelNotificationImage.Source = ImageSource.FromFile("icon_notifications_off.png");
		}
	}

	private void dmChannelNotificationImage_BindingContextChanged(object sender, EventArgs e)
	{
		if (directMessageChannelNotificationImage is null)
		{
			directMessageChannelNotificationImage = sender as Image;

			var parent = directMessageChannelNotificationImage.Parent as View;
			parent.GestureRecognizers.Add(
				new TapGestureRecognizer
				{
					Command = new Command(ChangeDMChannelNotificationsState)
				});

			directMessageChannelNotificationImage.Source = ImageSource.FromFile("icon_notifications_off.png");
		}
	}

	private void dmChannelHideChannelImage_BindingContextChanged(object sender, EventArgs e)
	{
		if (hideChannelImage is null)
		{
			hideChannelImage = sender as Image;

			var parent = hideChannelImage.Parent as View;
			parent.GestureRecognizers.Add(
				new TapGestureRecognizer
				{
					Command = new Command(HideDMChannel)
				});

			// The trash icon is fixed, unlike the notification icons, which change with each
			// swipe.
			hideChannelImage.Source = ImageSource.FromFile("icon_trash_white.png");
		}
	}
}
