namespace SELRIVIA.Views {

	using global::Xamarin.Forms;

	public partial class GameStatistics : global::Xamarin.Forms.ContentPage {
		
		private sealed partial class bv {
		
		/// <summary>
		/// Builds one match row for a list template: outer grid, stack layout, then an inner
		/// five-column grid. Bindings resolve against each row's BindingContext, so every bound
		/// name must exist on the item type or that cell stays empty.
		/// </summary>
		internal object LoadDataTemplate() {
			Grid __ge2 = new Grid();
			StackLayout __sl1 = new StackLayout();
			Grid __ge1 = new Grid();

			__ge2.Padding = new Thickness(5);
			__ge2.Margin = new Thickness(0, 2, 0, 2);
			// Row height is fixed at 20, so text and the logo are clipped to that height; the
			// inner grid uses the same 20 so the two line up.
			RowDefinition __rd1 = new RowDefinition { Height = new GridLength(20) };
			__ge2.RowDefinitions.Add(__rd1);
			ColumnDefinition __cd1 = new ColumnDefinition { Width = GridLength.Star };
			__ge2.ColumnDefinitions.Add(__cd1);

			Grid.SetRow(__sl1, 0);

			__ge1.Padding = new Thickness(0);
			__ge1.Margin = new Thickness(0);
			RowDefinition __rd2 = new RowDefinition { Height = new GridLength(20) };
			__ge1.RowDefinitions.Add(__rd2);
			// Columns total 105 fixed units plus a star column: matchday 25, logo 30, team name
			// takes the rest, half-time 25, full-time 25.
			ColumnDefinition __cd2 = new ColumnDefinition { Width = new GridLength(25) };
			__ge1.ColumnDefinitions.Add(__cd2);
			ColumnDefinition __cd3 = new ColumnDefinition { Width = new GridLength(30) };
			__ge1.ColumnDefinitions.Add(__cd3);
			ColumnDefinition __cd4 = new ColumnDefinition { Width = GridLength.Star };
			__ge1.ColumnDefinitions.Add(__cd4);
			ColumnDefinition __cd5 = new ColumnDefinition { Width = new GridLength(25) };
			__ge1.ColumnDefinitions.Add(__cd5);
			ColumnDefinition __cd6 = new ColumnDefinition { Width = new GridLength(25) };
			__ge1.ColumnDefinitions.Add(__cd6);

			BoxView idBoxView21 = new BoxView();
			
				idBoxView21.CornerRadius = new CornerRadius(5);
			
			{
				
				Grid.SetColumn (idBoxView21, 0);
			}
			
			{
				
				// Spanning all five columns from column 0 puts the rounded background behind every
				// cell. It is added first, so the labels and logo draw on top of it.
				Grid.SetColumnSpan (idBoxView21, 5);
			}
			
			idBoxView21.SetBinding(VisualElement.BackgroundColorProperty, "cBgColor");
			__ge1.Children.Add(idBoxView21);

			Label idLabel21 = new Label();
			
				idLabel21.VerticalOptions = LayoutOptions.Center;
			
			idLabel21.SetBinding(Label.TextProperty, "matchday");
			
				idLabel21.FontAttributes = FontAttributes.Bold;
			
				idLabel21.FontSize = 11;
			
				idLabel21.HorizontalTextAlignment = TextAlignment.Center;
			
				idLabel21.LineBreakMode = LineBreakMode.NoWrap;
			
				idLabel21.HorizontalOptions = LayoutOptions.Center;
			
				idLabel21.SetValue (Grid.ColumnProperty, 0);
			
				idLabel21.TextColor = Color.Black;
			__ge1.Children.Add(idLabel21);

			Image idImage1 = new Image();
			idImage1.SetBinding(Image.SourceProperty, "logoaway");
			
				idImage1.SetValue (Grid.ColumnProperty, 1);
			__ge1.Children.Add(idImage1);

			Label idLabel22 = new Label();
			
				idLabel22.VerticalOptions = LayoutOptions.Center;
			
			idLabel22.SetBinding(Label.TextProperty, "awayTeamName");
			
				idLabel22.FontAttributes = FontAttributes.Bold;
			
				idLabel22.FontSize = 11;
			
				idLabel22.HorizontalTextAlignment = TextAlignment.Start;
			
				// NoWrap keeps long team names on one line so the fixed row height is not
				// exceeded.
				idLabel22.LineBreakMode = LineBreakMode.NoWrap;
			
				idLabel22.HorizontalOptions = LayoutOptions.Start;
			
				idLabel22.SetValue (Grid.ColumnProperty, 2);
			// Only the team name takes its colour from the item; the other labels stay black.
			idLabel22.SetBinding(Label.TextColorProperty, "cFrColor");
			__ge1.Children.Add(idLabel22);

			Label idLabel23 = new Label();
			
				idLabel23.VerticalOptions = LayoutOptions.Center;
			
			idLabel23.SetBinding(Label.TextProperty, "halftimescore");
			
				idLabel23.FontAttributes = FontAttributes.Bold;
			
				idLabel23.FontSize = 11;
			
				idLabel23.HorizontalTextAlignment = TextAlignment.Center;
			
				idLabel23.HorizontalOptions = LayoutOptions.Center;
			
				idLabel23.SetValue (Grid.ColumnProperty, 3);
			
				idLabel23.TextColor = Color.Black;
			__ge1.Children.Add(idLabel23);

			Label idLabel24 = new Label();
			
				idLabel24.VerticalOptions = LayoutOptions.Center;
			
			// The bound name must match the item's property spelling exactly, or the full-time
			// score stays blank.
			idLabel24.SetBinding(Label.TextProperty, "fultimescore");
			
				idLabel24.FontAttributes = FontAttributes.Bold;
			
				idLabel24.FontSize = 11;
			
				idLabel24.HorizontalTextAlignment = TextAlignment.Center;
			
				idLabel24.HorizontalOptions = LayoutOptions.Center;
			
				idLabel24.SetValue (Grid.ColumnProperty, 4);
			
				idLabel24.TextColor = Color.Black;
			__ge1.Children.Add(idLabel24);
			__sl1.Children.Add(__ge1);
			__ge2.Children.Add(__sl1);
			return __ge2;
			}
		}
	}
}
