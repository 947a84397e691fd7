/*
 * Builds the list cell for a player news item as a four-row grid: a thin team-colour bar, a header
 * frame holding the report text, and a styled body frame behind the release date and insight text.
 * Item text binds to the cell's own binding context, while both team colours bind through the page
 * itself. FindStyle resolves the body frame's style, looking in page resources before application
 * resources.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CALMEDOR.Shared.Models;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PlayerCardPage : ContentPage
    {
        /// <summary>
        /// Each call builds a new view tree, so no controls are shared between cells.
        /// </summary>
        private object LoadDataTemplate()
        {
            var cell = new ViewCell ();
            var root = new Grid {
                Padding = new Thickness (0, 0, 0, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                RowSpacing = 0,
                Margin = new Thickness (0, 0, 0, 8),
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            var gridLengthConverter = new GridLengthTypeConverter ();
            // Row heights are 3 units for the colour bar, Auto so the header grows with the report
            // text, 24 units for the date, and star for the insight, which takes whatever height
            // remains.
            root.RowDefinitions.Add (new RowDefinition { Height = (GridLength)gridLengthConverter.ConvertFromInvariantString ("3") });
            root.RowDefinitions.Add (new RowDefinition { Height = (GridLength)gridLengthConverter.ConvertFromInvariantString ("Auto") });
            root.RowDefinitions.Add (new RowDefinition { Height = (GridLength)gridLengthConverter.ConvertFromInvariantString ("24") });
            root.RowDefinitions.Add (new RowDefinition { Height = (GridLength)gridLengthConverter.ConvertFromInvariantString ("*") });

            var teamBar = new BoxView ();
            Grid.SetRow (teamBar, 0);
            // With source set to the page, the path resolves through the page's BindingContext
            // rather than the news item, so every cell shows the same team colour.
            teamBar.SetBinding (VisualElement.BackgroundColorProperty, new Binding ("BindingContext.PlayerCardVM.NFLTeamSecondaryColor", source: this));
            root.Children.Add (teamBar);

            var headerFrame = new Frame ();
            Grid.SetRow (headerFrame, 1);
            headerFrame.SetBinding (VisualElement.BackgroundColorProperty, new Binding ("BindingContext.PlayerCardVM.NFLTeamPrimaryColor", source: this));
            headerFrame.CornerRadius = 0f;
            // The frame is added before the label in the same row, so the label draws on top of
            // it.
            root.Children.Add (headerFrame);

            var reportLabel = new Label {
                TextColor = Color.White,
                FontSize = (double)new FontSizeConverter ().ConvertFromInvariantString ("15"),
                LineBreakMode = LineBreakMode.WordWrap,
                Padding = new Thickness (5, 3, 5, 3),
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetRow (reportLabel, 1);
            // With no source, this binds to the cell's item, and nameof keeps the path in step
            // with the model property.
            reportLabel.SetBinding (Label.TextProperty, nameof (PlayerNewsItemForMobile.Report));
            root.Children.Add (reportLabel);

            var bodyFrame = new Frame ();
            Grid.SetRow (bodyFrame, 2);
            // The frame spans rows 2 and 3 to form one background behind both the date and the
            // insight.
            Grid.SetRowSpan (bodyFrame, 2);
            // If no style is found, FindStyle returns null and the frame keeps its default look.
            bodyFrame.Style = FindStyle ("LightDarkFrame");
            bodyFrame.CornerRadius = 0f;
            root.Children.Add (bodyFrame);

            var releaseDateLabel = new Label {
                FontSize = (double)new FontSizeConverter ().ConvertFromInvariantString ("14"),
                FontAttributes = (FontAttributes)new FontAttributesConverter ().ConvertFromInvariantString ("Italic"),
                LineBreakMode = LineBreakMode.WordWrap,
                Padding = new Thickness (5, 10, 5, 0),
                VerticalOptions = LayoutOptions.Start
            };
            Grid.SetRow (releaseDateLabel, 2);
            releaseDateLabel.SetBinding (Label.TextProperty, nameof (PlayerNewsItemForMobile.ReleaseDateLabel));
            root.Children.Add (releaseDateLabel);

            var insightLabel = new Label {
                FontSize = (double)new FontSizeConverter ().ConvertFromInvariantString ("14"),
                LineBreakMode = LineBreakMode.WordWrap,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow (insightLabel, 3);
            insightLabel.SetBinding (Label.TextProperty, nameof (PlayerNewsItemForMobile.Insight));
            root.Children.Add (insightLabel);

            cell.View = root;
            return cell;
        }

        private Style FindStyle (string key)
        {
            // Page resources are checked first, so a page-level style overrides an application
            // style with the same key; the as-cast yields null for a non-Style value.
            if (Resources != null && Resources.TryGetValue (key, out var pageValue))
                return pageValue as Style;
            if (Application.Current != null && Application.Current.Resources.TryGetValue (key, out var appValue))
                return appValue as Style;
            return null;
        }
    }
}
