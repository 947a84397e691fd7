/*
 * Builds the tap gestures for the trades landing page and hands them to its view model, which the
 * page creates with its own Navigation. Position taps temporarily switch the view model's active
 * category, then open a rankings page. Team taps open a team page for the player's team. Kickoff
 * taps show an alert with the game time. Each time the page appears, player rows that have no
 * position gesture yet get one shared position gesture.
 */
using CALMEDOR.Communications;
using CALMEDOR.Linguistics;
using CALMEDOR.Styles;
using CALMEDOR.ViewModels;
using System;
using System.Collections.Generic;
using Microsoft.Maui.Controls;
using Syncfusion.Maui.ListView;
using CommunityToolkit.Maui.Extensions;
using CommunityToolkit.Mvvm.Input;
using System.Collections.ObjectModel;

namespace CALMEDOR.Pages;

[XamlFilePath("Pages\\TradesLandingPage.xaml")]
public partial class TradesLandingPage : ContentPage
{
    public TradesLandingPage()
    {
        InitializeComponent();
        // All four gestures are built before BindingContext is assigned, so the position command's
        // casts of BindingContext run only when a tap happens, by which time the view model is in
        // place.
        BindingContext = new TradesLandingPageViewModel(
            Navigation,
            BuildPositionTapGesture(),
            BuildPlayerHeadshotTapGesture(),
            BuildTeamMascotTapGesture(),
            BuildKickoffTapGesture());
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        // Runs on every appearance, so rows added while the page was hidden also get a position
        // gesture the next time it shows.
        SyncPositionGesturesWithCollections();
    }

    private void SyncPositionGesturesWithCollections()
    {
        if (BindingContext is not TradesLandingPageViewModel vm)
            return;
        // One recognizer instance is shared by every row that receives a gesture in this pass.
        var tapGesture = BuildPositionTapGesture();
        var seen = new HashSet<RosteredPlayerForTradeViewModel>();
        void AddGestures(ObservableCollection<RosteredPlayerForTradeViewModel> coll)
        {
            foreach (var rpViewModel in coll)
            {
                // A row that sits in more than one collection is handled only once, at its first
                // occurrence.
                if (!seen.Add(rpViewModel))
                    continue;
                // Rows that already carry gestures are left as they are, so repeated appearances
                // never replace an existing list.
                if (rpViewModel.PositionLabelGestures == null)
                    rpViewModel.PositionLabelGestures = [tapGesture];
            }
        }
        AddGestures(vm.ProposerPlayersToSendInTrade);
        AddGestures(vm.ProposerPlayersToReceiveInTrade);
        AddGestures(vm.OwnerPlayersToSendInTrade);
        AddGestures(vm.OwnerPlayersToReceiveInTrade);
        // The four picks collections are skipped when null; the four player collections are
        // enumerated without a check.
        if (vm.ProposerPicksToSendInTrade != null) AddGestures(vm.ProposerPicksToSendInTrade);
        if (vm.ProposerPicksToReceiveInTrade != null) AddGestures(vm.ProposerPicksToReceiveInTrade);
        if (vm.OwnerPicksToSendInTrade != null) AddGestures(vm.OwnerPicksToSendInTrade);
        if (vm.OwnerPicksToReceiveInTrade != null) AddGestures(vm.OwnerPicksToReceiveInTrade);
    }

