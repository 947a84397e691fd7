/*
 * Builds the page's XAML controls and binds them to the view model passed into the constructor.
 */
using CommunityToolkit.Maui.Views;
using CALMEDOR.Pages;
using CALMEDOR.ViewModels;
using Microsoft.Maui.Controls;
using Microsoft.VisualBasic;
using Plugin.Maui.Audio;
using System;

namespace CALMEDOR.Pages
{
    public partial class DraftEntryPage : ContentPage
    {
        public DraftEntryPage(DraftEntryPageViewModel draftEntryPageViewModel)
        {
            try
            {
                InitializeComponent();
                // Set after InitializeComponent, so the controls created from XAML already exist
                // and pick up this view model.
                BindingContext = draftEntryPageViewModel;
            }
            catch (Exception)
            {
 
            }
        }
    }
}
