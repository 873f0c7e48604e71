/*
 * Builds in code the view for one row of a standings table and returns it as a plain object.
 * CreateGameTemplate creates the nested GamesItemTemplate and calls LoadDataTemplate. That method
 * builds a StackLayout around a ten-column, two-row Grid. The top row shows position, crest, team
 * name and the numeric columns. The second row holds a nested six-column grid of recent results.
 * No data is read while the tree is built: each cell only gets a binding by property-path string,
 * resolved later against whatever item becomes the binding context, so those strings must match
 * the bound item's property names.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SELRIVIA.Views
{
    public partial class ClassificacaoMLS1 : ContentPage
    {
        /// <summary>
        /// Each call builds a fresh template object and a fresh visual tree, with nothing cached,
        /// so every caller gets its own controls.
        /// </summary>
        private object CreateGameTemplate() => new GamesItemTemplate().LoadDataTemplate();
        private sealed partial class GamesItemTemplate
        {
            /// <summary>
            /// Returns the outer StackLayout typed as object. Children are placed by their attached
            /// Grid.Column/Row values, not by the order they are created.
            /// </summary>
            internal object LoadDataTemplate()
            {
                StackLayout layout = new StackLayout();
                layout.HorizontalOptions = LayoutOptions.CenterAndExpand;

                Grid grid = new Grid();
                grid.HorizontalOptions = LayoutOptions.CenterAndExpand;
                // The ten columns have star weights 1,1,3,1,1,1,1,1,1,1, twelve units in all. With
                // nine gaps of 2.0, a grid 318 wide leaves 300 to share: the team-name column gets
                // 75 and each other column 25.
                grid.ColumnSpacing = 2.0;
                // The negative top margin pulls the whole grid 5 units up into the space above it.
                grid.Margin = new Thickness(5.0, -5.0, 5.0, 0.0);
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                // Both rows have fixed heights, 38 and 10, so every row of the table is 48 tall
                // however long its text is.
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(38) });
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(10) });

                // Spans all ten columns and both rows so one bound colour fills the whole row. It
                // is added first so every later child draws on top of it.
                BoxView background = new BoxView();
                Grid.SetColumn(background, 0);
                Grid.SetColumnSpan(background, 10);
                Grid.SetRowSpan(background, 2);
                background.SetBinding(VisualElement.BackgroundColorProperty, "cBgColor");
                grid.Children.Add(background);

                // The marker shares column 0 with the position label. It is added before the
                // label, so the number is drawn over the coloured shape.
                BoxView marker = new BoxView();
                Grid.SetColumn(marker, 0);
                marker.HeightRequest = 15.0;
                marker.WidthRequest = 20.0;
                // A 13 top margin on the 15-tall marker against 17 on the label places the text
                // inside the marker's band.
                marker.Margin = new Thickness(2.0, 13.0, 0.0, 0.0);
                marker.SetBinding(VisualElement.BackgroundColorProperty, "backcolor");
                marker.CornerRadius = new CornerRadius(10);
                grid.Children.Add(marker);

                Label positionLabel = new Label();
                Grid.SetColumn(positionLabel, 0);
                Grid.SetRow(positionLabel, 0);
                // Both the text and its colour come from the bound item, so the position number's
                // colour can change per row alongside the marker colour.
                positionLabel.SetBinding(Label.TextProperty, "position");
                positionLabel.SetBinding(Label.TextColorProperty, "forecolor");
                positionLabel.FontSize = 11.0;
                positionLabel.FontAttributes = FontAttributes.Bold;
                positionLabel.HorizontalTextAlignment = TextAlignment.Center;
                positionLabel.Margin = new Thickness(2.0, 17.0, 0.0, 0.0);
                grid.Children.Add(positionLabel);

                Image crest = new Image();
                Grid.SetColumn(crest, 1);
                Grid.SetRow(crest, 0);
                // A nested path: it reads crestUrl from the item's team property, so the crest
                // follows whatever object team holds when bindings are applied.
                crest.SetBinding(Image.SourceProperty, "team.crestUrl");
                crest.Margin = new Thickness(0.0, 13.0, 0.0, 0.0);
                grid.Children.Add(crest);

                Label teamName = new Label();
                Grid.SetColumn(teamName, 2);
                Grid.SetRow(teamName, 0);
                teamName.SetBinding(Label.TextProperty, "team.name");
                // Unlike the position label, the name and statistics use a fixed black text colour
                // rather than a bound one.
                teamName.TextColor = Color.Black;
                teamName.FontSize = 11.0;
                // NoWrap keeps long team names on one line inside the 3-star column instead of
                // wrapping into the fixed-height row.
                teamName.LineBreakMode = LineBreakMode.NoWrap;
                teamName.FontAttributes = FontAttributes.Bold;
                teamName.Margin = new Thickness(0.0, 17.0, 0.0, 0.0);
                teamName.HorizontalTextAlignment = TextAlignment.Start;
                grid.Children.Add(teamName);

                Label playedGames = new Label();
                Grid.SetColumn(playedGames, 3);
                Grid.SetRow(playedGames, 0);
                playedGames.SetBinding(Label.TextProperty, "playedGames");
                playedGames.TextColor = Color.Black;
                playedGames.FontSize = 11.0;
                playedGames.FontAttributes = FontAttributes.Bold;
                // The numeric columns sit 10 from the top, while the name and position use 17.
                playedGames.Margin = new Thickness(0.0, 10.0, 0.0, 0.0);
                playedGames.HorizontalTextAlignment = TextAlignment.Center;
                grid.Children.Add(playedGames);

                Label won = new Label();
                Grid.SetColumn(won, 4);
                Grid.SetRow(won, 0);
                won.SetBinding(Label.TextProperty, "won");
                won.TextColor = Color.Black;
                won.FontSize = 11.0;
                won.FontAttributes = FontAttributes.Bold;
                won.Margin = new Thickness(0.0, 10.0, 0.0, 0.0);
                won.HorizontalTextAlignment = TextAlignment.Center;
                grid.Children.Add(won);

                Label draw = new Label();
                Grid.SetColumn(draw, 5);
                Grid.SetRow(draw, 0);
                draw.SetBinding(Label.TextProperty, "draw");
                draw.TextColor = Color.Black;
                draw.FontSize = 11.0;
                draw.FontAttributes = FontAttributes.Bold;
                draw.Margin = new Thickness(0.0, 10.0, 0.0, 0.0);
                draw.HorizontalTextAlignment = TextAlignment.Center;
                grid.Children.Add(draw);

                Label lost = new Label();
                Grid.SetColumn(lost, 6);
                Grid.SetRow(lost, 0);
                lost.SetBinding(Label.TextProperty, "lost");
                lost.TextColor = Color.Black;
                lost.FontSize = 11.0;
                lost.FontAttributes = FontAttributes.Bold;
                lost.Margin = new Thickness(0.0, 10.0, 0.0, 0.0);
                lost.HorizontalTextAlignment = TextAlignment.Center;
                grid.Children.Add(lost);

                // Points is built before the goal columns but placed in column 9. Because
                // placement comes from SetColumn, columns 7, 8 and 9 read goals for, goals
                // against, points from left to right.
                Label points = new Label();
                Grid.SetColumn(points, 9);
                Grid.SetRow(points, 0);
                points.SetBinding(Label.TextProperty, "points");
                points.TextColor = Color.Black;
                points.FontSize = 11.0;
                points.FontAttributes = FontAttributes.Bold;
                points.Margin = new Thickness(0.0, 10.0, 0.0, 0.0);
                points.HorizontalTextAlignment = TextAlignment.Center;
                grid.Children.Add(points);

                // This label and goalsAgainst set no HorizontalTextAlignment, so they keep the
                // Label default, while the other numeric cells are centred.
                Label goalsFor = new Label();
                Grid.SetColumn(goalsFor, 7);
                Grid.SetRow(goalsFor, 0);
                goalsFor.SetBinding(Label.TextProperty, "goalsFor");
                goalsFor.TextColor = Color.Black;
                goalsFor.FontSize = 11.0;
                goalsFor.FontAttributes = FontAttributes.Bold;
                goalsFor.Margin = new Thickness(0.0, 10.0, 0.0, 0.0);
                grid.Children.Add(goalsFor);

                Label goalsAgainst = new Label();
                Grid.SetColumn(goalsAgainst, 8);
                Grid.SetRow(goalsAgainst, 0);
                goalsAgainst.SetBinding(Label.TextProperty, "goalsAgainst");
                goalsAgainst.TextColor = Color.Black;
                goalsAgainst.FontSize = 11.0;
                goalsAgainst.FontAttributes = FontAttributes.Bold;
                goalsAgainst.Margin = new Thickness(0.0, 10.0, 0.0, 0.0);
                grid.Children.Add(goalsAgainst);

                // Placed in the 10-tall second row and spanning columns 3 through 9, so the
                // results line up under the statistics columns rather than under the crest and
                // name.
                Grid recentForm = new Grid();
                Grid.SetColumn(recentForm, 3);
                Grid.SetRow(recentForm, 1);
                Grid.SetColumnSpan(recentForm, 7);
                recentForm.HorizontalOptions = LayoutOptions.EndAndExpand;
                recentForm.ColumnSpacing = 5.0;
                // The -15 top margin is larger than the 10-tall row, so the results are pulled up
                // into the lower part of the first row. The 15 right margin keeps them off the
                // row's right edge.
                recentForm.Margin = new Thickness(0.0, -15.0, 15.0, 0.0);
                recentForm.BackgroundColor = Color.Transparent;
                // All six columns use the same 1.66 weight. Only the ratio between weights
                // matters, so each result gets one sixth of the nested grid's width after the 5.0
                // spacing.
                recentForm.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1.66, GridUnitType.Star) });
                recentForm.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1.66, GridUnitType.Star) });
                recentForm.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1.66, GridUnitType.Star) });
                recentForm.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1.66, GridUnitType.Star) });
                recentForm.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1.66, GridUnitType.Star) });
                recentForm.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1.66, GridUnitType.Star) });

                // Read once and shared by all six result labels. The actual value depends on the
                // platform the app runs on.
                double microSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label));

                // Result labels follow one pattern: result_N supplies the text and cBgColorGameN
                // the text colour, and result N goes in column N-1. Adding a seventh result would
                // need a matching binding pair, a column and another column definition.
                Label result1 = new Label();
                Grid.SetColumn(result1, 0);
                Grid.SetRow(result1, 0);
                result1.SetBinding(Label.TextProperty, "result_1");
                result1.SetBinding(Label.TextColorProperty, "cBgColorGame1");
                result1.FontSize = microSize;
                result1.FontAttributes = FontAttributes.Bold;
                result1.Margin = new Thickness(0.0, 0.0, 0.0, 0.0);
                result1.HorizontalTextAlignment = TextAlignment.Center;
                recentForm.Children.Add(result1);

                Label result2 = new Label();
                Grid.SetColumn(result2, 1);
                Grid.SetRow(result2, 0);
                result2.SetBinding(Label.TextProperty, "result_2");
                result2.SetBinding(Label.TextColorProperty, "cBgColorGame2");
                result2.FontSize = microSize;
                result2.FontAttributes = FontAttributes.Bold;
                result2.Margin = new Thickness(0.0, 0.0, 0.0, 0.0);
                result2.HorizontalTextAlignment = TextAlignment.Center;
                recentForm.Children.Add(result2);

                Label result3 = new Label();
                Grid.SetColumn(result3, 2);
                Grid.SetRow(result3, 0);
                result3.SetBinding(Label.TextProperty, "result_3");
                result3.SetBinding(Label.TextColorProperty, "cBgColorGame3");
                result3.FontSize = microSize;
                result3.FontAttributes = FontAttributes.Bold;
                result3.Margin = new Thickness(0.0, 0.0, 0.0, 0.0);
                result3.HorizontalTextAlignment = TextAlignment.Center;
                recentForm.Children.Add(result3);

                Label result4 = new Label();
                Grid.SetColumn(result4, 3);
                Grid.SetRow(result4, 0);
                result4.SetBinding(Label.TextProperty, "result_4");
                result4.SetBinding(Label.TextColorProperty, "cBgColorGame4");
                result4.FontSize = microSize;
                result4.FontAttributes = FontAttributes.Bold;
                result4.Margin = new Thickness(0.0, 0.0, 0.0, 0.0);
                result4.HorizontalTextAlignment = TextAlignment.Center;
                recentForm.Children.Add(result4);

                Label result5 = new Label();
                Grid.SetColumn(result5, 4);
                Grid.SetRow(result5, 0);
                result5.SetBinding(Label.TextProperty, "result_5");
                result5.SetBinding(Label.TextColorProperty, "cBgColorGame5");
                result5.FontSize = microSize;
                result5.FontAttributes = FontAttributes.Bold;
                result5.Margin = new Thickness(0.0, 0.0, 0.0, 0.0);
                result5.HorizontalTextAlignment = TextAlignment.Center;
                recentForm.Children.Add(result5);

                Label result6 = new Label();
                Grid.SetColumn(result6, 5);
                Grid.SetRow(result6, 0);
                result6.SetBinding(Label.TextProperty, "result_6");
                result6.SetBinding(Label.TextColorProperty, "cBgColorGame6");
                result6.FontSize = microSize;
                result6.FontAttributes = FontAttributes.Bold;
                result6.Margin = new Thickness(0.0, 0.0, 0.0, 0.0);
                result6.HorizontalTextAlignment = TextAlignment.Center;
                recentForm.Children.Add(result6);

                // The nested grid is added last, so it draws above the background and any top-row
                // cell it overlaps because of its negative margin.
                grid.Children.Add(recentForm);
                // The grid is wrapped in a centred StackLayout, and that wrapper, not the grid, is
                // what LoadDataTemplate returns.
                layout.Children.Add(grid);
                return layout;
            }
        }
    }
}
