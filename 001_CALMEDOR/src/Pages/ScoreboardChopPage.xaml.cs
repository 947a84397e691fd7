using CommunityToolkit.Mvvm.Messaging;
using CommunityToolkit.Mvvm.Messaging.Messages;
using CALMEDOR.Controls;
using CALMEDOR.ViewModels;
using CALMEDOR.Communications;

namespace CALMEDOR.Pages;

public partial class ScoreboardChopPage : ContentPage
{
    /// <summary>
    /// Sets no BindingContext here, so bindings resolve only once the caller or the XAML supplies
    /// one.
    /// </summary>
    public ScoreboardChopPage()
    {
        InitializeComponent();
    }

    public ScoreboardChopPage(int selectedIndex)
    {
        InitializeComponent();
        // Each page gets its own new view model.
        BindingContext = new ScoreboardChopPageViewModel();
    }
}
