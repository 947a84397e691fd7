/*
 * Builds the page in code: filter entries, week arrows, transaction list and a spinner overlaid on
 * it.
 */
using CALMEDOR.ViewModels;
using Xamarin.CommunityToolkit.Behaviors;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TransactionsPage : ContentPage
    {
        private void InitializeComponent()
        {
            CALMEDORTransactionsPage = this;

            var appearingBehavior = new EventToCommandBehavior { EventName = nameof(Appearing) };
            appearingBehavior.SetBinding(EventToCommandBehavior.CommandProperty, nameof(TransactionsViewModel.PageAppearingCommand));
            Behaviors.Add(appearingBehavior);

            var closeItem = new ToolbarItem { Text = "Close" };
            closeItem.SetBinding(MenuItem.CommandProperty, nameof(TransactionsViewModel.CloseCommand));
            ToolbarItems.Add(closeItem);

            var teamEntry = new Entry { Placeholder = "Team" };
            teamEntry.SetBinding(Entry.TextProperty, "TeamFilter.Name", BindingMode.TwoWay);
            teamEntry.SetBinding(Entry.ReturnCommandProperty, nameof(TransactionsViewModel.TeamFilterChangedCommand));
            var teamUnfocusedBehavior = new EventToCommandBehavior { EventName = nameof(Entry.Unfocused) };
            teamUnfocusedBehavior.SetBinding(EventToCommandBehavior.CommandProperty, nameof(TransactionsViewModel.TeamFilterChangedCommand));
            teamEntry.Behaviors.Add(teamUnfocusedBehavior);

            var typesEntry = new Entry { Placeholder = "Transaction types" };
            typesEntry.SetBinding(Entry.TextProperty, nameof(TransactionsViewModel.TransactionTypesFilter), BindingMode.TwoWay);
            typesEntry.SetBinding(Entry.ReturnCommandProperty, nameof(TransactionsViewModel.TransactionTypeFilterChangedCommand));
            var typesUnfocusedBehavior = new EventToCommandBehavior { EventName = nameof(Entry.Unfocused) };
            typesUnfocusedBehavior.SetBinding(EventToCommandBehavior.CommandProperty, nameof(TransactionsViewModel.TransactionTypeFilterChangedCommand));
            typesEntry.Behaviors.Add(typesUnfocusedBehavior);

            var previousWeekButton = new Button { Text = "<" };
            previousWeekButton.SetBinding(Button.CommandProperty, nameof(TransactionsViewModel.ShowPreviousWeekCommand));

            var weekLabel = new Label { HorizontalOptions = LayoutOptions.CenterAndExpand, VerticalOptions = LayoutOptions.Center };
            weekLabel.SetBinding(Label.TextProperty, nameof(TransactionsViewModel.ViewingWeek));

            var nextWeekButton = new Button { Text = ">" };
            nextWeekButton.SetBinding(Button.CommandProperty, nameof(TransactionsViewModel.ShowNextWeekCommand));

            var weekRow = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children = { previousWeekButton, weekLabel, nextWeekButton }
            };

            var transactionsList = new CollectionView();
            transactionsList.SetBinding(ItemsView.ItemsSourceProperty, nameof(TransactionsViewModel.TransactionRecords));

            ActivityIndicator = new ActivityIndicator { HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center };
            ActivityIndicator.SetBinding(ActivityIndicator.IsRunningProperty, nameof(TransactionsViewModel.IsBusy));
            ActivityIndicator.SetBinding(IsVisibleProperty, nameof(TransactionsViewModel.IsBusy));

            var grid = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Star }
                }
            };
            grid.Children.Add(teamEntry, 0, 0);
            grid.Children.Add(typesEntry, 0, 1);
            grid.Children.Add(weekRow, 0, 2);
            grid.Children.Add(transactionsList, 0, 3);
            grid.Children.Add(ActivityIndicator, 0, 3);

            Content = grid;
        }
    }
}
