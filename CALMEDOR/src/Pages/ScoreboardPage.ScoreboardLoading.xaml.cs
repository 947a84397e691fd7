/*
 * Loads starting-slot data into a starters grid and sizes the grid's container to match. The
 * constructor converts ApiData.ScoreboardStartingSlots with EpoxyUtilities.ToEpoxyItems, hands the
 * result to the grid, sets a height of 64 per slot and binds the page to ApiData. Each time the
 * page appears, LoadScoreboardData repeats that fill and sizing if ApiData reports loaded data, or
 * scrolls the carousel back to its first item first if ApiData is ready for retry. A static
 * factory builds a four-column row template bound to the Team1Player properties of each slot item.
 */
using System;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Extensions.DependencyInjection;
using CALMEDOR.Communications;
using CALMEDOR.Utilities;
using Microsoft.Extensions.Primitives;
using Plugin.Maui.Audio;
using CommunityToolkit.Maui.Core.Extensions;

namespace CALMEDOR.Pages;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class ScoreboardPage : ContentPage
{
    /// <summary>
    /// Set to true on the first OnAppearing call and never reset, so the block it guards runs once
    /// per page instance.
    /// </summary>
    private bool hasFirstScoreboardPageAppearedFinished;
	public ScoreboardPage()
	{
        InitializeComponent();        
        // Must follow InitializeComponent, because the named XAML elements are only assigned
        // there.
        ScoreboardStartersGrid.TrowStarterSlotsPerPlayerStates = EpoxyUtilities.ToEpoxyItems(ApiData.ScoreboardStartingSlots);
        FlyerFrame.DebugFrame();
        // With no slots, the XAML height is left unchanged; with 3 slots the height becomes 3 × 64
        // = 192.
        if (ApiData.ScoreboardStartingSlots.Count > 0)
        {
            // Set the initial height of the list view based on the number of items.
            ScoreboardStartersStackLayout.HeightRequest = 64 * ApiData.ScoreboardStartingSlots.Count;
        }
        
		// XAML bindings on the page resolve against ApiData.
		BindingContext = ApiData;
	}
    protected override async void OnAppearing()
    {
        base.OnAppearing();
        // Run once on appearing
        if (hasFirstScoreboardPageAppearedFinished == false)
        {
            hasFirstScoreboardPageAppearedFinished = true;
            
        }
        // Run on every appear. Can add this stuff to run on appear after the on startup first appear stuff.
        if (ApiData.IsDataLoaded)
        {
            // If neither flag is set, the grid keeps whatever it showed before.
            await LoadScoreboardData();              
        }
        else if (ApiData.IsDataReadyForRetry)
        {
            // Only the retry path resets the carousel to index 0 before reloading.
            CarouselView.ScrollTo(0);
            await LoadScoreboardData();
        }
    }
    /// <summary>
    /// Repeats the constructor's grid fill and sizing, so a page that appears again shows the
    /// current slot list and a matching height.
    /// </summary>
    public async Task LoadScoreboardData()
    {
        //Starters grid
        ScoreboardStartersGrid.TrowStarterSlotsPerPlayerStates = EpoxyUtilities.ToEpoxyItems(ApiData.ScoreboardStartingSlots);
        if(ApiData.ScoreboardStartingSlots.Count > 0)
        {
            // Set the initial height of the list view based on the number of items.
            ScoreboardStartersStackLayout.HeightRequest = 64 * ApiData.ScoreboardStartingSlots.Count;
        }
    }

    // Template for a starting slot of the first team, bound to ScoreboardStartingSlotViewModel.
    private static DataTemplate CreateTeam1StarterSlotTemplate()
    {
        // The lambda runs once for each item the template is applied to, so every row gets its own
        // controls.
        return new DataTemplate(() =>
        {
            // Columns hold, in order, the position, headshot, name and status stack (which takes
            // the remaining width), and points.
            var slotGrid = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Auto }
                }
            };
            // These paths resolve against the slot item that is the row's BindingContext.
            slotGrid.SetBinding(VisualElement.BackgroundColorProperty, "Team1Player.GameStatusColor");

            var positionLabel = new Label { VerticalOptions = LayoutOptions.Center };
            positionLabel.SetBinding(Label.TextProperty, "Team1Player.Position", BindingMode.TwoWay);
            positionLabel.SetBinding(Label.TextColorProperty, "Team1Player.GameStatusTextColor");
            slotGrid.Add(positionLabel, 0, 0);

            var headshotImage = new Image { VerticalOptions = LayoutOptions.Center };
            headshotImage.SetBinding(Image.SourceProperty, "Team1Player.HeadshotImageUrl");
            slotGrid.Add(headshotImage, 1, 0);

            var detailsLayout = new VerticalStackLayout { VerticalOptions = LayoutOptions.Center };

            // The name and team spans share one label so they flow as a single line with the same
            // status color.
            var nameSpan = new Span();
            nameSpan.SetBinding(Span.TextColorProperty, "Team1Player.GameStatusTextColor");
            nameSpan.SetBinding(Span.TextProperty, "Team1Player.FirstInitialAndLastName", BindingMode.TwoWay);

            var teamSpan = new Span();
            teamSpan.SetBinding(Span.TextColorProperty, "Team1Player.GameStatusTextColor");
            teamSpan.SetBinding(Span.TextProperty, "Team1Player.NFLTeamFormattedStringLeadingSpace");

            var nameLabel = new Label
            {
                FormattedText = new FormattedString { Spans = { nameSpan, teamSpan } }
            };
            detailsLayout.Add(nameLabel);

            // This label sits under the name label inside the vertical stack.
            var gameStatusLabel = new Label();
            gameStatusLabel.SetBinding(Label.TextColorProperty, "Team1Player.GameStatusTextColor");
            gameStatusLabel.SetBinding(Label.TextProperty, "Team1Player.GameStatusLabel");
            detailsLayout.Add(gameStatusLabel);

            slotGrid.Add(detailsLayout, 2, 0);

            var fantasyPointsLabel = new Label { VerticalOptions = LayoutOptions.Center };
            fantasyPointsLabel.SetBinding(Label.TextProperty, "Team1Player.FantasyPoints", BindingMode.TwoWay);
            fantasyPointsLabel.SetBinding(Label.TextColorProperty, "Team1Player.GameStatusTextColor");
            slotGrid.Add(fantasyPointsLabel, 3, 0);

            return slotGrid;
        });
    }
}
