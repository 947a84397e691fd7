/*
 * Builds the team settings form in code, binding controls to view-model properties and commands.
 */
using CommunityToolkit.Maui.Behaviors;

namespace CALMEDOR.Pages
{
    public partial class TeamSettingsPage : ContentPage
    {
        /// <summary>
        /// Binding paths resolve against BindingContext, which is never set here.
        /// </summary>
        private void InitializeComponent()
        {
            var appearingBehavior = new EventToCommandBehavior { EventName = nameof(Appearing) };
            appearingBehavior.SetBinding(EventToCommandBehavior.CommandProperty, "AppearingCommand");
            Behaviors.Add(appearingBehavior);

            var closeButton = new Button { Text = "Close" };
            closeButton.SetBinding(Button.CommandProperty, "CloseCommand");

            var teamNameEntry = new Entry { Placeholder = "Team Name" };
            teamNameEntry.SetBinding(Entry.TextProperty, "TeamSettingsVMInstance.TeamName", BindingMode.TwoWay);

            var hideEmailSwitch = new Switch { AutomationId = "Hide Email" };
            hideEmailSwitch.SetBinding(Switch.IsToggledProperty, "TeamSettingsVMInstance.HideEmail", BindingMode.TwoWay);

            var teamLogoImage = new Image();
            teamLogoImage.SetBinding(Image.SourceProperty, "TeamSettingsVMInstance.TeamLogoImageUrl");

            var updateTeamLogoButton = new Button { Text = "Update Logo" };
            updateTeamLogoButton.SetBinding(Button.CommandProperty, "UpdateTeamLogoCommand");

            var coManagerNameEntry = new Entry { Placeholder = "Co-Manager Name" };
            coManagerNameEntry.SetBinding(Entry.TextProperty, "TeamSettingsVMInstance.CoManagerName", BindingMode.TwoWay);

            var coManagerEmailEntry = new Entry { Placeholder = "Co-Manager Email" };
            coManagerEmailEntry.SetBinding(Entry.TextProperty, "TeamSettingsVMInstance.CoManagerEmailAddress", BindingMode.TwoWay);

            var secondCoManagerNameEntry = new Entry { Placeholder = "Second Co-Manager Name" };
            secondCoManagerNameEntry.SetBinding(Entry.TextProperty, "TeamSettingsVMInstance.SecondCoManagerName", BindingMode.TwoWay);

            var secondCoManagerEmailEntry = new Entry { Placeholder = "Second Co-Manager Email" };
            secondCoManagerEmailEntry.SetBinding(Entry.TextProperty, "TeamSettingsVMInstance.SecondCoManagerEmailAddress", BindingMode.TwoWay);

            var notifyTradeSwitch = new Switch { AutomationId = "Notify Trade" };
            notifyTradeSwitch.SetBinding(Switch.IsToggledProperty, "TeamSettingsVMInstance.NotifyTrade", BindingMode.TwoWay);

            var notifyTradeBlockSwitch = new Switch { AutomationId = "Notify Trade Block" };
            notifyTradeBlockSwitch.SetBinding(Switch.IsToggledProperty, "TeamSettingsVMInstance.NotifyTradeBlock", BindingMode.TwoWay);

            var notifyMessagesSwitch = new Switch { AutomationId = "Notify Messages" };
            notifyMessagesSwitch.SetBinding(Switch.IsToggledProperty, "TeamSettingsVMInstance.NotifyMessages", BindingMode.TwoWay);

            var disableSlowDraftPickEmailsSwitch = new Switch { AutomationId = "Disable Slow Draft Pick Emails" };
            disableSlowDraftPickEmailsSwitch.SetBinding(Switch.IsToggledProperty, "TeamSettingsVMInstance.DisableSlowDraftPickEmails", BindingMode.TwoWay);

            var disableAllChatNotificationsSwitch = new Switch { AutomationId = "Disable All Chat Notifications" };
            disableAllChatNotificationsSwitch.SetBinding(Switch.IsToggledProperty, "TeamSettingsVMInstance.DisableAllChatNotifications", BindingMode.TwoWay);

            var saveButton = new Button { Text = "Save" };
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
