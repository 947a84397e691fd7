/*
 * Builds the shell from its XAML, binds its view model and publishes its tab bar statically.
 */
using CALMEDOR.Pages;
using CALMEDOR.ViewModels;

namespace CALMEDOR
{
    public partial class AppShell : Shell
    {
        public static TabBar mytabbar;

        public AppShell(AppShellViewModel appShellViewModel)
        {
            InitializeComponent();
            BindingContext = appShellViewModel;

            mytabbar = tabs;
        }
    }
}
