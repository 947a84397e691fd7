/*
 * Builds the weekly stats rows for the player card in code rather than markup.
 * ApplyStatsRowBindings wires five position-specific StackLayouts, giving each a visibility
 * binding to a flag on PlayerCardPageViewModel and an item template. Each template turns one
 * PlayerStatsForMobile record into a single Grid row. Every template builds its cells through
 * CreateCell and lays them out through CreateStatsRow, so all columns are centered labels of equal
 * width, in the order the cells are passed.
 */
namespace CALMEDOR.Pages;

using CommunityToolkit.Mvvm.Messaging;
using CALMEDOR.Communications;
using CALMEDOR.ViewModels;

public partial class PlayerCardPage : ContentPage
{
	protected override void OnAppearing()
	{
		base.OnAppearing();
	}

	protected override void OnDisappearing()
	{
		base.OnDisappearing();
	}

	/// <summary>
	/// Each of the five layouts gets its own independent visibility flag, so nothing here stops
	/// more than one section from showing if the view model raises several flags at once. The typed
	/// bindings read the flags from the page's binding context, which must be a
	/// PlayerCardPageViewModel for them to resolve.
	/// </summary>
	private void ApplyStatsRowBindings()
	{
		this.StackLayout_QB_Rows.SetBinding(VisualElement.IsVisibleProperty, static (PlayerCardPageViewModel vm) => vm.ShowQBRows);
		BindableLayout.SetItemTemplate(this.StackLayout_QB_Rows, CreateQBRowTemplate());

		this.StackLayout_RB_Rows.SetBinding(VisualElement.IsVisibleProperty, static (PlayerCardPageViewModel vm) => vm.ShowRBRows);
		BindableLayout.SetItemTemplate(this.StackLayout_RB_Rows, CreateRBRowTemplate());

		this.StackLayout_WR_TE_Rows.SetBinding(VisualElement.IsVisibleProperty, static (PlayerCardPageViewModel vm) => vm.ShowWRTERows);
		BindableLayout.SetItemTemplate(this.StackLayout_WR_TE_Rows, CreateWRTERowTemplate());

		this.StackLayout_K_Rows.SetBinding(VisualElement.IsVisibleProperty, static (PlayerCardPageViewModel vm) => vm.ShowKRows);
		BindableLayout.SetItemTemplate(this.StackLayout_K_Rows, CreateKRowTemplate());

		this.StackLayout_DST_Rows.SetBinding(VisualElement.IsVisibleProperty, static (PlayerCardPageViewModel vm) => vm.ShowDSTRows);
		BindableLayout.SetItemTemplate(this.StackLayout_DST_Rows, CreateDSTRowTemplate());
	}

	/// <summary>
	/// The argument order passed to CreateStatsRow fixes the column order: Week is column 0,
	/// opponent is column 1, and so on through FantasyPoints at column 7.
	/// </summary>
	private static DataTemplate CreateQBRowTemplate() => new DataTemplate(() =>
	{
		// The factory lambda runs once per bound item, so every row gets fresh labels.
		// BindableLayout sets each row's binding context to its PlayerStatsForMobile item, which
		// is what these bindings resolve against.
		var week = CreateCell();
		week.SetBinding(Label.TextProperty, static (PlayerStatsForMobile s) => s.Week);
		var opponent = CreateCell();
		opponent.SetBinding(Label.TextProperty, static (PlayerStatsForMobile s) => s.GameOpponent);
		var passYds = CreateCell();
		passYds.SetBinding(Label.TextProperty, static (PlayerStatsForMobile s) => s.PassYds);
		var passTD = CreateCell();
		passTD.SetBinding(Label.TextProperty, static (PlayerStatsForMobile s) => s.PassTD);
		var intercepted = CreateCell();
		intercepted.SetBinding(Label.TextProperty, static (PlayerStatsForMobile s) => s.PassesIntercepted);
		var rushYds = CreateCell();
		rushYds.SetBinding(Label.TextProperty, static (PlayerStatsForMobile s) => s.RushYds);
		var rushTD = CreateCell();
		rushTD.SetBinding(Label.TextProperty, static (PlayerStatsForMobile s) => s.RushTD);
		var points = CreateCell();
		points.SetBinding(Label.TextProperty, static (PlayerStatsForMobile s) => s.FantasyPoints);
		return CreateStatsRow(week, opponent, passYds, passTD, intercepted, rushYds, rushTD, points);
	});

