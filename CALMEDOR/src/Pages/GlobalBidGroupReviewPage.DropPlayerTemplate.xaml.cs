/*
 * Builds the bid group review page, binds it to its view model and supplies the drop-players
 * list's row template in code rather than markup. Each row binds its labels and button visibility
 * to the row item itself. Its commands are found on the page's view model through an ancestor
 * binding-context lookup, so every row's actions reach one shared set of commands. The move and
 * remove buttons pass the whole row item, while the availability link passes only PlayerID.
 */
using Humanizer;
using CommunityToolkit.Maui;
using CALMEDOR.Communications;
using CALMEDOR.ViewModels;
using System.IO.Pipes;
using System.ComponentModel.DataAnnotations;
using Microsoft.Maui.Controls.Platform;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.Animations;
using Syncfusion.Maui.ListView;
using Mopups.Services;
using Microsoft.Maui.Media;
using Syncfusion.Maui.Inputs;
using Microsoft.Maui.Layouts;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.ApplicationModel.DataTransfer;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Storage;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Graphics.Text;

namespace CALMEDOR.Pages;
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class GlobalBidGroupReviewPage : ContentPage
{
    public GlobalBidGroupReviewPage(GlobalBidGroupReviewPageViewModel viewModel)
    {
        InitializeComponent();
        // The row template's ancestor lookup finds this view model through the page's binding
        // context.
        BindingContext = viewModel;
        // The drop players' rows are built by CreateDropPlayerItemTemplate.
        DropPlayersList.ItemTemplate = CreateDropPlayerItemTemplate();
    }

    /// <summary>
    /// The rows take no outside state, so the factory can be static.
    /// </summary>
    private static DataTemplate CreateDropPlayerItemTemplate()
    {
        // The delegate runs once per row, so each row gets its own controls and bindings rather
        // than sharing one view tree.
        return new DataTemplate(() =>
        {
            // Walks up from the row to the first ancestor whose BindingContext is a
            // GlobalBidGroupReviewPageViewModel, since the row's own context is the drop-player
            // item.
            var viewModelSource = new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(GlobalBidGroupReviewPageViewModel));

            // Five columns: priority, the details column which takes all leftover width, then one
            // Auto column for each of the three buttons.
            var layout = new Grid { Padding = new Thickness(5) };
            layout.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Auto));
            layout.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Star));
            layout.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Auto));
            layout.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Auto));
            layout.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Auto));

            var priorityLabel = new Label { VerticalOptions = LayoutOptions.Center };
            priorityLabel.SetBinding(Label.TextProperty, "Priority");
            layout.Add(priorityLabel, 0, 0);

            var details = new VerticalStackLayout { Padding = new Thickness(5, 0) };

            var nameLabel = new Label();
            nameLabel.SetBinding(Label.TextProperty, "PlayerNameFormattedString");
            details.Add(nameLabel);

            var infoLine = new HorizontalStackLayout { Spacing = 5 };

            var positionLabel = new Label();
            positionLabel.SetBinding(Label.TextProperty, "PositionFormattedString");
            infoLine.Add(positionLabel);

            var teamLabel = new Label();
            teamLabel.SetBinding(Label.TextProperty, "NFLTeamFormattedString");
            infoLine.Add(teamLabel);

            var bulletLabel = new Label();
            bulletLabel.SetBinding(Label.TextProperty, "AvailabilityLinkBullet");
            infoLine.Add(bulletLabel);

            var availabilityLabel = new Label();
            availabilityLabel.SetBinding(Label.TextProperty, "AvailabilityLinkString");
            var availabilityTap = new TapGestureRecognizer();
            availabilityTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("ShowDropPlayerAvailabilityCommand", source: viewModelSource));
            // Unlike the buttons, the link passes the item's PlayerID rather than the item.
            availabilityTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, "PlayerID");
            availabilityLabel.GestureRecognizers.Add(availabilityTap);
            infoLine.Add(availabilityLabel);

            details.Add(infoLine);
            layout.Add(details, 1, 0);

            var upButton = new Button();
            // Visibility comes from the row item, so each row decides whether it can move up.
            upButton.SetBinding(VisualElement.IsVisibleProperty, "ShowUpButton");
            upButton.SetBinding(Button.CommandProperty, new Binding("MoveDropPlayerUpCommand", source: viewModelSource));
            // "." binds the parameter to the row item itself, so the command receives the player
            // object to move.
            upButton.SetBinding(Button.CommandParameterProperty, ".");
            layout.Add(upButton, 2, 0);

            var downButton = new Button();
            downButton.SetBinding(VisualElement.IsVisibleProperty, "ShowDownButton");
            downButton.SetBinding(Button.CommandProperty, new Binding("MoveDropPlayerDownCommand", source: viewModelSource));
            downButton.SetBinding(Button.CommandParameterProperty, ".");
            layout.Add(downButton, 3, 0);

            var removeButton = new Button();
            // No visibility binding, so every row shows a remove button.
            removeButton.SetBinding(Button.CommandProperty, new Binding("RemoveDropPlayerCommand", source: viewModelSource));
            removeButton.SetBinding(Button.CommandParameterProperty, ".");
            layout.Add(removeButton, 4, 0);

            // The grid is the root view of each row.
            return layout;
        });
    }
}
