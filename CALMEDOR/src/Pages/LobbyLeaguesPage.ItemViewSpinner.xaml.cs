using CALMEDOR.Communications;
using CALMEDOR.ViewModels;

#if IOS
using CALMEDOR.Platforms.iOS;
using UIKit;
#endif

#if ANDROID
using CALMEDOR.Platforms.Android;
using Android.Widget;
using Android.Views;
#endif


namespace CALMEDOR.Pages;

public partial class LobbyLeaguesPage : ContentPage
{
#if IOS
    private UIView? _nativeSpinner;
#endif
#if ANDROID
    private Android.Widget.ProgressBar? _nativeSpinner;
#endif

    #region League Item Template

    private Border CreateLeagueItemView()
    {
        var leagueNameLabel = new Label
        {
            FontSize = 15,
            FontAttributes = FontAttributes.Bold,
            LineBreakMode = LineBreakMode.WordWrap,
            VerticalOptions = LayoutOptions.Center,
            Margin = new Thickness(8, 0, 0, 0)
        };
        leagueNameLabel.SetBinding(Label.TextProperty, new Binding("LeagueName"));

        var draftStartLabel = new Label
        {
            FontSize = 13,
            LineBreakMode = LineBreakMode.WordWrap,
            VerticalOptions = LayoutOptions.Center,
            Margin = new Thickness(8, 0, 0, 0)
        };
        draftStartLabel.SetBinding(Label.TextProperty, new Binding("DraftStartLabel"));
        draftStartLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowDraftStartLabel"));

        var titleStack = new StackLayout
        {
            Spacing = 0,
            VerticalOptions = LayoutOptions.Center
        };
        Grid.SetColumn(titleStack, 0);
        titleStack.Children.Add(leagueNameLabel);
        titleStack.Children.Add(draftStartLabel);

        var infoGrid = new Grid
        {
            ColumnSpacing = 0,
            RowSpacing = 0,
            Padding = new Thickness(0),
            ColumnDefinitions =
            {
                new ColumnDefinition(new GridLength(1)),
                new ColumnDefinition(new GridLength(34)),
                new ColumnDefinition(new GridLength(1)),
                new ColumnDefinition(new GridLength(60)),
                new ColumnDefinition(new GridLength(1)),
                new ColumnDefinition(new GridLength(34)),
                new ColumnDefinition(new GridLength(1)),
                new ColumnDefinition(new GridLength(34))
            },
            RowDefinitions =
            {
                new RowDefinition(GridLength.Star),
                new RowDefinition(new GridLength(1)),
                new RowDefinition(GridLength.Star)
            }
        };
        Grid.SetColumn(infoGrid, 1);

        var firstSeparator = new BoxView { Style = FindStyle("TableRowSeparatorDarkBox") };
        Grid.SetColumn(firstSeparator, 0);
        Grid.SetRowSpan(firstSeparator, 3);
        infoGrid.Children.Add(firstSeparator);

        var commishButton = new Microsoft.Maui.Controls.ImageButton
        {
            Margin = new Thickness(5),
            HorizontalOptions = LayoutOptions.Fill,
            BackgroundColor = Colors.Transparent,
            VerticalOptions = LayoutOptions.Fill
        };
        Grid.SetRow(commishButton, 0);
        Grid.SetColumn(commishButton, 1);
        commishButton.SetBinding(Microsoft.Maui.Controls.ImageButton.CommandProperty, ViewModelBinding("ShowCommishInfoModalCommand"));
        commishButton.SetBinding(Microsoft.Maui.Controls.ImageButton.CommandParameterProperty, new Binding("."));
        commishButton.SetBinding(Microsoft.Maui.Controls.ImageButton.SourceProperty, new Binding("CommishStatusIconSource"));
        infoGrid.Children.Add(commishButton);

        var leftRowSeparator = new Border { Style = FindStyle("TableRowSeparatorDark") };
        Grid.SetRow(leftRowSeparator, 1);
        Grid.SetColumn(leftRowSeparator, 1);
        infoGrid.Children.Add(leftRowSeparator);

        var draftRoundsButton = new Microsoft.Maui.Controls.ImageButton
        {
            Margin = new Thickness(4),
            BackgroundColor = Colors.Transparent,
            HorizontalOptions = LayoutOptions.Fill,
            VerticalOptions = LayoutOptions.Fill
        };
        Grid.SetRow(draftRoundsButton, 2);
        Grid.SetColumn(draftRoundsButton, 1);
        draftRoundsButton.SetBinding(Microsoft.Maui.Controls.ImageButton.CommandProperty, ViewModelBinding("ShowDraftRoundsInfoModalCommand"));
        draftRoundsButton.SetBinding(Microsoft.Maui.Controls.ImageButton.CommandParameterProperty, new Binding("."));
        draftRoundsButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowDraftRoundsIcon"));
        draftRoundsButton.SetBinding(Microsoft.Maui.Controls.ImageButton.SourceProperty, new Binding("DraftRoundsIconSource"));
        infoGrid.Children.Add(draftRoundsButton);

        var rosterSizeButton = new Microsoft.Maui.Controls.ImageButton
        {
            Margin = new Thickness(5),
            BackgroundColor = Colors.Transparent,
            HorizontalOptions = LayoutOptions.Fill,
            VerticalOptions = LayoutOptions.Fill
        };
        Grid.SetRow(rosterSizeButton, 2);
        Grid.SetColumn(rosterSizeButton, 1);
        rosterSizeButton.SetBinding(Microsoft.Maui.Controls.ImageButton.CommandProperty, ViewModelBinding("ShowRosterSizeInfoModalCommand"));
        rosterSizeButton.SetBinding(Microsoft.Maui.Controls.ImageButton.CommandParameterProperty, new Binding("."));
        rosterSizeButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowRosterSizeIcon"));
        rosterSizeButton.SetBinding(Microsoft.Maui.Controls.ImageButton.SourceProperty, new Binding("RosterSizeIconSource"));
        infoGrid.Children.Add(rosterSizeButton);

        var secondSeparator = new BoxView { Style = FindStyle("TableRowSeparatorDarkBox") };
        Grid.SetColumn(secondSeparator, 2);
        Grid.SetRowSpan(secondSeparator, 3);
        infoGrid.Children.Add(secondSeparator);

        var remainingTeamsImage = new Image
        {
            Margin = new Thickness(5),
            BackgroundColor = Colors.Transparent,
            HorizontalOptions = LayoutOptions.Fill,
            VerticalOptions = LayoutOptions.Fill
        };
        Grid.SetRow(remainingTeamsImage, 0);
        Grid.SetColumn(remainingTeamsImage, 3);
        Grid.SetRowSpan(remainingTeamsImage, 3);
        remainingTeamsImage.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowRemainingTeamsIcon"));
        remainingTeamsImage.SetBinding(Image.SourceProperty, new Binding("RemainingTeamsIconSource"));
        infoGrid.Children.Add(remainingTeamsImage);

        var remainingChopTeamsImage = new Image
        {
            Margin = new Thickness(5),
            BackgroundColor = Colors.Transparent,
            HorizontalOptions = LayoutOptions.Fill,
            VerticalOptions = LayoutOptions.Fill
        };
        Grid.SetRow(remainingChopTeamsImage, 0);
        Grid.SetColumn(remainingChopTeamsImage, 3);
        Grid.SetRowSpan(remainingChopTeamsImage, 3);
        remainingChopTeamsImage.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowRemainingTeamsGrid"));
        remainingChopTeamsImage.SetBinding(Image.SourceProperty, new Binding("RemainingChopTeamsIconSource"));
        infoGrid.Children.Add(remainingChopTeamsImage);

        var thirdSeparator = new BoxView { Style = FindStyle("TableRowSeparatorDarkBox") };
        Grid.SetColumn(thirdSeparator, 4);
        Grid.SetRowSpan(thirdSeparator, 3);
        infoGrid.Children.Add(thirdSeparator);

        var joinButton = new Microsoft.Maui.Controls.Button
        {
            Text = "JOIN",
            FontSize = 16,
            Style = FindStyle("TransparentNavLinkButtonActive"),
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.Center
        };
        Grid.SetColumn(joinButton, 5);
        Grid.SetRow(joinButton, 0);
        Grid.SetColumnSpan(joinButton, 3);
        joinButton.SetBinding(Microsoft.Maui.Controls.Button.CommandProperty, ViewModelBinding("JoinLeagueCommand"));
        joinButton.SetBinding(Microsoft.Maui.Controls.Button.CommandParameterProperty, new Binding("."));
        infoGrid.Children.Add(joinButton);

        var rightRowSeparator = new Border { Style = FindStyle("TableRowSeparatorDark") };
        Grid.SetColumn(rightRowSeparator, 5);
        Grid.SetRow(rightRowSeparator, 1);
        Grid.SetColumnSpan(rightRowSeparator, 3);
        infoGrid.Children.Add(rightRowSeparator);

        var prizesButton = new Microsoft.Maui.Controls.ImageButton
        {
            Source = "icon_prizes.png",
            BackgroundColor = Colors.Transparent,
            Padding = new Thickness(5),
            HorizontalOptions = LayoutOptions.Fill,
            VerticalOptions = LayoutOptions.Fill
        };
        Grid.SetColumn(prizesButton, 5);
        Grid.SetRow(prizesButton, 2);
        prizesButton.SetBinding(Microsoft.Maui.Controls.ImageButton.CommandProperty, ViewModelBinding("ShowLeaguePrizeInfoCommand"));
        prizesButton.SetBinding(Microsoft.Maui.Controls.ImageButton.CommandParameterProperty, new Binding("."));
        infoGrid.Children.Add(prizesButton);

        var fourthSeparator = new BoxView { Style = FindStyle("TableRowSeparatorDarkBox") };
        Grid.SetColumn(fourthSeparator, 6);
        Grid.SetRow(fourthSeparator, 2);
        infoGrid.Children.Add(fourthSeparator);

        var rulesButton = new Microsoft.Maui.Controls.ImageButton
        {
            Source = "icon_rules.png",
            BackgroundColor = Colors.Transparent,
            Padding = new Thickness(5),
            HorizontalOptions = LayoutOptions.Fill,
            VerticalOptions = LayoutOptions.Fill
        };
        Grid.SetColumn(rulesButton, 7);
        Grid.SetRow(rulesButton, 2);
        rulesButton.SetBinding(Microsoft.Maui.Controls.ImageButton.CommandProperty, ViewModelBinding("ShowLeagueRulesCommand"));
        rulesButton.SetBinding(Microsoft.Maui.Controls.ImageButton.CommandParameterProperty, new Binding("."));
        infoGrid.Children.Add(rulesButton);

        var cardGrid = new Grid
        {
            Padding = new Thickness(0),
            RowSpacing = 0,
            ColumnSpacing = 0,
            ColumnDefinitions =
            {
                new ColumnDefinition(GridLength.Star),
                new ColumnDefinition(new GridLength(166))
            },
            RowDefinitions =
            {
                new RowDefinition(new GridLength(70))
            }
        };
        cardGrid.Children.Add(titleStack);
        cardGrid.Children.Add(infoGrid);

        return new Border
        {
            Style = FindStyle("CardRounded"),
            Margin = new Thickness(5, 0, 5, 5),
            Padding = new Thickness(0),
            Content = cardGrid
        };
    }

