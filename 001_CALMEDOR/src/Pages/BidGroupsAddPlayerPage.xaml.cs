using CommunityToolkit.Maui.Core.Platform;
using CommunityToolkit.Mvvm.Messaging;
using CALMEDOR.Models;

namespace CALMEDOR.Pages;

public partial class BidGroupsAddPlayerPage : ContentPage
{
  public BidGroupsAddPlayerPage(ViewModels.BidGroupsAddPlayerPageViewModel bidGroupsAddPlayerPageViewModel)
  {
    InitializeComponent();
    BindingContext = bidGroupsAddPlayerPageViewModel;

    // Register for our message
    WeakReferenceMessenger.Default.Register<BidGroupsAddPlayerPage, string>(this, (r, messageCode) =>
    {
      // Any string broadcast on the default messenger reaches this handler; only this code,
      // compared case-insensitively, hides the keyboard.
      if (messageCode.ToLower() == "hidekeyboardforsearch")
      {
        HideKeyboardForSearch();
      }
    });
  }

  public void HideKeyboardForSearch()
  {
    // An unfocused search bar has no keyboard to hide.
    if (searchBar.IsFocused)
    {
      // Hiding goes through the dispatcher so the keyboard call runs on the UI thread, whatever
      // thread sent the message.
      Dispatcher.DispatchAsync(async () =>
      {
        await KeyboardExtensions.HideKeyboardAsync(searchBar, CancellationToken.None);
      });
    }

  }

}
