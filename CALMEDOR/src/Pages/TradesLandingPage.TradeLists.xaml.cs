using System.Collections.ObjectModel;

namespace CALMEDOR.Pages;

public partial class TradesLandingPage : ContentPage
{
    /// <summary>
    /// ObservableCollection reports each add and remove to bound views, so entries changed in place
    /// show up without reassigning the property.
    /// </summary>
    public ObservableCollection<Trade> IncomingTradesList { get; set; }
    public ObservableCollection<Trade> OutgoingTradesList { get; set; }
    public ObservableCollection<Trade> DeclinedTradesList { get; set; }

    public TradesLandingPage()
    {
        InitializeComponent();

        // Mock data
        IncomingTradesList = new ObservableCollection<Trade>
        {
            new Trade { Team = "Before", Notifications = 2, Status = "Pending" },
            new Trade { Team = "Muss & Co.", Notifications = 1, Status = "Accepted" }
        };

        OutgoingTradesList = new ObservableCollection<Trade>
        {
            new Trade { Team = "Team Charlotte", Notifications = 3, Status = "Pending" }
        };

        // The declined list starts empty but non-null.
        DeclinedTradesList = new ObservableCollection<Trade>
        {
        };

        // The page is its own binding source, so XAML bindings resolve against these three list
        // properties; it is set once they are filled, as they raise no change notice.
        BindingContext = this;
    }
}