    private static Binding ViewModelBinding(string path) =>
        new Binding(path, source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(LobbyLeaguesPageViewModel)));

    private Style? FindStyle(string key)
    {
        if (Resources.TryGetValue(key, out var localValue))
            return localValue as Style;

        return Application.Current?.Resources.TryGetValue(key, out var appValue) == true
            ? appValue as Style
            : null;
    }

    #endregion


    #region Activity Indicator

    public void ShowSpinner()
    {
#if IOS
        if (_nativeSpinner != null)
        {
            _nativeSpinner.Hidden = false;
        }
        else
        {
            var page = Application.Current?.Windows.Count > 0
                ? Application.Current.Windows[0].Page
                : null;
            var currentPage = page is NavigationPage navigationPage
                ? navigationPage.CurrentPage
                : (page as Shell)?.CurrentPage;

            var nativeView = currentPage?.Handler?.PlatformView as UIView;
            var controller = nativeView?.Window?.RootViewController;
            var view = controller?.View;
            if (view == null) return;

            var spinner = new GlassSpinnerView(0, 0, 100, 100);

            spinner.AutoresizingMask = UIViewAutoresizing.FlexibleTopMargin |
                                       UIViewAutoresizing.FlexibleBottomMargin |
                                       UIViewAutoresizing.FlexibleLeftMargin |
                                       UIViewAutoresizing.FlexibleRightMargin;

            spinner.Center = new CoreGraphics.CGPoint(view.Bounds.GetMidX(), view.Bounds.GetMidY());

            view.AddSubview(spinner);
            _nativeSpinner = spinner;
        }
#endif
#if ANDROID
        if (_nativeSpinner != null)
        {
            _nativeSpinner.Visibility = ViewStates.Visible;
        }
        else
        {
            var decor = Platform.CurrentActivity?.Window?.DecorView as Android.Views.ViewGroup;
            if (decor == null) return;

            var root = decor.FindViewById(Android.Resource.Id.Content);
            if (root == null) return;

            var spinner = new Android.Widget.ProgressBar(decor.Context, null, Android.Resource.Attribute.ProgressBarStyleInverse);

            var size = (int)(100 * decor.Context.Resources.DisplayMetrics.Density);
            var lp = new FrameLayout.LayoutParams(size, size)
            {
                Gravity = GravityFlags.Center
            };

            spinner.LayoutParameters = lp;
            spinner.SetBackgroundColor(Android.Graphics.Color.Transparent);

            root.BringToFront();
            decor.AddView(spinner);
            _nativeSpinner = spinner;
        }
#endif
    }

    public void HideSpinner()
    {
#if IOS
        if (_nativeSpinner != null)
            _nativeSpinner.Hidden = true;
#endif
#if ANDROID
        if (_nativeSpinner != null)
            _nativeSpinner.Visibility = ViewStates.Gone;
#endif
    }

    #endregion
}
