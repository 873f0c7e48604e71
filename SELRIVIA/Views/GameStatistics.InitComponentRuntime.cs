/*
 * Builds the GameStatistics page at run time from its XAML and binds each named element to a field
 * of the page. The one method first has Xamarin.Forms parse the XAML tied to the GameStatistics
 * type and apply it to this instance, which creates the visual tree and registers each x:Name in
 * the page's name scope. It then asks that name scope for each element by its string name and
 * casts the result to the field's control type. The page's other code relies on this having run,
 * and on the strings here matching the names in the XAML.
 */
using SELRIVIA.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Microcharts;
using SkiaSharp;

namespace SELRIVIA.Views
{ 
    public partial class GameStatistics : ContentPage
    {
        /// <summary>
        /// Works as one load followed by a long run of name lookups. The XAML load has to come
        /// first, because the name scope holds no entries until the XAML has been applied, and
        /// every lookup before that would find nothing.
        /// </summary>
        private void __InitComponentRuntime()
        {
            // Finds the XAML resource associated with the GameStatistics type and applies it to
            // this page, setting its content and properties and filling its name scope. A parse
            // error in that XAML surfaces here as an exception, before any of the fields below is
            // assigned.
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml (this, typeof(GameStatistics));
            // Each lookup matches the x:Name string exactly, including case and the leading
            // underscore, so renaming an element in the XAML means changing the string here too. A
            // name absent from the XAML gives null rather than an error, so a mismatch shows up
            // only when the field is later used. The lookups only read the name scope, so their
            // relative order has no effect.
            _GridMain = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout> (this, "_GridMain")
;
            _GridAds = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout> (this, "_GridAds")
;
            _HomeTeam = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label> (this, "_HomeTeam")
;
            _HomeLogo = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Image> (this, "_HomeLogo")
;
            _AwayLogo = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Image> (this, "_AwayLogo")
;
            _AwayTeam = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label> (this, "_AwayTeam")
;
            _HomeGoals = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label> (this, "_HomeGoals")
;
            _AwayGoals = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label> (this, "_AwayGoals")
;
            _DateTime = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label> (this, "_DateTime")
;
            _GameStatus = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label> (this, "_GameStatus")
;
            // The four buttons are fetched here only as references. This method attaches no
            // Clicked handlers, so any handlers come from the XAML load above.
            _Btn1 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button> (this, "_Btn1")
;
            _Btn2 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button> (this, "_Btn2")
;
            _Btn3 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button> (this, "_Btn3")
;
            _Btn4 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button> (this, "_Btn4")
;
            _Scrool1 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.ScrollView> (this, "_Scrool1")
;
            _Loading = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout> (this, "_Loading")
;
            // ActivityIndicator1 does not follow the underscore prefix used by most fields, and
            // its string must match its x:Name as written, not the prefixed pattern.
            ActivityIndicator1 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.ActivityIndicator> (this, "ActivityIndicator1")
;
            _Last4GamesTxt = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label> (this, "_Last4GamesTxt")
;
            // Four BoxView fields and four Label fields follow for each side, numbered L1 to L4.
            // The home side is fetched from L4 down to L1 and the away side from L1 up to L4. That
            // order has no effect, since each lookup stands alone.
            BoxHomeL4 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.BoxView> (this, "BoxHomeL4")
;
            BoxHomeL3 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.BoxView> (this, "BoxHomeL3")
;
            BoxHomeL2 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.BoxView> (this, "BoxHomeL2")
;
            BoxHomeL1 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.BoxView> (this, "BoxHomeL1")
;
            BoxAwayL1 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.BoxView> (this, "BoxAwayL1")
;
            BoxAwayL2 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.BoxView> (this, "BoxAwayL2")
;
            BoxAwayL3 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.BoxView> (this, "BoxAwayL3")
;
            BoxAwayL4 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.BoxView> (this, "BoxAwayL4")
;
            HomeL4 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label> (this, "HomeL4")
;
            HomeL3 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label> (this, "HomeL3")
;
            HomeL2 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label> (this, "HomeL2")
;
            HomeL1 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label> (this, "HomeL1")
;
            AwayL1 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label> (this, "AwayL1")
;
            AwayL2 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label> (this, "AwayL2")
;
            AwayL3 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label> (this, "AwayL3")
;
            AwayL4 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label> (this, "AwayL4")
;
            _Last4GamesTxt1 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label> (this, "_Last4GamesTxt1")
;
            // The X-suffixed group repeats the same eight BoxView and eight Label names with X
            // appended, so each plain field has exactly one X counterpart. For example, BoxHomeL4
            // and BoxHomeL4X are two distinct elements in the XAML, and renaming one does not
            // rename the other.
            BoxHomeL4X = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.BoxView> (this, "BoxHomeL4X")
;
            BoxHomeL3X = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.BoxView> (this, "BoxHomeL3X")
;
            BoxHomeL2X = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.BoxView> (this, "BoxHomeL2X")
;
            BoxHomeL1X = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.BoxView> (this, "BoxHomeL1X")
;
            BoxAwayL1X = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.BoxView> (this, "BoxAwayL1X")
;
            BoxAwayL2X = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.BoxView> (this, "BoxAwayL2X")
;
            BoxAwayL3X = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.BoxView> (this, "BoxAwayL3X")
;
            BoxAwayL4X = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.BoxView> (this, "BoxAwayL4X")
;
            HomeL4X = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label> (this, "HomeL4X")
;
            HomeL3X = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label> (this, "HomeL3X")
;
            HomeL2X = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label> (this, "HomeL2X")
;
            HomeL1X = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label> (this, "HomeL1X")
;
            AwayL1X = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label> (this, "AwayL1X")
;
            AwayL2X = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label> (this, "AwayL2X")
;
            AwayL3X = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label> (this, "AwayL3X")
;
            AwayL4X = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label> (this, "AwayL4X")
;
            _Last4GamesTxt2 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label> (this, "_Last4GamesTxt2")
;
            _Last4GamesTxt3 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label> (this, "_Last4GamesTxt3")
;
            // The chart fields use the Microcharts.Forms ChartView type. This method only finds
            // the views and gives them no chart data, so anything they display is assigned outside
            // this method.
            Chart1 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Microcharts.Forms.ChartView> (this, "Chart1")
;
            Chart2 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Microcharts.Forms.ChartView> (this, "Chart2")
;
            _Last4GamesTxt4 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label> (this, "_Last4GamesTxt4")
;
            _Last4GamesTxt5 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label> (this, "_Last4GamesTxt5")
;
            Chart3 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Microcharts.Forms.ChartView> (this, "Chart3")
;
            Chart4 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Microcharts.Forms.ChartView> (this, "Chart4")
;
            _Prognostico = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label> (this, "_Prognostico")
;
            _Previsao = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label> (this, "_Previsao")
;
            _OddPrevisao = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label> (this, "_OddPrevisao")
;
            // Chart5a does not follow the plain numbering of the other chart fields. Its lookup
            // string carries the same suffix, so the field, the string and the x:Name must all
            // change together.
            Chart5a = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Microcharts.Forms.ChartView> (this, "Chart5a")
;
            Chart6 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Microcharts.Forms.ChartView> (this, "Chart6")
;
            // _Scrool2, like _Scrool1 and _Scrool3, is fetched under the exact spelling used in
            // the XAML. Changing the spelling on only one side leaves the field null.
            _Scrool2 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.ScrollView> (this, "_Scrool2")
;
            _HometeamGames = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label> (this, "_HometeamGames")
;
            // The A-suffixed buttons belong with _HometeamGames and ListaJogosCasa, and the
            // B-suffixed buttons with _AwayteamGames and ListaJogosfora, following the lookup
            // order. The lower-case f in ListaJogosfora is part of its name and must match
            // exactly.
            _Btn1A = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button> (this, "_Btn1A")
;
            _Btn2A = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button> (this, "_Btn2A")
;
            _Btn3A = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button> (this, "_Btn3A")
;
            _HomeGamesView = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout> (this, "_HomeGamesView")
;
            // ListaJogosCasa, ListaJogosfora and ListViewTeamHeadToHead are CollectionViews. This
            // method gives them no items, so any items they show are supplied outside this method.
            ListaJogosCasa = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.CollectionView> (this, "ListaJogosCasa")
;
            _AwayteamGames = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label> (this, "_AwayteamGames")
;
            _Btn1B = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button> (this, "_Btn1B")
;
            _Btn2B = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button> (this, "_Btn2B")
;
            _Btn3B = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button> (this, "_Btn3B")
;
            ListaJogosfora = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.CollectionView> (this, "ListaJogosfora")
;
            _HeadToHead = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout> (this, "_HeadToHead")
;
            ListViewTeamHeadToHead = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.CollectionView> (this, "ListViewTeamHeadToHead")
;
            _Scrool3 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.ScrollView> (this, "_Scrool3")
;
            // The first six buttons here cover the full-time result markets and the six after them
            // the full-time goal lines. The HT-suffixed set below mirrors all twelve for
            // the half-time, so both sets must stay in the same order and keep the same names.
            _BtHomeWin = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button> (this, "_BtHomeWin")
;
            _BtDraw = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button> (this, "_BtDraw")
;
            _BtAwayWin = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button> (this, "_BtAwayWin")
;
            _BtHomeOrDraw = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button> (this, "_BtHomeOrDraw")
;
            _BtAwayOrDraw = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button> (this, "_BtAwayOrDraw")
;
            _BtHomeOrAway = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button> (this, "_BtHomeOrAway")
;
            // The goal-line names carry digits without a decimal point (5, 15, 25), and the
            // strings must keep that exact form to match the XAML.
            _BtGoalsMore5 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button> (this, "_BtGoalsMore5")
;
            _BtGoalsMore15 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button> (this, "_BtGoalsMore15")
;
            _BtGoalsMore25 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button> (this, "_BtGoalsMore25")
;
            _BtGoalsLess5 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button> (this, "_BtGoalsLess5")
;
            _BtGoalsLess15 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button> (this, "_BtGoalsLess15")
;
            _BtGoalsLess25 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button> (this, "_BtGoalsLess25")
;
            _BtHomeWinHT = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button> (this, "_BtHomeWinHT")
;
            _BtDrawHT = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button> (this, "_BtDrawHT")
;
            _BtAwayWinHT = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button> (this, "_BtAwayWinHT")
;
            _BtHomeOrDrawHT = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button> (this, "_BtHomeOrDrawHT")
;
            _BtAwayOrDrawHT = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button> (this, "_BtAwayOrDrawHT")
;
            _BtHomeOrAwayHT = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button> (this, "_BtHomeOrAwayHT")
;
            _BtGoalsMore5HT = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button> (this, "_BtGoalsMore5HT")
;
            _BtGoalsMore15HT = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button> (this, "_BtGoalsMore15HT")
;
            _BtGoalsMore25HT = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button> (this, "_BtGoalsMore25HT")
;
            _BtGoalsLess5HT = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button> (this, "_BtGoalsLess5HT")
;
            _BtGoalsLess15HT = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button> (this, "_BtGoalsLess15HT")
;
            _BtGoalsLess25HT = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button> (this, "_BtGoalsLess25HT")
;
            // The ad view is the only control here from the MarcTron plugin. Its lookup is the
            // last assignment, so an exception thrown by any earlier step leaves it unassigned.
            myAds = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::MarcTron.Plugin.Controls.MTAdView> (this, "myAds");
        }
    }
}
