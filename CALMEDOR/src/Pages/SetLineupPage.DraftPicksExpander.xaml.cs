/*
 * Copies the dynasty draft picks expander's open or closed state into the page's view model, so
 * anything bound to ShowDynastyDraftPicksSection follows the expander.
 */
using Microsoft.Maui.Controls;
using CommunityToolkit.Maui.Core;
using CALMEDOR.Communications; // For RosteredPlayerViewModel
using CALMEDOR.ViewModels; // For SetLineupPageViewModel
using System.Linq; // Added for Any()
using System.Threading.Tasks; // Ensure Task namespace is included
using System.Collections.ObjectModel; // For ObservableCollection

namespace CALMEDOR.Pages
{
    public partial class SetLineupPage : ContentPage
    {
        public SetLineupPage()
        {
            InitializeComponent();
        }

        

        private void OnDynastyDraftPicksExpanderStateChanged(object sender, ExpanderStateChangedEventArgs e)
        {
            // If the binding context is null or another type, the state change is silently
            // ignored.
            if (BindingContext is ViewModels.SetLineupPageViewModel viewModel)
            {
                viewModel.ShowDynastyDraftPicksSection = e.IsExpanded;
                // Reads the property back after setting it, and Debug.WriteLine writes only in
                // builds with DEBUG defined.
                System.Diagnostics.Debug.WriteLine($"[SetLineupPage.xaml.cs] OnDynastyDraftPicksExpanderStateChanged - New State: {(e.IsExpanded ? "Expanded" : "Collapsed")}, ShowDynastyDraftPicksSection set to: {viewModel.ShowDynastyDraftPicksSection}");
            }
        }
    }
}
