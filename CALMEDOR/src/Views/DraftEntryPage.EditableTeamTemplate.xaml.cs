/*
 * Builds, in code, a row template for editing a draft team: the logo is shown one-way, while two
 * entries and a checkbox are bound two-way so user edits write back to the bound item.
 */
using CALMEDOR.Shared;
using CALMEDOR.Shared.Models;
using CALMEDOR.Utilities;
using CALMEDOR.ViewModels;
using CALMEDOR.Views.Popups;
using Plugin.GoogleAnalytics;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Services;
using System.Net.Http;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DraftEntryPage : ContentPage
    {
        /// <summary>
        /// Each call returns a new DataTemplate whose factory creates fresh controls for every row,
        /// so rows never share controls.
        /// </summary>
        private static DataTemplate CreateDraftTeamTemplate()
        {
            return new DataTemplate(() =>
            {
                var teamLogo = new Image();
                // nameof keeps each binding path in step with the property's name, but the lookup
                // still happens by name at runtime.
                teamLogo.SetBinding(Image.SourceProperty, nameof(DraftRoomDoorTeam.TeamLogoImageUrl), BindingMode.OneWay);

                var teamNameEntry = new Entry();
                teamNameEntry.SetBinding(Entry.TextProperty, nameof(DraftRoomDoorTeam.TeamName), BindingMode.TwoWay);

                var experiencedUserCheckBox = new CheckBox();
                experiencedUserCheckBox.SetBinding(CheckBox.IsCheckedProperty, nameof(DraftRoomDoorTeam.ExperiencedUser), BindingMode.TwoWay);

                var ownerDisplayNameEntry = new Entry();
                ownerDisplayNameEntry.SetBinding(Entry.TextProperty, nameof(DraftRoomDoorTeam.OwnerDisplayName), BindingMode.TwoWay);

                // The StackLayout stacks the children vertically in the order they are listed.
                return new StackLayout
                {
                    Children =
                    {
                        teamLogo,
                        teamNameEntry,
                        experiencedUserCheckBox,
                        ownerDisplayNameEntry
                    }
                };
            });
        }
    }
}
