/*
 * Holds one team's dynasty renewal details in private fields that the generator exposes as
 * change-notifying public properties.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace CALMEDOR.Communications
{
    public partial class DynastyTeamRenewalInfo : ObservableObject
    {
        [ObservableProperty] private int _teamNo;
        [ObservableProperty] private string _ownerName;
        [ObservableProperty] private string _linkID;
        [ObservableProperty] private string _renewalPageUrl;
        [ObservableProperty] private bool _hasRenewed;
    }
}
