/*
 * Builds the verification details form in code and binds it to the page's view model. Text entries
 * bind through the view model's nested details object, the pickers bind to lookup lists, and
 * Appearing runs the view model's appearing command. A busy grid lies over the scrolled form while
 * it is visible.
 */
namespace CALMEDOR.Pages;
using CommunityToolkit.Maui.Core.Primitives;
using CommunityToolkit.Maui.Converters;
using CommunityToolkit.Maui.Behaviors;

using CALMEDOR.Communications;
using CALMEDOR.Services;
using CALMEDOR.ViewModels;

using System.Net.WebSockets;
using Microsoft.Maui.Controls.PlatformConfiguration;

public partial class UserVerificationPendingPage : ContentPage
{
    private const string DetailsPath = nameof(UserVerificationPendingPageViewModel.UserVerificationPendingVMObject);

    private void InitializeComponent()
    {
        var appearingBehavior = new EventToCommandBehavior { EventName = nameof(Appearing) };
        appearingBehavior.SetBinding(BindingContextProperty, new Binding(nameof(BindingContext), source: this));
        appearingBehavior.SetBinding(EventToCommandBehavior.CommandProperty, nameof(UserVerificationPendingPageViewModel.AppearingCommand));
        Behaviors.Add(appearingBehavior);

        var datePicker = new DatePicker();
        datePicker.SetBinding(DatePicker.DateProperty, nameof(UserVerificationPendingPageViewModel.DateOfBirth));

        var verifyButton = new Button();
        verifyButton.SetBinding(Button.CommandProperty, nameof(UserVerificationPendingPageViewModel.VerifyAccountCommand));

        var validationLabel = new Label();
        validationLabel.SetBinding(Label.TextProperty, nameof(UserVerificationPendingPageViewModel.ValidationMessage));

        var form = new VerticalStackLayout
        {
            CreateDetailEntry(nameof(UserVerificationPendingVM.FirstName)),
            CreateDetailEntry(nameof(UserVerificationPendingVM.LastName)),
            CreateDetailEntry(nameof(UserVerificationPendingVM.Address)),
            CreateDetailEntry(nameof(UserVerificationPendingVM.Address2)),
            CreateDetailEntry(nameof(UserVerificationPendingVM.City)),
            CreateLookupPicker(nameof(UserVerificationPendingPageViewModel.States), nameof(UserVerificationPendingPageViewModel.State)),
            CreateDetailEntry(nameof(UserVerificationPendingVM.Zip)),
            CreateLookupPicker(nameof(UserVerificationPendingPageViewModel.Countries), nameof(UserVerificationPendingPageViewModel.Country)),
            CreateDetailEntry(nameof(UserVerificationPendingVM.PhoneNumber1)),
            datePicker,
            verifyButton,
            validationLabel,
        };

        var activityIndicator = new ActivityIndicator();
        activityIndicator.SetBinding(ActivityIndicator.IsRunningProperty, nameof(UserVerificationPendingPageViewModel.IsBusy));
        activityIndicator.SetBinding(IsVisibleProperty, nameof(UserVerificationPendingPageViewModel.IsBusy));

        var busyGrid = new Grid { activityIndicator };
        busyGrid.SetBinding(IsVisibleProperty, nameof(UserVerificationPendingPageViewModel.BusyGridIsVisible));

        Content = new Grid
        {
            new ScrollView { Content = form },
            busyGrid,
        };
    }

    private static Entry CreateDetailEntry(string propertyName)
    {
        var entry = new Entry();
        // The path joins the details object and the field, for example
        // "UserVerificationPendingVMObject.City".
        entry.SetBinding(Entry.TextProperty, $"{DetailsPath}.{propertyName}");
        return entry;
    }

    private static Picker CreateLookupPicker(string itemsPath, string selectedPath)
    {
        // Each lookup item is shown by its Name, while the selected item is bound as the whole
        // object.
        var picker = new Picker { ItemDisplayBinding = new Binding(nameof(Lookup.Name)) };
        picker.SetBinding(Picker.ItemsSourceProperty, itemsPath);
        picker.SetBinding(Picker.SelectedItemProperty, selectedPath);
        return picker;
    }
}
