/*
 * Sets up the admin-mode draft room page with a fresh DraftOrderViewModel and defines a cell
 * template for draft order entries. The template stacks a coloured frame under a centred white
 * label, both bound to properties named after DraftOrderCell members.
 */
using CALMEDOR.Shared.Models;
using CALMEDOR.ViewModels;
using MvvmHelpers;
using Syncfusion.ListView.XForms;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DraftRoomAdminModePage : ContentPage
    {
        public DraftRoomAdminModePage()
        {
            InitializeComponent();

            BindingContext = new DraftOrderViewModel(); ;
        }

        private static DataTemplate CreateDraftOrderCellTemplate()
        {
            // The factory lambda builds a new view tree for each item. Bindings resolve against
            // that item, so it needs FrameBackgroundColor, ShowLabel and LabelText properties.
            return new DataTemplate(() =>
            {
                var frame = new Frame();
                frame.SetBinding(VisualElement.BackgroundColorProperty, new Binding(nameof(DraftOrderCell.FrameBackgroundColor)));
                frame.CornerRadius = 0f;

                var label = new Label();
                label.SetBinding(VisualElement.IsVisibleProperty, new Binding(nameof(DraftOrderCell.ShowLabel)));
                label.SetBinding(Label.TextProperty, new Binding(nameof(DraftOrderCell.LabelText)));
                label.TextColor = Color.White;
                label.FontSize = 12;
                label.Padding = new Thickness(3, 0, 3, 0);
                label.VerticalOptions = LayoutOptions.Center;
                label.VerticalTextAlignment = TextAlignment.Center;
                label.HorizontalTextAlignment = TextAlignment.Center;
                label.HorizontalOptions = LayoutOptions.Center;

                // Both children share the grid's single cell, and the label is added last so it
                // draws on top of the frame.
                var grid = new Grid();
                grid.Children.Add(frame);
                grid.Children.Add(label);
                return grid;
            });
        }
    }
}
