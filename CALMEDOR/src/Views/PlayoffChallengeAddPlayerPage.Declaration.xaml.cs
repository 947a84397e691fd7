using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages
{
    /// <summary>
    /// Page for adding a player to a Playoff Challenge
    /// </summary>
    public partial class PlayoffChallengeAddPlayerPage : ContentPage
    {
    }
}
