/*
 * Connects the draft room page to its view model: the constructor makes the injected view model
 * the binding context, and the page listens for its property changes only while on screen,
 * attaching on appearing and detaching on disappearing.
 */
using CALMEDOR.Features.DraftRoom.Services;
using CALMEDOR.Models;
using CALMEDOR.Services;
using CALMEDOR.ViewModels;
using System.Diagnostics;

namespace CALMEDOR.Pages
{
    public partial class DraftRoomPage : ContentPage
    {
        private bool _isDraftInfoRevealed = false;
        private readonly HashSet<string> _revealedPicks = new();

        public DraftRoomPage(DraftRoomViewModel vm)
        {
            InitializeComponent();
            BindingContext = vm;
            Debug.WriteLine("[XAML] DeckCarousel Loaded");
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            if (BindingContext is DraftRoomViewModel vm)
            {
                // Paired with the removal in OnDisappearing, so each appearance adds one
                // subscription and the view model stops calling into a hidden page.
                vm.PropertyChanged += Vm_PropertyChanged;
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            if (BindingContext is DraftRoomViewModel vm)
            {
                vm.PropertyChanged -= Vm_PropertyChanged;
            }
        }

        private void Vm_PropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Using nameof keeps these checks matching if a view model property is renamed.
            if (e.PropertyName == nameof(DraftRoomViewModel.AutoPickCountdown))
            {
            }
            if (e.PropertyName == nameof(DraftRoomViewModel.IsAdvancing))
            {
            }
        }
    }
}
