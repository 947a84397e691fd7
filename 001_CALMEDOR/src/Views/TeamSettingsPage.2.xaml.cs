using Xamarin.CommunityToolkit.Behaviors;
using Xamarin.Forms;

namespace CALMEDOR.Views
{
    public partial class TeamSettingsPage : ContentPage
    {
        /// <summary>
        /// Builds the page in code; binding paths resolve against the page's BindingContext.
        /// </summary>
        private void InitializeComponent()
        {
            var appearingBehavior = new EventToCommandBehavior { EventName = nameof(Appearing) };
            appearingBehavior.SetBinding(EventToCommandBehavior.CommandProperty, "PageAppearingCommand");
            Behaviors.Add(appearingBehavior);

            var closeButton = new Button();
            closeButton.SetBinding(Button.CommandProperty, "CloseCommand");

            var teamNameEntry = new Entry();
            teamNameEntry.SetBinding(Entry.TextProperty, "TeamSettingsVMInstance.TeamName", BindingMode.TwoWay);

            var hideEmailSwitch = new Switch();
            hideEmailSwitch.SetBinding(Switch.IsToggledProperty, "TeamSettingsVMInstance.HideEmail", BindingMode.TwoWay);

            var teamLogoImage = new Image();
            teamLogoImage.SetBinding(Image.SourceProperty, "TeamSettingsVMInstance.TeamLogoImageUrl");

            var updateTeamLogoButton = new Button();
            updateTeamLogoButton.SetBinding(Button.CommandProperty, "UpdateTeamLogoCommand");

            var coManagerNameEntry = new Entry();
            coManagerNameEntry.SetBinding(Entry.TextProperty, "TeamSettingsVMInstance.CoManagerName", BindingMode.TwoWay);

            var coManagerEmailEntry = new Entry();
            coManagerEmailEntry.SetBinding(Entry.TextProperty, "TeamSettingsVMInstance.CoManagerEmailAddress", BindingMode.TwoWay);

            var secondCoManagerNameEntry = new Entry();
            secondCoManagerNameEntry.SetBinding(Entry.TextProperty, "TeamSettingsVMInstance.SecondCoManagerName", BindingMode.TwoWay);

            var secondCoManagerEmailEntry = new Entry();
            secondCoManagerEmailEntry.SetBinding(Entry.TextProperty, "TeamSettingsVMInstance.SecondCoManagerEmailAddress", BindingMode.TwoWay);

            var notifyTradeSwitch = new Switch();
            notifyTradeSwitch.SetBinding(Switch.IsToggledProperty, "TeamSettingsVMInstance.NotifyTrade", BindingMode.TwoWay);

            var notifyTradeBlockSwitch = new Switch();
            notifyTradeBlockSwitch.SetBinding(Switch.IsToggledProperty, "TeamSettingsVMInstance.NotifyTradeBlock", BindingMode.TwoWay);

            var notifyMessagesSwitch = new Switch();
            notifyMessagesSwitch.SetBinding(Switch.IsToggledProperty, "TeamSettingsVMInstance.NotifyMessages", BindingMode.TwoWay);

            var disableSlowDraftPickEmailsSwitch = new Switch();
            disableSlowDraftPickEmailsSwitch.SetBinding(Switch.IsToggledProperty, "TeamSettingsVMInstance.DisableSlowDraftPickEmails", BindingMode.TwoWay);

            var disableAllChatNotificationsSwitch = new Switch();
            disableAllChatNotificationsSwitch.SetBinding(Switch.IsToggledProperty, "TeamSettingsVMInstance.DisableAllChatNotifications", BindingMode.TwoWay);

            var saveButton = new Button();
            saveButton.SetBinding(Button.CommandProperty, "SaveTeamSettingsCommand");

            var validationLabel = new Label();
            validationLabel.SetBinding(IsVisibleProperty, "ShowValidationMessage");
            validationLabel.SetBinding(Label.TextProperty, "ValidationMessage", BindingMode.TwoWay);

            Content = new ScrollView
            {
                Content = new StackLayout
                {
                    Children =
                    {
                        closeButton,
                        teamNameEntry,
                        hideEmailSwitch,
                        teamLogoImage,
                        updateTeamLogoButton,
                        coManagerNameEntry,
                        coManagerEmailEntry,
                        secondCoManagerNameEntry,
                        secondCoManagerEmailEntry,
                        notifyTradeSwitch,
                        notifyTradeBlockSwitch,
                        notifyMessagesSwitch,
                        disableSlowDraftPickEmailsSwitch,
                        disableAllChatNotificationsSwitch,
                        saveButton,
                        validationLabel
                    }
                }
            };
        }
    }
}
