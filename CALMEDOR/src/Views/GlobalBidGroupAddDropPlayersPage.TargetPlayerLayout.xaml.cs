/*
 * Builds a page section in code, binding each control to a property path that resolves against the
 * page's BindingContext, which is expected to be a GlobalBidGroupAddDropPlayersViewModel. The
 * section stacks vertically a command button, two toggles, a target-player card and a teams list.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CALMEDOR.ViewModels;
using CALMEDOR.Models.Navigation;
using CALMEDOR.Shared.Models;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using MvvmHelpers;
using CALMEDOR.Services;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GlobalBidGroupAddDropPlayersPage : ContentPage
    {
        GlobalBidGroupAddDropPlayersViewModel VM
        {
            // The `as` cast yields null rather than throwing when BindingContext is unset or of
            // another type.
            get => BindingContext as GlobalBidGroupAddDropPlayersViewModel;
        }

        /// <summary>
        /// Bindings here name paths, not source objects, so they follow whatever BindingContext the
        /// returned view inherits.
        /// </summary>
        View CreateLayout()
        {
            var showRosteredPlayersButton = new Button();
            showRosteredPlayersButton.SetBinding(Button.CommandProperty, nameof(GlobalBidGroupAddDropPlayersViewModel.ShowRosteredPlayersCommand));

            var orderTeamsSwitch = new Switch();
            orderTeamsSwitch.SetBinding(Switch.IsToggledProperty, nameof(GlobalBidGroupAddDropPlayersViewModel.OrderTeamsByUsersSortOrder));

            var headshotImage = new Image();
            // Dotted string paths are not checked by nameof, so renaming a TargetPlayer member
            // silently breaks these bindings.
            headshotImage.SetBinding(Image.SourceProperty, "TargetPlayer.HeadshotImageUrl");

            var playerNameLabel = new Label();
            playerNameLabel.SetBinding(Label.TextProperty, "TargetPlayer.PlayerName");

            var positionLabel = new Label();
            positionLabel.SetBinding(Label.TextProperty, "TargetPlayer.Position");
            // The bound value must be a Style whose TargetType suits a Label, or applying it
            // fails.
            positionLabel.SetBinding(VisualElement.StyleProperty, "TargetPlayer.PositionColorStyle");

            var nflTeamLabel = new Label();
            nflTeamLabel.SetBinding(Label.TextProperty, "TargetPlayer.NFLTeam");

            var targetPlayerLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    headshotImage,
                    new StackLayout
                    {
                        Children = { playerNameLabel, positionLabel, nflTeamLabel }
                    }
                }
            };
            // This keeps the card hidden while TargetPlayerSet is false, so the empty image and
            // labels are not shown.
            targetPlayerLayout.SetBinding(VisualElement.IsVisibleProperty, nameof(GlobalBidGroupAddDropPlayersViewModel.TargetPlayerSet));

            var showOnlyRosteredSwitch = new Switch();
            showOnlyRosteredSwitch.SetBinding(Switch.IsToggledProperty, nameof(GlobalBidGroupAddDropPlayersViewModel.ShowOnlyLeaguesWherePlayerIsRostered));

            var teamsListView = new ListView();
            // No ItemTemplate is set, so each map entry is shown by its ToString result.
            teamsListView.SetBinding(ItemsView<Cell>.ItemsSourceProperty, nameof(GlobalBidGroupAddDropPlayersViewModel.UsersTeamsAndAvailabilityMap));

            return new StackLayout
            {
                Children =
                {
                    showRosteredPlayersButton,
                    orderTeamsSwitch,
                    targetPlayerLayout,
                    showOnlyRosteredSwitch,
                    teamsListView
                }
            };
        }
    }
}
