/*
 * Builds the page's four toolbar buttons from its DraftEntryViewModel binding context, each placed
 * in its own collection. The parameterless constructor and the one taking a DraftRoomEntryVM both
 * load the XAML, log the page visit to analytics and then build the toolbar on the main thread.
 * The second constructor stores the entry instance on the view model first, which decides what the
 * bell button does.
 */
using CALMEDOR.Services;
using CALMEDOR.ViewModels;
using Plugin.GoogleAnalytics;
using CALMEDOR.Shared.Api;
using CALMEDOR.Shared.CurrentApp;
using CALMEDOR.Shared.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using MvvmHelpers.Commands;
using CALMEDOR.Shared.MyLogger;

namespace CALMEDOR.Views
{
    public partial class DraftEntryPage : ContentPage
    {
        public DraftEntryPage()
        {
            InitializeComponent();

            Xamarin.Essentials.MainThread.BeginInvokeOnMainThread(() =>
            {
                AnalyticsService.TrackWorkflow("DraftEntryPage", this.GetType().FullName);
                AssignToolbarItems();
            });
        }

        public DraftEntryPage(DraftRoomEntryVM tempDraftVMInstance) 
        {
            InitializeComponent();

            ((DraftEntryViewModel)BindingContext).DraftRoomEntryVMInstance = tempDraftVMInstance;

            // The entry instance is already on the view model here, so AssignToolbarItems picks
            // EnterDraftRoomCommand rather than the teams modal.
            Xamarin.Essentials.MainThread.BeginInvokeOnMainThread(() =>
            {
                // Unlike the parameterless constructor, this logs the serialized entry instance
                // instead of the page's type name.
                AnalyticsService.TrackWorkflow("DraftEntryPage", FuriesJsonConvert.SerializeObject(tempDraftVMInstance));
                AssignToolbarItems();
            });
        }

        private void AssignToolbarItems()
        {
            // The label is read once when the item is built, so a later ViewingTeam change shows
            // only if this method runs again.
            ToolbarItem Toolbarteams = new ToolbarItem
            {
                Text = (((DraftEntryViewModel)BindingContext).ViewingTeam == null) ? "" : ((DraftEntryViewModel)BindingContext).ViewingTeam.NavLeagueTeamDescription,
                IsDestructive = true,
            };
            // Clearing before each Add keeps exactly one item per collection if this method runs
            // more than once.
            ToolbarteamsNestedPages.Clear();
            ToolbarteamsNestedPages.Add(Toolbarteams);


            // With no entry instance the bell opens the teams modal and passes null; otherwise it
            // enters the draft room with that instance.
            ToolbarItem ToolbarEnterDraftRoomButton = new ToolbarItem
            {
                Text = "🛎️",
                IsDestructive = true,
                Command = (((DraftEntryViewModel)BindingContext).DraftRoomEntryVMInstance == null) ? 
                          ((DraftEntryViewModel)BindingContext).ShowTeamsModalCommand : 
                          ((DraftEntryViewModel)BindingContext).EnterDraftRoomCommand,            
                CommandParameter = ((DraftEntryViewModel)BindingContext).DraftRoomEntryVMInstance
            };

            ToolbarEnterDraftButtonNestedPages.Clear();
            ToolbarEnterDraftButtonNestedPages.Add(ToolbarEnterDraftRoomButton);

            ToolbarItem Toolbarnext = new ToolbarItem
            {
                Text = "¦"+"┊┊",
                IsDestructive = true,
                Command = ((DraftEntryViewModel)BindingContext).ShowNextTeamCommand,
            };
            Toolbarnext.IconImageSource = "rightControl.png";
            ToolbarNestedPages.Clear();
            ToolbarNestedPages.Add(Toolbarnext);


            ToolbarItem ToolbarBackButton = new ToolbarItem
            {
                Text = "‡" + "¦",
                IsDestructive = true,
                Command = ((DraftEntryViewModel)BindingContext).ShowPreviousTeamCommand,
            };
            ToolbarBackButton.IconImageSource = "leftControl.png";
            ToolbarBackNestedPages.Clear();
            ToolbarBackNestedPages.Add(ToolbarBackButton);
        }



    }
}
