/*
 * Builds the page layout in code, binding controls to view-model properties.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using CommunityToolkit.Maui.Behaviors;

namespace CALMEDOR.Pages;

public partial class EditLineupMoveStartingSlotPage : ContentPage
{
    /// <summary>
    /// Behaviors don't inherit BindingContext, so the page's context is bound explicitly.
    /// </summary>
    private void InitializeComponent()
    {
        var appearingBehavior = new EventToCommandBehavior { EventName = "Appearing" };
        appearingBehavior.SetBinding(BindingContextProperty, new Binding("BindingContext", source: this));
        appearingBehavior.SetBinding(EventToCommandBehavior.CommandProperty, "AppearingCommand");
        Behaviors.Add(appearingBehavior);

        var closeButton = new Button();
        closeButton.SetBinding(Button.CommandProperty, "CloseCommand");

        var startingSlotButton = new Button();
        startingSlotButton.SetBinding(Button.StyleProperty, "LineupSwapVM.StartingSlotButtonStyle");
        startingSlotButton.SetBinding(Button.TextProperty, "LineupSwapVM.RosterSlotLabel");

        var moveToOpenSlotLabel = new Label();
        moveToOpenSlotLabel.SetBinding(Label.TextProperty, "MoveToOpenSlotLabel");

        View CreateSection(string visiblePath, string actionsPath)
        {
            var actionsView = new CollectionView { ItemTemplate = CreateLineupActionTemplate() };
            actionsView.SetBinding(ItemsView.ItemsSourceProperty, actionsPath);

            var section = new VerticalStackLayout { actionsView };
            section.SetBinding(VisualElement.IsVisibleProperty, visiblePath);
            return section;
        }

        Content = new ScrollView
        {
            Content = new VerticalStackLayout
            {
                closeButton,
                startingSlotButton,
                moveToOpenSlotLabel,
                CreateSection("ShowStartersSection", "StartingLineupActions"),
                CreateSection("ShowBenchSection", "BenchActions"),
                CreateSection("ShowIRSection", "IRActions")
            }
        };
    }
}
