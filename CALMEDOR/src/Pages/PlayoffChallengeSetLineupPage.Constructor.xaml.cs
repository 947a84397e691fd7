/*
 * Builds the page from its XAML, then runs the lineup view model's appearing command once, only if
 * that model is the binding context.
 */
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.ViewModels;


namespace CALMEDOR.Pages;

public partial class PlayoffChallengeSetLineupPage : ContentPage
{
    public PlayoffChallengeSetLineupPage()
    {
        InitializeComponent();

        if (BindingContext is PlayoffChallengeSetLineupPageViewModel m)
        {
            m.AppearingCommand?.Execute(null);
        }
    }
}
