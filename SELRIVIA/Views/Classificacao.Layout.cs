/*
 * Builds the page's view tree in code: four tab buttons wired to click handlers, a ten-column
 * header row, a loading indicator and list bound to IsBusy and Items, then a banner ad.
 */
using MarcTron.Plugin.Controls;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SELRIVIA.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Classificacao : ContentPage
    {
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
        /// <summary>
        /// The loading stack and the list share its single cell, so they overlap.
        /// </summary>
        private Grid GClassifica;
        private StackLayout _Loading;
        private ActivityIndicator ActivityIndicator1;
        private CollectionView ListViewGames;
        private MTAdView myAds;

        /// <summary>
        /// Every field stays null until this runs.
        /// </summary>
        private void InitializeComponent()
        {
            Color lightGray = Color.FromRgb(245, 245, 245);

            // Tab buttons
            _BtnAll = new Button
            {
                CornerRadius = 10,
                Text = "TUDO",
                FontAttributes = FontAttributes.Bold,
                FontSize = 8,
                Margin = new Thickness(5, 2, 0, 0),
                BackgroundColor = Color.Black,
                TextColor = Color.White
            };
            _BtnAll.Clicked += _BtnAll_Clicked;

            _BtnHome = new Button
            {
                CornerRadius = 10,
                Text = "MANDANTE",
                FontAttributes = FontAttributes.Bold,
                FontSize = 8,
                Margin = new Thickness(0, 2, 0, 0),
                BackgroundColor = lightGray,
                TextColor = Color.Black
            };
            _BtnHome.Clicked += _BtnHome_Clicked;

            _BtnAway = new Button
            {
                CornerRadius = 10,
                Text = "VISITANTE",
                FontAttributes = FontAttributes.Bold,
                FontSize = 8,
                Margin = new Thickness(0, 2, 0, 0),
                BackgroundColor = lightGray,
                TextColor = Color.Black
            };
            _BtnAway.Clicked += _BtnAway_Clicked;

            _BtnGames = new Button
            {
                CornerRadius = 10,
                Text = "JOGOS",
                FontAttributes = FontAttributes.Bold,
                FontSize = 8,
                Margin = new Thickness(2, 0, 0, 0),
                BackgroundColor = lightGray,
                TextColor = Color.Black
            };
            _BtnGames.Clicked += _BtnGames_Clicked;

            Grid buttonsGrid = new Grid
            {
                RowDefinitions = { new RowDefinition { Height = 40 } },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = 60 },
                    new ColumnDefinition { Width = 70 },
                    new ColumnDefinition { Width = 70 },
                    new ColumnDefinition { Width = 60 },
                    new ColumnDefinition { Width = GridLength.Star }
                }
            };
            buttonsGrid.Children.Add(_BtnAll, 0, 0);
            buttonsGrid.Children.Add(_BtnHome, 1, 0);
            buttonsGrid.Children.Add(_BtnAway, 2, 0);
            buttonsGrid.Children.Add(_BtnGames, 3, 0);

            StackLayout buttonsLayout = new StackLayout
            {
                Margin = new Thickness(0, 5, 0, 0),
                BackgroundColor = Color.White
            };
            buttonsLayout.Children.Add(buttonsGrid);

            Grid headerInnerGrid = new Grid
            {
                RowDefinitions = { new RowDefinition { Height = 60 } },
                ColumnDefinitions = { new ColumnDefinition { Width = GridLength.Star } }
            };
            Grid.SetRow(buttonsLayout, 0);
            headerInnerGrid.Children.Add(buttonsLayout);

            GCabecalho = new Grid { BackgroundColor = lightGray };
            GCabecalho.Children.Add(headerInnerGrid);

            // Standings header
            GCabClassifica = new Grid
            {
                Margin = new Thickness(0),
                RowDefinitions = { new RowDefinition { Height = 37 } },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) },
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Star }
                }
            };

            BoxView headerBackground = new BoxView { BackgroundColor = lightGray };
            Grid.SetRow(headerBackground, 0);
            Grid.SetColumnSpan(headerBackground, 10);
            GCabClassifica.Children.Add(headerBackground);

            Label positionLabel = new Label
            {
                Text = "#",
                TextColor = Color.Black,
                FontSize = 12,
                FontAttributes = FontAttributes.Bold,
                HorizontalTextAlignment = TextAlignment.Start,
                Margin = new Thickness(10, 7, 0, 0)
            };
            Grid.SetColumn(positionLabel, 0);
            GCabClassifica.Children.Add(positionLabel);

            _GridTeam = new Label
            {
                Text = "Equipe",
                TextColor = Color.Black,
                FontSize = 12,
                FontAttributes = FontAttributes.Bold,
                HorizontalTextAlignment = TextAlignment.Start,
                Margin = new Thickness(0, 7, 0, 0)
            };
            Grid.SetColumn(_GridTeam, 1);
            Grid.SetColumnSpan(_GridTeam, 2);
            GCabClassifica.Children.Add(_GridTeam);

            _GridGames = new Label
            {
                Text = "J",
                TextColor = Color.Black,
                FontSize = 12,
                FontAttributes = FontAttributes.Bold,
                HorizontalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(0, 7, 0, 0)
            };
            Grid.SetColumn(_GridGames, 3);
            GCabClassifica.Children.Add(_GridGames);

            _GridWins = new Label
            {
                Text = "V",
                TextColor = Color.Black,
                FontSize = 12,
                FontAttributes = FontAttributes.Bold,
                HorizontalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(0, 7, 0, 0)
            };
            Grid.SetColumn(_GridWins, 4);
            GCabClassifica.Children.Add(_GridWins);

            _GridDraw = new Label
            {
                Text = "E",
                TextColor = Color.Black,
                FontSize = 12,
                FontAttributes = FontAttributes.Bold,
                HorizontalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(0, 7, 0, 0)
            };
            Grid.SetColumn(_GridDraw, 5);
            GCabClassifica.Children.Add(_GridDraw);

            _GridLoose = new Label
            {
                Text = "D",
                TextColor = Color.Black,
                FontSize = 12,
                FontAttributes = FontAttributes.Bold,
                HorizontalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(0, 7, 0, 0)
            };
            Grid.SetColumn(_GridLoose, 6);
            GCabClassifica.Children.Add(_GridLoose);

            _GridGoals = new Label
            {
                Text = "Golos",
                TextColor = Color.Black,
                FontSize = 12,
                FontAttributes = FontAttributes.Bold,
                HorizontalTextAlignment = TextAlignment.Start,
                Margin = new Thickness(5, 7, 0, 0)
            };
            Grid.SetColumn(_GridGoals, 7);
            Grid.SetColumnSpan(_GridGoals, 2);
            GCabClassifica.Children.Add(_GridGoals);

            Label pointsLabel = new Label
            {
                Text = "P",
                TextColor = Color.Black,
                FontSize = 12,
                FontAttributes = FontAttributes.Bold,
                HorizontalTextAlignment = TextAlignment.Start,
                Margin = new Thickness(0, 7, 10, 0)
            };
            Grid.SetColumn(pointsLabel, 9);
            GCabClassifica.Children.Add(pointsLabel);

            // Loading indicator
            ActivityIndicator1 = new ActivityIndicator
            {
                Color = Color.FromHex("#2196F3"),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };
            ActivityIndicator1.SetBinding(ActivityIndicator.IsRunningProperty, new Binding("IsBusy"));
            ActivityIndicator1.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsBusy"));

            _Loading = new StackLayout
            {
                IsVisible = false,
                Margin = new Thickness(0)
            };
            _Loading.Children.Add(ActivityIndicator1);

            // Games list
            ListViewGames = new CollectionView
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            ListViewGames.SetBinding(ItemsView.ItemsSourceProperty, new Binding("Items"));
            ListViewGames.ItemsLayout = LinearItemsLayout.Vertical;
            ListViewGames.SelectionChanged += ListViewGames_SelectionChanged;
            ListViewGames.SelectionMode = SelectionMode.Single;
            ListViewGames.ItemTemplate = new DataTemplate(new GamesItemTemplate { root = this }.LoadDataTemplate);

            GClassifica = new Grid
            {
                Margin = new Thickness(0, -10, 0, 0),
                RowDefinitions = { new RowDefinition { Height = GridLength.Star } },
                ColumnDefinitions = { new ColumnDefinition { Width = GridLength.Star } }
            };
            Grid.SetRow(GClassifica, 1);
            Grid.SetRow(_Loading, 0);
            GClassifica.Children.Add(_Loading);
            GClassifica.Children.Add(ListViewGames);

            GJogos = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition { Height = 40 },
                    new RowDefinition { Height = GridLength.Star }
                },
                ColumnDefinitions = { new ColumnDefinition { Width = GridLength.Star } }
            };
            Grid.SetRow(GJogos, 1);
            GJogos.Children.Add(GCabClassifica);
            GJogos.Children.Add(GClassifica);

            GGeral = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition { Height = 45 },
                    new RowDefinition { Height = GridLength.Star }
                },
                ColumnDefinitions = { new ColumnDefinition { Width = GridLength.Star } }
            };
            Grid.SetRow(GCabecalho, 0);
            Grid.SetColumn(GCabecalho, 0);
            GGeral.Children.Add(GCabecalho);
            GGeral.Children.Add(GJogos);

            // Banner ad
            myAds = new MTAdView
            {
                HeightRequest = 60
            };
            Grid.SetColumnSpan(myAds, 2);
            if (Device.RuntimePlatform == Device.Android)
                myAds.AdsId = "YOUR_ANDROID_AD_UNIT_ID";
            else if (Device.RuntimePlatform == Device.iOS)
                myAds.AdsId = "YOUR_IOS_AD_UNIT_ID";

            StackLayout pageLayout = new StackLayout();
            pageLayout.Children.Add(GGeral);
            pageLayout.Children.Add(myAds);

            Content = pageLayout;
        }
    }
}
