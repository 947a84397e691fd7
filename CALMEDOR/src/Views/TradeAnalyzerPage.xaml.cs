using CALMEDOR.Services;
using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TradeAnalyzerPage : ContentPage
    {
    }
}
