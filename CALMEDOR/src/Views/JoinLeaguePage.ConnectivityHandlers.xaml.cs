#pragma warning disable 1591

namespace CALMEDOR.Views {
    
    
    [global::Xamarin.Forms.Xaml.XamlFilePathAttribute("Views\\JoinLeaguePage.xaml")]
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class JoinLeaguePage : global::Xamarin.Forms.ContentPage {
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private global::Xamarin.Forms.ContentPage CALMEDORJoinLeaguePage;
    }
}
namespace CALMEDOR.Views {
    public partial class JoinLeaguePage : global::Xamarin.Forms.ContentPage {
        
        public JoinLeaguePage() {
            this.InitializeComponent();
        }
        
        protected override void OnAppearing() {
            base.OnAppearing();
            Xamarin.Essentials.NetworkAccess network = Xamarin.Essentials.Connectivity.NetworkAccess;
            Xamarin.Essentials.Connectivity.ConnectivityChanged += this.Connectivity_ConnectivityChanged;
        }
        
        protected override void OnDisappearing() {
            base.OnDisappearing();
            Xamarin.Essentials.Connectivity.ConnectivityChanged -= this.Connectivity_ConnectivityChanged;
        }
        
        void Connectivity_ConnectivityChanged(object sender, Xamarin.Essentials.ConnectivityChangedEventArgs e) {
            Xamarin.Essentials.NetworkAccess accessType = e.NetworkAccess;
        }
    }
}
