/*
 * When the draft room page appears, this scrolls the draft order list to a relevant cell and
 * sometimes scrolls the queue list back to its top. If the latest pick belongs to the manager on
 * the clock, it centres on that manager's last cell; otherwise it centres on the user's first
 * cell.
 */
using CALMEDOR.Shared.Models;
using CALMEDOR.ViewModels;
using CALMEDOR.Views.Templates;
using System;
using System.Linq;
using Xamarin.Forms;

namespace CALMEDOR.Views
{
	public partial class DraftRoomPage : ContentPage
	{

		protected override void OnAppearing()
		{
			AnalyticsService.TrackPageAppearing(nameof(DraftRoomPage));
			DraftRoomViewModel vm = BindingContext as DraftRoomViewModel;
			// FirstOrDefault yields null when Picks is empty; the user's own cell is then
			// scrolled to.
			Pick GetMostRecentPick = vm.Picks.Where(i => i.PickNumber == vm.Picks.Max(m => m.PickNumber)).FirstOrDefault();

			if(GetMostRecentPick != null && GetMostRecentPick.UserId == vm.OnTheClockManager.UserId)
            {
				//occurs when pick is made, but pick is dependent on other picks
				DraftOrderCell VisiblePickCell = vm.DraftOrderCells.LastOrDefault();
				string VisibleCellName = VisiblePickCell.UserName;

				// No scroll is needed when the final cell already belongs to the user.
				if(VisibleCellName != vm.MyManager.UserName)
                {
					// Last throws when no cell matches; the empty catch then leaves the list where
					// it is.
					try
					{
						// Find the index for last cell containing OTC managers username.
						int index = vm.DraftOrderCells.Last(x => x.UserName == vm.OnTheClockManager.UserName).PickNumber;

						// PickNumber is used as a 1-based position, so pick 5 maps to
						// ElementAt(4), and this check keeps it within the item count.
						if (index <= draftOrderListView.DataSource.ItemsSource.Cast<DraftOrderCell>().Count())
						{
							draftOrderListView.ScrollTo(draftOrderListView.DataSource.ItemsSource.Cast<DraftOrderCell>().ElementAt(index - 1), Syncfusion.ListView.XForms.ScrollToPosition.Center, false);
						}
					}
					catch
                    {
					}
				}
            }
            else
            {
				// The method returns without scrolling when the user has no cell in the list.
				if (draftOrderListView.DataSource.ItemsSource.Cast<DraftOrderCell>().Where(x => x.UserName == vm.MyManager.UserName).Count() <= 0)
				{
					return;
				}

				try
				{
					// Find the index for first cell containing current managers username.
					int index = vm.DraftOrderCells.First(x => x.UserName == vm.MyManager.UserName).PickNumber;

					if (index <= draftOrderListView.DataSource.ItemsSource.Cast<DraftOrderCell>().Count())
                    {
						draftOrderListView.ScrollTo(draftOrderListView.DataSource.ItemsSource.Cast<DraftOrderCell>().ElementAt(index - 1), Syncfusion.ListView.XForms.ScrollToPosition.Center, false);

						// While the user still has a pick to make and roster room, the queue list
						// keeps its position.
						if(!vm.CurrentPickMade && !vm.UserRosterIsFull)
                        {
							PlayersHasBeenSearchedRecently = false;
							return;
                        }

						// The queue scrolls to its first player only when no recent search set the
						// flag, and the flag is cleared either way.
						if(PlayersHasBeenSearchedRecently == false)
							queueListView.ScrollTo(queueListView.DataSource.ItemsSource.Cast<Player>().FirstOrDefault(), Syncfusion.ListView.XForms.ScrollToPosition.Start, true);

						PlayersHasBeenSearchedRecently = false;
					}
				}
				catch
                {
                }
			}

		}
	}
}
