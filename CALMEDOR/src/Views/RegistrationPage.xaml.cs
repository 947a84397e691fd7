/*
 * Builds a registration form in code and binds every control to a RegistrationViewModel by
 * property name. The constructor creates the controls, then assigns the view model as
 * BindingContext so those bindings resolve, then sets platform heights and picker display
 * bindings. A dimmed overlay, bound to the view model's busy flags, covers the form while work
 * runs. The converters below turn lookup lists into name lists or coerce values to bool.
 */
using CALMEDOR.ViewModels;
using System;
using System.Collections.Generic;
using Xamarin.CommunityToolkit.Behaviors;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RegistrationPage : ContentPage
    {
        public RegistrationPage()
        {
            // Creates the pickers, the date picker and its frame that the lines below configure;
            // touching them before this call would hit null fields.
            InitializeComponent();
            if (Device.RuntimePlatform == Device.Android)
            {
                AndroidStatusBarBehavior androidStatusBarBehavior = new AndroidStatusBarBehavior();
                On<Xamarin.Forms.PlatformConfiguration.Android>().EnableImeHandling();
                this.Behaviors.Add(androidStatusBarBehavior);
            }

            // Must come before the lines below. The pickers inherit this BindingContext for
            // their items and selections.
            BindingContext = new RegistrationViewModel();
            // iOS gets 40 units, while Android and every other platform get 60, for both the frame
            // and the date picker it wraps.
            DOBFrame.HeightRequest = Device.RuntimePlatform == Device.iOS ? 40 : 60;
            DOB.HeightRequest = Device.RuntimePlatform == Device.iOS ? 40 : 60;

            // Each display binding reads the Name of the individual picker item.
            StatePicker.ItemDisplayBinding = new Binding
            {
                Path = "Name"
            };

            CountryPicker.ItemDisplayBinding = new Binding
            {
                Path = "Name"
            };

            HowDidYouHearAboutUsPicker.ItemDisplayBinding = new Binding
            {
                Path = "Name"
            };
        }

        public bool IsPhoneRegistration { get; set; }

        public bool IsAddDriversPageRegistration { get; set; }

        public string Username { get; set; }

        public string Password { get; set; }

        /// <summary>
        /// Bindings here carry only a path and no source, so they stay unresolved until the
        /// constructor assigns BindingContext. The busy grid is added to the same row as the scroll
        /// view after it, so it draws on top and blocks the form. Its visibility follows
        /// BusyGridIsVisible, while the spinner inside follows IsBusy. The Appearing event is
        /// routed to PageAppearingCommand through a behavior.
        /// </summary>
        private void InitializeComponent()
        {
            var appearingBehavior = new EventToCommandBehavior { EventName = nameof(Appearing) };
            appearingBehavior.SetBinding(EventToCommandBehavior.CommandProperty, nameof(RegistrationViewModel.PageAppearingCommand));
            Behaviors.Add(appearingBehavior);

            var backButton = new Button { Text = "Back", HorizontalOptions = LayoutOptions.Start };
            backButton.SetBinding(Button.CommandProperty, nameof(RegistrationViewModel.BackCommand));

            StatePicker = new Picker { Title = "State" };
            StatePicker.SetBinding(Picker.ItemsSourceProperty, nameof(RegistrationViewModel.States));
            StatePicker.SetBinding(Picker.SelectedItemProperty, nameof(RegistrationViewModel.State));

            CountryPicker = new Picker { Title = "Country" };
            CountryPicker.SetBinding(Picker.ItemsSourceProperty, nameof(RegistrationViewModel.Countries));
            CountryPicker.SetBinding(Picker.SelectedItemProperty, nameof(RegistrationViewModel.Country));

            DOB = new DatePicker();
            DOB.SetBinding(DatePicker.DateProperty, nameof(RegistrationViewModel.DateOfBirth));
            DOBFrame = new Frame { Padding = 0, Content = DOB };

            HowDidYouHearAboutUsPicker = new Picker { Title = "How did you hear about us?" };
            HowDidYouHearAboutUsPicker.SetBinding(Picker.ItemsSourceProperty, nameof(RegistrationViewModel.HowDidYouHearAboutUsOptions));
            HowDidYouHearAboutUsPicker.SetBinding(Picker.SelectedItemProperty, nameof(RegistrationViewModel.HowDidYouHearAboutUs));

            var form = new StackLayout
            {
                Padding = 20,
                Children =
                {
                    CreateEntry("First Name", nameof(RegistrationViewModel.FirstName)),
                    CreateEntry("Last Name", nameof(RegistrationViewModel.LastName)),
                    CreateEntry("Username", nameof(RegistrationViewModel.Username)),
                    CreateEntry("Email", nameof(RegistrationViewModel.Email)),
                    CreateEntry("Confirm Email", nameof(RegistrationViewModel.ConfirmEmail)),
                    CreateEntry("Address", nameof(RegistrationViewModel.Address)),
                    CreateEntry("Address 2", nameof(RegistrationViewModel.Address2)),
                    CreateEntry("City", nameof(RegistrationViewModel.City)),
                    StatePicker,
                    CreateEntry("Zip", nameof(RegistrationViewModel.Zip)),
                    CountryPicker,
                    CreateEntry("Phone", nameof(RegistrationViewModel.Phone)),
                    new Label { Text = "Date of Birth" },
                    DOBFrame,
                    CreateEntry("Password", nameof(RegistrationViewModel.Password), true),
                    CreateEntry("Confirm Password", nameof(RegistrationViewModel.ConfirmPassword), true),
                    HowDidYouHearAboutUsPicker,
                    CreateEntry("Promo Code", nameof(RegistrationViewModel.RegistrationPromoCode)),
                    CreateCheckBoxRow("I am at least 18 years old", nameof(RegistrationViewModel.Over18)),
                    CreateCheckBoxRow("I am not an CALMEDOR employee", nameof(RegistrationViewModel.NotCALMEDOREmployee)),
                    CreateCheckBoxRow("I am not related to an CALMEDOR employee", nameof(RegistrationViewModel.NotRelatedToCALMEDOREmployee)),
                    CreateCheckBoxRow("I am not a sibling of an CALMEDOR employee", nameof(RegistrationViewModel.NotSiblingOfCALMEDOREmployee)),
                    CreateCheckBoxRow("I am not an employee of an operator", nameof(RegistrationViewModel.NotOperatorEmployee)),
                    CreateCheckBoxRow("I am not a professional athlete", nameof(RegistrationViewModel.NotAthlete)),
                    CreateCheckBoxRow("All information I provided is correct", nameof(RegistrationViewModel.AllInfoCorrect)),
                    CreateCheckBoxRow("I understand I will be disqualified if any of the above is found to be false", nameof(RegistrationViewModel.DisqualifiedIfDiscovered))
                }
            };

            ActivityIndicator = new ActivityIndicator
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            ActivityIndicator.SetBinding(ActivityIndicator.IsRunningProperty, nameof(RegistrationViewModel.IsBusy));
            ActivityIndicator.SetBinding(VisualElement.IsVisibleProperty, nameof(RegistrationViewModel.IsBusy));

            var busyGrid = new Grid
            {
                BackgroundColor = Color.FromRgba(0, 0, 0, 0.4),
                Children = { ActivityIndicator }
            };
            busyGrid.SetBinding(VisualElement.IsVisibleProperty, nameof(RegistrationViewModel.BusyGridIsVisible));

            var createAccountButton = new Button { Text = "Create Account", Margin = 20 };
            createAccountButton.SetBinding(Button.CommandProperty, nameof(RegistrationViewModel.CreateAccountCommand));

            var rootGrid = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Star },
                    new RowDefinition { Height = GridLength.Auto }
                }
            };
            rootGrid.Children.Add(backButton, 0, 0);
            rootGrid.Children.Add(new ScrollView { Content = form }, 0, 1);
            rootGrid.Children.Add(busyGrid, 0, 1);
            rootGrid.Children.Add(createAccountButton, 0, 2);

            Content = rootGrid;
        }

        /// <summary>
        /// Entry text binds two-way by default, so typing writes straight to the named view model
        /// property. isPassword masks input for the two password fields.
        /// </summary>
        private static Entry CreateEntry(string placeholder, string path, bool isPassword = false)
        {
            var entry = new Entry { Placeholder = placeholder, IsPassword = isPassword };
            entry.SetBinding(Entry.TextProperty, path);
            return entry;
        }

        /// <summary>
        /// Pairs a bound checkbox with a vertically centred caption in a horizontal row.
        /// </summary>
        private static View CreateCheckBoxRow(string text, string path)
        {
            var checkBox = new CheckBox();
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

    /// <summary>
    /// Projects a List of Lookup into their Name strings in the same order, so lookups named A and
    /// B yield [A, B]. Any other value, including null, yields an empty string.
    /// </summary>
    public class StateCollectionConvertor : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is List<CALMEDOR.Shared.Models.Lookup> States)
            {
                List<string> stateNames = new List<string>();
                foreach (var state in States)
                {
                	var name = state.Name;
                	stateNames.Add(name);
                }
                return stateNames;
            }
            else return "";
        }

        /// <summary>
        /// Passes the value through unchanged, with no mapping from names back to lookups.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value;
        }
    }

    /// <summary>
    /// Same projection as StateCollectionConvertor, applied to country lookups.
    /// </summary>
    public class CountryCollectionConvertor : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is List<CALMEDOR.Shared.Models.Lookup> Countries)
            {
                List<string> countryNames = new List<string>();
                foreach (var country in Countries)
                {
                    var name = country.Name;
                    countryNames.Add(name);
                }
                return countryNames;
            }
            else return "";
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value;
        }
    }

    /// <summary>
    /// Same projection again, for the how-did-you-hear options.
    /// </summary>
    public class HowDidYouHearAboutUsCollectionConvertor : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is List<CALMEDOR.Shared.Models.Lookup> HowDidYouHearAboutUsOptions)
            {
                List<string> howDidYouHearAboutUsOptionNames = new List<string>();
                foreach (var howDidYouHearAboutUsOption in HowDidYouHearAboutUsOptions)
                {
                    var name = howDidYouHearAboutUsOption.Name;
                    howDidYouHearAboutUsOptionNames.Add(name);
                }
                return howDidYouHearAboutUsOptionNames;
            }
            else return "";
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value;
        }
    }

    public class IsEnabledConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only a boxed true yields true. False, null and non-bool values all give false.
            if (value is bool b && b)
                return true;
            else
                return false;

        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Returns the incoming value as is, without coercion.
            return value;
        }
    }
}
