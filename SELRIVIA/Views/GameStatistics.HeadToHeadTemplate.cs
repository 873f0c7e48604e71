/*
 * Builds the row view for a list of head-to-head matches as a shared static DataTemplate whose
 * factory creates one nested grid of labels, logos and a background box for each item. Every
 * control takes its text, image or colour by binding path from the row's binding context, so the
 * item's properties decide both the content and the colours. The result is an outer padded grid
 * holding a stack, which holds a one-row, seven-column grid.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SkiaSharp;
using Microcharts;
using Microcharts.Forms;
using System.Drawing;
using SELRIVIA.Models;
using MarcTron.Plugin;
using MarcTron.Plugin.Controls;
using Xamarin.Essentials;

namespace SELRIVIA.Views
{
    public partial class GameStatistics : ContentPage
    {
        /// <summary>
        /// The template calls CreateMatchRow each time a row view is needed, so each row gets its
        /// own controls even though this one static template is shared by every instance of the
        /// page.
        /// </summary>
        private static readonly DataTemplate HeadToHeadTemplate = new DataTemplate(CreateMatchRow);

        /// <summary>
        /// Returns object to match the factory delegate that DataTemplate takes; the value is
        /// always the outer grid.
        /// </summary>
        private static object CreateMatchRow()
        {
            var outerGrid = new Grid
            {
                Padding = new Thickness(5),
                Margin = new Thickness(0, 2, 0, 2)
            };
            // The 20-unit row matches the inner grid's single row, and the 5-unit padding adds to
            // it, giving each entry a fixed height.
            outerGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
            outerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var stack = new StackLayout();
            Grid.SetRow(stack, 0);

            var grid = new Grid
            {
                Padding = new Thickness(0),
                Margin = new Thickness(0)
            };
            // Column plan: 0 date, 1 home name, 2 home logo, 3 away logo, 4 away name, 5 half-time
            // score, 6 full-time score.
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50) });
            // The two star columns split whatever width the fixed 150 units leave. Leaving spacing
            // aside, a 390-unit row gives each name column (390 - 150) / 2 = 120.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(25) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(25) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(25) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(25) });

            // The box is added before the other children, so the grid draws it beneath them.
            var background = new BoxView { CornerRadius = new CornerRadius(5) };
            Grid.SetColumn(background, 0);
            // Spans columns 0 to 4 only, so the two score columns keep no bound background; the
            // score labels therefore use fixed black text instead of cFrColor.
            Grid.SetColumnSpan(background, 5);
            background.SetBinding(VisualElement.BackgroundColorProperty, "cBgColor");
            grid.Children.Add(background);

            var dateLabel = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                FontAttributes = FontAttributes.Bold,
                FontSize = 11,
                HorizontalTextAlignment = TextAlignment.Center,
                LineBreakMode = LineBreakMode.NoWrap,
                HorizontalOptions = LayoutOptions.Center
            };
            // The date's text colour comes from cFrColor, the same item that supplies cBgColor, so
            // each item chooses its own text and background pair.
            dateLabel.SetBinding(Label.TextProperty, "_date");
            Grid.SetColumn(dateLabel, 0);
            dateLabel.SetBinding(Label.TextColorProperty, "cFrColor");
            grid.Children.Add(dateLabel);

            // Each logo sits beside its own team's name: logohome in column 2, right after the
            // home name, and logoaway in column 3, right before the away name.
            var awayLogo = new Xamarin.Forms.Image();
            awayLogo.SetBinding(Xamarin.Forms.Image.SourceProperty, "logoaway");
            Grid.SetColumn(awayLogo, 3);
            grid.Children.Add(awayLogo);

            var homeLabel = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                FontAttributes = FontAttributes.Bold,
                FontSize = 11,
                HorizontalTextAlignment = TextAlignment.Start,
                LineBreakMode = LineBreakMode.NoWrap,
                HorizontalOptions = LayoutOptions.Start
            };
            // NoWrap keeps a long name on a single line, so the name cannot push the row past its
            // fixed height.
            homeLabel.SetBinding(Label.TextProperty, "homeTeamName");
            Grid.SetColumn(homeLabel, 1);
            // The home and away names take their colours from separate paths, corcasa and corfora,
            // so each team can be coloured on its own.
            homeLabel.SetBinding(Label.TextColorProperty, "corcasa");
            grid.Children.Add(homeLabel);

            var homeLogo = new Xamarin.Forms.Image();
            homeLogo.SetBinding(Xamarin.Forms.Image.SourceProperty, "logohome");
            Grid.SetColumn(homeLogo, 2);
            grid.Children.Add(homeLogo);

            var awayLabel = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                FontAttributes = FontAttributes.Bold,
                FontSize = 11,
                HorizontalTextAlignment = TextAlignment.Start,
                LineBreakMode = LineBreakMode.NoWrap,
                HorizontalOptions = LayoutOptions.Start
            };
            awayLabel.SetBinding(Label.TextProperty, "awayTeamName");
            Grid.SetColumn(awayLabel, 4);
            awayLabel.SetBinding(Label.TextColorProperty, "corfora");
            grid.Children.Add(awayLabel);

            var halfTimeLabel = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                FontAttributes = FontAttributes.Bold,
                FontSize = 11,
                HorizontalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.Center,
                TextColor = Xamarin.Forms.Color.Black
            };
            // The two score paths are used exactly as spelled; the binding looks each one up by
            // this string on the item.
            halfTimeLabel.SetBinding(Label.TextProperty, "halftimescore");
            Grid.SetColumn(halfTimeLabel, 5);
            grid.Children.Add(halfTimeLabel);

            var fullTimeLabel = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                FontAttributes = FontAttributes.Bold,
                FontSize = 11,
                HorizontalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.Center,
                TextColor = Xamarin.Forms.Color.Black
            };
            fullTimeLabel.SetBinding(Label.TextProperty, "fultimescore");
            Grid.SetColumn(fullTimeLabel, 6);
            grid.Children.Add(fullTimeLabel);

            // The inner grid is nested in the stack, and the stack in the outer grid, which
            // supplies the padding and the vertical margin between rows.
            stack.Children.Add(grid);
            outerGrid.Children.Add(stack);
            return outerGrid;
        }
    }
}
