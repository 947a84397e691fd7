/*
 * Constructs the join-league page by loading its XAML-declared controls.
 */
using CALMEDOR.Services;
using CALMEDOR.ViewModels;
using Microsoft.Maui.Controls;

namespace CALMEDOR.Pages;

public partial class JoinLeaguePage : ContentPage
{
    public JoinLeaguePage()
    {
        InitializeComponent();
    }
}
