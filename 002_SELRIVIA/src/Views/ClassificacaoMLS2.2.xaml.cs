using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using MarcTron.Plugin.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SELRIVIA.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ClassificacaoMLS2 : ContentPage
    {
        //
        // Internal Properties...
        //
        private Models.ClassificationMLS _X;

        //
        // Page Controls...
        //
        private Grid GGeral;
        private Grid GCabecalho;
        private Button _BtnAll;
        private Button _BtnHome;
        private Button _BtnAway;
        private Button _BtnGames;
        private Grid GJogos;
        private Grid GCabClassifica;
        private Label _GridTeam;
        private Label _GridGames;
        private Label _GridWins;
        private Label _GridDraw;
        private Label _GridLoose;
        private Label _GridGoals;
        private Grid GClassifica;
        private StackLayout _Loading;
        private ActivityIndicator ActivityIndicator1;
        private CollectionView ListViewGames;
        private MTAdView myAds;

        //
        // Binding Collection...
        //
        public List<Grids.ClassificationMLS> items { get; set; } = new List<Grids.ClassificationMLS>();

        //
        // Constructor...
        //
        #region CONSTRUCTOR

        public ClassificacaoMLS2()
        {
            InitializeComponent();

            // Not awaited: the constructor returns and BindingContext is set while the load is
            // still pending, so the list starts empty and is filled later.
            _GetClassification();

            BindingContext = items;
        }

        #endregion

        #region LAYOUT

        /// <summary>
        /// Builds the whole page in code: header buttons in row 0 and the table in row 1, inside a
        /// StackLayout with the banner below.
        /// </summary>
        private void InitializeComponent()
        {
            Color lightGray = Color.FromHex("#F5F5F5");

            GGeral = new Grid();
            GGeral.RowDefinitions.Add(new RowDefinition { Height = new GridLength(45) });
            GGeral.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            GGeral.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            //
            // Header with the filter buttons...
            //
            GCabecalho = new Grid { BackgroundColor = lightGray };
            Grid.SetRow(GCabecalho, 0);
            Grid.SetColumn(GCabecalho, 0);

            Grid headerGrid = new Grid();
            headerGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(60) });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            StackLayout buttonsLayout = new StackLayout
            {
                Margin = new Thickness(0, 5, 0, 0),
                BackgroundColor = Color.White
            };
            Grid.SetRow(buttonsLayout, 0);

            Grid buttonsGrid = new Grid();
            buttonsGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) });
            buttonsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(60) });
            buttonsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(70) });
            buttonsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(70) });
            buttonsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(60) });
            buttonsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            _BtnAll = _CreateFilterButton("TUDO", 0, new Thickness(5, 2, 0, 0), Color.Black, Color.White);
            _BtnAll.Clicked += _BtnAll_Clicked;
            buttonsGrid.Children.Add(_BtnAll);

            _BtnHome = _CreateFilterButton("MANDANTE", 1, new Thickness(0, 2, 0, 0), lightGray, Color.Black);
            _BtnHome.Clicked += _BtnHome_Clicked;
            buttonsGrid.Children.Add(_BtnHome);

            _BtnAway = _CreateFilterButton("VISITANTE", 2, new Thickness(0, 2, 0, 0), lightGray, Color.Black);
            _BtnAway.Clicked += _BtnAway_Clicked;
            buttonsGrid.Children.Add(_BtnAway);

            _BtnGames = _CreateFilterButton("JOGOS", 3, new Thickness(2, 0, 0, 0), lightGray, Color.Black);
            _BtnGames.Clicked += _BtnGames_Clicked;
            buttonsGrid.Children.Add(_BtnGames);

            buttonsLayout.Children.Add(buttonsGrid);
            headerGrid.Children.Add(buttonsLayout);
            GCabecalho.Children.Add(headerGrid);
            GGeral.Children.Add(GCabecalho);

            //
            // Standings table...
            //
            GJogos = new Grid();
            Grid.SetRow(GJogos, 1);
            GJogos.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) });
            GJogos.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            GJogos.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            GCabClassifica = new Grid { Margin = new Thickness(0, 0, 0, 0) };
            GCabClassifica.RowDefinitions.Add(new RowDefinition { Height = new GridLength(37) });
            GCabClassifica.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            GCabClassifica.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            GCabClassifica.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });
            GCabClassifica.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            GCabClassifica.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            GCabClassifica.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            GCabClassifica.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            GCabClassifica.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            GCabClassifica.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            GCabClassifica.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            BoxView headerBackground = new BoxView { BackgroundColor = lightGray };
            Grid.SetRow(headerBackground, 0);
            Grid.SetColumnSpan(headerBackground, 10);
            GCabClassifica.Children.Add(headerBackground);

            GCabClassifica.Children.Add(_CreateHeaderLabel("#", 0, 1, TextAlignment.Start, new Thickness(10, 7, 0, 0)));

            _GridTeam = _CreateHeaderLabel("Equipe", 1, 2, TextAlignment.Start, new Thickness(0, 7, 0, 0));
            GCabClassifica.Children.Add(_GridTeam);

            _GridGames = _CreateHeaderLabel("J", 3, 1, TextAlignment.Center, new Thickness(0, 7, 0, 0));
            GCabClassifica.Children.Add(_GridGames);

            _GridWins = _CreateHeaderLabel("V", 4, 1, TextAlignment.Center, new Thickness(0, 7, 0, 0));
            GCabClassifica.Children.Add(_GridWins);

            _GridDraw = _CreateHeaderLabel("E", 5, 1, TextAlignment.Center, new Thickness(0, 7, 0, 0));
            GCabClassifica.Children.Add(_GridDraw);

            _GridLoose = _CreateHeaderLabel("D", 6, 1, TextAlignment.Center, new Thickness(0, 7, 0, 0));
            GCabClassifica.Children.Add(_GridLoose);

            _GridGoals = _CreateHeaderLabel("Golos", 7, 2, TextAlignment.Start, new Thickness(5, 7, 0, 0));
            GCabClassifica.Children.Add(_GridGoals);

            GCabClassifica.Children.Add(_CreateHeaderLabel("P", 9, 1, TextAlignment.Start, new Thickness(0, 7, 10, 0)));

            GJogos.Children.Add(GCabClassifica);

            GClassifica = new Grid { Margin = new Thickness(0, -10, 0, 0) };
            Grid.SetRow(GClassifica, 1);
            GClassifica.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            GClassifica.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            _Loading = new StackLayout
            {
                IsVisible = false,
                Margin = new Thickness(0, 0, 0, 0)
            };
            Grid.SetRow(_Loading, 0);

            ActivityIndicator1 = new ActivityIndicator
            {
                Color = Color.FromHex("#2196F3"),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };
            ActivityIndicator1.SetBinding(ActivityIndicator.IsRunningProperty, "IsBusy");
            ActivityIndicator1.SetBinding(VisualElement.IsVisibleProperty, "IsBusy");

            _Loading.Children.Add(ActivityIndicator1);
            GClassifica.Children.Add(_Loading);

            ListViewGames = new CollectionView
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                ItemsLayout = LinearItemsLayout.Vertical,
                SelectionMode = SelectionMode.Single
            };
            ListViewGames.SetBinding(ItemsView.ItemsSourceProperty, "Items");
            ListViewGames.SelectionChanged += ListViewGames_SelectionChanged;
            ListViewGames.ItemTemplate = new DataTemplate(new ItemTemplateLoader { root = this }.LoadDataTemplate);

            GClassifica.Children.Add(ListViewGames);
            GJogos.Children.Add(GClassifica);
            GGeral.Children.Add(GJogos);

            //
            // Banner...
            //
            myAds = new MTAdView { HeightRequest = 60 };
            Grid.SetColumnSpan(myAds, 2);

            if (Device.RuntimePlatform == Device.Android)
                myAds.AdsId = "YOUR_ANDROID_AD_UNIT_ID";
            else if (Device.RuntimePlatform == Device.iOS)
                myAds.AdsId = "YOUR_IOS_AD_UNIT_ID";
            else
                myAds.AdsId = null;

            StackLayout root = new StackLayout();
            root.Children.Add(GGeral);
            root.Children.Add(myAds);

            Content = root;
        }

        /// <summary>
        /// Puts a filter button in the given column of the button grid; columns 0 to 3 hold the
        /// four filters.
        /// </summary>
        private Button _CreateFilterButton(string text, int column, Thickness margin, Color background, Color textColor)
        {
            Button button = new Button
            {
                CornerRadius = 10,
                Text = text,
                FontAttributes = FontAttributes.Bold,
                FontSize = 8,
                Margin = margin,
                BackgroundColor = background,
                TextColor = textColor
            };

            Grid.SetColumn(button, column);

            return button;
        }

        /// <summary>
        /// Header labels share the ten-column layout: column 2 is taken by the team label's span of
        /// 2, and goals span columns 7 and 8.
        /// </summary>
        private Label _CreateHeaderLabel(string text, int column, int columnSpan, TextAlignment alignment, Thickness margin)
        {
            Label label = new Label
            {
                Text = text,
                TextColor = Color.Black,
                FontSize = 12,
                FontAttributes = FontAttributes.Bold,
                HorizontalTextAlignment = alignment,
                Margin = margin
            };

            Grid.SetColumn(label, column);

            if (columnSpan > 1)
                Grid.SetColumnSpan(label, columnSpan);

            return label;
        }

        #endregion

        #region FUNCTIONS

        private async Task _GetClassification()
        {
            // Short pause before the request; _CreateGrid waits another 500 ms, so the first rows
            // appear no sooner than about one second after the page is built.
            await Task.Delay(500);

            try
            {
                // Parameter index 0 is the same one every filter button uses, so all four views
                // load the same data.
                string urlClassification = Services.RestApiService.For().GetParameter(0);

                _X = await Services.RestApiService.For().GetJson<Models.ClassificationMLS>(urlClassification);

                _CreateGrid();
            }
            catch (Exception E)
            {
                // A failed request or parse is only logged; the page stays without rows.
                await Services.LogService.SendLog(E.StackTrace.ToString(), "ClassificacaoMLS2/GetClassification");
            }
        }

        private async Task _CreateGrid()
        {
            await Task.Delay(500);

            int TotalTeam = 0;

            // Throws if result is null; this runs unawaited from the try in _GetClassification, so
            // the catch there never sees it.
            int TotalItems = _X.result.Count;

            // Each service row becomes one display row with every value turned into text; an empty
            // result leaves the list empty but still hides the loading panel.
            while (TotalItems > TotalTeam)
            {
                Grids.ClassificationMLS f = new Grids.ClassificationMLS
                {
                    J = _X.result[TotalTeam].G.ToString(),
                    Team = _X.result[TotalTeam].team,
                    I = _X.result[TotalTeam].W.ToString(),
                    E = _X.result[TotalTeam].D.ToString(),
                    P = _X.result[TotalTeam].points.ToString(),
                    Gf = _X.result[TotalTeam].GF.ToString(),
                    Gs = _X.result[TotalTeam].GA.ToString(),
                    Pos = _X.result[TotalTeam].position.ToString()
                };

                items.Add(f);

                TotalTeam = TotalTeam + 1;
            }

            // Re-assigning the same List instance is how the view picks up rows added after
            // binding, since a plain List raises no change notification.
            ListViewGames.ItemsSource = items;

            // Hiding the loading panel here means it only goes away once rows have been built.
            _Loading.IsVisible = false;
            _Loading.IsEnabled = false;
        }

        #endregion

        #region EVENTS

        /// <summary>
        /// Each filter handler marks its own button black with white text and resets the other
        /// three to white with black text, then reloads.
        /// </summary>
        private async void _BtnAll_Clicked(object sender, EventArgs e)
        {
            _BtnAll.BackgroundColor = Color.Black;
            _BtnAll.TextColor = Color.White;

            _BtnHome.BackgroundColor = Color.White;
            _BtnHome.TextColor = Color.Black;

            _BtnAway.BackgroundColor = Color.White;
            _BtnAway.TextColor = Color.Black;

            _BtnGames.BackgroundColor = Color.White;
            _BtnGames.TextColor = Color.Black;

            string urlClassification = Services.RestApiService.For().GetParameter(0);

            _X = await Services.RestApiService.For().GetJson<Models.ClassificationMLS>(urlClassification);

            // Clearing and re-assigning before _CreateGrid refills the list stops the new rows
            // being appended after the old ones.
            items.Clear();

            ListViewGames.ItemsSource = items;

            // Not awaited, and this handler has no try/catch, so an exception from the request
            // above goes unhandled from an async void.
            _CreateGrid();
        }

        private async void _BtnHome_Clicked(object sender, EventArgs e)
        {
            _BtnAll.BackgroundColor = Color.White;
            _BtnAll.TextColor = Color.Black;

            _BtnHome.BackgroundColor = Color.Black;
            _BtnHome.TextColor = Color.White;

            _BtnAway.BackgroundColor = Color.White;
            _BtnAway.TextColor = Color.Black;

            _BtnGames.BackgroundColor = Color.White;
            _BtnGames.TextColor = Color.Black;

            string plyClassification = Services.RestApiService.For().GetParameter(0);

            _X = await Services.RestApiService.For().GetJson<Models.ClassificationMLS>(plyClassification);

            items.Clear();

            ListViewGames.ItemsSource = items;

            _CreateGrid();
        }

        private async void _BtnAway_Clicked(object sender, EventArgs e)
        {
            _BtnAll.BackgroundColor = Color.White;
            _BtnAll.TextColor = Color.Black;

            _BtnHome.BackgroundColor = Color.White;
            _BtnHome.TextColor = Color.Black;

            _BtnAway.BackgroundColor = Color.Black;
            _BtnAway.TextColor = Color.White;

            _BtnGames.BackgroundColor = Color.White;
            _BtnGames.TextColor = Color.Black;

            string visClassification = Services.RestApiService.For().GetParameter(0);

            _X = await Services.RestApiService.For().GetJson<Models.ClassificationMLS>(visClassification);

            items.Clear();

            ListViewGames.ItemsSource = items;

            _CreateGrid();
        }

        private async void _BtnGames_Clicked(object sender, EventArgs e)
        {
            _BtnAll.BackgroundColor = Color.White;
            _BtnAll.TextColor = Color.Black;

            _BtnHome.BackgroundColor = Color.White;
            _BtnHome.TextColor = Color.Black;

            _BtnAway.BackgroundColor = Color.White;
            _BtnAway.TextColor = Color.Black;

            _BtnGames.BackgroundColor = Color.Black;
            _BtnGames.TextColor = Color.White;

            string jogosClassification = Services.RestApiService.For().GetParameter(0);

            _X = await Services.RestApiService.For().GetJson<Models.ClassificationMLS>(jogosClassification);

            items.Clear();

            ListViewGames.ItemsSource = items;

            _CreateGrid();
        }

        private void ListViewGames_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Clearing the selection right away keeps rows from staying highlighted while
            // SelectionMode stays Single.
            ListViewGames.SelectedItem = null;
        }
        #endregion
    }
}
