/*
 * Builds a standings row as a view tree whose controls get their content and colours through
 * bindings to the item they are shown with. The top row of a ten-column grid holds a position
 * badge, crest, team name and numeric stat columns. A second, thinner row holds a strip of six
 * recent results. LoadDataTemplate assembles the whole row and hands the uniform stat columns to
 * AddStatLabel.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SELRIVIA.Views {    
    public partial class Classificacao : ContentPage {
        private class GamesItemTemplate {
            internal Classificacao root;

            /// <summary>
            /// Each call builds a new, independent control tree, so every displayed item gets its
            /// own controls rather than sharing one instance.
            /// </summary>
            internal object LoadDataTemplate() {
                // Star widths total 12 shares (1+1+3 plus seven 1s), so the team name column gets
                // 3/12 of the width and every other column 1/12. The rows are fixed at 38 and 10
                // units, and the negative top margin pulls each row up toward the previous one.
                var row = new Grid {
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    ColumnSpacing = 2,
                    Margin = new Thickness(5, -5, 5, 0),
                    ColumnDefinitions = {
                        new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                        new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                        new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) },
                        new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                        new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                        new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                        new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                        new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                        new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                        new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) }
                    },
                    RowDefinitions = {
                        new RowDefinition { Height = new GridLength(38, GridUnitType.Absolute) },
                        new RowDefinition { Height = new GridLength(10, GridUnitType.Absolute) }
                    }
                };

                // The background spans all ten columns and both rows and is added first, so the
                // controls added after it are drawn on top of it.
                var background = new BoxView();
                Grid.SetColumn(background, 0);
                Grid.SetColumnSpan(background, 10);
                Grid.SetRowSpan(background, 2);
                background.SetBinding(VisualElement.BackgroundColorProperty, "cBgColor");
                row.Children.Add(background);

                // The badge and the position label share column 0. The label's larger top margin
                // (17 against 13) places its text inside the rounded badge.
                var positionBadge = new BoxView {
                    HeightRequest = 15,
                    WidthRequest = 20,
                    Margin = new Thickness(2, 13, 0, 0),
                    CornerRadius = new CornerRadius(10)
                };
                Grid.SetColumn(positionBadge, 0);
                positionBadge.SetBinding(VisualElement.BackgroundColorProperty, "backcolor");
                row.Children.Add(positionBadge);

                var positionLabel = new Label {
                    FontSize = 11,
                    FontAttributes = FontAttributes.Bold,
                    HorizontalTextAlignment = TextAlignment.Center,
                    Margin = new Thickness(2, 17, 0, 0)
                };
                Grid.SetColumn(positionLabel, 0);
                Grid.SetRow(positionLabel, 0);
                positionLabel.SetBinding(Label.TextProperty, "position");
                positionLabel.SetBinding(Label.TextColorProperty, "forecolor");
                row.Children.Add(positionLabel);

                var crest = new Image {
                    Margin = new Thickness(0, 13, 0, 0)
                };
                Grid.SetColumn(crest, 1);
                Grid.SetRow(crest, 0);
                // The dotted path binds through the item's nested team object.
                crest.SetBinding(Image.SourceProperty, "team.crestUrl");
                row.Children.Add(crest);

                var teamName = new Label {
                    TextColor = Color.Black,
                    FontSize = 11,
                    LineBreakMode = LineBreakMode.NoWrap,
                    FontAttributes = FontAttributes.Bold,
                    Margin = new Thickness(0, 17, 0, 0),
                    HorizontalTextAlignment = TextAlignment.Start
                };
                Grid.SetColumn(teamName, 2);
                Grid.SetRow(teamName, 0);
                teamName.SetBinding(Label.TextProperty, "team.name");
                row.Children.Add(teamName);

                // Columns are set explicitly, so the call order does not affect placement. Columns
                // are 3 played, 4 won, 5 draw, 6 lost, 7 goals for, 8 goals against and 9 points.
                // Only the two goal columns are left at the label's default alignment.
                AddStatLabel(row, 3, "playedGames", true);
                AddStatLabel(row, 4, "won", true);
                AddStatLabel(row, 5, "draw", true);
                AddStatLabel(row, 6, "lost", true);
                AddStatLabel(row, 9, "points", true);
                AddStatLabel(row, 7, "goalsFor", false);
                AddStatLabel(row, 8, "goalsAgainst", false);

                // The strip spans stat columns 3 to 9 in the 10-unit second row. Its -15 top
                // margin lifts it up into the bottom of the first row.
                var recentForm = new Grid {
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    ColumnSpacing = 5,
                    Margin = new Thickness(0, -15, 15, 0),
                    BackgroundColor = Color.Transparent
                };
                Grid.SetColumn(recentForm, 3);
                Grid.SetRow(recentForm, 1);
                Grid.SetColumnSpan(recentForm, 7);
                // All six columns get the same star weight, so each takes one sixth of the strip
                // whatever the exact weight value is.
                for (int game = 1; game <= 6; game++) {
                    recentForm.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1.66, GridUnitType.Star) });
                }
                // The loop counter runs from 1 to 6 and maps to columns 0 to 5. For example, game
                // 3 goes in column 2 and binds its text to "result_3" and its colour to
                // "cBgColorGame3".
                for (int game = 1; game <= 6; game++) {
                    var result = new Label {
                        FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label)),
                        FontAttributes = FontAttributes.Bold,
                        Margin = new Thickness(0, 0, 0, 0),
                        HorizontalTextAlignment = TextAlignment.Center
                    };
                    Grid.SetColumn(result, game - 1);
                    Grid.SetRow(result, 0);
                    result.SetBinding(Label.TextProperty, "result_" + game);
                    result.SetBinding(Label.TextColorProperty, "cBgColorGame" + game);
                    recentForm.Children.Add(result);
                }
                row.Children.Add(recentForm);

                // The finished grid is wrapped in a horizontally centred StackLayout, and that
                // wrapper, not the grid, is what callers receive.
                var container = new StackLayout {
                    HorizontalOptions = LayoutOptions.CenterAndExpand
                };
                container.Children.Add(row);
                return container;
            }

            /// <summary>
            /// Adds one bold stat label to the grid's first row, bound to the given path. When
            /// centered is false, the text keeps the label's default start alignment. The top
            /// margin of 10 sits higher than the 17 used for the team name.
            /// </summary>
            private static void AddStatLabel(Grid grid, int column, string path, bool centered) {
                var label = new Label {
                    TextColor = Color.Black,
                    FontSize = 11,
                    FontAttributes = FontAttributes.Bold,
                    Margin = new Thickness(0, 10, 0, 0)
                };
                if (centered) {
                    label.HorizontalTextAlignment = TextAlignment.Center;
                }
                Grid.SetColumn(label, column);
                Grid.SetRow(label, 0);
                label.SetBinding(Label.TextProperty, path);
                grid.Children.Add(label);
            }
        }
    }
}
