/*
 * Builds the league chat page around a controller: its view model becomes the binding context,
 * data loading starts, and a toolbar button runs the view model's new-thread command.
 */
using Xamarin.Forms;
using CALMEDOR.Shared.Models;
using Syncfusion.ListView.XForms.Control;
using CALMEDOR.Services.Api;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LeagueChatPage : ContentPage
    {
        public LeagueChatPage(LeagueChatController controller)
        {
            viewModel = new LeagueChatViewModel(controller, Navigation);
            // Set before InitializeComponent so the XAML bindings resolve against this view model.
            BindingContext = viewModel;
            InitializeComponent();
            // Not awaited, so the constructor returns before loading finishes.
            _ = controller.LoadData();

            OnPropertyChanged("a"); // workaround weird xamarin bug https://github.com/xamarin/Xamarin.Forms/issues/10116

            ToolbarItems.Add(new ToolbarItem()
            {
                Text = "New Thread",
                IconImageSource = "icon_plus3.png",
                Command = viewModel.NewThreadCommand
            });
        }       
    }
}
