/*
 * Builds the standings page in code: a grid with a 45-unit row of four filter buttons above a
 * star-sized table, placed in a stack over an ad banner whose id depends on the platform. The
 * table is a ten-column heading strip above one cell shared by a loading indicator bound to IsBusy
 * and a CollectionView bound to Items. Each list row comes from ItemTemplateLoader. Two helpers
 * build the buttons and heading labels and set their grid columns.
 */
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

        //
        // Page Controls...
        //
        private Grid GGeral;
        private Grid GCabecalho;
        /// <summary>
        /// _BtnAll starts black with white text; the other three start light gray with black text.
        /// </summary>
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
        /// Its single cell holds both _Loading and ListViewGames, so they overlap; the -10 top
        /// margin pulls it up under the headings.
        /// </summary>
        private Grid GClassifica;
        private StackLayout _Loading;
        private ActivityIndicator ActivityIndicator1;
        private CollectionView ListViewGames;
        private MTAdView myAds;

        //
        // Binding Collection...
        //

        //
        // Constructor...
        //
        #region CONSTRUCTOR


        #endregion

        #region LAYOUT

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

            // Columns 0 to 3 are fixed widths; the fifth, star-sized column takes the leftover
            // width.
            Grid.SetColumn(button, column);

            return button;
        }

        /// <summary>
        /// Uses GCabClassifica's columns 0 to 9; column 2 is three stars wide, so "Equipe" spanning
        /// columns 1 and 2 gets the most room.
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

            // Span defaults to one, so it is set only for wider labels.
            if (columnSpan > 1)
                Grid.SetColumnSpan(label, columnSpan);

            return label;
        }

        #endregion

        #region FUNCTIONS


        #endregion

        #region EVENTS

        #endregion
    }
}