    private DataTemplate BuildTradePlayerItemTemplate()
    {
        return new DataTemplate(() =>
        {
            var headshotImage = new Image();
            headshotImage.SetBinding(Image.SourceProperty, nameof(RosteredPlayerForTradeViewModel.HeadshotImageUrl));
            var headshotTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            // Binds to ShowPlayerCardCommand on the nearest ancestor whose BindingContext is a
            // TradesLandingPageViewModel, and passes the row's own item as the parameter.
            headshotTap.SetBinding(TapGestureRecognizer.CommandProperty,
                new Binding(nameof(TradesLandingPageViewModel.ShowPlayerCardCommand),
                    source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(TradesLandingPageViewModel))));
            headshotTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
            headshotImage.GestureRecognizers.Add(headshotTap);

            var nameLabel = new Label();
            nameLabel.SetBinding(Label.TextProperty, nameof(RosteredPlayerForTradeViewModel.FirstInitialAndLastName));

            var positionLabel = new Label();
            positionLabel.SetBinding(Label.TextProperty, nameof(RosteredPlayerForTradeViewModel.Position));
            positionLabel.SetBinding(VisualElement.StyleProperty, nameof(RosteredPlayerForTradeViewModel.PositionColorStyle));

            var teamLabel = new Label();
            teamLabel.SetBinding(Label.TextProperty, nameof(RosteredPlayerForTradeViewModel.NFLTeam));

            var opponentLabel = new Label();
            opponentLabel.SetBinding(Label.TextProperty, nameof(RosteredPlayerForTradeViewModel.NextGameOpponent));

            var kickoffLabel = new Label();
            kickoffLabel.SetBinding(Label.TextProperty, nameof(RosteredPlayerForTradeViewModel.NextGameKickoff));

            var avgPointsLabel = new Label();
            avgPointsLabel.SetBinding(Label.TextProperty, nameof(RosteredPlayerForTradeViewModel.AvgFantasyPoints));

            return new HorizontalStackLayout
            {
                Children =
                {
                    headshotImage,
                    nameLabel,
                    positionLabel,
                    teamLabel,
                    opponentLabel,
                    kickoffLabel,
                    avgPointsLabel
                }
            };
        });
    }

    private TapGestureRecognizer BuildPositionTapGesture()
    {
        var tapGesture = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
        tapGesture.Command =
        new AsyncRelayCommand<RosteredPlayerForTradeViewModel>(async rpfvm =>
        {
            // Maps the position group to a category: WR and TE both become POSITION_WR, RB, QB and
            // K keep their own group, and DEFENSE becomes POSITION_DST. Any other group leaves
            // ActiveCategory unchanged.
            string posGroup = CALMEDOR.Linguistics.PositionLanguage.GetMainGroupFromPosition(rpfvm.Position);
            string originalStatCategory = ((TradesLandingPageViewModel)BindingContext).ActiveCategory;
            if ((posGroup == PositionLanguage.POSITION_WR) || (posGroup == PositionLanguage.POSITION_TE))
            {
                ((TradesLandingPageViewModel)BindingContext).ActiveCategory = PositionLanguage.POSITION_WR;
            }
            else if ((posGroup == PositionLanguage.POSITION_RB) || (posGroup == PositionLanguage.POSITION_QB) || (posGroup == PositionLanguage.POSITION_K))
            {
                ((TradesLandingPageViewModel)BindingContext).ActiveCategory = posGroup;
            }
            else if (posGroup == PositionLanguage.DEFENSE)
            {
                ((TradesLandingPageViewModel)BindingContext).ActiveCategory = PositionLanguage.POSITION_DST;
            }
            // The category is switched before the rankings page is built and pushed. It is
            // restored to the saved value once PushAsync completes.
            PositionRankingsPage positionRankingsPage = new PositionRankingsPage(Navigation,
                ((TradesLandingPageViewModel)BindingContext).Gm,
                ((TradesLandingPageViewModel)BindingContext).StatInfoViewModels);
            await Navigation.PushAsync(positionRankingsPage);

            ((TradesLandingPageViewModel)BindingContext).ActiveCategory = originalStatCategory;
        });
        return tapGesture;
    }

    private TapGestureRecognizer BuildPlayerHeadshotTapGesture()
    {
        var tapGesture = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
        tapGesture.SetBinding(TapGestureRecognizer.CommandProperty,
            new Binding("BindingContext." + nameof(TradesLandingPageViewModel.ShowPlayerCardCommand), source: this));
        return tapGesture;
    }

    private TapGestureRecognizer BuildTeamMascotTapGesture()
    {
        var tapGesture = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
        tapGesture.Command =
        new AsyncRelayCommand<RosteredPlayerForTradeViewModel>(async rpfvm =>
        {
            // The photo lookup key falls back to Position when NFLTeam is null, and to an empty
            // string when both are null.
            string searchTeamAbbrev = rpfvm.NFLTeam ?? rpfvm.Position ?? "";
            string pictureUrl = FIRestClient.BuildTeamPhotoUrl(searchTeamAbbrev, FIRestClient.PHOTO_URL_LINK_SUFFIX_COLOR);
            string pictureUrlBW = FIRestClient.BuildTeamPhotoUrl(searchTeamAbbrev, FIRestClient.PHOTO_URL_LINK_SUFFIX_BLACK_AND_WHITE);
            string teamOfPlayer = rpfvm.NFLTeam;
            // When the team equals GuiUtils.NONE_VALUE, the caption shows the player's name
            // instead.
            if (teamOfPlayer == GuiUtils.NONE_VALUE) teamOfPlayer = rpfvm.FirstInitialAndLastName;
            GuiUtils.PhotoAndText photoAndText = new GuiUtils.PhotoAndText(pictureUrl, pictureUrlBW, teamOfPlayer);
            // The team page gets a one-item collection whose only entry is also its selected item.
            TeamPickesesByYearPage teamPickesesByYearPage = new TeamPickesesByYearPage(
                Navigation, new ObservableCollection<GuiUtils.PhotoAndText> { photoAndText }, photoAndText);
            await Navigation.PushAsync(teamPickesesByYearPage);
        });
        return tapGesture;
    }

    private TapGestureRecognizer BuildKickoffTapGesture()
    {
        var tapGesture = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
        tapGesture.Command = new AsyncRelayCommand<string>(async kickoffTime =>
        {
            // A null or empty kickoff shows no alert at all.
            if (string.IsNullOrEmpty(kickoffTime)) return;
            if (DateTime.TryParse(kickoffTime, out DateTime parsedDateTime))
            {
                // Compares against local time: a kickoff that parses to a moment before now gets
                // the "OVER - " prefix, and any other parsed time gets "Upcoming - ".
                if (parsedDateTime < DateTime.Now) kickoffTime = "OVER - " + kickoffTime;
                else kickoffTime = "Upcoming - " + kickoffTime;
                // The null-forgiving operator suppresses the nullable warning when there is no
                // application or main page.
                await Application.Current?.MainPage?.DisplayAlert("NFL Game Time", kickoffTime, "OK")!;
            }
            else await Application.Current?.MainPage?.DisplayAlert("NFL Game Time", kickoffTime, "OK")!;
        });
        return tapGesture;
    }
}
