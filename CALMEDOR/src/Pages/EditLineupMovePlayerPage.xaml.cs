/*
 * Builds the move-player page in code and binds it to the given view model, which supplies the
 * player's name, close and appearing commands, and each section's visibility and actions.
 */
using CALMEDOR.ViewModels;
using CommunityToolkit.Maui.Behaviors;

namespace CALMEDOR.Pages;

public partial class EditLineupMovePlayerPage : ContentPage
{
    public EditLineupMovePlayerPage(EditLineupMovePlayerPageViewModel editLineupMovePlayerPageViewModel) 
    {
        InitializeComponent();
        // The bindings set up in InitializeComponent resolve their property paths against this
        // view model.
        BindingContext = editLineupMovePlayerPageViewModel;
    }

    /// <summary>
    /// The page has no XAML: the layout is built here, in the plainest form, from the player to
    /// move and the starter, bench and IR actions, each row made by LineupActionTemplate.
    /// Appearing runs the view model's AppearingCommand.
    /// </summary>
    private void InitializeComponent()
    {
        Title = "Move Player";
        var appearingBehavior = new EventToCommandBehavior { EventName = nameof(Appearing) };
        appearingBehavior.SetBinding(EventToCommandBehavior.CommandProperty, nameof(EditLineupMovePlayerPageViewModel.AppearingCommand));
        Behaviors.Add(appearingBehavior);

        View Section(string heading, string visiblePath, string actionsPath)
        {
            var actions = new VerticalStackLayout();
            BindableLayout.SetItemTemplate(actions, LineupActionTemplate);
            actions.SetBinding(BindableLayout.ItemsSourceProperty, actionsPath);

            var section = new VerticalStackLayout { new Label { Text = heading }, actions };
            section.SetBinding(IsVisibleProperty, visiblePath);
            return section;
        }

        var closeButton = new Button { Text = "Close" };
        closeButton.SetBinding(Button.CommandProperty, nameof(EditLineupMovePlayerPageViewModel.CloseCommand));

        var playerName = new Label();
        playerName.SetBinding(Label.TextProperty, "ActionPlayer.FirstInitialAndLastName");

        Content = new ScrollView
        {
            Content = new VerticalStackLayout
            {
                closeButton,
                playerName,
                Section("Starters", nameof(EditLineupMovePlayerPageViewModel.ShowStartersSection), nameof(EditLineupMovePlayerPageViewModel.StartingLineupActions)),
                Section("Bench", nameof(EditLineupMovePlayerPageViewModel.ShowBenchSection), nameof(EditLineupMovePlayerPageViewModel.BenchActions)),
                Section("IR", nameof(EditLineupMovePlayerPageViewModel.ShowIRSection), nameof(EditLineupMovePlayerPageViewModel.IRActions)),
            },
        };
    }
}
