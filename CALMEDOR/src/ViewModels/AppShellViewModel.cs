/*
 * Shell-level view model that adds no state or behaviour to its base.
 */
namespace CALMEDOR.ViewModels;

public class AppShellViewModel : BaseViewModel
{
    public AppShellViewModel()
    {
    }
}
