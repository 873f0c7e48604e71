/*
 * Holds the two club ids of the game statistics page and builds, in code, the visual row for each
 * entry of a games list. LoadDataTemplate nests a five-column grid inside a stack inside a
 * single-row outer grid. Each shown value is bound by property name to the row's item: cBgColor,
 * matchday, logoaway, homeTeamName, cFrColor, halftimescore and fultimescore. Each call builds
 * fresh views, so no row shares controls with another.
 */
using SELRIVIA.Common;
using Microcharts;
using SELRIVIA.Pages;
using Newtonsoft.Json;
using System.Net.Http;
using System.Net.Http.Headers;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SkiaSharp;

namespace SELRIVIA.Views
{
    public partial class GameStatistics : ContentPage
    {
        /// <summary>
        /// The two clubs of the game, set by the constructor; the games buttons read them.
        /// </summary>
        int _HomeTeamId;
        int _AwayTeamId;

        /// <summary>
        /// Builds one row of the away club's games list; every value comes from bindings on the
        /// row's item.
        /// </summary>
        private sealed class MatchRowTemplate
        {
            /// <summary>
            /// Returns a new row tree on each call; the object return type fits the
            /// Func&lt;object&gt; that a Xamarin.Forms DataTemplate takes. Both grids use a 20-unit
            /// row, and the outer padding of 5 plus the 2-unit top and bottom margin sit around it.
            /// </summary>
            internal object LoadDataTemplate()
            {
                Grid rowGrid = new Grid
                {
                    Padding = new Thickness(5),
                    Margin = new Thickness(0, 2, 0, 2)
                };
                rowGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
                rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

                StackLayout rowStack = new StackLayout();
                // Row 0 is the outer grid's only row, and its star column gives the inner grid the
                // full row width.
                Grid.SetRow(rowStack, 0);

                Grid matchGrid = new Grid
                {
                    Padding = new Thickness(0),
                    Margin = new Thickness(0)
                };
                matchGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
                // Columns run matchday 25, logo 30, team name taking whatever width remains,
                // half-time score 25 and full-time score 25; if the inner grid is 300 wide, the
                // name column gets 300 - 105 = 195.
                matchGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(25) });
                matchGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(30) });
                matchGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                matchGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(25) });
                matchGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(25) });

                // Added first and spanning all five columns, so it is drawn beneath the labels and
                // colours the whole row from the item's cBgColor.
                BoxView background = new BoxView { CornerRadius = 5 };
                Grid.SetColumn(background, 0);
                Grid.SetColumnSpan(background, 5);
                background.SetBinding(VisualElement.BackgroundColorProperty, "cBgColor");
                matchGrid.Children.Add(background);

                // NoWrap keeps the matchday on one line inside the fixed 20-unit row height.
                Label matchdayLabel = new Label
                {
                    VerticalOptions = LayoutOptions.Center,
                    FontAttributes = FontAttributes.Bold,
                    FontSize = 11,
                    HorizontalTextAlignment = TextAlignment.Center,
                    LineBreakMode = LineBreakMode.NoWrap,
                    HorizontalOptions = LayoutOptions.Center,
                    TextColor = Color.Black
                };
                matchdayLabel.SetBinding(Label.TextProperty, "matchday");
                Grid.SetColumn(matchdayLabel, 0);
                matchGrid.Children.Add(matchdayLabel);

                Image logoImage = new Image();
                logoImage.SetBinding(Image.SourceProperty, "logoaway");
                Grid.SetColumn(logoImage, 1);
                matchGrid.Children.Add(logoImage);

                // No fixed text colour here: it comes from the item's cFrColor, and NoWrap keeps a
                // long name on one line within the star column.
                Label teamLabel = new Label
                {
                    VerticalOptions = LayoutOptions.Center,
                    FontAttributes = FontAttributes.Bold,
                    FontSize = 11,
                    HorizontalTextAlignment = TextAlignment.Start,
                    LineBreakMode = LineBreakMode.NoWrap,
                    HorizontalOptions = LayoutOptions.Start
                };
                teamLabel.SetBinding(Label.TextProperty, "homeTeamName");
                teamLabel.SetBinding(Label.TextColorProperty, "cFrColor");
                Grid.SetColumn(teamLabel, 2);
                matchGrid.Children.Add(teamLabel);

                Label halftimeLabel = new Label
                {
                    VerticalOptions = LayoutOptions.Center,
                    FontAttributes = FontAttributes.Bold,
                    FontSize = 11,
                    HorizontalTextAlignment = TextAlignment.Center,
                    HorizontalOptions = LayoutOptions.Center,
                    TextColor = Color.Black
                };
                halftimeLabel.SetBinding(Label.TextProperty, "halftimescore");
                Grid.SetColumn(halftimeLabel, 3);
                matchGrid.Children.Add(halftimeLabel);

                Label fulltimeLabel = new Label
                {
                    VerticalOptions = LayoutOptions.Center,
                    FontAttributes = FontAttributes.Bold,
                    FontSize = 11,
                    HorizontalTextAlignment = TextAlignment.Center,
                    HorizontalOptions = LayoutOptions.Center,
                    TextColor = Color.Black
                };
                fulltimeLabel.SetBinding(Label.TextProperty, "fultimescore");
                Grid.SetColumn(fulltimeLabel, 4);
                matchGrid.Children.Add(fulltimeLabel);

                // The inner grid goes into the stack and the stack into the outer grid, which is
                // the root returned.
                rowStack.Children.Add(matchGrid);
                rowGrid.Children.Add(rowStack);
                return rowGrid;
            }
        }
    }
}
