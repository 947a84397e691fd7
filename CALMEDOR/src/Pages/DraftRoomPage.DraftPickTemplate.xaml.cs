/*
 * Code-behind for the draft room page. The constructor fills the shared team-name dictionary,
 * attaches the injected view model and subscribes to changes in its possible-picks collection. A
 * code-built row template lays out each draft pick and routes taps to a command on the page's view
 * model. The event handlers pass picker and scroll changes on to the view model and clear list
 * selections.
 */
using CommunityToolkit.Maui.Views;
using CALMEDOR.Communications;
using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages;

public partial class DraftRoomPage : ContentPage
{
	public DraftRoomPage(DraftRoomPageViewModel vm)
	{
		InitializeComponent();
        // Load the full team name dictionary
        TeamDisplayConstants.AllTeamsDictionary = Constants.GetFullTeamNameDict();
        BindingContext = vm;
        // Subscribed after the BindingContext is set; the handler runs on every add, remove or
        // reset in the view model's possible-picks collection.
        vm.PossibleDraftPicksCollection.CollectionChanged += PossibleDraftPicksCollection_CollectionChanged;
    }

    private DataTemplate CreateDraftPickTemplate()
    {
        // The factory runs once per displayed item, so each row gets its own controls, and the
        // bindings resolve against that row's DraftPickForMobile.
        return new DataTemplate(() =>
        {
            var pickLabel = new Label { VerticalOptions = LayoutOptions.Center };
            pickLabel.SetBinding(Label.TextProperty, nameof(DraftPickForMobile.PickLabel));

            var headshotImage = new Image { HeightRequest = 40, WidthRequest = 40, Aspect = Aspect.AspectFill };
            headshotImage.SetBinding(Image.SourceProperty, nameof(DraftPickForMobile.HeadshotImageUrl));

            var fullNameLabel = new Label { FontAttributes = FontAttributes.Bold };
            fullNameLabel.SetBinding(Label.TextProperty, nameof(DraftPickForMobile.FullName));

            var positionLabel = new Label();
            positionLabel.SetBinding(Label.TextProperty, nameof(DraftPickForMobile.PositionLabel));
            // Binding StyleProperty means PositionColor must yield a Style object, not a plain
            // color, or the label keeps its default look.
            positionLabel.SetBinding(VisualElement.StyleProperty, nameof(DraftPickForMobile.PositionColor));

            var teamLabel = new Label();
            teamLabel.SetBinding(Label.TextProperty, nameof(DraftPickForMobile.NFLTeam));

            var byeWeekLabel = new Label();
            byeWeekLabel.SetBinding(Label.TextProperty, nameof(DraftPickForMobile.ByeWeek));

            var byeWeekDetailLabel = new Label();
            byeWeekDetailLabel.SetBinding(Label.TextProperty, nameof(DraftPickForMobile.ByeWeek));

            var detailsLayout = new HorizontalStackLayout
            {
                Spacing = 6,
                Children = { positionLabel, teamLabel, byeWeekLabel }
            };

            var nameLayout = new VerticalStackLayout
            {
                Children = { fullNameLabel, detailsLayout, byeWeekDetailLabel }
            };

            // Pick label and headshot size to their content; the star column gives the name block
            // all remaining width.
            var grid = new Grid
            {
                ColumnSpacing = 8,
                Padding = new Thickness(5),
                ColumnDefinitions =
                {
                    new ColumnDefinition(GridLength.Auto),
                    new ColumnDefinition(GridLength.Auto),
                    new ColumnDefinition(GridLength.Star)
                }
            };
            grid.Add(pickLabel, 0, 0);
            grid.Add(headshotImage, 1, 0);
            grid.Add(nameLayout, 2, 0);

            var tapGesture = new TapGestureRecognizer();
            // The command lives on the page view model, not on the row item, so the binding walks
            // up to the first ancestor whose BindingContext is a DraftRoomPageViewModel.
            tapGesture.SetBinding(TapGestureRecognizer.CommandProperty,
                new Binding(nameof(DraftRoomPageViewModel.ShowPlayerCardForDraftPickCommand),
                    source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(DraftRoomPageViewModel))));
            // "." passes the tapped row's own DraftPickForMobile as the command parameter.
            tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
            grid.GestureRecognizers.Add(tapGesture);

            return grid;
        });
    }

    void Picker_SelectedIndexChanged(System.Object sender, System.EventArgs e)
    {
        (BindingContext as DraftRoomPageViewModel).SetPositionsCanFill();
    }



    void PossibleDraftPicksScrollView_Scrolled(System.Object sender, Microsoft.Maui.Controls.ScrolledEventArgs e)
    {
        (BindingContext as DraftRoomPageViewModel).IfPageIsScrolledToBottomManageButtonVisibility(PossibleDraftPicksScrollView.ScrollY);
    }

    private void BestAvailableListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
    {
        ListView listView = (ListView)sender;
        // Clearing the selection drops the highlight and lets the same row be chosen again.
        listView.SelectedItem = null;
    }
}
