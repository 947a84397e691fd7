/*
 * Shows one team's availability image, league-and-team name and FAAB balance in a framed popup
 * bound to the given team model; the constructor sets the binding context, builds the controls,
 * then assigns the styles they bind to.
 */
using CALMEDOR.Shared.Controllers;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CALMEDOR.Shared.Extensions;
using Xamarin.Essentials;
using CALMEDOR.Shared.Models;

namespace CALMEDOR.Views
{
   [XamlCompilation(XamlCompilationOptions.Compile)]
   public partial class GlobalBidGroupPlayerAvailabilityPopup : PopupPage
   {
      public GlobalBidGroupPlayerAvailabilityPopup(CALMEDOR.Shared.Models.CreateGlobalBidGroupVM_UsersTeam currentUserTeamInfo)
      {
         BindingContext = CurrentUserTeamInfo = currentUserTeamInfo;
         CurrentUserTeamInfo.LeaguePlayerAvailabilityFrameStyle = null;

         InitializeComponent();

         // Each lookup throws if its key is missing from application resources or holds something
         // other than a Style.
         CurrentUserTeamInfo.LeaguePlayerAvailabilityFrameStyle = (Style)Application.Current.Resources["LeagueCellStyle"];
         CurrentUserTeamInfo.LeaguePlayerAvailabilityLabelStyle = (Style)Application.Current.Resources["LeagueCellAutoCompleteStyle"];
      }

      private void InitializeComponent()
      {
         var frame = new Frame();
         frame.SetBinding(VisualElement.StyleProperty, nameof(CreateGlobalBidGroupVM_UsersTeam.LeaguePlayerAvailabilityFrameStyle));

         var availabilityImage = new Image();
         availabilityImage.SetBinding(Image.SourceProperty, nameof(CreateGlobalBidGroupVM_UsersTeam.LeaguePlayerAvailabilityImageSourceFilename));

         var leagueAndTeamNameLabel = new Label();
         leagueAndTeamNameLabel.SetBinding(Label.TextProperty, nameof(CreateGlobalBidGroupVM_UsersTeam.LeagueAndTeamName));
         leagueAndTeamNameLabel.SetBinding(VisualElement.StyleProperty, nameof(CreateGlobalBidGroupVM_UsersTeam.LeaguePlayerAvailabilityLabelStyle));

         var faabBalanceLabel = new Label();
         faabBalanceLabel.SetBinding(Label.TextProperty, nameof(CreateGlobalBidGroupVM_UsersTeam.FAABBalance));
         faabBalanceLabel.SetBinding(VisualElement.StyleProperty, nameof(CreateGlobalBidGroupVM_UsersTeam.LeaguePlayerAvailabilityLabelStyle));

         var layout = new StackLayout();
         layout.Children.Add(availabilityImage);
         layout.Children.Add(leagueAndTeamNameLabel);
         layout.Children.Add(faabBalanceLabel);

         frame.Content = layout;
         Content = frame;
      }
   }
}