	/// <summary>
	/// Same eight-column shape as the QB row, with rushing columns placed before receiving columns.
	/// </summary>
	private static DataTemplate CreateRBRowTemplate() => new DataTemplate(() =>
	{
		var week = CreateCell();
		week.SetBinding(Label.TextProperty, static (PlayerStatsForMobile s) => s.Week);
		var opponent = CreateCell();
		opponent.SetBinding(Label.TextProperty, static (PlayerStatsForMobile s) => s.GameOpponent);
		var rushYds = CreateCell();
		rushYds.SetBinding(Label.TextProperty, static (PlayerStatsForMobile s) => s.RushYds);
		var rushTD = CreateCell();
		rushTD.SetBinding(Label.TextProperty, static (PlayerStatsForMobile s) => s.RushTD);
		var recpNo = CreateCell();
		recpNo.SetBinding(Label.TextProperty, static (PlayerStatsForMobile s) => s.RecpNo);
		var recpYds = CreateCell();
		recpYds.SetBinding(Label.TextProperty, static (PlayerStatsForMobile s) => s.RecpYds);
		var recpTD = CreateCell();
		recpTD.SetBinding(Label.TextProperty, static (PlayerStatsForMobile s) => s.RecpTD);
		var points = CreateCell();
		points.SetBinding(Label.TextProperty, static (PlayerStatsForMobile s) => s.FantasyPoints);
		return CreateStatsRow(week, opponent, rushYds, rushTD, recpNo, recpYds, recpTD, points);
	});

	/// <summary>
	/// Uses the same stats as the RB row but in reverse order: receiving columns come before
	/// rushing columns.
	/// </summary>
	private static DataTemplate CreateWRTERowTemplate() => new DataTemplate(() =>
	{
		var week = CreateCell();
		week.SetBinding(Label.TextProperty, static (PlayerStatsForMobile s) => s.Week);
		var opponent = CreateCell();
		opponent.SetBinding(Label.TextProperty, static (PlayerStatsForMobile s) => s.GameOpponent);
		var recpNo = CreateCell();
		recpNo.SetBinding(Label.TextProperty, static (PlayerStatsForMobile s) => s.RecpNo);
		var recpYds = CreateCell();
		recpYds.SetBinding(Label.TextProperty, static (PlayerStatsForMobile s) => s.RecpYds);
		var recpTD = CreateCell();
		recpTD.SetBinding(Label.TextProperty, static (PlayerStatsForMobile s) => s.RecpTD);
		var rushYds = CreateCell();
		rushYds.SetBinding(Label.TextProperty, static (PlayerStatsForMobile s) => s.RushYds);
		var rushTD = CreateCell();
		rushTD.SetBinding(Label.TextProperty, static (PlayerStatsForMobile s) => s.RushTD);
		var points = CreateCell();
		points.SetBinding(Label.TextProperty, static (PlayerStatsForMobile s) => s.FantasyPoints);
		return CreateStatsRow(week, opponent, recpNo, recpYds, recpTD, rushYds, rushTD, points);
	});

	/// <summary>
	/// Has seven columns instead of eight, so each star column takes 1/7 of the row width rather
	/// than 1/8. Its columns therefore do not line up with those of the eight-column templates.
	/// </summary>
	private static DataTemplate CreateKRowTemplate() => new DataTemplate(() =>
	{
		var week = CreateCell();
		week.SetBinding(Label.TextProperty, static (PlayerStatsForMobile s) => s.Week);
		var opponent = CreateCell();
		opponent.SetBinding(Label.TextProperty, static (PlayerStatsForMobile s) => s.GameOpponent);
		var fgUnder40 = CreateCell();
		fgUnder40.SetBinding(Label.TextProperty, static (PlayerStatsForMobile s) => s.FGUnder40);
		var fg40to49 = CreateCell();
		fg40to49.SetBinding(Label.TextProperty, static (PlayerStatsForMobile s) => s.FG40to49);
		var fg50Plus = CreateCell();
		fg50Plus.SetBinding(Label.TextProperty, static (PlayerStatsForMobile s) => s.FG50Plus);
		var pat = CreateCell();
		pat.SetBinding(Label.TextProperty, static (PlayerStatsForMobile s) => s.PAT);
		var points = CreateCell();
		points.SetBinding(Label.TextProperty, static (PlayerStatsForMobile s) => s.FantasyPoints);
		return CreateStatsRow(week, opponent, fgUnder40, fg40to49, fg50Plus, pat, points);
	});

	/// <summary>
	/// Shows only Week and opponent, so CreateStatsRow splits the row into two half-width columns.
	/// </summary>
	private static DataTemplate CreateDSTRowTemplate() => new DataTemplate(() =>
	{
		var week = CreateCell();
		week.SetBinding(Label.TextProperty, static (PlayerStatsForMobile s) => s.Week);
		var opponent = CreateCell();
		opponent.SetBinding(Label.TextProperty, static (PlayerStatsForMobile s) => s.GameOpponent);
		return CreateStatsRow(week, opponent);
	});

	/// <summary>
	/// The label is centered within its star-sized column. Numeric properties bound to its Text are
	/// converted to strings by the binding.
	/// </summary>
	private static Label CreateCell() => new Label { HorizontalTextAlignment = TextAlignment.Center };

	/// <summary>
	/// Adds one star-sized column per cell and places cell i in column i of row 0. For example, 8
	/// cells give columns 0 to 7, each 1/8 of the width. An empty array yields a Grid with no
	/// columns.
	/// </summary>
	private static Grid CreateStatsRow(params View[] cells)
	{
		var row = new Grid();
		for (int i = 0; i < cells.Length; i++)
		{
			// The column definition is added before the cell is placed, so the column count always
			// equals the number of cells and no cell lands in an undefined column.
			row.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Star));
			row.Add(cells[i], i, 0);
		}
		return row;
	}
}
