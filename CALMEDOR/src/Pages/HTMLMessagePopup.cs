/*
 * Builds in code a popup with a bold title, an HTML message inside a scroll view and a close
 * button. Each is bound by property name to the view model passed in, and that view model's
 * CloseCommand handles closing.
 */
using CALMEDOR.ViewModels;
using Mopups.Pages;

namespace CALMEDOR.Pages
{
    /// <summary>
    /// Shows a titled HTML message from its <see cref="HTMLMessagePopupViewModel"/>, with a close button.
    /// </summary>
    public class HTMLMessagePopup : PopupPage
    {
        public HTMLMessagePopup(HTMLMessagePopupViewModel viewModel)
        {
            BindingContext = viewModel;

            var title = new Label { FontSize = 18, FontAttributes = FontAttributes.Bold };
            title.SetBinding(Label.TextProperty, nameof(HTMLMessagePopupViewModel.PopupTitle));

            // TextType.Html makes the label render the markup in MessageHTML instead of showing
            // the tags.
            var message = new Label { TextType = TextType.Html };
            message.SetBinding(Label.TextProperty, nameof(HTMLMessagePopupViewModel.MessageHTML));

            var closeButton = new Button { Text = "Close" };
            closeButton.SetBinding(Button.CommandProperty, nameof(HTMLMessagePopupViewModel.CloseCommand));

            Content = new StackLayout
            {
                Padding = new Thickness(20),
                Spacing = 10,
                Children = { title, new ScrollView { Content = message }, closeButton }
            };
        }
    }
}
