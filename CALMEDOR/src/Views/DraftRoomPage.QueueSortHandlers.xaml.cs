/*
 * Keeps the drafting team's player queue in order from the draft room. Adding a tapped player
 * moves it to the end, saves it with DraftingTeam.Save, then reloads the queue from
 * DraftingTeam.Get. The two sort handlers replace the queue with a reordered list and save it
 * through the view model's SaveCommand.
 */
using CALMEDOR.Shared.Enums;
using CALMEDOR.Shared.Models;
using CALMEDOR.Shared.Requests;
using CALMEDOR.ViewModels;
using Rg.Plugins.Popup.Services;
using Syncfusion.ListView.XForms;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DraftRoomPage : ContentPage
    {
        private void OnDraftAddButtonClicked(object sender, EventArgs e)
        {
            // Only taps that come from an Image go further; any other sender leaves the queue as
            // it is.
            var button = sender as Image;

            if (button != null)
            {
                var player = button.BindingContext as QueuedPlayerForMobile;
                // These flags switch the row's button from add to remove.
                player.ShowAddButton = false;
                player.ShowRemoveButton = true;
                // Remove drops the player where it already stands, before it is appended, so a
                // player already earlier in the queue ends up moved to the end.
                DraftingTeam.Queue.Remove(player);
                DraftingTeam.Queue.Insert(DraftingTeam.Queue.Count, player);
                DraftingTeam.Save();
                //removing two lines below will cause drag-drop issues
                DraftingTeam.Queue = new List<QueuedPlayerForMobile>();
                DraftingTeam.Queue = DraftingTeam.Get().Queue;
            }
        }

        void SortByAdpClicked(System.Object sender, System.EventArgs e)
        {
            // Sorts ascending, so the lowest ADP comes first. For example, ADP 3.2 comes before
            // 10.5.
            DraftingTeam.Queue = DraftingTeam.Queue.OrderBy(p => p.ADP).ToList();
            var vm = BindingContext as DraftRoomViewModel;
            vm.SaveCommand.Execute(null);
        }


        void SortByPointsClicked(System.Object sender, System.EventArgs e)
        {
            // Sorts descending, so the highest projected points come first.
            DraftingTeam.Queue = DraftingTeam.Queue.OrderByDescending(p => p.ProjectedFantasyPoints).ToList();
            var vm = BindingContext as DraftRoomViewModel;
            vm.SaveCommand.Execute(null);
        }
    }
}
