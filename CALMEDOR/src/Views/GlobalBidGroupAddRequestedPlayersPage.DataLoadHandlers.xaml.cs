/*
 * Drives a page built on the app-wide bid group view model held on App. When no free-agent
 * rankings text is stored, the constructor puts a fresh view model with an empty injury list on
 * App, collapses the intro and bottom frames, and returns early. Otherwise it binds the shared
 * model, refreshes team highlighting and restores saved bid notes from a file if the model has
 * none. It then points each free agent at its team, seeding its last maximum bid from the team
 * budget, and feeds the search box.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using CALMEDOR.ViewModels;
using System.Threading.Tasks;
using CALMEDOR.Shared.Models;
using Rg.Plugins.Popup.Pages;
using Syncfusion.ListView.XForms;
using CALMEDOR.Shared;
using Syncfusion.XForms.Buttons;
using Syncfusion.XForms.Shimmer;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GlobalBidGroupAddRequestedPlayersPage : ContentPage
    {
        public GlobalBidGroupAddRequestedPlayersPage()
        {
            InitializeComponent();

            // Null, empty and whitespace-only rankings text all take this early path.
            if(string.IsNullOrWhiteSpace(App.new_GlobalBidGroupTeams.FreeAgentsRankingsJSONStr))
            {
                var dummy_FreeAgents = new List<CreateGlobalBidGroupVM_FreeAgent>();
                // This replaces the view model for the whole app, and the return below leaves this
                // page's BindingContext unset.
                App.CreateGlobalBidGroupVM = new CreateGlobalBidGroupVM();
                App.CreateGlobalBidGroupVM.FantasyTeamID = App.CurrentUserFantasyTeam.ID;
                App.CreateGlobalBidGroupVM.CreateGlobalBidGroupPlayers_Injury = dummy_FreeAgents;

                // A height of 1 with a transparent background hides the intro frame; the close
                // button handler collapses it the same way.
                StatusIntroFrame.HeightRequest = 1;
                StatusIntroFrame.BackgroundColor = Color.Transparent;
                BottomViewWhenScrollingFrame.HeightRequest = 1;

                return;


            }

            // The page binds to the same instance kept on App, so edits made here show through
            // App.CreateGlobalBidGroupVM.
            this.BindingContext = App.CreateGlobalBidGroupVM;

            // LoadData reads App.CreateGlobalBidGroupVM rather than BindingContext, which works
            // because the line above made them the same object.
            LoadData();

            if (this.BindingContext is CreateGlobalBidGroupVM CreateGlobalBidGroupVM)
            {
                
                // The file is read only when the model holds no notes, so notes already in memory
                // are never replaced; a null or empty file result also leaves the model as it was.
                if (CreateGlobalBidGroupVM.NewBidsNotesModelList == null || CreateGlobalBidGroupVM.NewBidsNotesModelList.Count <= 0)
                {
                    try
                    {
                        var new_BidsNotes = FileService.GetFromFile<List<NewBidsNotesModel>>("new_BidsNotes");
                        if (new_BidsNotes != null && new_BidsNotes.Count > 0)
                        {
                            CreateGlobalBidGroupVM.NewBidsNotesModelList = new_BidsNotes;
                        }
                    }
                    catch (Exception ex)
                    {
                        // The alert is not awaited, so construction goes on and the notes list
                        // keeps whatever it held before.
                        DisplayAlert("Last Save Load Exception", ex.Message, "OK");
                    }
                }
            }


            if (this.BindingContext is CreateGlobalBidGroupVM CreateGlobalBidGroupVM2)
            {

                foreach (var LeagueTypeGroup in CreateGlobalBidGroupVM2.LeagueTypeGroups)
                {
                    // Each team row and the header are each given 55 units, so a group with 3
                    // teams gets 55 + 3 * 55 = 220.
                    int new_Height = 55 + (LeagueTypeGroup.UsersTeams.Count * 55);
                    LeagueTypeGroup.ListViewHeight = new_Height;
                    foreach (var UsersTeam in LeagueTypeGroup.UsersTeams)
                    {
                        foreach (var player in UsersTeam.FreeAgents)
                        {
                            // A player starts with its team's whole budget as last maximum bid and
                            // keeps a reference back to that team; quick-pick free agents below
                            // get the same two values.
                            player.LastMaximumBid = UsersTeam.BudgetTeamAmount;
                            player.UsersTeam = UsersTeam;
                        }
                        foreach (var player in UsersTeam.QuickPickFreeAgents)
                        {
                            player.LastMaximumBid = UsersTeam.BudgetTeamAmount;
                            player.UsersTeam = UsersTeam;

                        }

                        
                    }
                }
            }

            // Search suggestions come from the view model's full player list.
            SearchSfAutoComplete.DataSource = App.CreateGlobalBidGroupVM.CreateGlobalBidGroupPlayers;
        }

        /// <summary>
        /// Each league type group renders as a recycling ListView of its teams, with the bold group
        /// name as header, rows from CreateUsersTeamTemplate, and height bound to the
        /// ListViewHeight set in the constructor.
        /// </summary>
        private DataTemplate CreateLeagueTypeGroupTemplate()
        {
            return new DataTemplate(() =>
            {
                var leagueTypeGroupHeaderLabel = new Label
                {
                    FontAttributes = FontAttributes.Bold,
                    Padding = new Thickness(16, 10, 10, 10),
                    VerticalOptions = LayoutOptions.Center
                };
                leagueTypeGroupHeaderLabel.SetBinding(Label.TextProperty, nameof(CreateGlobalBidGroupVM_LeagueTypeGroup.CALMEDORLeagueTypeGroupName));

                var usersTeamsListView = new ListView(ListViewCachingStrategy.RecycleElement);
                usersTeamsListView.SetBinding(ListView.ItemsSourceProperty, nameof(CreateGlobalBidGroupVM_LeagueTypeGroup.UsersTeams), BindingMode.OneWay);
                usersTeamsListView.SelectionMode = ListViewSelectionMode.None;
                usersTeamsListView.SeparatorVisibility = SeparatorVisibility.Default;
                usersTeamsListView.SetBinding(VisualElement.HeightRequestProperty, nameof(CreateGlobalBidGroupVM_LeagueTypeGroup.ListViewHeight));
                usersTeamsListView.HasUnevenRows = true;
                usersTeamsListView.Header = leagueTypeGroupHeaderLabel;
                usersTeamsListView.ItemTemplate = CreateUsersTeamTemplate();

                return usersTeamsListView;
            });
        }

        /// <summary>
        /// Asks every league type group to refresh its team highlighting.
        /// </summary>
        public void LoadData()
        {
            foreach (var leaguetypegroup in App.CreateGlobalBidGroupVM.LeagueTypeGroups)
            {
                leaguetypegroup.Highlight_UsersTeams();
            }
        }

        /// <summary>
        /// The intro text is cleared before SaveDiveTeams runs, so the saved record keeps the
        /// dismissal; the frames then collapse the same way as on the constructor's early path.
        /// </summary>
        private void CloseIntroFrameButton_Clicked(object sender, EventArgs e)
        {


            App.diveteams.CreateGlobalBidGroupInstructionIntro = "";

            StatusIntroFrame.HeightRequest = 1;
            StatusIntroFrame.BackgroundColor = Color.Transparent;
            BottomViewWhenScrollingFrame.HeightRequest = 1;

            Analytics.TrackEvent("Double_Clicked_on_CloseIntroFrameButton_Clicked");

            DBHelper.SaveDiveTeams(App.diveteams);
        }

        private async void ListView_SelectionChanged(object sender, Syncfusion.ListView.XForms.ItemSelectionChangedEventArgs e)
        {
            await Task.Delay(1000);
        }

        private async void ListView_SelectionChanged_1(object sender, Syncfusion.ListView.XForms.ItemSelectionChangedEventArgs e)
        {
            await Task.Delay(1000);
        }

        private async void AutoCompleteSfAutoComplete_TextChanged(object sender, Syncfusion.XForms.AutoComplete.TextChangedEventArgs e)
        {
            await Task.Delay(1000);
        }

        public bool ScrollingDown = false;
        public bool ScrollingUp = false;
        private void TableView_Scrolled(object sender, Syncfusion.ListView.XForms.ItemsLayoutScrolledEventArgs e)
        {
        }
    }
}
