/*
 * Builds the league message board screen in code and replaces the page's Content with one vertical
 * stack. Controls get data and commands only through binding paths, resolved against the page's
 * BindingContext.
 */
namespace CALMEDOR.Pages
{
    using CALMEDOR.ViewModels;

    public partial class LeagueMessagesPage : ContentPage
    {
        private void BuildLayout()
        {
            var backButton = new Button { Text = "Back", HorizontalOptions = LayoutOptions.Start };
            backButton.SetBinding(Button.CommandProperty, nameof(LeagueMessagesPageViewModel.BackCommand));

            var titleLabel = new Label { FontAttributes = FontAttributes.Bold, HorizontalOptions = LayoutOptions.Center };
            titleLabel.SetBinding(Label.TextProperty, "LeagueMessagesPageVM.MessageBoardTitle");
            titleLabel.SetBinding(Label.TextColorProperty, "LeagueMessagesPageVM.MessageBoardTextColor");

            // FillAndExpand lets the list take the leftover height, which keeps the compose fields
            // and Submit button below it; HasUnevenRows lets each row size to its content.
            var messagesList = new ListView { HasUnevenRows = true, VerticalOptions = LayoutOptions.FillAndExpand };
            messagesList.SetBinding(ListView.ItemsSourceProperty, nameof(LeagueMessagesPageViewModel.LeagueMessages));

            var subjectEntry = new Entry();
            // Two-way, so typed text reaches the view model, where SubmitMessageCommand can read
            // the subject and body.
            subjectEntry.SetBinding(Entry.TextProperty, nameof(LeagueMessagesPageViewModel.MessageSubject), BindingMode.TwoWay);

            var bodyEditor = new Editor { HeightRequest = 120 };
            bodyEditor.SetBinding(Editor.TextProperty, nameof(LeagueMessagesPageViewModel.MessageBody), BindingMode.TwoWay);

            var submitButton = new Button { Text = "Submit" };
            submitButton.SetBinding(Button.CommandProperty, nameof(LeagueMessagesPageViewModel.SubmitMessageCommand));

            // Child order is the on-screen order from top to bottom.
            Content = new StackLayout
            {
                Children =
                {
                    backButton,
                    titleLabel,
                    messagesList,
                    subjectEntry,
                    bodyEditor,
                    submitButton
                }
            };
        }
    }
}
