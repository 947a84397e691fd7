using Microsoft.Maui.Controls;
using CommunityToolkit.Maui.Views;
using CALMEDOR.Communications;
using CALMEDOR.ViewModels;
using Microsoft.Maui.Layouts;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.ApplicationModel;

namespace CALMEDOR.Pages;

public partial class DraftEntryPage : ContentPage
 {
}
