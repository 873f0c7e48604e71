/*
 * Builds, in code, the visual tree for one row of a list of away-side match results: an outer
 * padded grid holds a stack, which holds a five-column match grid. Each call to LoadDataTemplate
 * creates fresh views, so every row gets its own instances. All shown values come from bindings
 * resolved against the row's binding context. A rounded background box sits beneath the labels and
 * image, and its color and the team name's text color are bound per row.
 */
namespace SELRIVIA.Views {

	using global::Xamarin.Forms;

	public partial class GameStatistics : global::Xamarin.Forms.ContentPage {
		
		private sealed partial class HomeGamesTemplate {
		
		/// <summary>
		/// Returns the root Grid typed as object, ready to serve as the content of one templated
		/// row.
		/// </summary>
		internal object LoadDataTemplate() {
			Grid rowGrid = new Grid();
			StackLayout rowStack = new StackLayout();
			Grid matchGrid = new Grid();

			rowGrid.Padding = new Thickness(5);
			rowGrid.Margin = new Thickness(0, 2, 0, 2);
			// The single 20-unit row plus 5 units of padding on each side makes each row 30 high,
			// with 2 more above and below from the margin.
			RowDefinition rowGridRow = new RowDefinition { Height = new GridLength(20) };
			rowGrid.RowDefinitions.Add(rowGridRow);
			ColumnDefinition rowGridColumn = new ColumnDefinition { Width = GridLength.Star };
			rowGrid.ColumnDefinitions.Add(rowGridColumn);

			Grid.SetRow(rowStack, 0);

			matchGrid.Padding = new Thickness(0);
			matchGrid.Margin = new Thickness(0);
			RowDefinition matchGridRow = new RowDefinition { Height = new GridLength(20) };
			matchGrid.RowDefinitions.Add(matchGridRow);
			// The fixed widths total 25 + 30 + 25 + 25 = 105, and the star team column takes the
			// rest: on a 360-wide row, padding leaves 350, so the team name gets 245.
			ColumnDefinition matchdayColumn = new ColumnDefinition { Width = new GridLength(25) };
			matchGrid.ColumnDefinitions.Add(matchdayColumn);
			ColumnDefinition logoColumn = new ColumnDefinition { Width = new GridLength(30) };
			matchGrid.ColumnDefinitions.Add(logoColumn);
			ColumnDefinition teamColumn = new ColumnDefinition { Width = GridLength.Star };
			matchGrid.ColumnDefinitions.Add(teamColumn);
			ColumnDefinition halftimeColumn = new ColumnDefinition { Width = new GridLength(25) };
			matchGrid.ColumnDefinitions.Add(halftimeColumn);
			ColumnDefinition fulltimeColumn = new ColumnDefinition { Width = new GridLength(25) };
			matchGrid.ColumnDefinitions.Add(fulltimeColumn);

			BoxView background = new BoxView();
			
				background.CornerRadius = new CornerRadius(5);
			
			{
				
				Grid.SetColumn (background, 0);
			}
			
			{
				
				// Starting at column 0 and spanning all five columns makes the box fill the whole
				// match row behind the other cells.
				Grid.SetColumnSpan (background, 5);
			}
			
			background.SetBinding(VisualElement.BackgroundColorProperty, "cBgColor");
			// The box is added first, so the labels and image added after it are drawn on top.
			matchGrid.Children.Add(background);

			Label matchdayLabel = new Label();
			
				matchdayLabel.VerticalOptions = LayoutOptions.Center;
			
			matchdayLabel.SetBinding(Label.TextProperty, "matchday");
			
				matchdayLabel.FontAttributes = FontAttributes.Bold;
			
				matchdayLabel.FontSize = 11;
			
				matchdayLabel.HorizontalTextAlignment = TextAlignment.Center;
			
				matchdayLabel.LineBreakMode = LineBreakMode.NoWrap;
			
				matchdayLabel.HorizontalOptions = LayoutOptions.Center;
			
				matchdayLabel.SetValue (Grid.ColumnProperty, 0);
			
				matchdayLabel.TextColor = Color.Black;
			matchGrid.Children.Add(matchdayLabel);

			Image logoImage = new Image();
			// The image source comes from the logoaway property and is shown in the 30-wide column
			// 1.
			logoImage.SetBinding(Image.SourceProperty, "logoaway");
			
				logoImage.SetValue (Grid.ColumnProperty, 1);
			matchGrid.Children.Add(logoImage);

			Label teamLabel = new Label();
			
				teamLabel.VerticalOptions = LayoutOptions.Center;
			
			teamLabel.SetBinding(Label.TextProperty, "awayTeamName");
			
				teamLabel.FontAttributes = FontAttributes.Bold;
			
				teamLabel.FontSize = 11;
			
				teamLabel.HorizontalTextAlignment = TextAlignment.Start;
			
				teamLabel.LineBreakMode = LineBreakMode.NoWrap;
			
				teamLabel.HorizontalOptions = LayoutOptions.Start;
			
				teamLabel.SetValue (Grid.ColumnProperty, 2);
			// The other labels use fixed black, but the team name's color comes from cFrColor, so
			// it can vary per row along with the bound background.
			teamLabel.SetBinding(Label.TextColorProperty, "cFrColor");
			matchGrid.Children.Add(teamLabel);

			Label halftimeLabel = new Label();
			
				halftimeLabel.VerticalOptions = LayoutOptions.Center;
			
			halftimeLabel.SetBinding(Label.TextProperty, "halftimescore");
			
				halftimeLabel.FontAttributes = FontAttributes.Bold;
			
				halftimeLabel.FontSize = 11;
			
				halftimeLabel.HorizontalTextAlignment = TextAlignment.Center;
			
				halftimeLabel.HorizontalOptions = LayoutOptions.Center;
			
				halftimeLabel.SetValue (Grid.ColumnProperty, 3);
			
				halftimeLabel.TextColor = Color.Black;
			matchGrid.Children.Add(halftimeLabel);

			Label fulltimeLabel = new Label();
			
				fulltimeLabel.VerticalOptions = LayoutOptions.Center;
			
			// The binding uses the name fultimescore as written, so the row object needs a
			// property with exactly this name for the score to appear.
			fulltimeLabel.SetBinding(Label.TextProperty, "fultimescore");
			
				fulltimeLabel.FontAttributes = FontAttributes.Bold;
			
				fulltimeLabel.FontSize = 11;
			
				fulltimeLabel.HorizontalTextAlignment = TextAlignment.Center;
			
				fulltimeLabel.HorizontalOptions = LayoutOptions.Center;
			
				fulltimeLabel.SetValue (Grid.ColumnProperty, 4);
			
				fulltimeLabel.TextColor = Color.Black;
			matchGrid.Children.Add(fulltimeLabel);
			// The match grid sits inside the stack, which sits in the outer grid's only row and
			// column.
			rowStack.Children.Add(matchGrid);
			rowGrid.Children.Add(rowStack);
			return rowGrid;
			}
		}
	}
}
