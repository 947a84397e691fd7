/*
 * Builds the row layout for this page's renewal list. A factory returns a DataTemplate whose rows
 * place a renewal checkbox beside league, team, fee and deposit labels. Each control binds by
 * property name to a DynastyTeamRenewalInfo item. The constructor only loads the page's
 * XAML-defined content.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CALMEDOR.ViewModels;
using CALMEDOR.Shared.Models;
using Rg.Plugins.Popup.Services;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DynastyTeamsRenewalPage : ContentPage
    {
        public DynastyTeamsRenewalPage()
        {
            // Loads the XAML half of this partial class; it must run before any element named in
            // XAML is used.
            InitializeComponent();
        }

        private static DataTemplate CreateRenewalItemTemplate()
        {
            // The lambda runs once per realized item, so each row gets its own controls, and their
            // bindings resolve against that item as BindingContext.
            return new DataTemplate(() =>
            {
                var renewCheckBox = new CheckBox();
                // The checkbox is disabled when AllowRenewal is false, while TwoWay mode on
                // RenewTeam writes each user toggle back to the item.
                renewCheckBox.SetBinding(VisualElement.IsEnabledProperty, nameof(DynastyTeamRenewalInfo.AllowRenewal));
                renewCheckBox.SetBinding(CheckBox.IsCheckedProperty, nameof(DynastyTeamRenewalInfo.RenewTeam), BindingMode.TwoWay);

                var rowTap = new TapGestureRecognizer();
                // The path "." binds the parameter to the whole item rather than to one of its
                // properties.
                rowTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");

                var leagueNameLabel = new Label();
                leagueNameLabel.SetBinding(Label.TextProperty, nameof(DynastyTeamRenewalInfo.LeagueName));

                var teamNameLabel = new Label();
                teamNameLabel.SetBinding(Label.TextProperty, nameof(DynastyTeamRenewalInfo.TeamName));

                var netEntryFeeLabel = new Label();
                netEntryFeeLabel.SetBinding(Label.TextProperty, nameof(DynastyTeamRenewalInfo.NetEntryFee));

                var depositInfoLabel = new Label();
                depositInfoLabel.SetBinding(Label.TextProperty, nameof(DynastyTeamRenewalInfo.DepositInfo));

                var depositTap = new TapGestureRecognizer();
                depositTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
                depositInfoLabel.GestureRecognizers.Add(depositTap);

                var details = new StackLayout
                {
                    Children = { leagueNameLabel, teamNameLabel, netEntryFeeLabel, depositInfoLabel }
                };

                var row = new Grid
                {
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = GridLength.Auto },
                        new ColumnDefinition { Width = GridLength.Star }
                    }
                };
                row.GestureRecognizers.Add(rowTap);
                // Column 0 is Auto, so the checkbox keeps its natural width, and the details stack
                // fills the remaining space in column 1.
                row.Children.Add(renewCheckBox, 0, 0);
                row.Children.Add(details, 1, 0);
                return row;
            });
        }
    }
}
