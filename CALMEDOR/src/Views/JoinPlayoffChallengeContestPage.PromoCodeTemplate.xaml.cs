/*
 * Lays out and wires the join page for a playoff challenge contest. The constructor walks up from
 * two named content views to a shared ancestor level, finds the first meaningful sibling view and
 * aligns it: the promo code side to the start, the quantity side to the end. It then binds a
 * label's formatted text. A data template shows each promo code description as an HTML label. The
 * back button first closes manual promo code entry before allowing normal navigation.
 */
using CALMEDOR.Constants;
using CALMEDOR.DependencyInterfaces;
using CALMEDOR.Extensions;
using CALMEDOR.Models;
using CALMEDOR.Services;
using CALMEDOR.Services.Interfaces;
using CALMEDOR.Shared.Extensions;
using CALMEDOR.Shared.Models;
using CALMEDOR.Utilities;
using CALMEDOR.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class JoinPlayoffChallengeContestPage : ContentPage
    {
        public JoinPlayoffChallengeContestPage()
        {
            InitializeComponent();

            View picker = null;

            // Four Parent hops reach an ancestor whose logical children are scanned. The first
            // View that is neither a CollectionView nor an empty StackLayout without style classes
            // is taken. At least one such child must exist, because the result is dereferenced
            // below.
            foreach (var view in PromoCodeDescriptionContentView.Parent.Parent.Parent.Parent.LogicalChildren)
            {
                if (view is View viewfind)
                {
                    if(viewfind is CollectionView || (viewfind is StackLayout && (viewfind as StackLayout).StyleClass == null && (viewfind as StackLayout).Children.Count == 0))
                        continue;

                    picker = viewfind;
                    break;
                }
            }

            picker.HorizontalOptions = LayoutOptions.StartAndExpand;

            View quantityView = null;

            // The same search starts from QuantityContentView, and its match is pushed to the end
            // so the two views sit at opposite sides.
            foreach (var view in QuantityContentView.Parent.Parent.Parent.Parent.LogicalChildren)
            {
                if (view is View viewfind)
                {
                    if (viewfind is CollectionView || (viewfind is StackLayout && (viewfind as StackLayout).StyleClass == null && (viewfind as StackLayout).Children.Count == 0))
                        continue;

                    quantityView = viewfind;
                    break;
                }
            }
            
            quantityView.HorizontalOptions = LayoutOptions.EndAndExpand;

            // The binding is set in code by path string and resolves against whatever
            // BindingContext is assigned later.
            ContestTypeTotalPlayoffTeamsLabel.SetBinding(Label.FormattedTextProperty, "ContestTypeTotalPlayoffTeamsDisplay");
        }

        /// <summary>
        /// This chains to the parameterless constructor, so the layout adjustments run before the
        /// view model is assigned.
        /// </summary>
        public JoinPlayoffChallengeContestPage(JoinPlayoffChallengeContestViewModel vm) : this() =>
            BindingContext = vm;

        /// <summary>
        /// Because the property is expression-bodied, every read creates a new DataTemplate. Each
        /// label renders the item's PromoCodeDescription as HTML.
        /// </summary>
        private static DataTemplate PromoCodeDescriptionTemplate => new DataTemplate(() =>
        {
            var label = new Label
            {
                FontSize = 13,
                Padding = new Thickness(0, 0, 0, 0),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start,
                TextType = TextType.Html
            };

            label.SetBinding(Label.TextProperty, nameof(PromoCodeValidForPlayoffChallengePurchase.PromoCodeDescription));

            return label;
        });

        /// <summary>
        /// While manual entry is on, the press only switches it off and returns true to consume it.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            if (ViewModel.ContestsPurchaseViewModel.ManualPromoCodeEntryEnabled)
            {
                ViewModel.ContestsPurchaseViewModel.ManualPromoCodeEntryEnabled = false;

                return true;
            }
            else
            {
                return base.OnBackButtonPressed();
            }
        }
    }
}
