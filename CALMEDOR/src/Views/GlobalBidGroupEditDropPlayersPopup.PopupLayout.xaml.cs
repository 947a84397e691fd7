/*
 * Builds the drop-players popup in code and binds its buttons and player lists to a new view
 * model.
 */
using CALMEDOR.ViewModels;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.CommunityToolkit.Behaviors;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    public partial class GlobalBidGroupEditDropPlayersPopup : PopupPage
    {
        /// <summary>
        /// Sets a freshly created view model as BindingContext, so every binding here resolves
        /// against it.
        /// </summary>
        private void InitializeComponent()
        {
            object Resource(string key) => Application.Current.Resources[key];

            var viewModel = new GlobalBidGroupEditDropPlayersPopupViewModel();

            var rootGrid = new Grid();
            var headerGrid = new Grid();
            var cancelButton = new Button();
            var titleLabel = new Label();
            var scrollView = new ScrollView();
            var contentStack = new StackLayout();
            var bodyGrid = new Grid();
            var dropPlayersGrid = new Grid();
            var dropPlayersFrame = new Frame();
            var dropPlayersLayout = new StackLayout();
            var saveButton = new Button();
            var playersStack = new StackLayout();
            var playersFrame = new Frame();
            var playersLayout = new StackLayout();
            var playersHeaderGrid = new Grid();
            var playersHeaderLabel = new Label();
            var opponentHeaderLabel = new Label();
            var projectionHeaderLabel = new Label();
            var ownershipHeaderLabel = new Label();
            var headerSeparator = new Frame();
            var playersListView = new ListView(ListViewCachingStrategy.RecycleElement);
            var popupActionLabel = new Label();

            INameScope nameScope = NameScope.GetNameScope(this) ?? new NameScope();
            NameScope.SetNameScope(this, nameScope);
            nameScope.RegisterName("CALMEDORGlobalBidGroupEditDropPlayersPopup", this);
            if (StyleId == null)
            {
                StyleId = "CALMEDORGlobalBidGroupEditDropPlayersPopup";
            }
            nameScope.RegisterName("lblPopupAction", popupActionLabel);
            if (popupActionLabel.StyleId == null)
            {
                popupActionLabel.StyleId = "lblPopupAction";
            }
            CALMEDORGlobalBidGroupEditDropPlayersPopup = this;
            lblPopupAction = popupActionLabel;

            BindingContext = viewModel;

            var appearingBehavior = new EventToCommandBehavior { EventName = "Appearing" };
            appearingBehavior.SetBinding(EventToCommandBehavior.CommandProperty, "PageAppearingCommand");
            Behaviors.Add(appearingBehavior);

            var disappearingBehavior = new EventToCommandBehavior { EventName = "Disappearing" };
            disappearingBehavior.SetBinding(EventToCommandBehavior.CommandProperty, "PageDisappearingCommand");
            Behaviors.Add(disappearingBehavior);

            rootGrid.RowSpacing = 0;
            rootGrid.ColumnSpacing = 0;
            rootGrid.HorizontalOptions = LayoutOptions.FillAndExpand;
            rootGrid.SetAppThemeColor(VisualElement.BackgroundColorProperty, (Color)Resource("SystemGray6Light"), (Color)Resource("SystemGray6Dark"));
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = 50 });
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            rootGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            headerGrid.SetAppThemeColor(VisualElement.BackgroundColorProperty, (Color)Resource("BackgroundColorLight"), (Color)Resource("BackgroundColorDark"));
            headerGrid.RowSpacing = 0;
            headerGrid.Padding = new Thickness(10, 0, 10, 0);
            Grid.SetRow(headerGrid, 0);
            headerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = 80 });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = 80 });

            Grid.SetColumn(cancelButton, 0);
            cancelButton.SetBinding(Button.CommandProperty, "CloseCommand");
            cancelButton.Text = "Cancel";
            cancelButton.TextColor = (Color)Resource("Blue7");
            cancelButton.VerticalOptions = LayoutOptions.Center;
            cancelButton.HorizontalOptions = LayoutOptions.Start;
            cancelButton.BackgroundColor = Color.Transparent;
            cancelButton.Padding = new Thickness(0, 0, 30, 0);
            headerGrid.Children.Add(cancelButton);

            Grid.SetColumn(titleLabel, 1);
            titleLabel.Text = "Edit Drop Players";
            titleLabel.SetAppThemeColor(Label.TextColorProperty, (Color)Resource("SystemGray0Light"), (Color)Resource("SystemGray0Dark"));
            titleLabel.FontSize = 16;
            titleLabel.HorizontalOptions = LayoutOptions.Center;
            titleLabel.VerticalOptions = LayoutOptions.Center;
            headerGrid.Children.Add(titleLabel);
            rootGrid.Children.Add(headerGrid);

            Grid.SetRow(scrollView, 1);
            scrollView.HorizontalOptions = LayoutOptions.Fill;

            contentStack.Spacing = 0;
            contentStack.HorizontalOptions = LayoutOptions.Fill;
            contentStack.Padding = new Thickness(0, 0, 0, 20);

            bodyGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            bodyGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            Grid.SetRow(dropPlayersGrid, 0);
            dropPlayersGrid.HorizontalOptions = LayoutOptions.FillAndExpand;
            dropPlayersGrid.Margin = new Thickness(5, 10, 5, 10);
            dropPlayersGrid.RowSpacing = 0;
            dropPlayersGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            dropPlayersGrid.RowDefinitions.Add(new RowDefinition { Height = 44 });
            dropPlayersGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = 40 });
            dropPlayersGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            Grid.SetRow(dropPlayersFrame, 0);
            Grid.SetColumnSpan(dropPlayersFrame, 2);
            dropPlayersFrame.Style = (Style)Resource("CardRounded");
            dropPlayersFrame.Padding = new Thickness(10, 4, 10, 0);
            dropPlayersFrame.Margin = new Thickness(0, 12, 0, 12);

            dropPlayersLayout.Spacing = 0;
            dropPlayersLayout.Padding = new Thickness(0);
            dropPlayersLayout.SetBinding(BindableLayout.ItemsSourceProperty, "ValidDropPlayers");
            var dropPlayerTemplateLoader = new DropPlayerItemTemplate { root = this };
            var dropPlayerTemplate = new DataTemplate(dropPlayerTemplateLoader.LoadDataTemplate);
            dropPlayerTemplateLoader.parentValues = new object[]
            {
                dropPlayerTemplate, dropPlayersLayout, dropPlayersFrame, dropPlayersGrid, bodyGrid, contentStack, scrollView, rootGrid, this
            };
            BindableLayout.SetItemTemplate(dropPlayersLayout, dropPlayerTemplate);
            dropPlayersFrame.Content = dropPlayersLayout;
            dropPlayersGrid.Children.Add(dropPlayersFrame);

            Grid.SetRow(saveButton, 1);
            Grid.SetColumnSpan(saveButton, 2);
            saveButton.SetBinding(Button.CommandProperty, "UpdateDropPlayersCommand");
            saveButton.Text = "Save";
            saveButton.FontSize = 16;
            saveButton.Style = (Style)Resource("ActionButton");
            saveButton.HorizontalOptions = LayoutOptions.FillAndExpand;
            saveButton.Margin = new Thickness(0, 2, 0, 2);
            dropPlayersGrid.Children.Add(saveButton);
            bodyGrid.Children.Add(dropPlayersGrid);

            Grid.SetRow(playersStack, 1);
            playersStack.Orientation = StackOrientation.Vertical;
            playersStack.Padding = new Thickness(3, 10, 3, 10);
            playersStack.Spacing = 15;

            playersFrame.Style = (Style)Resource("CardRounded");
            playersFrame.Padding = new Thickness(2, 5, 2, 5);
            playersFrame.HasShadow = false;
            playersFrame.IsVisible = true;

            playersLayout.Spacing = 5;
            playersLayout.Padding = new Thickness(0, 5, 0, 0);
            playersLayout.VerticalOptions = LayoutOptions.Start;

            playersHeaderGrid.VerticalOptions = LayoutOptions.Start;
            playersHeaderGrid.HorizontalOptions = LayoutOptions.FillAndExpand;
            playersHeaderGrid.Padding = new Thickness(0);
            playersHeaderGrid.SetAppThemeColor(VisualElement.BackgroundColorProperty, (Color)Resource("SystemGray6Light"), (Color)Resource("SystemGray6Dark"));
            playersHeaderGrid.Margin = new Thickness(-2, -10, -2, -5);
            playersHeaderGrid.IsClippedToBounds = true;
            playersHeaderGrid.RowDefinitions.Add(new RowDefinition { Height = 22 });
            playersHeaderGrid.RowDefinitions.Add(new RowDefinition { Height = 1 });
            playersHeaderGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = 37 });
            playersHeaderGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            playersHeaderGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = 40 });
            playersHeaderGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = 39 });
            playersHeaderGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = 40 });
            playersHeaderGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = 50 });

            Grid.SetRow(playersHeaderLabel, 0);
            Grid.SetColumnSpan(playersHeaderLabel, 2);
            playersHeaderLabel.Text = "Players";
            playersHeaderLabel.Style = (Style)Resource("TableHeader");
            playersHeaderLabel.HorizontalOptions = LayoutOptions.Start;
            playersHeaderLabel.Padding = new Thickness(5, 4, 0, 1);
            playersHeaderGrid.Children.Add(playersHeaderLabel);

            Grid.SetRow(opponentHeaderLabel, 0);
            Grid.SetColumn(opponentHeaderLabel, 2);
            opponentHeaderLabel.Text = "OPP";
            opponentHeaderLabel.FontSize = 12;
            opponentHeaderLabel.Style = (Style)Resource("TableHeader");
            opponentHeaderLabel.HorizontalOptions = LayoutOptions.Start;
            opponentHeaderLabel.HorizontalTextAlignment = TextAlignment.Start;
            opponentHeaderLabel.Padding = new Thickness(0, 4, 0, 1);
            playersHeaderGrid.Children.Add(opponentHeaderLabel);

            Grid.SetRow(projectionHeaderLabel, 0);
            Grid.SetColumn(projectionHeaderLabel, 3);
            projectionHeaderLabel.Text = "PROJ";
            projectionHeaderLabel.FontSize = 12;
            projectionHeaderLabel.Style = (Style)Resource("TableHeader");
            projectionHeaderLabel.HorizontalOptions = LayoutOptions.Center;
            projectionHeaderLabel.HorizontalTextAlignment = TextAlignment.Center;
            projectionHeaderLabel.Padding = new Thickness(0, 4, 0, 1);
            playersHeaderGrid.Children.Add(projectionHeaderLabel);

            Grid.SetRow(ownershipHeaderLabel, 0);
            Grid.SetColumn(ownershipHeaderLabel, 4);
            ownershipHeaderLabel.Text = "OWN %";
            ownershipHeaderLabel.FontSize = 12;
            ownershipHeaderLabel.Style = (Style)Resource("TableHeader");
            ownershipHeaderLabel.HorizontalOptions = LayoutOptions.Center;
            ownershipHeaderLabel.HorizontalTextAlignment = TextAlignment.Center;
            ownershipHeaderLabel.Padding = new Thickness(0, 4, 0, 1);
            playersHeaderGrid.Children.Add(ownershipHeaderLabel);

            Grid.SetRow(headerSeparator, 1);
            Grid.SetColumn(headerSeparator, 0);
            Grid.SetColumnSpan(headerSeparator, 6);
            headerSeparator.Style = (Style)Resource("TableRowSeparator");
            playersHeaderGrid.Children.Add(headerSeparator);
            playersLayout.Children.Add(playersHeaderGrid);

            playersListView.SetBinding(ListView.ItemsSourceProperty, "EditDropPlayersVM.RosteredPlayers", BindingMode.TwoWay);
            playersListView.SelectionMode = ListViewSelectionMode.None;
            playersListView.SeparatorVisibility = SeparatorVisibility.Default;
            playersListView.Margin = new Thickness(0);
            playersListView.HasUnevenRows = true;
            var rosteredPlayerTemplateLoader = new RosteredPlayerItemTemplate { root = this };
            var rosteredPlayerTemplate = new DataTemplate(rosteredPlayerTemplateLoader.LoadDataTemplate);
            rosteredPlayerTemplateLoader.parentValues = new object[]
            {
                rosteredPlayerTemplate, playersListView, playersLayout, playersFrame, playersStack, bodyGrid, contentStack, scrollView, rootGrid, this
            };
            playersListView.ItemTemplate = rosteredPlayerTemplate;
            playersLayout.Children.Add(playersListView);
            playersFrame.Content = playersLayout;
            playersStack.Children.Add(playersFrame);
            bodyGrid.Children.Add(playersStack);
            contentStack.Children.Add(bodyGrid);

            popupActionLabel.SetBinding(Label.TextProperty, "PopupAction");
            popupActionLabel.IsVisible = false;
            contentStack.Children.Add(popupActionLabel);

            scrollView.Content = contentStack;
            rootGrid.Children.Add(scrollView);
            Content = rootGrid;
        }
    }
}
