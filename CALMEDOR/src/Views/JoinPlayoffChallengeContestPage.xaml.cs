/*
 * Builds a contest-joining page in code, binds a view model, listens for connectivity changes only
 * while visible, and lets image buttons open the team-count pickers.
 */
using System;
using CALMEDOR.ViewModels;
using CommunityToolkit.Maui.Behaviors;

namespace CALMEDOR.Pages
{
    public partial class JoinPlayoffChallengeContestPage : ContentPage
    {
        private Picker Num200DollarTeamsPicker;
        private Picker Num35DollarTeamsPicker;

        public JoinPlayoffChallengeContestPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chains to the parameterless constructor, so the layout and the Appearing behavior exist
        /// before BindingContext is set.
        /// </summary>
        public JoinPlayoffChallengeContestPage(JoinPlayoffChallengeContestPageViewModel vm) : this() =>
            BindingContext = vm;

        /// <summary>
        /// The page has no XAML: the layout comes from CreateContestLayout.
        /// </summary>
        private void InitializeComponent()
        {
            var appearing = new EventToCommandBehavior { EventName = nameof(Appearing) };
            appearing.SetBinding(EventToCommandBehavior.CommandProperty, "AppearingCommand");
            appearing.SetBinding(BindingContextProperty, new Binding(nameof(BindingContext), source: this));
            Behaviors.Add(appearing);

            Content = CreateContestLayout();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            var current = Connectivity.NetworkAccess;

            // Removed again in OnDisappearing, so each appearance holds one subscription and the
            // static event does not keep the page alive once it is hidden.
            Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            Connectivity.ConnectivityChanged -= Connectivity_ConnectivityChanged;
        }

        void Connectivity_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            var access = e.NetworkAccess;
        }

        private void Num200DollarTeamsImageButton_Clicked(System.Object sender, System.EventArgs e)
        {
            // Focusing a Picker opens its selection list, so tapping the image acts like tapping
            // the picker.
            Num200DollarTeamsPicker.Focus();
        }

        private void Num35DollarTeamsImageButton_Clicked(System.Object sender, System.EventArgs e)
        {
            Num35DollarTeamsPicker.Focus();
        }

    }
}
