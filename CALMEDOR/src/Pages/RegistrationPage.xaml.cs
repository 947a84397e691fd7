/*
 * Builds the registration screen in code: account fields and personal details stacked in one
 * scrolling form, a back button above it, and a translucent busy overlay on the form's grid row.
 * Inputs bind by property name to the page's binding context, and Appearing runs the
 * AppearingCommand.
 */
using CommunityToolkit.Maui.Behaviors;
using CALMEDOR.ViewModels;

using CALMEDOR.Communications;

namespace CALMEDOR.Pages;

public partial class RegistrationPage : ContentPage
{
    /// <summary>
    /// These fields are assigned only in InitializeComponent and stay null until it runs.
    /// </summary>
    Picker StatePicker;
    Picker CountryPicker;
    DatePicker DOB;
    Frame DOBFrame;
    Picker HowDidYouHearAboutUsPicker;
    RadioButton HelpFlyoutNoToggleButton;
    Grid BusyGrid;
    ActivityIndicator BusyIndicator;
    Button CreateAccountButton;
    StackLayout RegistrationFormPageThreeView;
    Button DoneButton;
    StackLayout RegistrationFormPageFourView;
    Label ValidationMessageLabel;

    /// <summary>
    /// Builds the page in code: page one (account) and page two (details) are shown in turn; the
    /// constructor binds the named elements to the view model.
    /// </summary>
    private void InitializeComponent()
    {
        var appearingBehavior = new EventToCommandBehavior { EventName = nameof(Appearing) };
        appearingBehavior.SetBinding(EventToCommandBehavior.CommandProperty, nameof(RegistrationPageViewModel.AppearingCommand));
        Behaviors.Add(appearingBehavior);

        var backButton = new Button { Text = "Back", HorizontalOptions = LayoutOptions.Start };
        backButton.SetBinding(Button.CommandProperty, nameof(RegistrationPageViewModel.BackCommand));

        // Each picker shows the Name of its Lookup items, while SelectedItem holds the whole item.
        StatePicker = new Picker { Title = "State", ItemDisplayBinding = new Binding(nameof(Lookup.Name)) };
        StatePicker.SetBinding(Picker.ItemsSourceProperty, nameof(RegistrationPageViewModel.States));
        StatePicker.SetBinding(Picker.SelectedItemProperty, nameof(RegistrationPageViewModel.State));

        CountryPicker = new Picker { Title = "Country", ItemDisplayBinding = new Binding(nameof(Lookup.Name)) };
        CountryPicker.SetBinding(Picker.ItemsSourceProperty, nameof(RegistrationPageViewModel.Countries));
        CountryPicker.SetBinding(Picker.SelectedItemProperty, nameof(RegistrationPageViewModel.Country));

        DOB = new DatePicker();
        DOB.SetBinding(DatePicker.DateProperty, nameof(RegistrationPageViewModel.DateOfBirth));
        DOBFrame = new Frame { Padding = 0, Content = DOB };

        HowDidYouHearAboutUsPicker = new Picker { Title = "How did you hear about us?", ItemDisplayBinding = new Binding(nameof(Lookup.Name)) };
        HowDidYouHearAboutUsPicker.SetBinding(Picker.ItemsSourceProperty, nameof(RegistrationPageViewModel.HowDidYouHearAboutUsOptions));
        HowDidYouHearAboutUsPicker.SetBinding(Picker.SelectedItemProperty, nameof(RegistrationPageViewModel.HowDidYouHearAboutUs));

        CreateAccountButton = new Button { Text = "Create Account", Margin = 20 };
        DoneButton = new Button { Text = "Done", Margin = 20 };
        HelpFlyoutNoToggleButton = new RadioButton { Content = "I understand I will be disqualified if any of the above is found to be false" };

        RegistrationFormPageThreeView = new StackLayout
        {
            Padding = 20,
            Children =
            {
                CreateEntry("Username", nameof(RegistrationPageViewModel.Username)),
                CreateEntry("Email", nameof(RegistrationPageViewModel.Email)),
                CreateEntry("Confirm Email", nameof(RegistrationPageViewModel.ConfirmEmail)),
                CreateEntry("Password", nameof(RegistrationPageViewModel.Password), true),
                CreateEntry("Confirm Password", nameof(RegistrationPageViewModel.ConfirmPassword), true),
                CreateEntry("Promo Code", nameof(RegistrationPageViewModel.RegistrationPromoCode)),
                CreateAccountButton
            }
        };

        RegistrationFormPageFourView = new StackLayout
        {
            Padding = 20,
            Children =
            {
                CreateEntry("First Name", nameof(RegistrationPageViewModel.FirstName)),
                CreateEntry("Last Name", nameof(RegistrationPageViewModel.LastName)),
                CreateEntry("Address", nameof(RegistrationPageViewModel.Address)),
                CreateEntry("Address 2", nameof(RegistrationPageViewModel.Address2)),
                CreateEntry("City", nameof(RegistrationPageViewModel.City)),
                StatePicker,
                CreateEntry("Zip", nameof(RegistrationPageViewModel.Zip)),
                CountryPicker,
                CreateEntry("Phone", nameof(RegistrationPageViewModel.Phone)),
                new Label { Text = "Date of Birth" },
                DOBFrame,
                HowDidYouHearAboutUsPicker,
                CreateCheckBoxRow("I am at least 18 years old", nameof(RegistrationPageViewModel.Over18)),
                CreateCheckBoxRow("I am not an CALMEDOR employee", nameof(RegistrationPageViewModel.NotCALMEDOREmployee)),
                CreateCheckBoxRow("I am not related to an CALMEDOR employee", nameof(RegistrationPageViewModel.NotRelatedToCALMEDOREmployee)),
                CreateCheckBoxRow("I am not a sibling of an CALMEDOR employee", nameof(RegistrationPageViewModel.NotSiblingOfCALMEDOREmployee)),
                CreateCheckBoxRow("I am not an employee of an operator", nameof(RegistrationPageViewModel.NotOperatorEmployee)),
                CreateCheckBoxRow("I am not a professional athlete", nameof(RegistrationPageViewModel.NotAthlete)),
                CreateCheckBoxRow("All information I provided is correct", nameof(RegistrationPageViewModel.AllInfoCorrect)),
                HelpFlyoutNoToggleButton,
                DoneButton
            }
        };

        ValidationMessageLabel = new Label { TextColor = Colors.Red, Margin = new Thickness(20, 0) };

        BusyIndicator = new ActivityIndicator
        {
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.Center
        };

        BusyGrid = new Grid
        {
            BackgroundColor = Color.FromRgba(0, 0, 0, 0.4),
            Children = { BusyIndicator }
        };

        var form = new StackLayout
        {
            Children = { RegistrationFormPageThreeView, RegistrationFormPageFourView, ValidationMessageLabel }
        };

        var rootGrid = new Grid
        {
            RowDefinitions =
            {
                new RowDefinition { Height = GridLength.Auto },
                new RowDefinition { Height = GridLength.Star }
            }
        };
        rootGrid.Add(backButton, 0, 0);
        rootGrid.Add(new ScrollView { Content = form }, 0, 1);
        rootGrid.Add(BusyGrid, 0, 1);

        Content = rootGrid;
    }

    /// <summary>
    /// Entry text binds by path to a view-model property; isPassword masks input for both password
    /// fields.
    /// </summary>
    private static Entry CreateEntry(string placeholder, string path, bool isPassword = false)
    {
        var entry = new Entry { Placeholder = placeholder, IsPassword = isPassword };
        entry.SetBinding(Entry.TextProperty, path);
        return entry;
    }

    private static View CreateCheckBoxRow(string text, string path)
    {
        // The binding path doubles as AutomationId, so each checkbox is identifiable by its
        // property name, such as Over18.
        var checkBox = new CheckBox { AutomationId = path };
        checkBox.SetBinding(CheckBox.IsCheckedProperty, path);
        return new StackLayout
        {
            Orientation = StackOrientation.Horizontal,
            Children =
            {
                checkBox,
                new Label { Text = text, VerticalOptions = LayoutOptions.Center }
            }
        };
    }
}
