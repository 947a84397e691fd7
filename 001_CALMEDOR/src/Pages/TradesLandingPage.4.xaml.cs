using CommunityToolkit.Maui.Views;
using CALMEDOR.BusinessLogic.Apis;
using CALMEDOR.BusinessLogic.Extensions;
using CALMEDOR.BusinessLogic.Utility;
using CALMEDOR.Communications;
using CALMEDOR.Constants;
using CALMEDOR.Views;
using CALMEDOR.Views.TradePageTemplates;

namespace CALMEDOR.Pages;

public partial class TradesLandingPage : ContentPage
{
}
