/*
 * Builds the page's menu in code: each row, the dark-mode switch, the version label and the
 * no-connection banner bind by property path to a MoreMenuViewModel set as BindingContext, so taps
 * run its commands. The banner also opens the view model's AppLink in a browser, and on UWP
 * additionally runs AppLinksCommand.
 */
using CALMEDOR.ViewModels;
using System;
using System.Runtime.CompilerServices;
using Xamarin.CommunityToolkit.Behaviors;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MoreMenuPage : ContentPage
    {
        MoreMenuViewModel _viewModel;
        Frame feConnection;

        public MoreMenuPage()
        {
            InitializeComponent();
            // Must follow InitializeComponent, which creates feConnection; on UWP a tap on the
            // banner runs both this command and FeConnection_Tapped.
            if (Device.RuntimePlatform == Device.UWP)
            {
                feConnection.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => (BindingContext as MoreMenuViewModel)?.AppLinksCommand.Execute(null)) });
            }
        }

        void InitializeComponent()
        {
            var menu = new StackLayout { Spacing = 0 };

            menu.Children.Add(CreateMenuRow("Terms of Use", nameof(MoreMenuViewModel.ShowTermsCommand)));
            menu.Children.Add(CreateMenuRow("Privacy Policy", nameof(MoreMenuViewModel.ShowPrivacyCommand)));
            menu.Children.Add(CreateMenuRow("Responsible Play", nameof(MoreMenuViewModel.ShowResponsiblePlayCommand)));

            var adminRow = CreateMenuRow("Admin", nameof(MoreMenuViewModel.AdminCommand));
            adminRow.SetBinding(IsVisibleProperty, nameof(MoreMenuViewModel.ShowAdminMenuItem));
            menu.Children.Add(adminRow);
            menu.Children.Add(CreateAdminSeparator());

            var darkModeRow = new StackLayout { Orientation = StackOrientation.Horizontal, Padding = new Thickness(20, 15) };
            darkModeRow.GestureRecognizers.Add(CreateTap(nameof(MoreMenuViewModel.ChangeLightDarkModeCommand)));
            var darkModeLabel = new Label { Text = "Dark Mode", VerticalOptions = LayoutOptions.Center };
            darkModeLabel.GestureRecognizers.Add(CreateTap(nameof(MoreMenuViewModel.ChangeLightDarkModeCommand)));
            var darkModeSwitch = new Switch { HorizontalOptions = LayoutOptions.EndAndExpand, VerticalOptions = LayoutOptions.Center };
            darkModeSwitch.SetBinding(Switch.IsToggledProperty, nameof(MoreMenuViewModel.CurrentDarkModeSetting));
            var toggledBehavior = new EventToCommandBehavior { EventName = nameof(Switch.Toggled) };
            toggledBehavior.SetBinding(EventToCommandBehavior.CommandProperty, nameof(MoreMenuViewModel.ChangeLightDarkModeCommand));
            darkModeSwitch.Behaviors.Add(toggledBehavior);
            darkModeRow.Children.Add(darkModeLabel);
            darkModeRow.Children.Add(darkModeSwitch);
            menu.Children.Add(darkModeRow);
            menu.Children.Add(CreateAdminSeparator());

            menu.Children.Add(CreateMenuRow("Logout", nameof(MoreMenuViewModel.LogoutCommand)));

            var versionLabel = new Label { HorizontalTextAlignment = TextAlignment.Center, FontSize = 12, Margin = new Thickness(20, 10) };
            versionLabel.SetBinding(Label.TextProperty, nameof(MoreMenuViewModel.AppVersionInfo));
            menu.Children.Add(versionLabel);

            feConnection = new Frame
            {
                Padding = 10,
                Margin = 20,
                Content = new Label { Text = "No network connection", HorizontalTextAlignment = TextAlignment.Center }
            };
            feConnection.SetBinding(IsVisibleProperty, nameof(MoreMenuViewModel.NetworkConnectionNotFound), BindingMode.OneWay);
            var connectionTap = new TapGestureRecognizer();
            connectionTap.Tapped += FeConnection_Tapped;
            feConnection.GestureRecognizers.Add(connectionTap);
            menu.Children.Add(feConnection);

            Content = new ScrollView { Content = menu };
        }

        static StackLayout CreateMenuRow(string text, string commandPath)
        {
            var row = new StackLayout { Orientation = StackOrientation.Horizontal, Padding = new Thickness(20, 15) };
            // The same command is bound on the row and on each label, so a touch anywhere on the
            // row runs it.
            row.GestureRecognizers.Add(CreateTap(commandPath));

            var label = new Label { Text = text, VerticalOptions = LayoutOptions.Center };
            label.GestureRecognizers.Add(CreateTap(commandPath));

            var arrow = new Label { Text = ">", HorizontalOptions = LayoutOptions.EndAndExpand, VerticalOptions = LayoutOptions.Center };
            arrow.GestureRecognizers.Add(CreateTap(commandPath));

            row.Children.Add(label);
            row.Children.Add(arrow);
            return row;
        }

        static TapGestureRecognizer CreateTap(string commandPath)
        {
            var tap = new TapGestureRecognizer();
            tap.SetBinding(TapGestureRecognizer.CommandProperty, commandPath);
            return tap;
        }

        static BoxView CreateAdminSeparator()
        {
            var separator = new BoxView { HeightRequest = 1, Color = Color.LightGray };
            // Both separators use this, so the one below the dark-mode row hides along with the
            // admin row.
            separator.SetBinding(IsVisibleProperty, nameof(MoreMenuViewModel.ShowAdminMenuItem));
            return separator;
        }

        async void FeConnection_Tapped(object sender, EventArgs e)
        {
            var viewmodel = BindingContext as MoreMenuViewModel;
            // Without an AppLink the tap does nothing.
            if (viewmodel.AppLink == null)
            {
                return;
            }
            await Browser.OpenAsync(viewmodel.AppLink);
        }
    }
}
