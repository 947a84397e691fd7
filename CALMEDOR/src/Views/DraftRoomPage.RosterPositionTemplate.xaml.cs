/*
 * Builds the display template for drafted roster positions: each item becomes a one-row grid with
 * a bold slot label on the left and a narrow count label beside it, both filled by binding to the
 * item.
 */
using CALMEDOR.Shared.Models;
using CALMEDOR.ViewModels;
using CALMEDOR.ViewModelModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Contracts;
using CALMEDOR.Services;
using System.Transactions;

namespace CALMEDOR.Views
{
    public partial class DraftRoomPage : ContentPage
    { 
        private static DataTemplate CreateRosterPositionTemplate()
        {
            // The factory runs each time the template creates content, so every item gets its own
            // grid and labels rather than sharing one instance.
            return new DataTemplate(() =>
            {
                // The auto-width first column sizes to the slot text, while the second stays fixed
                // at 30 units for the count.
                var grid = new Grid
                {
                    Padding = new Thickness(0, 0, 6, 0),
                    Margin = new Thickness(0, 0, 0, 6),
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = GridLength.Auto },
                        new ColumnDefinition { Width = new GridLength(30) }
                    },
                    RowDefinitions =
                    {
                        new RowDefinition { Height = new GridLength(15) }
                    }
                };

                var slotLabel = new Label
                {
                    FontAttributes = FontAttributes.Bold,
                    FontSize = 14
                };
                Grid.SetColumn(slotLabel, 0);
                // The nameof path is resolved against the item set as binding context, so it keeps
                // the binding in step with a property rename.
                slotLabel.SetBinding(Label.TextProperty, nameof(RosterPositionDrafted.StartingSlotShortLabel));
                grid.Children.Add(slotLabel);

                var slotCountLabel = new Label();
                Grid.SetColumn(slotCountLabel, 1);
                slotCountLabel.SetBinding(Label.TextProperty, nameof(RosterPositionDrafted.SlotCountInfo));
                slotCountLabel.FontSize = 14;
                grid.Children.Add(slotCountLabel);

                return grid;
            });
        }
    }
}
