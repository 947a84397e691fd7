/*
 * Builds the verification form in code, binding fields two-way to the view model and laying a busy
 * grid over the form that shows during work.
 */
using Xamarin.CommunityToolkit.Behaviors;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CALMEDOR.ViewModels;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UserVerificationPendingPage : ContentPage
    {
        /// <summary>
        /// Null unless BindingContext is a UserVerificationPendingViewModel.
        /// </summary>
        UserVerificationPendingViewModel UserVerificationPendingVM => BindingContext as UserVerificationPendingViewModel;
        public UserVerificationPendingPage()
        {
            InitializeComponent();
        }

        void InitializeComponent()
        {
            CALMEDORUserVerificationPendingPage = this;

            var appearingBehavior = new EventToCommandBehavior { EventName = nameof(Appearing) };
            appearingBehavior.SetBinding(EventToCommandBehavior.CommandProperty, nameof(UserVerificationPendingViewModel.PageAppearingCommand));
            Behaviors.Add(appearingBehavior);

            lblAwaitingVerificationMessage = new Label();

            StatePicker = new Picker();
            StatePicker.SetBinding(Picker.ItemsSourceProperty, nameof(UserVerificationPendingViewModel.States));
            StatePicker.SetBinding(Picker.SelectedItemProperty, nameof(UserVerificationPendingViewModel.State), BindingMode.TwoWay);

            CountryPicker = new Picker();
            CountryPicker.SetBinding(Picker.ItemsSourceProperty, nameof(UserVerificationPendingViewModel.Countries));
            CountryPicker.SetBinding(Picker.SelectedItemProperty, nameof(UserVerificationPendingViewModel.Country), BindingMode.TwoWay);

            DOB = new DatePicker();
            DOB.SetBinding(DatePicker.DateProperty, nameof(UserVerificationPendingViewModel.DateOfBirth), BindingMode.TwoWay);
            DOBFrame = new Frame { Content = DOB };

            var verifyButton = new Button();
            verifyButton.SetBinding(Button.CommandProperty, nameof(UserVerificationPendingViewModel.VerifyAccountCommand));

            var validationLabel = new Label();
            validationLabel.SetBinding(Label.TextProperty, nameof(UserVerificationPendingViewModel.ValidationMessage));

            var formLayout = new StackLayout
            {
                Children =
                {
                    lblAwaitingVerificationMessage,
                    CreateEntry("UserVerificationPendingVMObject.FirstName"),
                    CreateEntry("UserVerificationPendingVMObject.LastName"),
                    CreateEntry("UserVerificationPendingVMObject.Address"),
                    CreateEntry("UserVerificationPendingVMObject.Address2"),
                    CreateEntry("UserVerificationPendingVMObject.City"),
                    StatePicker,
                    CreateEntry("UserVerificationPendingVMObject.Zip"),
                    CountryPicker,
                    CreateEntry("UserVerificationPendingVMObject.PhoneNumber1"),
                    DOBFrame,
                    verifyButton,
                    validationLabel
                }
            };

            ActivityIndicator = new ActivityIndicator();
            ActivityIndicator.SetBinding(ActivityIndicator.IsRunningProperty, nameof(UserVerificationPendingViewModel.IsBusy));
            ActivityIndicator.SetBinding(IsVisibleProperty, nameof(UserVerificationPendingViewModel.IsBusy));

            var busyGrid = new Grid { Children = { ActivityIndicator } };
            busyGrid.SetBinding(IsVisibleProperty, nameof(UserVerificationPendingViewModel.BusyGridIsVisible));

            Content = new Grid
            {
                Children =
                {
                    new ScrollView { Content = formLayout },
                    busyGrid
                }
            };
        }

        /// <summary>
        /// Paths resolve against the page's BindingContext.
        /// </summary>
        static Entry CreateEntry(string path)
        {
            var entry = new Entry();
            entry.SetBinding(Entry.TextProperty, path, BindingMode.TwoWay);
            return entry;
        }
    }
}
