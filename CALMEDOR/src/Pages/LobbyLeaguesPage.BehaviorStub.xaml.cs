namespace CALMEDOR.Pages;

public partial class LobbyLeaguesPage : ContentPage
{
    private sealed partial class RowTemplate
    {
    }
}
