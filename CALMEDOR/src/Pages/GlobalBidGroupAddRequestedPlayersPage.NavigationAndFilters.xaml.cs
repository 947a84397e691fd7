/*
 * Builds the page's step navigation bar and position filter row in code instead of XAML. Every
 * control binds by property name to the view model that the constructor sets as BindingContext, so
 * visibility, styles and tap actions all come from view model state. Each filter is a grid, frame
 * and label stack whose look comes entirely from bound styles.
 */
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Maui.Core;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.ViewModels;
using PageViewModel = CALMEDOR.ViewModels.GlobalBidGroupAddRequestedPlayersPageViewModel;

namespace CALMEDOR.Pages;

[XamlFilePath("Pages\\GlobalBidGroupAddRequestedPlayersPage.xaml")]
public partial class GlobalBidGroupAddRequestedPlayersPage : ContentPage
{
    /// <summary>
    /// BindingContext is set on the page, so views built below inherit it once they are added to
    /// the page tree and their name-only binding paths resolve against this view model.
    /// </summary>
    public GlobalBidGroupAddRequestedPlayersPage(GlobalBidGroupAddRequestedPlayersPageViewModel viewModel)
    {
        InitializeComponent();
        BindingContext = viewModel;
    }

    // Previous / next step buttons, shown once the contingency players are set
    private View CreateStepNavigationBar()
    {
        var container = new VerticalStackLayout();
        // Visibility is nested: the grid shows only when both ContingencyPlayersSet and
        // ShowStepNavigationButtons are true, and each button also needs its own flag.
        container.SetBinding(IsVisibleProperty, nameof(PageViewModel.ContingencyPlayersSet));

        var navigation = new Grid
        {
            ColumnDefinitions =
            {
                new ColumnDefinition(GridLength.Star),
                new ColumnDefinition(GridLength.Star)
            }
        };
        navigation.SetBinding(IsVisibleProperty, nameof(PageViewModel.ShowStepNavigationButtons));

        var previousButton = new Button { Text = "Previous" };
        previousButton.SetBinding(Button.CommandProperty, nameof(PageViewModel.GoToPreviousStepCommand));
        previousButton.SetBinding(IsVisibleProperty, nameof(PageViewModel.ShowPreviousButton));

        var nextButton = new Button { Text = "Next" };
        nextButton.SetBinding(Button.CommandProperty, nameof(PageViewModel.GoToNextStepCommand));
        nextButton.SetBinding(IsVisibleProperty, nameof(PageViewModel.ShowNextButton));

        // With two star columns each button takes half the width, and hiding one leaves its column
        // empty instead of moving the other.
        navigation.Add(previousButton, 0, 0);
        navigation.Add(nextButton, 1, 0);
        container.Add(navigation);
        return container;
    }

    // Position filter buttons
    private View CreatePositionFilterBar()
    {
        var bar = new HorizontalStackLayout();
        // The filters appear left to right in the order added, with All first and PK last.
        bar.Add(CreatePositionFilter(
            nameof(PageViewModel.FilterByAllPositionsCommand),
            nameof(PageViewModel.AllPositionsFrameStyle),
            nameof(PageViewModel.AllPositionsLabelStyle)));
        bar.Add(CreatePositionFilter(
            nameof(PageViewModel.FilterByQBCommand),
            nameof(PageViewModel.QBFrameStyle),
            nameof(PageViewModel.QBLabelStyle)));
        bar.Add(CreatePositionFilter(
            nameof(PageViewModel.FilterByRBCommand),
            nameof(PageViewModel.RBFrameStyle),
            nameof(PageViewModel.RBLabelStyle)));
        bar.Add(CreatePositionFilter(
            nameof(PageViewModel.FilterByWRCommand),
            nameof(PageViewModel.WRFrameStyle),
            nameof(PageViewModel.WRLabelStyle)));
        bar.Add(CreatePositionFilter(
            nameof(PageViewModel.FilterByTECommand),
            nameof(PageViewModel.TEFrameStyle),
            nameof(PageViewModel.TELabelStyle)));
        // PK is built differently: a single frame with a style and a tap command, and no label.
        bar.Add(CreatePKFilterFrame());
        return bar;
    }

    /// <summary>
    /// The same command path goes on the grid, the frame and the label, so a tap on any of the
    /// three runs the filter. The label's Text is never set here, so its appearance depends on the
    /// bound style alone.
    /// </summary>
    private View CreatePositionFilter(string commandPath, string frameStylePath, string labelStylePath)
    {
        var container = new Grid();
        AddTapCommand(container, commandPath);

        var frame = new Frame();
        frame.SetBinding(StyleProperty, frameStylePath);
        AddTapCommand(frame, commandPath);

        var label = new Label();
        label.SetBinding(StyleProperty, labelStylePath);
        AddTapCommand(label, commandPath);

        frame.Content = label;
        container.Add(frame);
        return container;
    }

    private Frame CreatePKFilterFrame()
    {
        var frame = new Frame();
        AddTapCommand(frame, nameof(PageViewModel.FilterByPKCommand));
        frame.SetBinding(StyleProperty, nameof(PageViewModel.PKFrameStyle));
        return frame;
    }

    /// <summary>
    /// Command is bound by path, not by reference, so it resolves against the view's inherited
    /// BindingContext.
    /// </summary>
    private static void AddTapCommand(View view, string commandPath)
    {
        var tap = new TapGestureRecognizer();
        tap.SetBinding(TapGestureRecognizer.CommandProperty, commandPath);
        view.GestureRecognizers.Add(tap);
    }
}
