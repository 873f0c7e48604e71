/*
 * Builds the standings page in code: four filter buttons in a header row, then a table header over
 * a bound games list, then an ad banner at the bottom. The buttons and list selection are wired to
 * the class's handlers. The list binds to "Items" and the spinner to "IsBusy" on the binding
 * context.
 */
using System;
using MarcTron.Plugin.Controls;
using SELRIVIA.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SELRIVIA.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ClassificacaoMLS1 : ContentPage
    {
        /// <summary>
        /// Shared by the inactive filter buttons and the table header background, so both keep the
        /// same tint.
        /// </summary>
        private static readonly Color LightGray = Color.FromHex("#F5F5F5");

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

        /// <summary>
        /// The table header has 10 columns (1, 1, 3, then seven of 1 star). The background spans
        /// all 10, and "Golos" spans 7–8, which puts "P" in column 9.
        /// </summary>
        private void InitializeComponent()
        {
            var root = new StackLayout();

            GGeral = new Grid();
            GGeral.RowDefinitions.Add(new RowDefinition { Height = new GridLength(45) });
            GGeral.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            GGeral.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            GCabecalho = new Grid { BackgroundColor = LightGray };
            Grid.SetRow(GCabecalho, 0);
            Grid.SetColumn(GCabecalho, 0);

            var headerGrid = new Grid();
            headerGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(60) });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var buttonsStack = new StackLayout
            {
                Margin = new Thickness(0, 5, 0, 0),
                BackgroundColor = Color.White
            };
            Grid.SetRow(buttonsStack, 0);

            var buttonsGrid = new Grid();
            buttonsGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) });
            buttonsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(60) });
            buttonsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(70) });
            buttonsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(70) });
            buttonsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(60) });
            buttonsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            _BtnAll = CreateFilterButton("TUDO", 0, new Thickness(5, 2, 0, 0), Color.Black, Color.White);
            _BtnAll.Clicked += _BtnAll_Clicked;
            buttonsGrid.Children.Add(_BtnAll);

            _BtnHome = CreateFilterButton("MANDANTE", 1, new Thickness(0, 2, 0, 0), LightGray, Color.Black);
            _BtnHome.Clicked += _BtnHome_Clicked;
            buttonsGrid.Children.Add(_BtnHome);

            _BtnAway = CreateFilterButton("VISITANTE", 2, new Thickness(0, 2, 0, 0), LightGray, Color.Black);
            _BtnAway.Clicked += _BtnAway_Clicked;
            buttonsGrid.Children.Add(_BtnAway);

            _BtnGames = CreateFilterButton("JOGOS", 3, new Thickness(2, 0, 0, 0), LightGray, Color.Black);
            _BtnGames.Clicked += _BtnGames_Clicked;
            buttonsGrid.Children.Add(_BtnGames);

            buttonsStack.Children.Add(buttonsGrid);
            headerGrid.Children.Add(buttonsStack);
            GCabecalho.Children.Add(headerGrid);
            GGeral.Children.Add(GCabecalho);

            GJogos = new Grid();
            Grid.SetRow(GJogos, 1);
            GJogos.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) });
            GJogos.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            GJogos.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            GCabClassifica = new Grid { Margin = new Thickness(0) };
            GCabClassifica.RowDefinitions.Add(new RowDefinition { Height = new GridLength(37) });
            GCabClassifica.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            GCabClassifica.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            GCabClassifica.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });
            for (int i = 0; i < 7; i++)
            {
                GCabClassifica.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            }

            var headerBackground = new BoxView { BackgroundColor = LightGray };
            Grid.SetRow(headerBackground, 0);
            Grid.SetColumnSpan(headerBackground, 10);
            GCabClassifica.Children.Add(headerBackground);

            GCabClassifica.Children.Add(CreateHeaderLabel("#", 0, 1, TextAlignment.Start, new Thickness(10, 7, 0, 0)));

            _GridTeam = CreateHeaderLabel("Equipe", 1, 2, TextAlignment.Start, new Thickness(0, 7, 0, 0));
            GCabClassifica.Children.Add(_GridTeam);

            _GridGames = CreateHeaderLabel("J", 3, 1, TextAlignment.Center, new Thickness(0, 7, 0, 0));
            GCabClassifica.Children.Add(_GridGames);

            _GridWins = CreateHeaderLabel("V", 4, 1, TextAlignment.Center, new Thickness(0, 7, 0, 0));
            GCabClassifica.Children.Add(_GridWins);

            _GridDraw = CreateHeaderLabel("E", 5, 1, TextAlignment.Center, new Thickness(0, 7, 0, 0));
            GCabClassifica.Children.Add(_GridDraw);

            _GridLoose = CreateHeaderLabel("D", 6, 1, TextAlignment.Center, new Thickness(0, 7, 0, 0));
            GCabClassifica.Children.Add(_GridLoose);

            _GridGoals = CreateHeaderLabel("Golos", 7, 2, TextAlignment.Start, new Thickness(5, 7, 0, 0));
            GCabClassifica.Children.Add(_GridGoals);

            GCabClassifica.Children.Add(CreateHeaderLabel("P", 9, 1, TextAlignment.Start, new Thickness(0, 7, 10, 0)));

            GJogos.Children.Add(GCabClassifica);

            GClassifica = new Grid { Margin = new Thickness(0, -10, 0, 0) };
            Grid.SetRow(GClassifica, 1);
            GClassifica.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            GClassifica.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            _Loading = new StackLayout
            {
                IsVisible = false,
                Margin = new Thickness(0)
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
            ListViewGames.ItemTemplate = new DataTemplate(CreateGameTemplate);
            GClassifica.Children.Add(ListViewGames);

            GJogos.Children.Add(GClassifica);
            GGeral.Children.Add(GJogos);
            root.Children.Add(GGeral);

            myAds = new MTAdView { HeightRequest = 60 };
            Grid.SetColumnSpan(myAds, 2);
            string adsId = null;
            if (Device.RuntimePlatform == Device.Android)
            {
                adsId = "ca-app-pub-0000000000000000/ANDROID_AD_UNIT_ID";
            }
            else if (Device.RuntimePlatform == Device.iOS)
            {
                adsId = "ca-app-pub-0000000000000000/IOS_AD_UNIT_ID";
            }
            myAds.AdsId = adsId;
            root.Children.Add(myAds);

            Content = root;
        }

        /// <summary>
        /// Only "TUDO" is created black with white text, so it starts out looking selected.
        /// </summary>
        private static Button CreateFilterButton(string text, int column, Thickness margin, Color background, Color textColor)
        {
            var button = new Button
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

        private static Label CreateHeaderLabel(string text, int column, int columnSpan, TextAlignment alignment, Thickness margin)
        {
            var label = new Label
            {
                Text = text,
                TextColor = Color.Black,
                FontSize = 12,
                FontAttributes = FontAttributes.Bold,
                HorizontalTextAlignment = alignment,
                Margin = margin
            };
            Grid.SetColumn(label, column);
            // One column is already the default span.
            if (columnSpan > 1)
            {
                Grid.SetColumnSpan(label, columnSpan);
            }
            return label;
        }
    }
}
