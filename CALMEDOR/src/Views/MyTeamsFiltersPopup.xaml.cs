/*
 * Shows a popup with a close button and a scrolling list of labelled filter checkboxes, all built
 * in code and bound by string path to the view model passed in as the binding context. Each time
 * the popup appears it creates a fresh completion source and runs the view model's appearing
 * command. When it disappears it completes that source with true, so a caller can await
 * PopupClosedTask to learn that the popup has closed. PopupClosedTask reads the current source, so
 * it must be read after the popup has appeared, or it hits an unset field.
 */
using Mopups.Pages;
using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyTeamsFiltersPopup : PopupPage
    {
        private MyTeamsFiltersPopup CALMEDORMyTeamsFiltersPopup;
        /// <summary>
        /// Replaced on every appearance, so each showing of the popup has its own task, and a task
        /// taken from an earlier showing stays completed.
        /// </summary>
        private TaskCompletionSource<bool> _taskCompletionSource;

        public Task<bool> PopupClosedTask => _taskCompletionSource.Task;

        public MyTeamsFiltersPopup(MyTeamsFiltersPopupViewModel viewModel)
        {
            // The layout's bindings are set by path before any context exists. They resolve once
            // the next line assigns the view model, which every child inherits through the page.
            InitializeLayout();
            BindingContext = viewModel;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Created before the appearing command runs, so the task exists by the time the view
            // model reacts to appearing.
            _taskCompletionSource = new TaskCompletionSource<bool>();
            ((MyTeamsFiltersPopupViewModel)BindingContext).AppearingCommand.Execute(null);
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Completes the source created by the matching appearance. It always passes true, so
            // the result only signals that the popup closed and carries no user choice.
            _taskCompletionSource.SetResult(true);
        }

        private void InitializeLayout()
        {
            CALMEDORMyTeamsFiltersPopup = this;

            var closeButton = new Button
            {
                Text = "Close",
                HorizontalOptions = LayoutOptions.End
            };
            // Bound by name against the inherited view model. Closing the popup is left entirely
            // to that command.
            closeButton.SetBinding(Button.CommandProperty, nameof(MyTeamsFiltersPopupViewModel.CloseCommand));

            // Holds seventeen rows, one per filter. Each nameof pair checks at compile time that
            // the property and its command exist on the view model, though the bindings still work
            // by string path at run time.
            var filters = new StackLayout { Spacing = 8 };
            filters.Children.Add(CreateFilterRow("Main Event Leagues",
                nameof(MyTeamsFiltersPopupViewModel.MainEventLeaguesFilter),
                nameof(MyTeamsFiltersPopupViewModel.SetMainEventLeaguesFilterCommand)));
            filters.Children.Add(CreateFilterRow("FantasyPros Championship",
                nameof(MyTeamsFiltersPopupViewModel.FantasyProsChampionshipFilter),
                nameof(MyTeamsFiltersPopupViewModel.SetFantasyProsChampionshipFilterCommand)));
            filters.Children.Add(CreateFilterRow("Best Ball Tournament",
                nameof(MyTeamsFiltersPopupViewModel.BestBallTournamentFilter),
                nameof(MyTeamsFiltersPopupViewModel.SetBestBallTournamentFilterCommand)));
            filters.Children.Add(CreateFilterRow("Superflex Best Ball Tournament",
                nameof(MyTeamsFiltersPopupViewModel.SFBestBallTournamentFilter),
                nameof(MyTeamsFiltersPopupViewModel.SetSFBestBallTournamentFilterCommand)));
            filters.Children.Add(CreateFilterRow("Terminator Tournament",
                nameof(MyTeamsFiltersPopupViewModel.TerminatorTournamentFilter),
                nameof(MyTeamsFiltersPopupViewModel.SetTerminatorTournamentFilterCommand)));
            filters.Children.Add(CreateFilterRow("Super Bracket Tournament",
                nameof(MyTeamsFiltersPopupViewModel.SuperBracketTournamentFilter),
                nameof(MyTeamsFiltersPopupViewModel.SetSuperBracketTournamentFilterCommand)));
            filters.Children.Add(CreateFilterRow("Best Ball Leagues",
                nameof(MyTeamsFiltersPopupViewModel.BestBallLeaguesFilter),
                nameof(MyTeamsFiltersPopupViewModel.SetBestBallLeaguesFilterCommand)));
            filters.Children.Add(CreateFilterRow("Dynasty Leagues",
                nameof(MyTeamsFiltersPopupViewModel.DynastyLeaguesFilter),
                nameof(MyTeamsFiltersPopupViewModel.SetDynastyLeaguesFilterCommand)));
            filters.Children.Add(CreateFilterRow("Empire Leagues",
                nameof(MyTeamsFiltersPopupViewModel.EmpireLeaguesFilter),
                nameof(MyTeamsFiltersPopupViewModel.SetEmpireLeaguesFilterCommand)));
            filters.Children.Add(CreateFilterRow("Classic and VP Cash",
                nameof(MyTeamsFiltersPopupViewModel.ClassicAndVPCashFilter),
                nameof(MyTeamsFiltersPopupViewModel.SetClassicAndVPCashFilterCommand)));
            filters.Children.Add(CreateFilterRow("High Stakes",
                nameof(MyTeamsFiltersPopupViewModel.HighStakesFilter),
                nameof(MyTeamsFiltersPopupViewModel.SetHighStakesFilterCommand)));
            filters.Children.Add(CreateFilterRow("Playoff Challenge",
                nameof(MyTeamsFiltersPopupViewModel.PlayoffChallengeFilter),
                nameof(MyTeamsFiltersPopupViewModel.SetPlayoffChallengeFilterCommand)));
            filters.Children.Add(CreateFilterRow("Weekly Challenge",
                nameof(MyTeamsFiltersPopupViewModel.WeeklyChallengeFilter),
                nameof(MyTeamsFiltersPopupViewModel.SetWeeklyChallengeFilterCommand)));
            filters.Children.Add(CreateFilterRow("Not Yet Drafted Leagues",
                nameof(MyTeamsFiltersPopupViewModel.NotYetDraftedLeaguesFilter),
                nameof(MyTeamsFiltersPopupViewModel.SetNotYetDraftedLeaguesFilterCommand)));
            filters.Children.Add(CreateFilterRow("Already Drafted Leagues",
                nameof(MyTeamsFiltersPopupViewModel.AlreadyDraftedLeaguesFilter),
                nameof(MyTeamsFiltersPopupViewModel.SetAlreadyDraftedLeaguesFilterCommand)));
            filters.Children.Add(CreateFilterRow("Post Season Only Leagues",
                nameof(MyTeamsFiltersPopupViewModel.PostSeasonOnlyLeaguesFilter),
                nameof(MyTeamsFiltersPopupViewModel.SetPostSeasonOnlyLeaguesFilterCommand)));
            filters.Children.Add(CreateFilterRow("Hide Completed Weekly Challenge Teams",
                nameof(MyTeamsFiltersPopupViewModel.HideCompletedWeeklyChallengeTeamsFilter),
                nameof(MyTeamsFiltersPopupViewModel.SetHideCompletedWeeklyChallengeTeamsFilterCommand)));

            // Only the filter list sits inside the ScrollView, so the close button stays visible
            // however long the list grows.
            Content = new Frame
            {
                Margin = new Thickness(20),
                Padding = new Thickness(16),
                CornerRadius = 8,
                VerticalOptions = LayoutOptions.Center,
                Content = new StackLayout
                {
                    Children =
                    {
                        closeButton,
                        new ScrollView { Content = filters }
                    }
                }
            };
        }

        /// <summary>
        /// Each row gives two routes to the same filter. Ticking the checkbox writes the bound
        /// property through the two-way binding, then runs the command that saves it. Tapping the
        /// label runs the command alone and never touches the checkbox itself.
        /// </summary>
        private static View CreateFilterRow(string text, string filterPath, string commandPath)
        {
            // The label text doubles as the automation id, so UI tests can find each checkbox by
            // its visible name. This relies on every row's text being distinct, which holds for
            // the seventeen rows above.
            var checkBox = new CheckBox { VerticalOptions = LayoutOptions.Center, AutomationId = text };
            // Two-way, so a tick writes the property on the view model and a change made by the
            // view model shows in the box.
            checkBox.SetBinding(CheckBox.IsCheckedProperty, filterPath, BindingMode.TwoWay);

            var label = new Label
            {
                Text = text,
                VerticalOptions = LayoutOptions.Center
            };

            // The recognizer holds the bound command, so the checkbox handler below can reach that
            // same command without a binding of its own.
            var tap = new TapGestureRecognizer();
            tap.SetBinding(TapGestureRecognizer.CommandProperty, commandPath);
            label.GestureRecognizers.Add(tap);
            // CheckedChanged fires on any change to IsChecked, including one pushed from the view
            // model through the binding. So the command also runs for view-model-side changes, not
            // only for taps. Before the binding resolves, Command is null and nothing runs.
            checkBox.CheckedChanged += (s, e) => tap.Command?.Execute(null);

            // The checkbox comes first in the horizontal row so that it sits at the left of its
            // label.
            return new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children = { checkBox, label }
            };
        }
    }
}
