using CommunityToolkit.Mvvm.Input;
using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages;

public partial class DraftRoomAdminModePage : ContentPage
{
    public DraftRoomAdminModePage()
    {
        InitializeComponent();
    #if ANDROID
        NavigationPage.SetHasNavigationBar(this, false);
    #endif
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        
        if (BindingContext is DraftRoomAdminModePageViewModel viewModelDRMP)
        {
            viewModelDRMP.AppearingCommand.Execute(null);
        #if ANDROID
            Shell.SetTabBarIsVisible(this, false);
            NavigationPage.SetHasNavigationBar(this, false);
        #endif
        }
    }

    protected override void OnDisappearing()
    {
        base.OnDisappearing();

        if (BindingContext is DraftRoomAdminModePageViewModel viewModelDRMP)
        {
            viewModelDRMP.DisappearingCommand.Execute(null);
        }
    }
}
