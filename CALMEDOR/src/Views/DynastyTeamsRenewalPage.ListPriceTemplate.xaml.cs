/*
 * Builds the list-cell template for team renewals, which shows a league name, a team name and a
 * renewal status, followed by an edit-list-price button. Each control is bound to a property of a
 * DynastyTeamRenewalInfo item, so the list supplies the data through each cell's binding context.
 */
using Rg.Plugins.Popup.Extensions;
using System.Collections.Generic;
using CALMEDOR.Shared;
using CALMEDOR.Shared.ModelClasses;
using CALMEDOR.Shared.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CALMEDOR.Util;
using CALMEDOR.Popups;
using CALMEDOR.Shared.Enums;
using Plugin.FirebasePushNotification;
using CALMEDOR.Util.CacheProcessing;
using Xamarin.Essentials;
using Newtonsoft.Json;
using CALMEDOR.Shared.NewFolder;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DynastyTeamsRenewalPage : ContentPage
    {
        private static DataTemplate CreateTeamRenewalTemplate()
        {
            // The factory lambda runs once per cell, so every cell gets its own controls and
            // resolves these bindings against its own item.
            return new DataTemplate(() =>
            {
                var leagueNameLabel = new Label();
                leagueNameLabel.SetBinding(Label.TextProperty, nameof(DynastyTeamRenewalInfo.LeagueName));

                var teamNameLabel = new Label();
                teamNameLabel.SetBinding(Label.TextProperty, nameof(DynastyTeamRenewalInfo.TeamName));

                var renewedTeamStatusLabel = new Label();
                renewedTeamStatusLabel.SetBinding(Label.TextProperty, nameof(DynastyTeamRenewalInfo.RenewedTeamStatus));

                var editListPriceButton = new Button { Text = "Edit List Price" };
                // The button is shown or hidden per item, following that item's
                // ShowEditListPriceButton value.
                editListPriceButton.SetBinding(VisualElement.IsVisibleProperty, nameof(DynastyTeamRenewalInfo.ShowEditListPriceButton));
                // The "." path binds the whole item, so a command handler receives the
                // DynastyTeamRenewalInfo rather than a single property.
                editListPriceButton.SetBinding(Button.CommandParameterProperty, ".");

                return new ViewCell
                {
                    View = new StackLayout
                    {
                        Children =
                        {
                            leagueNameLabel,
                            teamNameLabel,
                            renewedTeamStatusLabel,
                            editListPriceButton
                        }
                    }
                };
            });
        }
    }
}
