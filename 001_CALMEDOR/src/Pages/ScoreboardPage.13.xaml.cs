namespace CALMEDOR.Pages
{
    public partial class ScoreboardPage : ContentPage
    {
        private sealed partial class ScoreboardContext
        {
            /// <summary>
            /// Empty constructor sets no state; members are declared in other partial parts.
            /// </summary>
            public ScoreboardContext()
            {
            }
        }
    }
}
