/*
 * Builds the league-creation form entirely in code and binds every control by path string to the
 * view model passed to the constructor. League type, entry fee and theme each render as a list of
 * buttons that send the tapped item to a view-model command, while pickers, the team-name entry
 * and the validation label bind straight to view-model properties.
 */
using Syncfusion.Maui.Inputs;
using CALMEDOR.ViewModels;
using CommunityToolkit.Maui.Behaviors;

namespace CALMEDOR.Pages;

public partial class PlayerOneCreateLeaguePage : ContentPage
{
    /// <summary>
    /// Code-behind only builds the UI; no page logic here.
    /// </summary>
    public PlayerOneCreateLeaguePage(PlayerOneCreateLeaguePageViewModel playerOneCreateLeaguePageViewModel)
    {
        InitializeComponent();
        // Path bindings created in InitializeComponent start resolving once this view model
        // becomes the page's BindingContext.
        BindingContext = playerOneCreateLeaguePageViewModel;
    }

    /// <summary>
    /// The page has no XAML: its layout is built here, bound by path to
    /// PlayerOneCreateLeaguePageViewModel.
    /// </summary>
    private void InitializeComponent()
    {
        var appearing = new EventToCommandBehavior { EventName = nameof(Appearing) };
        appearing.SetBinding(EventToCommandBehavior.CommandProperty, "AppearingCommand");
        appearing.SetBinding(BindingContextProperty, new Binding(nameof(BindingContext), source: this));
        Behaviors.Add(appearing);

        var backButton = new Button { Text = "Back" };
        backButton.SetBinding(Button.CommandProperty, "BackCommand");

        var busy = new ActivityIndicator();
        busy.SetBinding(ActivityIndicator.IsRunningProperty, "IsBusy");

        var draftPickPicker = new Picker { Title = "Draft Pick" };
        draftPickPicker.SetBinding(Picker.ItemsSourceProperty, "DraftPickOptions");
        draftPickPicker.SetBinding(Picker.SelectedItemProperty, "DraftPick");

        var draftSpeedPicker = new Picker { Title = "Draft Speed", ItemDisplayBinding = new Binding("DraftSpeedDescription") };
        draftSpeedPicker.SetBinding(Picker.ItemsSourceProperty, "DraftSpeeds");
        draftSpeedPicker.SetBinding(Picker.SelectedItemProperty, "SelectedDraftSpeed");

        var teamNameEntry = new Entry { Placeholder = "Team Name" };
        teamNameEntry.SetBinding(Entry.TextProperty, "TeamName");

        var validationMessageLabel = new Label { TextColor = Colors.Red };
        validationMessageLabel.SetBinding(Label.TextProperty, "ValidationMessage");

        var createButton = new Button { Text = "Create League" };
        createButton.SetBinding(Button.CommandProperty, "CreateLeagueCommand");

        Content = new ScrollView
        {
            Content = new VerticalStackLayout
            {
                Padding = new Thickness(10),
                Spacing = 8,
                Children =
                {
                    backButton, busy,
                    new Label { Text = "League Type", FontAttributes = FontAttributes.Bold },
                    ChoiceList("LeagueTypes", "Description", "SelectLeagueTypeCommand"),
                    new Label { Text = "Entry Fee", FontAttributes = FontAttributes.Bold },
                    ChoiceList("EntryFees", "FeeDescription", "SelectEntryFeeCommand"),
                    new Label { Text = "Theme", FontAttributes = FontAttributes.Bold },
                    ChoiceList("Themes", "Name", "SelectThemeCommand"),
                    draftPickPicker, draftSpeedPicker, teamNameEntry, validationMessageLabel, createButton
                }
            }
        };
    }

    /// <summary>
    /// A list of choices, one button each; the selected one gets a border (BorderWidth).
    /// </summary>
    private static CollectionView ChoiceList(string itemsPath, string textPath, string commandPath)
    {
        var list = new CollectionView
        {
            SelectionMode = SelectionMode.None,
            ItemTemplate = new DataTemplate(() =>
            {
                var button = new Button { BorderColor = Colors.Green };
                button.SetBinding(Button.TextProperty, textPath);
                // BorderWidth is read from each item, not the view model, so items carry their own
                // selected state.
                button.SetBinding(Button.BorderWidthProperty, "BorderWidth");
                // Inside the template the BindingContext is the item, so the command is found on
                // the nearest ancestor whose BindingContext is the view model type.
                button.SetBinding(Button.CommandProperty, new Binding(commandPath,
                    source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(PlayerOneCreateLeaguePageViewModel))));
                // "." passes the whole item as the command parameter.
                button.SetBinding(Button.CommandParameterProperty, ".");
                return button;
            })
        };
        list.SetBinding(ItemsView.ItemsSourceProperty, itemsPath);
        return list;
    }
}
