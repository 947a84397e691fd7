/*
 * Builds the profile page layout in code, binding each control to BindingContext properties by
 * name.
 */
using CommunityToolkit.Maui.Behaviors;

namespace CALMEDOR.Pages
{
    public partial class ProfilePage : ContentPage
    {
        private void InitializeComponent()
        {
            var appearingBehavior = new EventToCommandBehavior { EventName = nameof(Appearing) };
            appearingBehavior.SetBinding(EventToCommandBehavior.CommandProperty, "AppearingCommand");
            Behaviors.Add(appearingBehavior);

            var backButton = new Button { Text = "Back", HorizontalOptions = LayoutOptions.Start };
            backButton.SetBinding(Button.CommandProperty, "BackCommand");

            var profileButton = new Button { Text = "Profile" };
            profileButton.SetBinding(Button.CommandProperty, "ShowProfileCommand");
            profileButton.SetBinding(Button.StyleProperty, "ProfileButtonStyle");

            var accountTransactionsButton = new Button { Text = "Account Transactions" };
            accountTransactionsButton.SetBinding(Button.CommandProperty, "ShowAccountTransactionsCommand");
            accountTransactionsButton.SetBinding(Button.StyleProperty, "AccountTransactionsButtonStyle");

            var profileUnderline = new BoxView { HeightRequest = 2 };
            profileUnderline.SetBinding(IsVisibleProperty, "ProfileUnderlineVisible");

            var accountTransactionsUnderline = new BoxView { HeightRequest = 2 };
            accountTransactionsUnderline.SetBinding(IsVisibleProperty, "AccountTransactionsUnderlineVisible");

            var tabsGrid = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Star }
                },
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                }
            };
            tabsGrid.Add(profileButton, 0, 0);
            tabsGrid.Add(accountTransactionsButton, 1, 0);
            tabsGrid.Add(profileUnderline, 0, 1);
            tabsGrid.Add(accountTransactionsUnderline, 1, 1);

            Entry CreateEntry(string path, string placeholder, bool isPassword = false)
            {
                var entry = new Entry { Placeholder = placeholder, IsPassword = isPassword };
                entry.SetBinding(Entry.TextProperty, path);
                return entry;
            }

            var StatePicker = new Picker { Title = "State", ItemDisplayBinding = new Binding("Name") };
            StatePicker.SetBinding(Picker.ItemsSourceProperty, "States");
            StatePicker.SetBinding(Picker.SelectedItemProperty, "State");

            var CountryPicker = new Picker { Title = "Country", ItemDisplayBinding = new Binding("Name") };
            CountryPicker.SetBinding(Picker.ItemsSourceProperty, "Countries");
            CountryPicker.SetBinding(Picker.SelectedItemProperty, "Country");

            var updateUserProfileButton = new Button { Text = "Update" };
            updateUserProfileButton.SetBinding(Button.CommandProperty, "UpdateUserProfileCommand");

            var validationMessageLabel = new Label { TextColor = Colors.Red };
            validationMessageLabel.SetBinding(Label.TextProperty, "UpdateUserProfileValidationMessage");

            var changeEmailAddressButton = new Button { Text = "Change" };
            changeEmailAddressButton.SetBinding(Button.CommandProperty, "ShowConfirmChangeEmailAddressPopupCommand");

            var changePhoneNumberButton = new Button { Text = "Change" };
            changePhoneNumberButton.SetBinding(Button.CommandProperty, "ShowConfirmChangePhoneNumberPopupCommand");

            var closeYourAccountButton = new Button { Text = "Close Your Account" };
            closeYourAccountButton.SetBinding(Button.CommandProperty, "CloseYourAccountCommand");

            var emailAddressEntry = CreateEntry("EmailAddress", "Email Address");
            emailAddressEntry.HorizontalOptions = LayoutOptions.FillAndExpand;

            var phoneNumberChangeEntry = CreateEntry("PhoneNumber", "Phone Number");
            phoneNumberChangeEntry.HorizontalOptions = LayoutOptions.FillAndExpand;

            var profileSection = new StackLayout
            {
                Children =
                {
                    CreateEntry("FirstName", "First Name"),
                    CreateEntry("LastName", "Last Name"),
                    CreateEntry("DisplayName", "Display Name"),
                    CreateEntry("PhoneNumber", "Phone Number"),
                    CreateEntry("Address1", "Address 1"),
                    CreateEntry("Address2", "Address 2"),
                    CreateEntry("City", "City"),
                    StatePicker,
                    CreateEntry("ZIP", "ZIP"),
                    CountryPicker,
                    CreateEntry("CurrentPassword", "Current Password", true),
                    CreateEntry("NewPassword", "New Password", true),
                    CreateEntry("ConfirmNewPassword", "Confirm New Password", true),
                    updateUserProfileButton,
                    validationMessageLabel,
                    new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        Children = { emailAddressEntry, changeEmailAddressButton }
                    },
                    new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        Children = { phoneNumberChangeEntry, changePhoneNumberButton }
                    },
                    closeYourAccountButton
                }
            };
            profileSection.SetBinding(IsVisibleProperty, "ShowProfileSection");

            Content = new ScrollView
            {
                Content = new StackLayout
                {
                    Children =
                    {
                        backButton,
                        tabsGrid,
                        profileSection,
                        CreateAccountSection()
                    }
                }
            };
        }
    }
}
