/*
 * Builds in code the list cell for one league in the bid group review, and wires it to its rows
 * and to the page. LoadDataTemplate creates a ViewCell containing a header with the league name
 * and FAAB balance, then the primary, secondary and drop player lists, the drop-player edit
 * controls and an exclusion switch. Each nested list gets a DataTemplate whose LoadTemplate is
 * pointed at a row loader object. That loader receives this loader's parentValues, with the new
 * template, list, root layout and cell added in front. FindResource and FindByName walk
 * parentValues in order, nearest first. So parentValues must be set before LoadDataTemplate runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace CALMEDOR.Views
{
    public partial class GlobalBidGroupReviewPage : ContentPage
    {
        private sealed partial class LeagueBidGroupTemplates
        {
            internal sealed partial class LeagueBidGroupCellTemplate
            {
                /// <summary>
                /// Each call builds a new, separate control tree, so no view is shared between
                /// cells. The cell is returned as object, the same shape as the row loaders'
                /// LoadDataTemplate that is assigned to LoadTemplate below.
                /// </summary>
                internal object LoadDataTemplate()
                {
                    var viewCell = new ViewCell();
                    // Makes the cell a name-scope boundary of its own. FindByName checks the scope
                    // attached to each parent, and viewCell is among the parents handed to the row
                    // loaders.
                    NameScope.SetNameScope(viewCell, new NameScope());

                    var rootLayout = new StackLayout
                    {
                        Spacing = 0
                    };
                    // SetOnAppTheme switches between the two resources as the system theme
                    // changes. FindResource throws KeyNotFoundException when a key is absent from
                    // every parent and from the application, and that aborts building the whole
                    // cell.
                    rootLayout.SetOnAppTheme<object>(VisualElement.BackgroundColorProperty, FindResource("BackgroundColorLight"), FindResource("BackgroundColorDark"));
                    rootLayout.HorizontalOptions = LayoutOptions.FillAndExpand;
                    rootLayout.VerticalOptions = LayoutOptions.FillAndExpand;

                    // The league name takes all width left over after the fixed 90-unit FAAB
                    // column, in a single auto-height row.
                    var grid = new Grid
                    {
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        Padding = new Thickness(10, 5, 10, 0),
                        ColumnDefinitions =
                        {
                            new ColumnDefinition { Width = GridLength.Star },
                            new ColumnDefinition { Width = new GridLength(90) }
                        },
                        RowDefinitions =
                        {
                            new RowDefinition { Height = GridLength.Auto }
                        }
                    };

                    var teamLabel = new Label();
                    Grid.SetColumn(teamLabel, 0);
                    // Paths are relative to the cell's BindingContext, the league item, and go
                    // through its Team property.
                    teamLabel.SetBinding(Label.TextProperty, "Team.LeagueName");
                    teamLabel.FontSize = 14;
                    teamLabel.FontAttributes = FontAttributes.Bold;
                    teamLabel.LineBreakMode = LineBreakMode.WordWrap;
                    teamLabel.VerticalOptions = LayoutOptions.Center;
                    grid.Children.Add(teamLabel);

                    var faabLabel = new Label
                    {
                        VerticalOptions = LayoutOptions.Center,
                        HorizontalOptions = LayoutOptions.End,
                        HorizontalTextAlignment = TextAlignment.End
                    };
                    Grid.SetColumn(faabLabel, 1);
                    var faabCaptionSpan = new Span
                    {
                        Text = "FAAB:",
                        FontSize = 11
                    };
                    var faabBalanceSpan = new Span();
                    // "{0:C0}" formats as currency with no decimals in the current culture, so a
                    // balance of 125.4 shows as "$125" under en-US.
                    faabBalanceSpan.SetBinding(Span.TextProperty, new Binding("Team.FAABBalance", stringFormat: "{0:C0}"));
                    faabBalanceSpan.FontSize = 14;
                    faabBalanceSpan.FontAttributes = FontAttributes.Bold;
                    // Caption and amount share one Label, so they align as one text while keeping
                    // different sizes and weights.
                    faabLabel.FormattedText = new FormattedString
                    {
                        Spans = { faabCaptionSpan, faabBalanceSpan }
                    };
                    grid.Children.Add(faabLabel);
                    rootLayout.Children.Add(grid);

                    var primaryTitleLabel = new Label
                    {
                        Text = "PRIMARY ADD REQUEST",
                        FontSize = 12,
                        Padding = new Thickness(10, 8, 0, 0)
                    };
                    rootLayout.Children.Add(primaryTitleLabel);

                    var primaryPlayersStackLayout = new StackLayout();
                    // BindableLayout creates one child view per item of PrimaryPlayers, using the
                    // item template. The stack grows with the list and does no virtualization.
                    primaryPlayersStackLayout.SetBinding(BindableLayout.ItemsSourceProperty, "PrimaryPlayers");
                    primaryPlayersStackLayout.VerticalOptions = LayoutOptions.FillAndExpand;
                    var primaryPlayersTemplate = new DataTemplate();
                    // The loader's parentValues lists the template, the list layout, rootLayout
                    // and viewCell, then this loader's own parents. The row's resource and name
                    // lookups therefore search from the nearest element outward. root is passed
                    // through unchanged.
                    var primaryPlayersLoader = new PrimaryPlayerRowTemplate
                    {
                        parentValues = WithParents(primaryPlayersTemplate, primaryPlayersStackLayout, rootLayout, viewCell),
                        root = root
                    };
                    ((IDataTemplate)primaryPlayersTemplate).LoadTemplate = primaryPlayersLoader.LoadDataTemplate;
                    // LoadTemplate is assigned before the template is attached, so rows built for
                    // existing items already have a loader.
                    BindableLayout.SetItemTemplate(primaryPlayersStackLayout, primaryPlayersTemplate);
                    rootLayout.Children.Add(primaryPlayersStackLayout);

                    rootLayout.Children.Add(CreateSeparator());

                    var secondaryTitleLabel = new Label
                    {
                        Text = "SECONDARY ADD REQUESTS",
                        FontSize = 12,
                        Padding = new Thickness(10, 8, 0, 0)
                    };
                    rootLayout.Children.Add(secondaryTitleLabel);

                    var secondaryPlayersStackLayout = new StackLayout();
                    // The secondary list binds ContingencyPlayers and, unlike the primary list,
                    // uses zero spacing between rows.
                    secondaryPlayersStackLayout.SetBinding(BindableLayout.ItemsSourceProperty, "ContingencyPlayers");
                    secondaryPlayersStackLayout.Spacing = 0;
                    secondaryPlayersStackLayout.VerticalOptions = LayoutOptions.FillAndExpand;
                    var secondaryPlayersTemplate = new DataTemplate();
                    var secondaryPlayersLoader = new SecondaryPlayerRowTemplate
                    {
                        parentValues = WithParents(secondaryPlayersTemplate, secondaryPlayersStackLayout, rootLayout, viewCell),
                        root = root
                    };
                    ((IDataTemplate)secondaryPlayersTemplate).LoadTemplate = secondaryPlayersLoader.LoadDataTemplate;
                    BindableLayout.SetItemTemplate(secondaryPlayersStackLayout, secondaryPlayersTemplate);
                    rootLayout.Children.Add(secondaryPlayersStackLayout);

                    rootLayout.Children.Add(CreateSeparator());

                    // The drop header has a star column for the caption, a 20-unit column for the
                    // icon and an auto column for the EDIT text, all in a fixed 26-unit row.
                    var frameGrid = new Grid
                    {
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        Padding = new Thickness(10, 8, 10, 0),
                        ColumnDefinitions =
                        {
                            new ColumnDefinition { Width = GridLength.Star },
                            new ColumnDefinition { Width = new GridLength(20) },
                            new ColumnDefinition { Width = GridLength.Auto }
                        },
                        RowDefinitions =
                        {
                            new RowDefinition { Height = new GridLength(26) }
                        }
                    };

                    var frameLabel = new Label
                    {
                        Text = "DROP PLAYERS",
                        FontSize = 12,
                        VerticalOptions = LayoutOptions.Center
                    };
                    Grid.SetColumn(frameLabel, 0);
                    frameGrid.Children.Add(frameLabel);

                    // Looked up once per cell and used as the binding source, so the edit command
                    // comes from the page's BindingContext rather than from the league item. It
                    // throws if no parent's name scope holds the name.
                    var reviewPage = FindByName("CALMEDORGlobalBidGroupReviewPage");

                    var buttonEdit = new ImageButton
                    {
                        Source = ImageSource.FromFile("icon_edit_small.png")
                    };
                    Grid.SetColumn(buttonEdit, 1);
                    buttonEdit.SetBinding(ImageButton.CommandProperty, new Binding("BindingContext.EditDropPlayersForLeagueCommand", source: reviewPage));
                    // "." binds the parameter to the cell's whole league item, so the command
                    // knows which league to edit.
                    buttonEdit.SetBinding(ImageButton.CommandParameterProperty, ".");
                    buttonEdit.Padding = new Thickness(3, 0, 3, 0);
                    buttonEdit.BackgroundColor = Color.Transparent;
                    buttonEdit.HorizontalOptions = LayoutOptions.FillAndExpand;
                    frameGrid.Children.Add(buttonEdit);

                    var editLabel = new Label
                    {
                        Text = "EDIT",
                        FontSize = 12,
                        VerticalOptions = LayoutOptions.Center,
                        HorizontalOptions = LayoutOptions.End,
                        HorizontalTextAlignment = TextAlignment.End
                    };
                    Grid.SetColumn(editLabel, 2);
                    // Label has no Command property, so a tap recognizer gives the EDIT text the
                    // same command and parameter as the icon.
                    var labelClick = new TapGestureRecognizer();
                    labelClick.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.EditDropPlayersForLeagueCommand", source: reviewPage));
                    labelClick.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
                    editLabel.GestureRecognizers.Add(labelClick);
                    frameGrid.Children.Add(editLabel);
                    rootLayout.Children.Add(frameGrid);

                    var dropPlayersStackLayout = new StackLayout();
                    dropPlayersStackLayout.SetBinding(BindableLayout.ItemsSourceProperty, "DropPlayers");
                    dropPlayersStackLayout.Spacing = 0;
                    var dropPlayersTemplate = new DataTemplate();
                    // Same pattern as the primary list: drop-player rows get a loader with the
                    // same parent chain, prefixed by their own template and layout.
                    var dropPlayersLoader = new DropPlayerRowTemplate
                    {
                        parentValues = WithParents(dropPlayersTemplate, dropPlayersStackLayout, rootLayout, viewCell),
                        root = root
                    };
                    ((IDataTemplate)dropPlayersTemplate).LoadTemplate = dropPlayersLoader.LoadDataTemplate;
                    BindableLayout.SetItemTemplate(dropPlayersStackLayout, dropPlayersTemplate);
                    rootLayout.Children.Add(dropPlayersStackLayout);

                    rootLayout.Children.Add(CreateSeparator());

                    // CornerRadius and Padding set here are local values, and these take
                    // precedence over setters for the same properties in the LightDarkFrame style.
                    var excludeFrame = new Frame
                    {
                        CornerRadius = 0,
                        Style = (Style)FindResource("LightDarkFrame"),
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        Padding = new Thickness(10, 8, 10, 8)
                    };

                    var excludeGrid = new Grid
                    {
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        Padding = new Thickness(0, 0, 0, 0),
                        ColumnDefinitions =
                        {
                            new ColumnDefinition { Width = GridLength.Star },
                            new ColumnDefinition { Width = new GridLength(60) }
                        }
                    };

                    var excludeLabel = new Label
                    {
                        Text = "Do not create a bid group for this league",
                        Style = (Style)FindResource("Gray0Label"),
                        FontSize = 14,
                        VerticalOptions = LayoutOptions.Center
                    };
                    Grid.SetColumn(excludeLabel, 0);
                    excludeGrid.Children.Add(excludeLabel);

                    var excludeSwitch = new Switch();
                    Grid.SetColumn(excludeSwitch, 1);
                    // Switch.IsToggled binds two-way by default, so toggling writes
                    // ExcludeFromBidGroupCreation back to the league item.
                    excludeSwitch.SetBinding(Switch.IsToggledProperty, "ExcludeFromBidGroupCreation");
                    excludeSwitch.VerticalOptions = LayoutOptions.Center;
                    excludeSwitch.HorizontalOptions = LayoutOptions.End;
                    excludeGrid.Children.Add(excludeSwitch);

                    excludeFrame.Content = excludeGrid;
                    rootLayout.Children.Add(excludeFrame);

                    // The finished tree is attached as the cell's content only after every child
                    // and binding is in place.
                    viewCell.View = rootLayout;
                    return viewCell;

                    // Returns a new 1-unit-high styled frame on each of its three calls, because
                    // one view instance can have only one parent.
                    Frame CreateSeparator()
                    {
                        return new Frame
                        {
                            Style = (Style)FindResource("TableRowSeparatorDarkest"),
                            HeightRequest = 1,
                            Margin = new Thickness(10, 0, 10, 0)
                        };
                    }
                }

                /// <summary>
                /// Puts the given objects in front of this loader's parentValues in a new array.
                /// For example, WithParents(t, s, r, c) with parents [p1, p2] yields [t, s, r, c,
                /// p1, p2]. The existing parentValues array is left as it is.
                /// </summary>
                private object[] WithParents(params object[] items)
                {
                    return items.Concat(parentValues).ToArray();
                }

                /// <summary>
                /// Resolves a key the way a StaticResource would. It walks parentValues in order,
                /// checking VisualElement.Resources or a ResourceDictionary, and returns the first
                /// match. Parents that are neither, such as a DataTemplate, are skipped.
                /// </summary>
                private object FindResource(string key)
                {
                    foreach (var parent in parentValues)
                    {
                        if (parent is VisualElement element && element.Resources.TryGetValue(key, out var elementValue))
                            return elementValue;
                        if (parent is ResourceDictionary dictionary && dictionary.TryGetValue(key, out var dictionaryValue))
                            return dictionaryValue;
                    }
                    // The application dictionary is the last fallback. When Application.Current is
                    // null, lookup goes straight to the exception.
                    if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out var applicationValue))
                        return applicationValue;
                    throw new KeyNotFoundException($"StaticResource not found for key {key}");
                }

                /// <summary>
                /// Returns the first non-null match from the name scopes attached to the parents,
                /// in order. Unlike FindResource, it has no application-level fallback.
                /// </summary>
                private object FindByName(string name)
                {
                    foreach (var parent in parentValues)
                    {
                        // The type pattern also rejects parents with no attached scope, since
                        // GetNameScope then yields null.
                        if (parent is BindableObject bindable && NameScope.GetNameScope(bindable) is INameScope nameScope)
                        {
                            var found = nameScope.FindByName(name);
                            if (found != null)
                                return found;
                        }
                    }
                    throw new KeyNotFoundException($"Can not find the object referenced by {name}");
                }
            }
        }
    }
}
