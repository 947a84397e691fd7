/*
 * Builds in code the list-row template for the team renewal page. Each row is a grid of six
 * columns: a renew checkbox, league, team, fee and deposit labels, and an actions button, with a
 * thin separator line under them. Labels bind to properties of the row's item. Commands bind to
 * the page's BindingContext, because the row's own context is the item, and they pass that item as
 * their parameter.
 */
using Xamarin.CommunityToolkit.Behaviors;
using Xamarin.Forms;

namespace CALMEDOR.Views
{
    public partial class DynastyTeamsRenewalPage : ContentPage
    {
        /// <summary>
        /// Returns a new, separately built ViewCell on each call, so no controls are shared between
        /// rows.
        /// </summary>
        private object LoadDataTemplate()
        {
            var view = new ViewCell();

            var grid = new Grid
            {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0, 0, 0, 0),
                ColumnSpacing = 4,
                RowSpacing = 0,
            };
            // The 65-unit row holds the controls and the 1-unit row holds the separator.
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(65) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });
            // The fixed columns add up to 230 and the five gaps of 4 add 20, so the star column
            // gets the rest: on a 400-wide row the league name has 150.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(25) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(90) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(45) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(30) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40) });

            var renewCheckBox = new CheckBox
            {
                Color = Color.FromHex("#17BF63"),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0, 0, 0, 0),
                WidthRequest = 30,
                HeightRequest = 30,
            };
            // A row whose AllowRenewal is false shows its checkbox but cannot be toggled.
            renewCheckBox.SetBinding(VisualElement.IsEnabledProperty, "AllowRenewal");
            renewCheckBox.SetBinding(CheckBox.IsCheckedProperty, "RenewTeam");

            // CheckedChanged also fires when the RenewTeam binding changes IsChecked, so the
            // command can run without a user tap.
            var selectTeamBehavior = new EventToCommandBehavior
            {
                EventName = "CheckedChanged",
            };
            // Source is the page, so the path reads the page's view model rather than the row
            // item; "." hands the row item to the command.
            selectTeamBehavior.SetBinding(EventToCommandBehavior.CommandProperty, new Binding("BindingContext.SelectTeamToRenewCommand", source: this));
            selectTeamBehavior.SetBinding(EventToCommandBehavior.CommandParameterProperty, new Binding("."));
            renewCheckBox.Behaviors.Add(selectTeamBehavior);
            grid.Children.Add(renewCheckBox, 0, 0);

            var leagueLabel = new Label
            {
                Margin = new Thickness(10, 0, 5, 0),
                VerticalOptions = LayoutOptions.Center,
                FontSize = 14,
            };
            leagueLabel.SetBinding(Label.TextProperty, "LeagueName");
            grid.Children.Add(leagueLabel, 1, 0);

            var teamLabel = new Label
            {
                Margin = new Thickness(0, 0, 5, 0),
                VerticalOptions = LayoutOptions.Center,
                FontSize = 14,
            };
            teamLabel.SetBinding(Label.TextProperty, "TeamName");
            grid.Children.Add(teamLabel, 2, 0);

            var feeLabel = new Label
            {
                Margin = new Thickness(0, 0, 0, 0),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                FontSize = 14,
            };
            // C0 formats as currency with no decimals in the current culture, so 1250 shows as
            // "$1,250" under en-US.
            feeLabel.SetBinding(Label.TextProperty, new Binding("NetEntryFee", stringFormat: "{0:C0}"));
            grid.Children.Add(feeLabel, 3, 0);

            var depositLabel = new Label
            {
                Margin = new Thickness(0, 0, 0, 0),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                FontAttributes = FontAttributes.Italic,
                FontSize = 14,
            };
            depositLabel.SetBinding(Label.TextProperty, "DepositInfo");
            grid.Children.Add(depositLabel, 4, 0);

            var actionsButton = new ImageButton
            {
                Source = "icon_settings.png",
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
            };
            actionsButton.SetBinding(ImageButton.CommandProperty, new Binding("BindingContext.ShowTeamActionsCommand", source: this));
            actionsButton.SetBinding(ImageButton.CommandParameterProperty, new Binding("."));
            grid.Children.Add(actionsButton, 5, 0);

            // The page's resources are checked first; if the key is also missing from the
            // application resources, the indexer throws.
            var separator = new Frame
            {
                Style = (Style)(Resources.TryGetValue("TableRowSeparatorDark", out var separatorStyle)
                    ? separatorStyle
                    : Application.Current.Resources["TableRowSeparatorDark"]),
                Margin = new Thickness(-10, 0, -10, 0),
            };
            // The separator sits in the 1-unit row and spans all six columns.
            Grid.SetRow(separator, 1);
            Grid.SetColumnSpan(separator, 6);
            grid.Children.Add(separator);

            view.View = grid;
            return view;
        }
    }
}
