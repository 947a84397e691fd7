/*
 * Handles the league chat page's swipe actions on two channel lists, the league channel list and
 * the direct message list. Each list tracks the swiped row index: it is cleared when a swipe
 * starts and set when the swipe ends. The action images in the swipe templates are captured the
 * first time their binding context changes, and each gets a tap recognizer on its parent. A tap
 * acts on the recorded row through the view model and then closes the swipe. Every handler assumes
 * BindingContext is a LeagueChatViewModel.
 */
using System;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using CALMEDOR.ViewModels;
using CALMEDOR.Shared.Models;


namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LeagueChatPage : ContentPage
    {
        /// <summary>
        /// Holds a single image instance taken from the swipe template, so every swipe in the
        /// league list reuses it and its icon is reset on each swipe end.
        /// </summary>
        Xamarin.Forms.Image leagueChatChannelNotificationImage;
        Xamarin.Forms.Image directMessageChannelNotificationImage;
        Xamarin.Forms.Image hideChannelImage;
        LeagueChatViewModel ViewModel => BindingContext as LeagueChatViewModel;

        /// <summary>
        /// Row whose swipe view is open, or -1 from swipe start until swipe end; tap actions skip
        /// the view model while it is -1.
        /// </summary>
        int leagueChannelIndex = -1;
        int dmChannelIndex = -1;

        public LeagueChatPage()
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception ex) { }
        }
        /// <summary>
        /// Runs when the league notification image is tapped, for example toggling row 2's mute
        /// state after that row was swiped, and closes the swipe even when no row is recorded.
        /// </summary>
        void ChangeLeagueChannelNotificationsState()
        {
            if(leagueChannelIndex >= 0)
            {
                ChatChannel selectedChannel = ViewModel.LeagueChatChannel[leagueChannelIndex];
                ViewModel.ChangeChannelNotificationsState(selectedChannel);
            }
            sflvLeagueChannel.ResetSwipe(false);
        }
        void lvLeagueChannel_SwipeStarted(object sender, Syncfusion.ListView.XForms.SwipeStartedEventArgs e)
        {
            // Clearing here keeps a tap made mid-swipe from acting on the previously swiped row.
            leagueChannelIndex = -1;
        }
        void lvLeagueChannel_SwipeEnded(object sender, Syncfusion.ListView.XForms.SwipeEndedEventArgs e)
        {
            leagueChannelIndex = e.ItemIndex;

            if (leagueChatChannelNotificationImage != null && leagueChannelIndex >= 0) 
            {
                // A muted row shows the notifications-on icon and an unmuted row shows
                // notifications-off, so the icon shows the state a tap would switch to.
                if (ViewModel.LeagueChatChannel[leagueChannelIndex].ChannelMuted)
                {
                    leagueChatChannelNotificationImage.Source = ImageSource.FromResource("CALMEDOR.icon_notifications_on.png");
                }
                else
                {
                    leagueChatChannelNotificationImage.Source = ImageSource.FromResource("CALMEDOR.icon_notifications_off.png");
                }
            }
        }
        void leagueChannelNotificationImage_BindingContextChanged(object sender, System.EventArgs e)
        {
            // The guard means only the first binding change captures the image, and its parent
            // gets exactly one tap recognizer instead of one per rebinding.
            if (leagueChatChannelNotificationImage == null)
            {
                leagueChatChannelNotificationImage = sender as Xamarin.Forms.Image;
                var container = leagueChatChannelNotificationImage.Parent as View;
                container.GestureRecognizers.Add(new TapGestureRecognizer()
                {
                    Command = new Command(ChangeLeagueChannelNotificationsState),
                });

                // Default icon until the first swipe end picks one from the row's mute state.
                leagueChatChannelNotificationImage.Source = ImageSource.FromResource("CALMEDOR.icon_notifications_off.png");
            }
        }

        /// <summary>
        /// DM counterpart of the league toggle: it reads DirectMessageChannels at dmChannelIndex
        /// and closes sflvDMChannels.
        /// </summary>
        void ChangeDMChannelNotificationsState()
        {
            if (dmChannelIndex >= 0)
            {
                ChatChannel selectedLeague = ViewModel.DirectMessageChannels[dmChannelIndex];
                ViewModel.ChangeChannelNotificationsState(selectedLeague);
            }
            sflvDMChannels.ResetSwipe(false);
        }

        /// <summary>
        /// Hides the swiped DM channel through the view model; with index -1 it only closes the
        /// swipe.
        /// </summary>
        void HideDMChannel()
        {
            if (dmChannelIndex >= 0)
            {
                ChatChannel selectedChannel = ViewModel.DirectMessageChannels[dmChannelIndex];
                ViewModel.HideChannel(selectedChannel);
            }
            sflvDMChannels.ResetSwipe(false);
        }

        void lvDMChannel_SwipeStarted(object sender, Syncfusion.ListView.XForms.SwipeStartedEventArgs e)
        {
            dmChannelIndex = -1;
        }
        /// <summary>
        /// Same icon choice as the league list, applied to the captured DM notification image.
        /// </summary>
        void lvDMChannel_SwipeEnded(object sender, Syncfusion.ListView.XForms.SwipeEndedEventArgs e)
        {
            dmChannelIndex = e.ItemIndex;

            if (directMessageChannelNotificationImage != null && dmChannelIndex >= 0)
            {
                if (ViewModel.DirectMessageChannels[dmChannelIndex].ChannelMuted)
                {
                    directMessageChannelNotificationImage.Source = ImageSource.FromResource("CALMEDOR.icon_notifications_on.png");
                }
                else
                {
                    directMessageChannelNotificationImage.Source = ImageSource.FromResource("CALMEDOR.icon_notifications_off.png");
                }
            }
        }

        void dmChannelNotificationImage_BindingContextChanged(object sender, System.EventArgs e)
        {
            if (directMessageChannelNotificationImage == null)
            {
                directMessageChannelNotificationImage = sender as Xamarin.Forms.Image;
                var container = directMessageChannelNotificationImage.Parent as View;
                container.GestureRecognizers.Add(new TapGestureRecognizer()
                {
                    Command = new Command(ChangeDMChannelNotificationsState),
                });

                directMessageChannelNotificationImage.Source = ImageSource.FromResource("CALMEDOR.icon_notifications_off.png");
            }
        }

        /// <summary>
        /// The trash image has a fixed icon and is not updated on swipe end, unlike the
        /// notification images.
        /// </summary>
        void dmChannelHideChannelImage_BindingContextChanged(object sender, System.EventArgs e)
        {
            if (hideChannelImage == null)
            {
                hideChannelImage = sender as Xamarin.Forms.Image;
                var container = hideChannelImage.Parent as View;
                container.GestureRecognizers.Add(new TapGestureRecognizer()
                {
                    Command = new Command(HideDMChannel),
                });

                hideChannelImage.Source = ImageSource.FromResource("CALMEDOR.icon_trash.png");
            }
        }
    }
}
