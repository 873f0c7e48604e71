using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SELRIVIA.Views
{
    public partial class ClassificacaoMLS1 : ContentPage
    {
        private object CreateGameTemplate() => new GamesItemTemplate().LoadDataTemplate();
        private sealed partial class GamesItemTemplate
        {
            /// <summary>
            /// Builds one standings row as a fresh view tree, so each call yields an independent
            /// layout for the list to reuse. All bindings are by property name against the row's
            /// BindingContext; a misspelt or missing name fails silently and leaves that field
            /// blank.
            /// </summary>
            internal object LoadDataTemplate()
            {
                StackLayout layout = new StackLayout();
                layout.HorizontalOptions = LayoutOptions.CenterAndExpand;

                Grid grid = new Grid();
                grid.HorizontalOptions = LayoutOptions.CenterAndExpand;
                grid.ColumnSpacing = 2.0;
                // The negative top margin tightens the vertical gap between consecutive rows in
                // the list.
                grid.Margin = new Thickness(5.0, -5.0, 5.0, 0.0);
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                // The team name column gets 3 star shares out of 12 in total, a quarter of the
                // width; the other nine columns get one share each.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                // Two fixed rows: 38 units for the main figures and 10 units under them; the row
                // background spans both, for a total height of 48.
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(38) });
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(10) });

                // Added first so it is drawn beneath every other child; spanning all 10 columns
                // and both rows gives the whole row its bound background colour.
                BoxView view = new BoxView();
                Grid.SetColumn(view, 0);
                Grid.SetColumnSpan(view, 10);
                Grid.SetRowSpan(view, 2);
                view.SetBinding(VisualElement.BackgroundColorProperty, "cBgColor");
                grid.Children.Add(view);

                // The marker and the position label share column 0 and are added in this order, so
                // the number is drawn on top of the coloured rounded marker.
                BoxView marker = new BoxView();
                Grid.SetColumn(marker, 0);
                marker.HeightRequest = 15.0;
                marker.WidthRequest = 20.0;
                marker.Margin = new Thickness(2.0, 13.0, 0.0, 0.0);
                marker.SetBinding(VisualElement.BackgroundColorProperty, "backcolor");
                marker.CornerRadius = new CornerRadius(10);
                grid.Children.Add(marker);

                Label label = new Label();
                Grid.SetColumn(label, 0);
                Grid.SetRow(label, 0);
                label.SetBinding(Label.TextProperty, "position");
                label.SetBinding(Label.TextColorProperty, "forecolor");
                label.FontSize = 11.0;
                label.FontAttributes = FontAttributes.Bold;
                label.HorizontalTextAlignment = TextAlignment.Center;
                // The 17-unit top inset matches the name label and lines the number up inside the
                // marker, whose top inset is 13 and height 15.
                label.Margin = new Thickness(2.0, 17.0, 0.0, 0.0);
                grid.Children.Add(label);

                Image image = new Image();
                Grid.SetColumn(image, 1);
                Grid.SetRow(image, 0);
                image.SetBinding(Image.SourceProperty, "team.crestUrl");
                image.Margin = new Thickness(0.0, 13.0, 0.0, 0.0);
                grid.Children.Add(image);

                Label label2 = new Label();
                Grid.SetColumn(label2, 2);
                Grid.SetRow(label2, 0);
                label2.SetBinding(Label.TextProperty, "team.name");
                label2.TextColor = Color.Black;
                label2.FontSize = 11.0;
                // NoWrap keeps long team names on one line so the fixed 38-unit row height is
                // never exceeded.
                label2.LineBreakMode = LineBreakMode.NoWrap;
                label2.FontAttributes = FontAttributes.Bold;
                label2.Margin = new Thickness(0.0, 17.0, 0.0, 0.0);
                label2.HorizontalTextAlignment = TextAlignment.Start;
                grid.Children.Add(label2);

                Label label3 = new Label();
                Grid.SetColumn(label3, 3);
                Grid.SetRow(label3, 0);
                label3.SetBinding(Label.TextProperty, "playedGames");
                label3.TextColor = Color.Black;
                label3.FontSize = 11.0;
                label3.FontAttributes = FontAttributes.Bold;
                // The count columns use a 10-unit top inset, placing them higher than the name and
                // position, which use 17.
                label3.Margin = new Thickness(0.0, 10.0, 0.0, 0.0);
                label3.HorizontalTextAlignment = TextAlignment.Center;
                grid.Children.Add(label3);

                Label label4 = new Label();
                Grid.SetColumn(label4, 4);
                Grid.SetRow(label4, 0);
                label4.SetBinding(Label.TextProperty, "won");
                label4.TextColor = Color.Black;
                label4.FontSize = 11.0;
                label4.FontAttributes = FontAttributes.Bold;
                label4.Margin = new Thickness(0.0, 10.0, 0.0, 0.0);
                label4.HorizontalTextAlignment = TextAlignment.Center;
                grid.Children.Add(label4);

                Label label5 = new Label();
                Grid.SetColumn(label5, 5);
                Grid.SetRow(label5, 0);
                label5.SetBinding(Label.TextProperty, "draw");
                label5.TextColor = Color.Black;
                label5.FontSize = 11.0;
                label5.FontAttributes = FontAttributes.Bold;
                label5.Margin = new Thickness(0.0, 10.0, 0.0, 0.0);
                label5.HorizontalTextAlignment = TextAlignment.Center;
                grid.Children.Add(label5);

                Label label6 = new Label();
                Grid.SetColumn(label6, 6);
                Grid.SetRow(label6, 0);
                label6.SetBinding(Label.TextProperty, "lost");
                label6.TextColor = Color.Black;
                label6.FontSize = 11.0;
                label6.FontAttributes = FontAttributes.Bold;
                label6.Margin = new Thickness(0.0, 10.0, 0.0, 0.0);
                label6.HorizontalTextAlignment = TextAlignment.Center;
                grid.Children.Add(label6);

                Label label7 = new Label();
                // Points go in column 9, the last column, even though this label is created before
                // goals for and against; column order on screen comes from SetColumn, not from the
                // order children are added.
                Grid.SetColumn(label7, 9);
                Grid.SetRow(label7, 0);
                label7.SetBinding(Label.TextProperty, "points");
                label7.TextColor = Color.Black;
                label7.FontSize = 11.0;
                label7.FontAttributes = FontAttributes.Bold;
                label7.Margin = new Thickness(0.0, 10.0, 0.0, 0.0);
                label7.HorizontalTextAlignment = TextAlignment.Center;
                grid.Children.Add(label7);

                Label label8 = new Label();
                // Goals for and against fill columns 7 and 8, between losses and points, and keep
                // default alignment, unlike the centred count columns.
                Grid.SetColumn(label8, 7);
                Grid.SetRow(label8, 0);
                label8.SetBinding(Label.TextProperty, "goalsFor");
                label8.TextColor = Color.Black;
                label8.FontSize = 11.0;
                label8.FontAttributes = FontAttributes.Bold;
                label8.Margin = new Thickness(0.0, 10.0, 0.0, 0.0);
                grid.Children.Add(label8);

                Label label9 = new Label();
                Grid.SetColumn(label9, 8);
                Grid.SetRow(label9, 0);
                label9.SetBinding(Label.TextProperty, "goalsAgainst");
                label9.TextColor = Color.Black;
                label9.FontSize = 11.0;
                label9.FontAttributes = FontAttributes.Bold;
                label9.Margin = new Thickness(0.0, 10.0, 0.0, 0.0);
                grid.Children.Add(label9);

                Grid grid2 = new Grid();
                // The strip starts at column 3 and spans 7 columns, so it covers games played
                // through points (columns 3 to 9) and never sits under the crest or team name.
                Grid.SetColumn(grid2, 3);
                Grid.SetRow(grid2, 1);
                Grid.SetColumnSpan(grid2, 7);
                grid2.HorizontalOptions = LayoutOptions.EndAndExpand;
                grid2.ColumnSpacing = 5.0;
                // The negative top margin pulls the results strip up into the 38-unit first row,
                // so the six results sit just under the statistics rather than in the separate
                // 10-unit row alone; changing the row heights means retuning this offset.
                grid2.Margin = new Thickness(0.0, -15.0, 15.0, 0.0);
                grid2.BackgroundColor = Color.Transparent;
                // Six equal star columns, one per recent result; equal weights mean only the ratio
                // matters, so 1.66 behaves the same as 1.
                grid2.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1.66, GridUnitType.Star) });
                grid2.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1.66, GridUnitType.Star) });
                grid2.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1.66, GridUnitType.Star) });
                grid2.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1.66, GridUnitType.Star) });
                grid2.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1.66, GridUnitType.Star) });
                grid2.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1.66, GridUnitType.Star) });

                // Looked up once and shared by all six result labels so they stay the same
                // platform-dependent size.
                double microSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label));

                Label label10 = new Label();
                Grid.SetColumn(label10, 0);
                Grid.SetRow(label10, 0);
                label10.SetBinding(Label.TextProperty, "result_1");
                // Each result has its own text and colour bindings, numbered 1 to 6 in matching
                // pairs; keep the suffixes in step when adding or moving a result.
                label10.SetBinding(Label.TextColorProperty, "cBgColorGame1");
                label10.FontSize = microSize;
                label10.FontAttributes = FontAttributes.Bold;
                label10.Margin = new Thickness(0.0, 0.0, 0.0, 0.0);
                label10.HorizontalTextAlignment = TextAlignment.Center;
                grid2.Children.Add(label10);

                Label label11 = new Label();
                Grid.SetColumn(label11, 1);
                Grid.SetRow(label11, 0);
                label11.SetBinding(Label.TextProperty, "result_2");
                label11.SetBinding(Label.TextColorProperty, "cBgColorGame2");
                label11.FontSize = microSize;
                label11.FontAttributes = FontAttributes.Bold;
                label11.Margin = new Thickness(0.0, 0.0, 0.0, 0.0);
                label11.HorizontalTextAlignment = TextAlignment.Center;
                grid2.Children.Add(label11);

                Label label12 = new Label();
                Grid.SetColumn(label12, 2);
                Grid.SetRow(label12, 0);
                label12.SetBinding(Label.TextProperty, "result_3");
                label12.SetBinding(Label.TextColorProperty, "cBgColorGame3");
                label12.FontSize = microSize;
                label12.FontAttributes = FontAttributes.Bold;
                label12.Margin = new Thickness(0.0, 0.0, 0.0, 0.0);
                label12.HorizontalTextAlignment = TextAlignment.Center;
                grid2.Children.Add(label12);

                Label label13 = new Label();
                Grid.SetColumn(label13, 3);
                Grid.SetRow(label13, 0);
                label13.SetBinding(Label.TextProperty, "result_4");
                label13.SetBinding(Label.TextColorProperty, "cBgColorGame4");
                label13.FontSize = microSize;
                label13.FontAttributes = FontAttributes.Bold;
                label13.Margin = new Thickness(0.0, 0.0, 0.0, 0.0);
                label13.HorizontalTextAlignment = TextAlignment.Center;
                grid2.Children.Add(label13);

                Label label14 = new Label();
                Grid.SetColumn(label14, 4);
                Grid.SetRow(label14, 0);
                label14.SetBinding(Label.TextProperty, "result_5");
                label14.SetBinding(Label.TextColorProperty, "cBgColorGame5");
                label14.FontSize = microSize;
                label14.FontAttributes = FontAttributes.Bold;
                label14.Margin = new Thickness(0.0, 0.0, 0.0, 0.0);
                label14.HorizontalTextAlignment = TextAlignment.Center;
                grid2.Children.Add(label14);

                Label label15 = new Label();
                Grid.SetColumn(label15, 5);
                Grid.SetRow(label15, 0);
                label15.SetBinding(Label.TextProperty, "result_6");
                label15.SetBinding(Label.TextColorProperty, "cBgColorGame6");
                label15.FontSize = microSize;
                label15.FontAttributes = FontAttributes.Bold;
                label15.Margin = new Thickness(0.0, 0.0, 0.0, 0.0);
                label15.HorizontalTextAlignment = TextAlignment.Center;
                grid2.Children.Add(label15);

                grid.Children.Add(grid2);
                layout.Children.Add(grid);
                return layout;
            }
        }
    }
}
