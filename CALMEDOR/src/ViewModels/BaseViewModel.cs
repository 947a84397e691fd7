/*
 * Abstract root type for the app's view models, holding no shared state.
 */
namespace CALMEDOR.ViewModels;

public abstract class BaseViewModel
{
    protected BaseViewModel() { }
}
