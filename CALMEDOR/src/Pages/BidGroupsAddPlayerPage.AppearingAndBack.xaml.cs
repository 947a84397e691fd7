/*
 * Passes the page's appearing and hardware back events on to the view model's async commands, but
 * only when the binding context is that view model.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Maui.Controls;
using Microsoft.Maui.ApplicationModel;
using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages;

public partial class BidGroupsAddPlayerPage : ContentPage
{
  protected override async void OnAppearing()
  {
    if (BindingContext is BidGroupsAddPlayerPageViewModel viewModel) await viewModel.AppearingCommand.ExecuteAsync(null);
  }

  protected override bool OnBackButtonPressed()
  {
    // Handle Back Button Pressed
    if (BindingContext is BidGroupsAddPlayerPageViewModel viewModel) MainThread.BeginInvokeOnMainThread(async () => await viewModel.BackCommand.ExecuteAsync(null));

    // Returning true cancels the default back navigation, so the page stays unless the queued
    // BackCommand navigates.
    return true;
  }
}
