/*
 * Xamarin.Forms page whose layout is defined entirely in compiled XAML.
 */
namespace CALMEDOR.Views {
	using Xamarin.Forms;
	using Xamarin.Forms.Xaml;
	
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class IncompletePurchasesPage : ContentPage {
		
		public IncompletePurchasesPage() {
			// Builds the XAML-declared elements; without this call the page stays empty.
			this.InitializeComponent();
		}
	}
}
