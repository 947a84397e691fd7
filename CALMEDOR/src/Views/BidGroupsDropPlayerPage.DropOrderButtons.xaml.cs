/*
 * Backs a page that lists bid-group drop players. Each row shows player, position and team labels,
 * plus Up and Down buttons whose visibility comes from the row's ShowUpButton and ShowDownButton
 * flags. The drop handler casts the binding context to Collection, awaits DropPlayer, then
 * validates every row and alerts through the IAlert service. The Up and Down handlers never read
 * which row was tapped; each rewrites the button flags across the whole
 * CollectionBidGroupDropPlayers list in one pass.
 */
using System;
using System.Linq;

using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using CALMEDOR.Shared.Interfaces;
using CALMEDOR.Shared.Models;
using CALMEDOR.Shared.ViewModels;

namespace CALMEDOR.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	[XamlFilePath("Views\\BidGroupsDropPlayerPage.xaml")]
	public partial class BidGroupsDropPlayerPage : ContentPage
	{
		public BidGroupsDropPlayerPage()
		{
			// The view model is assigned before InitializeComponent so the bindings declared in
			// XAML resolve against it while the page loads.
			this.BindingContext = new BidGroupsDropPlayerViewModel(this.Navigation);
			InitializeComponent();
		}

		private DataTemplate CreateDropPlayerItemTemplate()
		{
			// Every cell built here wires its buttons to this page's handlers, so a tap in any row
			// runs the same list-wide recomputation.
			return new DataTemplate(() =>
			{
				Label playerNameLabel = new Label();
				playerNameLabel.SetBinding(Label.TextProperty, nameof(BidGroupDropPlayer.PlayerNameFormattedString));

				Label positionLabel = new Label();
				positionLabel.SetBinding(Label.TextProperty, nameof(BidGroupDropPlayer.PositionFormattedString));

				Label nflTeamLabel = new Label();
				nflTeamLabel.SetBinding(Label.TextProperty, nameof(BidGroupDropPlayer.NFLTeamFormattedString));

				Button upButton = new Button { Text = "Up" };
				upButton.SetBinding(VisualElement.IsVisibleProperty, nameof(BidGroupDropPlayer.ShowUpButton));
				upButton.Clicked += UpButton_Clicked;

				Button downButton = new Button { Text = "Down" };
				downButton.SetBinding(VisualElement.IsVisibleProperty, nameof(BidGroupDropPlayer.ShowDownButton));
				downButton.Clicked += DownButton_Clicked;

				return new ViewCell
				{
					View = new StackLayout
					{
						Orientation = StackOrientation.Horizontal,
						Children = { playerNameLabel, positionLabel, nflTeamLabel, upButton, downButton }
					}
				};
			});
		}

		private async void DropPlayerButton_Clicked(object sender, EventArgs e)
		{
			Collection c = this.BindingContext as Collection;

			await c.DropPlayer();

			bool showAlert = false;

			// Because |= does not short-circuit, CheckForError runs on every row even after one
			// has already reported an error.
			foreach (BidGroupDropPlayer bgp in c.CollectionBidGroupDropPlayers)
			{
				showAlert |= bgp.CheckForError();
			}

			if (showAlert)
			{
				await DependencyService.Get<IAlert>().ShowMessageAsync("Form Validation Alert", "There are players without assigned bids!");
			}
		}
		private void UpButton_Clicked(object sender, EventArgs e)
		{
			Collection c = this.BindingContext as Collection;

			bool topfound = false;

			foreach (BidGroupDropPlayer bgp in c.CollectionBidGroupDropPlayers)
			{
				// Only rows with both buttons visible keep Down; every other row has Down hidden
				// at the end of the loop. For example, with (up, down) flags A(false,true),
				// B(true,true) and C(true,false), A becomes (false,false), B stays (true,true),
				// and C, being last, becomes (false,false).
				bool showDownButton = false;

				if (bgp.ShowUpButton && bgp.ShowDownButton)
				{
					showDownButton = true;
				}
				else if (bgp.ShowUpButton && bgp.ShowDownButton == false && !topfound)
				{
					bgp.ShowUpButton = false;

					// The first Up-only row keeps its Up button unless it is the last row, which
					// is checked by comparing IndexOf with Count - 1.
					if (c.CollectionBidGroupDropPlayers.IndexOf(bgp) != c.CollectionBidGroupDropPlayers.Count - 1)
					{
						bgp.ShowUpButton = true;
						topfound = true;
					}
				}
				else if (bgp.ShowUpButton && bgp.ShowDownButton == false && topfound)
				{
					bgp.ShowUpButton = true;
				}

				// The row is found again by formatted name, so when two rows share a name the
				// earlier one receives the flag.
				c.CollectionBidGroupDropPlayers.First(p => p.PlayerNameFormattedString == bgp.PlayerNameFormattedString).ShowDownButton = showDownButton;
			}
		}

		private void DownButton_Clicked(object sender, EventArgs e)
		{
			Collection c = this.BindingContext as Collection;

			bool downFound = false;

			foreach (BidGroupDropPlayer bgp in c.CollectionBidGroupDropPlayers)
			{
				// This pass mirrors the Up pass: only rows with both buttons visible keep Up, and
				// the first Down-only row loses Down only if it is the last row.
				bool showUpButton = false;

				if (bgp.ShowUpButton && bgp.ShowDownButton)
				{
					showUpButton = true;
				}
				else if (bgp.ShowDownButton && bgp.ShowUpButton == false && !downFound)
				{
					bgp.ShowDownButton = false;

					if (c.CollectionBidGroupDropPlayers.IndexOf(bgp) != c.CollectionBidGroupDropPlayers.Count - 1)
					{
						bgp.ShowDownButton = true;
						downFound = true;
					}
				}
				else if (bgp.ShowDownButton == false && bgp.ShowUpButton && downFound)
				{
					bgp.ShowDownButton = false;
				}

				c.CollectionBidGroupDropPlayers.First(p => p.PlayerNameFormattedString == bgp.PlayerNameFormattedString).ShowUpButton = showUpButton;
			}
		}
	}
}
