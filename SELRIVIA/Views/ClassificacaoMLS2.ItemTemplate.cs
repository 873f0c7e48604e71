/*
 * Builds the row layout for a league standings list as a DataTemplate whose factory returns a
 * StackLayout holding a ten-column, two-row grid. The top row holds a round marker, the position,
 * the crest, the team name and seven stat labels, all over a full-width background; the bottom row
 * holds a nested grid of six recent-result labels. Every view is bound by property path to the
 * item's binding context, so each factory call yields a fresh, unfilled set of views. The nested
 * ItemTemplateLoader produces one row's content by building the template and calling CreateContent
 * on it.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SELRIVIA.Models;
using Xamarin.Essentials;

namespace SELRIVIA.Views
{
	public partial class ClassificacaoMLS2 : ContentPage
	{
		/// <summary>
		/// Each LoadDataTemplate call builds a new DataTemplate before creating content, so no
		/// template instance is shared between calls.
		/// </summary>
		private class ItemTemplateLoader { internal ClassificacaoMLS2 root; internal object LoadDataTemplate() => CreateClassificacaoTemplate().CreateContent(); }
		static DataTemplate CreateClassificacaoTemplate()
		{
			return new DataTemplate(() =>
			{
				var layout = new StackLayout { HorizontalOptions = LayoutOptions.CenterAndExpand };

				var grid = new Grid
				{
					HorizontalOptions = LayoutOptions.CenterAndExpand,
					ColumnSpacing = 2,
					Margin = new Thickness(5, -5, 5, 0)
				};
				// The star widths sum to 12, so the team-name column gets 3/12, a quarter of the
				// width, and every other column gets 1/12.
				foreach (var width in new[] { 1d, 1d, 3d, 1d, 1d, 1d, 1d, 1d, 1d, 1d })
					grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(width, GridUnitType.Star) });
				// Row 0, 38 units high, holds the name and stats; row 1, 10 units high, holds the
				// results strip.
				grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(38) });
				grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(10) });

				// Added first so it draws beneath the later children, spanning all ten columns and
				// both rows to tint the whole entry.
				var background = new BoxView();
				Grid.SetColumn(background, 0);
				Grid.SetColumnSpan(background, 10);
				Grid.SetRowSpan(background, 2);
				background.SetBinding(VisualElement.BackgroundColorProperty, "cBgColor");
				grid.Children.Add(background);

				var marker = new BoxView
				{
					HeightRequest = 15,
					WidthRequest = 20,
					Margin = new Thickness(2, 13, 0, 0),
					CornerRadius = new CornerRadius(10)
				};
				// The marker and the position label share column 0, and the label is added later,
				// so its text draws over the rounded marker.
				Grid.SetColumn(marker, 0);
				marker.SetBinding(VisualElement.BackgroundColorProperty, "backcolor");
				grid.Children.Add(marker);

				var position = new Label
				{
					FontSize = 11,
					FontAttributes = FontAttributes.Bold,
					HorizontalTextAlignment = TextAlignment.Center,
					Margin = new Thickness(2, 17, 0, 0)
				};
				Grid.SetColumn(position, 0);
				Grid.SetRow(position, 0);
				position.SetBinding(Label.TextProperty, "position");
				position.SetBinding(Label.TextColorProperty, "forecolor");
				grid.Children.Add(position);

				var crest = new Image { Margin = new Thickness(0, 13, 0, 0) };
				Grid.SetColumn(crest, 1);
				Grid.SetRow(crest, 0);
				crest.SetBinding(Image.SourceProperty, "team.crestUrl");
				grid.Children.Add(crest);

				var name = new Label
				{
					TextColor = Color.Black,
					FontSize = 11,
					LineBreakMode = LineBreakMode.NoWrap,
					FontAttributes = FontAttributes.Bold,
					Margin = new Thickness(0, 17, 0, 0),
					HorizontalTextAlignment = TextAlignment.Start
				};
				Grid.SetColumn(name, 2);
				Grid.SetRow(name, 0);
				name.SetBinding(Label.TextProperty, "team.name");
				grid.Children.Add(name);

				// Local helper for the stat cells; only the centered flag differs between calls,
				// and when false the label keeps its default start alignment.
				Label StatLabel(string path, int column, bool centered)
				{
					var label = new Label
					{
						TextColor = Color.Black,
						FontSize = 11,
						FontAttributes = FontAttributes.Bold,
						Margin = new Thickness(0, 10, 0, 0)
					};
					if (centered)
						label.HorizontalTextAlignment = TextAlignment.Center;
					Grid.SetColumn(label, column);
					Grid.SetRow(label, 0);
					label.SetBinding(Label.TextProperty, path);
					return label;
				}

				grid.Children.Add(StatLabel("playedGames", 3, true));
				grid.Children.Add(StatLabel("won", 4, true));
				grid.Children.Add(StatLabel("draw", 5, true));
				grid.Children.Add(StatLabel("lost", 6, true));
				// Points is added before the goal columns but lands in column 9, since placement
				// comes only from the column passed in, not from add order.
				grid.Children.Add(StatLabel("points", 9, true));
				grid.Children.Add(StatLabel("goalsFor", 7, false));
				grid.Children.Add(StatLabel("goalsAgainst", 8, false));

				var results = new Grid
				{
					HorizontalOptions = LayoutOptions.EndAndExpand,
					ColumnSpacing = 5,
					Margin = new Thickness(0, -15, 15, 0),
					BackgroundColor = Color.Transparent
				};
				// Spans columns 3 to 9, sitting under the stat columns; the negative top margin
				// pulls it up toward the stats row.
				Grid.SetColumn(results, 3);
				Grid.SetRow(results, 1);
				Grid.SetColumnSpan(results, 7);
				// The six star weights are equal, so 1.66 only fixes the ratio and each result
				// gets one sixth of the strip.
				for (int i = 0; i < 6; i++)
					results.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1.66, GridUnitType.Star) });

				for (int i = 1; i <= 6; i++)
				{
					var result = new Label
					{
						FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label)),
						FontAttributes = FontAttributes.Bold,
						Margin = new Thickness(0),
						HorizontalTextAlignment = TextAlignment.Center
					};
					// The loop counts from 1 to match the numbered result_ and cBgColorGame paths,
					// so the column is i - 1; for example, i = 3 binds result_3 in column 2.
					Grid.SetColumn(result, i - 1);
					Grid.SetRow(result, 0);
					result.SetBinding(Label.TextProperty, "result_" + i);
					result.SetBinding(Label.TextColorProperty, "cBgColorGame" + i);
					results.Children.Add(result);
				}

				grid.Children.Add(results);
				layout.Children.Add(grid);
				return layout;
			});
		}
	}
}
