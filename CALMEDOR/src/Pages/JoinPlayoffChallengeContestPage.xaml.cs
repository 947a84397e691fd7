/*
 * Declares a private nested class that holds two text values, a fee and a payout structure.
 */
namespace CALMEDOR.Pages
{
    public partial class JoinPlayoffChallengeContestPage : ContentPage
    {
        private sealed class FeePayoutDisplay
        {
            public string Fee { get; set; }
            public string PayoutStructure { get; set; }
        }
    }
}
