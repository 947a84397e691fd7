/*
 * Builds the visual tree for one transaction entry in code, binding every element by property name
 * against an inherited binding context of type TransactionsReportItemForMobile. The same tree
 * serves trades, FAAB acquisitions and lineup changes, because each of the three sections binds
 * its own visibility to a separate boolean flag. CreateTransactionView assembles the tree and
 * hands the two trade-team blocks to CreateTeamSection and the won and dropped player rows to
 * CreatePlayerRow. All three methods are static, keep no state and create a fresh set of controls
 * on every call.
 */
using CALMEDOR.Communications;

namespace CALMEDOR.Pages
{
    public partial class TransactionsPage : ContentPage
    {
        #region Item Layout
        /// <summary>
        /// Returns a padded vertical stack holding the date, then the trade, FAAB and lineup
        /// sections in that order, each shown or hidden independently of the others.
        /// </summary>
        private static View CreateTransactionView()
        {
            var dateLabel = new Label { FontAttributes = FontAttributes.Bold };
            // nameof gives the bare property name as the binding path, so renaming the property
            // breaks the build instead of leaving the label empty at runtime.
            dateLabel.SetBinding(Label.TextProperty, nameof(TransactionsReportItemForMobile.TransactionDate));

            var tradeSection = new StackLayout();
            // Hiding this stack also hides both team sections added below, so those need no
            // visibility flags of their own.
            tradeSection.SetBinding(VisualElement.IsVisibleProperty, nameof(TransactionsReportItemForMobile.ShowTradeDetails));

            var tradingTeamsLabel = new Label();
            tradingTeamsLabel.SetBinding(Label.TextProperty, nameof(TransactionsReportItemForMobile.TradingTeamsDescription));
            tradeSection.Children.Add(tradingTeamsLabel);

            // Both teams use the same helper and differ only in the three property paths passed
            // in, initiator here and the other team next.
            tradeSection.Children.Add(CreateTeamSection(
                nameof(TransactionsReportItemForMobile.InitiatorTeamLogoImageUrl),
                nameof(TransactionsReportItemForMobile.InitiatingTeamHeading),
                nameof(TransactionsReportItemForMobile.InitiatingTeamReceives)));

            tradeSection.Children.Add(CreateTeamSection(
                nameof(TransactionsReportItemForMobile.OtherTeamLogoImageUrl),
                nameof(TransactionsReportItemForMobile.OtherTeamHeading),
                nameof(TransactionsReportItemForMobile.OtherTeamReceives)));

            var faabSection = new StackLayout();
            faabSection.SetBinding(VisualElement.IsVisibleProperty, nameof(TransactionsReportItemForMobile.ShowFAABDetails));

            var faabHeadingLabel = new Label { FontAttributes = FontAttributes.Bold };
            faabHeadingLabel.SetBinding(Label.TextProperty, nameof(TransactionsReportItemForMobile.FAABAcqusitionHeading));
            faabSection.Children.Add(faabHeadingLabel);

            // Bound to TeamLogoImageUrl, the same property the lineup section's logo uses.
            var faabTeamLogo = new Image { WidthRequest = 40, HeightRequest = 40 };
            faabTeamLogo.SetBinding(Image.SourceProperty, nameof(TransactionsReportItemForMobile.TeamLogoImageUrl));
            faabSection.Children.Add(faabTeamLogo);

            // Rows stack in a fixed order, the won player first and the dropped player second.
            faabSection.Children.Add(CreatePlayerRow(
                nameof(TransactionsReportItemForMobile.FAABPlayerWonHeadshotImageUrl),
                nameof(TransactionsReportItemForMobile.FAABPlayerWonDetails)));

            faabSection.Children.Add(CreatePlayerRow(
                nameof(TransactionsReportItemForMobile.FAABPlayerDroppedHeadshotImageUrl),
                nameof(TransactionsReportItemForMobile.FAABPlayerDroppedDetails)));

            var lineupSection = new StackLayout();
            lineupSection.SetBinding(VisualElement.IsVisibleProperty, nameof(TransactionsReportItemForMobile.ShowLineupChangeDetails));

            var lineupHeadingLabel = new Label { FontAttributes = FontAttributes.Bold };
            lineupHeadingLabel.SetBinding(Label.TextProperty, nameof(TransactionsReportItemForMobile.LineupChangeHeading));
            lineupSection.Children.Add(lineupHeadingLabel);

            var lineupTeamLogo = new Image { WidthRequest = 40, HeightRequest = 40 };
            lineupTeamLogo.SetBinding(Image.SourceProperty, nameof(TransactionsReportItemForMobile.TeamLogoImageUrl));
            lineupSection.Children.Add(lineupTeamLogo);

            var descriptionLabel = new Label();
            descriptionLabel.SetBinding(Label.TextProperty, nameof(TransactionsReportItemForMobile.TransactionDescription));
            lineupSection.Children.Add(descriptionLabel);

            return new StackLayout
            {
                Padding = new Thickness(10),
                Children = { dateLabel, tradeSection, faabSection, lineupSection }
            };
        }

        /// <summary>
        /// Takes binding paths rather than values, so the returned block resolves them against
        /// whatever item it ends up displaying.
        /// </summary>
        private static View CreateTeamSection(string logoPath, string headingPath, string receivesPath)
        {
            var logo = new Image { WidthRequest = 40, HeightRequest = 40 };
            logo.SetBinding(Image.SourceProperty, logoPath);

            var heading = new Label { FontAttributes = FontAttributes.Bold };
            heading.SetBinding(Label.TextProperty, headingPath);

            var receivesList = new StackLayout();
            // The template runs once per element of the bound collection, and the "." path binds
            // each label's text to the element itself.
            BindableLayout.SetItemTemplate(receivesList, new DataTemplate(() =>
            {
                var itemLabel = new Label();
                itemLabel.SetBinding(Label.TextProperty, ".");
                return itemLabel;
            }));
            // Each entry in the collection at receivesPath becomes one label built by the template
            // above.
            receivesList.SetBinding(BindableLayout.ItemsSourceProperty, receivesPath);

            return new StackLayout
            {
                Children =
                {
                    new StackLayout
                    {
                        // Places the logo and heading side by side, with the received entries
                        // listed underneath.
                        Orientation = StackOrientation.Horizontal,
                        Children = { logo, heading }
                    },
                    receivesList
                }
            };
        }

        /// <summary>
        /// Returns a horizontal row with a 40 by 40 headshot on the left and the bound details text
        /// beside it.
        /// </summary>
        private static View CreatePlayerRow(string headshotPath, string detailsPath)
        {
            var headshot = new Image { WidthRequest = 40, HeightRequest = 40 };
            headshot.SetBinding(Image.SourceProperty, headshotPath);

            // Centering aligns the text with the middle of the 40-unit-tall image rather than its
            // top.
            var details = new Label { VerticalOptions = LayoutOptions.Center };
            details.SetBinding(Label.TextProperty, detailsPath);

            return new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children = { headshot, details }
            };
        }
        #endregion
    }
}
