/*
 * Each time the page appears, it binds its toolbar items, found by their Text, to view-model
 * properties and commands, then reconciles the view model's MyTeams list with PartialMyTeams.
 * State is shared between the view model's HasAppearedBefore flag and this page's
 * hasAppearedBeforeInternal flag.
 */
using CALMEDOR.ViewModels;
using System;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyTeamsPage : ContentPage
    {
        /// <summary>
        /// Set true only when OnAppearing runs to its end; while true, the list-restore branch is
        /// skipped.
        /// </summary>
        private bool hasAppearedBeforeInternal;

        public MyTeamsPage()
        {
            InitializeComponent();

            switch (DeviceInfo.Platform.ToString())
            {
                case "Android":
                    // With the items removed, the lookups in OnAppearing find nothing and the
                    // null-conditional calls skip every binding.
                    ToolbarItems.Clear();
                    break;
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Later member accesses assume BindingContext is a MyTeamsPageViewModel.
            MyTeamsPageViewModel viewModel = (BindingContext as MyTeamsPageViewModel);

            // The banner item is visible only when IsCurrentUserPremiumOrVip is false.
            ToolbarItems.FirstOrDefault(toolbaritem => toolbaritem.Text == "MiniBannerAdToolbarItem")?.SetBinding(IsVisibleProperty, "IsCurrentUserPremiumOrVip", converter: new Converters.InvertBoolConverter());
            ToolbarItems.FirstOrDefault(toolbaritem => toolbaritem.Text == "MiniBannerAdToolbarItem")?.SetBinding(MenuItem.CommandProperty, "MiniBannerAdToolbarItemActionCommand");

            ToolbarItems.FirstOrDefault(toolbaritem => toolbaritem.Text == "Tip CALMEDOR")?.SetBinding(IsVisibleProperty, "ShowTipCALMEDORToolBarItem");
            ToolbarItems.FirstOrDefault(toolbaritem => toolbaritem.Text == "Tip CALMEDOR")?.SetBinding(MenuItem.CommandProperty, "TipButtonClicked");

            ToolbarItems.FirstOrDefault(toolbaritem => toolbaritem.Text == "Invite Friends")?.SetBinding(MenuItem.CommandProperty, "TapToInviteFriendsCommand");

            if (viewModel.PartialMyTeams is null)
                viewModel.PartialMyTeams = viewModel.MyTeams;


            if (!viewModel.HasAppearedBefore)
            {
                if (viewModel.MyTeams.Count <= 0)
                    lstView.SelectionMode = Syncfusion.ListView.XForms.SelectionMode.None;
            }
            else
            {
                // The restore runs when the view model has appeared before but this page instance
                // has not finished an appearance, and the contents or counts differ.
                if ((!viewModel.MyTeams.SequenceEqual(viewModel.PartialMyTeams) || viewModel.MyTeams.Count != viewModel.PartialMyTeams.Count) && (!hasAppearedBeforeInternal))
                {
                    viewModel.MyTeams.Clear();
                    viewModel.MyTeams.AddRange(viewModel.PartialMyTeams);
                    lstView.SelectionMode = Syncfusion.ListView.XForms.SelectionMode.Single;
                    hasAppearedBeforeInternal = false;
                    // Returning here leaves both flags unset, so this appearance does not count as
                    // a completed one.
                    return;
                }
            }

            viewModel.HasAppearedBefore = true;

            hasAppearedBeforeInternal = true;
        }
    }
}
