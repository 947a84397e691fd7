/*
 * Adds one private boolean field, initially false, to the partial ScoreboardPage class.
 */
using CommunityToolkit.Maui;
using CommunityToolkit.Maui.Core;
using CommunityToolkit.Maui.Views;
using CALMEDOR.Communications;
using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages;

public partial class ScoreboardPage : ContentPage
{
    private bool _dragAndDropJustHappened = false;
}
