/*
 * Builds the per-row layout for draft lobby leagues as a DataTemplate on the contest lobby page.
 * Each row is a vertical stack of labels, buttons and icons bound to one DraftLobbyLeague item.
 * Interactive parts reach commands on the enclosing ContestLobbyPage's binding context and pass
 * the row item as the parameter.
 */
using CALMEDOR.Shared.Models;
using Xamarin.Forms;

namespace CALMEDOR.Views
{
  public partial class ContestLobbyPage : ContentPage
  {
    // Item layout of a draft lobby league row
    private static DataTemplate CreateDraftLobbyLeagueTemplate()
    {
      // The lambda runs each time a row is realized, so every control and gesture recognizer below
      // is new for that row. Plain path bindings resolve against the row's DraftLobbyLeague, which
      // each child inherits as its BindingContext.
      return new DataTemplate(() =>
      {
        var leagueNameLabel = new Label();
        leagueNameLabel.SetBinding(Label.TextProperty, nameof(DraftLobbyLeague.LeagueName), BindingMode.TwoWay);

        var draftStartButton = new Button();
        draftStartButton.SetBinding(Button.TextProperty, nameof(DraftLobbyLeague.DraftStartLabel));
        draftStartButton.SetBinding(VisualElement.IsVisibleProperty, nameof(DraftLobbyLeague.ShowDraftStartLabel), BindingMode.TwoWay);
        // The "." path binds to the whole binding context, so the parameter is the row's
        // DraftLobbyLeague object itself rather than one of its properties.
        draftStartButton.SetBinding(Button.CommandParameterProperty, ".");

        var commishStatusButton = new ImageButton();
        commishStatusButton.SetBinding(ImageButton.SourceProperty, nameof(DraftLobbyLeague.CommishStatusIconSource));
        // The row's context is the league item, so the lookup walks up the visual tree to the
        // nearest ContestLobbyPage and reads the command from that page's BindingContext. It
        // resolves only once the row sits under that page.
        commishStatusButton.SetBinding(ImageButton.CommandProperty, new Binding("BindingContext.ShowCommishInfoModalCommand", source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestor, typeof(ContestLobbyPage))));
        commishStatusButton.SetBinding(ImageButton.CommandParameterProperty, ".");

        var draftRoundsButton = new ImageButton();
        draftRoundsButton.SetBinding(VisualElement.IsVisibleProperty, nameof(DraftLobbyLeague.ShowDraftRoundsIcon));
        draftRoundsButton.SetBinding(ImageButton.SourceProperty, nameof(DraftLobbyLeague.DraftRoundsIconSource));
        draftRoundsButton.SetBinding(ImageButton.CommandProperty, new Binding("BindingContext.ShowDraftRoundsInfoModalCommand", source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestor, typeof(ContestLobbyPage))));
        draftRoundsButton.SetBinding(ImageButton.CommandParameterProperty, ".");

        var rosterSizeImage = new Image();
        rosterSizeImage.SetBinding(VisualElement.IsVisibleProperty, nameof(DraftLobbyLeague.ShowRosterSizeIcon));
        rosterSizeImage.SetBinding(Image.SourceProperty, nameof(DraftLobbyLeague.RosterSizeIconSource));

        var remainingTeamsImage = new Image();
        remainingTeamsImage.SetBinding(VisualElement.IsVisibleProperty, nameof(DraftLobbyLeague.ShowRemainingTeamsIcon));
        remainingTeamsImage.SetBinding(Image.SourceProperty, nameof(DraftLobbyLeague.RemainingTeamsIconSource));

        var unownedTeamsLabel = new Label();
        unownedTeamsLabel.SetBinding(Label.TextProperty, nameof(DraftLobbyLeague.NumberOfUnownedTeams), BindingMode.TwoWay);
        // Size and colour also come from the item, so the unowned-team count can look different
        // for each league.
        unownedTeamsLabel.SetBinding(Label.FontSizeProperty, nameof(DraftLobbyLeague.NumberOfUnownedTeamsFontSize));
        unownedTeamsLabel.SetBinding(Label.TextColorProperty, nameof(DraftLobbyLeague.NumberOfUnownedTeamsColor));

        var remainingTeamsGrid = new Grid();
        remainingTeamsGrid.SetBinding(VisualElement.IsVisibleProperty, nameof(DraftLobbyLeague.ShowRemainingTeamsGrid));
        // The count label sits inside the grid, so hiding the grid also hides the count.
        remainingTeamsGrid.Children.Add(unownedTeamsLabel);

        var rosterSizeTap = new TapGestureRecognizer();
        rosterSizeTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.ShowRosterSizeInfoModalCommand", source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestor, typeof(ContestLobbyPage))));
        rosterSizeTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
        // Image exposes no Command, so this tap recognizer carries the command and the row item
        // for it.
        rosterSizeImage.GestureRecognizers.Add(rosterSizeTap);

        var remainingTeamsTap = new TapGestureRecognizer();
        remainingTeamsTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
        remainingTeamsImage.GestureRecognizers.Add(remainingTeamsTap);

        var remainingTeamsGridTap = new TapGestureRecognizer();
        remainingTeamsGridTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
        remainingTeamsGrid.GestureRecognizers.Add(remainingTeamsGridTap);

        // The stack lays the controls out vertically, top to bottom, in the order listed.
        return new StackLayout
        {
          Children =
          {
            leagueNameLabel,
            draftStartButton,
            commishStatusButton,
            draftRoundsButton,
            rosterSizeImage,
            remainingTeamsImage,
            remainingTeamsGrid
          }
        };
      });
    }
  }
}
