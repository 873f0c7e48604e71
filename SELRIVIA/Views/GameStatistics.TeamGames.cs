/*
 * Fetches one club's fixtures off the UI thread and shows them on the statistics page in a way
 * chosen by the pair of _HomeAway and _ShowDiv. For some pairs the whole list is bound to
 * ListaJogosCasa or ListaJogosfora. For others the first four fixtures are written into a row of
 * score labels, and each label and its matching box is painted green, yellow or red for a win,
 * draw or loss. Two pairs rewrite a team-name field on every fixture before binding. When the
 * fetch reports an error through its first fixture, an alert with that error's text is shown
 * instead and no control is changed.
 */
using SELRIVIA.Services;
using SELRIVIA.Models;
using static SELRIVIA.Models.cEntityGames;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SELRIVIA.Views
{
    public partial class GameStatistics : ContentPage
    {

        /// <summary>
        /// Handles six pairs of (_HomeAway, _ShowDiv): (4,1), (4,2), (1,1), (2,1), (2,2) and (1,2).
        /// The if blocks below are separate, not chained, but each pair is distinct, so at most one
        /// block runs per call. Any other pair updates nothing and shows no alert. _Club is
        /// compared with idcasa only in the two _HomeAway 4 blocks, and _ShowDiv never reaches the
        /// fetch. Being async void, the method returns to its caller at the first await, and the
        /// caller can't await it or catch what it throws.
        /// </summary>
        private async void LoadTeamGames(int _Club, string _League, int _HomeAway, int _ShowDiv)
        {
            // A fresh cGames is built on each call, so two overlapping calls never share one
            // instance or its _GeneralClassification field.
            cGames _Classe = new cGames();
            // This is assigned before Task.Run starts the fetch, so the value is already on the
            // instance whenever GetClubGames runs on the pool thread.
            _Classe._GeneralClassification = _GeneralClassification;
            // The fetch runs on a pool thread and is awaited without blocking the calling thread.
            // Everything below therefore runs with the whole list already in hand.
            var _ResultG = Task.Run(() => _Classe.GetClubGames(_Club, _League, _HomeAway));
            // The await comes back on the caller's thread, which matters because every label and
            // list below is a UI element.
            List<Fixture> _Games = await _ResultG;

            // Error state is carried by the first element rather than by an exception. A club
            // with no games yet gives an empty list, which is shown as such.
            if (_Games.Count == 0 || !_Games[0].HasError)
            {
                // Fixtures go to the HomeL*X row. Here idcasa may or may not equal _Club, so each
                // fixture first checks idcasa to decide whose goals the casa fields hold, and then
                // reads the result from the club's side.
                if (_HomeAway == 4 && _ShowDiv == 1)
                {
                    // At most four labels are filled. With ten fixtures, i = 0 to 3 fill HomeL1X
                    // to HomeL4X, i = 4 matches no block, and i = 5 breaks. With two fixtures only
                    // HomeL1X and HomeL2X change, and HomeL3X and HomeL4X keep whatever text and
                    // colours they already had.
                    for (int i = 0; i < _Games.Count; i++)
                    {
                        // Stops the loop at i = 5. The pass at i = 4 falls through every block
                        // below without touching anything.
                        if (i > 4)
                        {
                            break;
                        }
                        // The first fixture in the list fills HomeL1X. List order alone decides
                        // which label each fixture lands on.
                        if (i == 0)
                        {
                            HomeL1X.Text = _Games[i].fultimescore;
                            // When the club is idcasa, casagolosmarcados is its own goals scored
                            // and casagolossofridos its goals conceded, so the comparison reads
                            // straight.
                            if (_Games[i].idcasa == _Club)
                            {
                                // casagolosmarcados is text and must be parsed, while
                                // casagolossofridos is compared as the number it already is.
                                // int.Parse throws if the text is null or isn't a whole number.
                                // Example: "2" against 1 gives 2 > 1, a win, so green.
                                if (int.Parse(_Games[i].casagolosmarcados) > _Games[i].casagolossofridos)
                                {
                                    // A win gives a green background with white text, and the box
                                    // gets the same green. In every branch of this method the box
                                    // takes the label's background colour.
                                    HomeL1X.BackgroundColor = Color.Green;
                                    HomeL1X.TextColor = Color.White;
                                    BoxHomeL1X.BackgroundColor = Color.Green;
                                }
                                else if (int.Parse(_Games[i].casagolosmarcados) == _Games[i].casagolossofridos)
                                {
                                    // A draw is the only outcome that switches the text to black,
                                    // on yellow, with a yellow box.
                                    HomeL1X.BackgroundColor = Color.Yellow;
                                    HomeL1X.TextColor = Color.Black;
                                    BoxHomeL1X.BackgroundColor = Color.Yellow;
                                }
                                else
                                {
                                    // Neither more nor equal means a loss: red background, white
                                    // text, red box.
                                    HomeL1X.BackgroundColor = Color.Red;
                                    HomeL1X.TextColor = Color.White;
                                    BoxHomeL1X.BackgroundColor = Color.Red;
                                }
                            }
                            else
                            {
                                // Here idcasa isn't _Club, and the code treats the club as the
                                // other side, so the test is reversed: a home side that scored
                                // fewer than it conceded means the club won. Example: _Club 7,
                                // idcasa 3, casagolosmarcados "1", casagolossofridos 2 gives 1 <
                                // 2, so green.
                                if (int.Parse(_Games[i].casagolosmarcados) < _Games[i].casagolossofridos)
                                {
                                    HomeL1X.BackgroundColor = Color.Green;
                                    HomeL1X.TextColor = Color.White;
                                    BoxHomeL1X.BackgroundColor = Color.Green;
                                }
                                else if (int.Parse(_Games[i].casagolosmarcados) == _Games[i].casagolossofridos)
                                {
                                    // Equal goals mean a draw whichever side the club was on, so
                                    // this matches the draw branch used when the club is idcasa.
                                    HomeL1X.BackgroundColor = Color.Yellow;
                                    HomeL1X.TextColor = Color.Black;
                                    BoxHomeL1X.BackgroundColor = Color.Yellow;
                                }
                                else
                                {
                                    // The home side scored more than it conceded, so the club
                                    // lost. Example: "3" against 0 gives red.
                                    HomeL1X.BackgroundColor = Color.Red;
                                    HomeL1X.TextColor = Color.White;
                                    BoxHomeL1X.BackgroundColor = Color.Red;
                                }
                            }
                        }
                        // The second fixture goes to HomeL2X and BoxHomeL2X, with the same side
                        // check and colour rules as the first.
                        if (i == 1)
                        {
                            HomeL2X.Text = _Games[i].fultimescore;
                            if (_Games[i].idcasa == _Club)
                            {
                                if (int.Parse(_Games[i].casagolosmarcados) > _Games[i].casagolossofridos)
                                {
                                    HomeL2X.BackgroundColor = Color.Green;
                                    HomeL2X.TextColor = Color.White;
                                    BoxHomeL2X.BackgroundColor = Color.Green;
                                }
                                else if (int.Parse(_Games[i].casagolosmarcados) == _Games[i].casagolossofridos)
                                {
                                    HomeL2X.BackgroundColor = Color.Yellow;
                                    HomeL2X.TextColor = Color.Black;
                                    BoxHomeL2X.BackgroundColor = Color.Yellow;
                                }
                                else
                                {
                                    HomeL2X.BackgroundColor = Color.Red;
                                    HomeL2X.TextColor = Color.White;
                                    BoxHomeL2X.BackgroundColor = Color.Red;
                                }
                            }
                            else
                            {
                                // This is the reversed test for the second fixture when idcasa
                                // isn't _Club, where fewer goals for the home side means green.
                                if (int.Parse(_Games[i].casagolosmarcados) < _Games[i].casagolossofridos)
                                {
                                    HomeL2X.BackgroundColor = Color.Green;
                                    HomeL2X.TextColor = Color.White;
                                    BoxHomeL2X.BackgroundColor = Color.Green;
                                }
                                else if (int.Parse(_Games[i].casagolosmarcados) == _Games[i].casagolossofridos)
                                {
                                    HomeL2X.BackgroundColor = Color.Yellow;
                                    HomeL2X.TextColor = Color.Black;
                                    BoxHomeL2X.BackgroundColor = Color.Yellow;
                                }
                                else
                                {
                                    HomeL2X.BackgroundColor = Color.Red;
                                    HomeL2X.TextColor = Color.White;
                                    BoxHomeL2X.BackgroundColor = Color.Red;
                                }
                            }
                        }
                        // The third fixture goes to HomeL3X and BoxHomeL3X, with the same rules.
                        if (i == 2)
                        {
                            HomeL3X.Text = _Games[i].fultimescore;
                            if (_Games[i].idcasa == _Club)
                            {
                                if (int.Parse(_Games[i].casagolosmarcados) > _Games[i].casagolossofridos)
                                {
                                    HomeL3X.BackgroundColor = Color.Green;
                                    HomeL3X.TextColor = Color.White;
                                    BoxHomeL3X.BackgroundColor = Color.Green;
                                }
                                else if (int.Parse(_Games[i].casagolosmarcados) == _Games[i].casagolossofridos)
                                {
                                    HomeL3X.BackgroundColor = Color.Yellow;
                                    HomeL3X.TextColor = Color.Black;
                                    BoxHomeL3X.BackgroundColor = Color.Yellow;
                                }
                                else
                                {
                                    HomeL3X.BackgroundColor = Color.Red;
                                    HomeL3X.TextColor = Color.White;
                                    BoxHomeL3X.BackgroundColor = Color.Red;
                                }
                            }
                            else
                            {
                                // This is the reversed test for the third fixture. Example: "0"
                                // against 1 gives green.
                                if (int.Parse(_Games[i].casagolosmarcados) < _Games[i].casagolossofridos)
                                {
                                    HomeL3X.BackgroundColor = Color.Green;
                                    HomeL3X.TextColor = Color.White;
                                    BoxHomeL3X.BackgroundColor = Color.Green;
                                }
                                else if (int.Parse(_Games[i].casagolosmarcados) == _Games[i].casagolossofridos)
                                {
                                    HomeL3X.BackgroundColor = Color.Yellow;
                                    HomeL3X.TextColor = Color.Black;
                                    BoxHomeL3X.BackgroundColor = Color.Yellow;
                                }
                                else
                                {
                                    HomeL3X.BackgroundColor = Color.Red;
                                    HomeL3X.TextColor = Color.White;
                                    BoxHomeL3X.BackgroundColor = Color.Red;
                                }
                            }
                        }
                        // The fourth fixture is the last one labelled. Nothing after index 3
                        // reaches a label in this block.
                        if (i == 3)
                        {
                            HomeL4X.Text = _Games[i].fultimescore;
                            if (_Games[i].idcasa == _Club)
                            {
                                if (int.Parse(_Games[i].casagolosmarcados) > _Games[i].casagolossofridos)
                                {
                                    HomeL4X.BackgroundColor = Color.Green;
                                    HomeL4X.TextColor = Color.White;
                                    BoxHomeL4X.BackgroundColor = Color.Green;
                                }
                                else if (int.Parse(_Games[i].casagolosmarcados) == _Games[i].casagolossofridos)
                                {
                                    HomeL4X.BackgroundColor = Color.Yellow;
                                    HomeL4X.TextColor = Color.Black;
                                    BoxHomeL4X.BackgroundColor = Color.Yellow;
                                }
                                else
                                {
                                    HomeL4X.BackgroundColor = Color.Red;
                                    HomeL4X.TextColor = Color.White;
                                    BoxHomeL4X.BackgroundColor = Color.Red;
                                }
                            }
                            else
                            {
                                // This is the reversed test for the fourth fixture. Example: "0"
                                // against 0 is equal, so yellow even though idcasa isn't _Club.
                                if (int.Parse(_Games[i].casagolosmarcados) < _Games[i].casagolossofridos)
                                {
                                    HomeL4X.BackgroundColor = Color.Green;
                                    HomeL4X.TextColor = Color.White;
                                    BoxHomeL4X.BackgroundColor = Color.Green;
                                }
                                else if (int.Parse(_Games[i].casagolosmarcados) == _Games[i].casagolossofridos)
                                {
                                    HomeL4X.BackgroundColor = Color.Yellow;
                                    HomeL4X.TextColor = Color.Black;
                                    BoxHomeL4X.BackgroundColor = Color.Yellow;
                                }
                                else
                                {
                                    HomeL4X.BackgroundColor = Color.Red;
                                    HomeL4X.TextColor = Color.White;
                                    BoxHomeL4X.BackgroundColor = Color.Red;
                                }
                            }
                        }
                    }
                }
                // Uses the same rules as the block above, but writes to the AwayL*X labels and
                // their boxes instead of HomeL*X. Neither _HomeAway 4 block binds a list view.
                if (_HomeAway == 4 && _ShowDiv == 2)
                {
                    // Capped at four labels as above: i = 4 matches nothing, and i = 5 breaks.
                    for (int i = 0; i < _Games.Count; i++)
                    {
                        if (i > 4)
                        {
                            break;
                        }
                        // The first fixture goes to AwayL1X.
                        if (i == 0)
                        {
                            AwayL1X.Text = _Games[i].fultimescore;
                            // When the club is idcasa, its goals are casagolosmarcados. Example:
                            // "3" against 1 gives green.
                            if (_Games[i].idcasa == _Club)
                            {
                                if (int.Parse(_Games[i].casagolosmarcados) > _Games[i].casagolossofridos)
                                {
                                    AwayL1X.BackgroundColor = Color.Green;
                                    AwayL1X.TextColor = Color.White;
                                    BoxAwayL1X.BackgroundColor = Color.Green;
                                }
                                else if (int.Parse(_Games[i].casagolosmarcados) == _Games[i].casagolossofridos)
                                {
                                    AwayL1X.BackgroundColor = Color.Yellow;
                                    AwayL1X.TextColor = Color.Black;
                                    BoxAwayL1X.BackgroundColor = Color.Yellow;
                                }
                                else
                                {
                                    AwayL1X.BackgroundColor = Color.Red;
                                    AwayL1X.TextColor = Color.White;
                                    BoxAwayL1X.BackgroundColor = Color.Red;
                                }
                            }
                            else
                            {
                                // This is the reversed test when idcasa isn't _Club. Example: "2"
                                // against 2 is a draw, so yellow with black text.
                                if (int.Parse(_Games[i].casagolosmarcados) < _Games[i].casagolossofridos)
                                {
                                    AwayL1X.BackgroundColor = Color.Green;
                                    AwayL1X.TextColor = Color.White;
                                    BoxAwayL1X.BackgroundColor = Color.Green;
                                }
                                else if (int.Parse(_Games[i].casagolosmarcados) == _Games[i].casagolossofridos)
                                {
                                    AwayL1X.BackgroundColor = Color.Yellow;
                                    AwayL1X.TextColor = Color.Black;
                                    BoxAwayL1X.BackgroundColor = Color.Yellow;
                                }
                                else
                                {
                                    AwayL1X.BackgroundColor = Color.Red;
                                    AwayL1X.TextColor = Color.White;
                                    BoxAwayL1X.BackgroundColor = Color.Red;
                                }
                            }
                        }
                        // The second fixture goes to AwayL2X and BoxAwayL2X.
                        if (i == 1)
                        {
                            AwayL2X.Text = _Games[i].fultimescore;
                            if (_Games[i].idcasa == _Club)
                            {
                                if (int.Parse(_Games[i].casagolosmarcados) > _Games[i].casagolossofridos)
                                {
                                    AwayL2X.BackgroundColor = Color.Green;
                                    AwayL2X.TextColor = Color.White;
                                    BoxAwayL2X.BackgroundColor = Color.Green;
                                }
                                else if (int.Parse(_Games[i].casagolosmarcados) == _Games[i].casagolossofridos)
                                {
                                    AwayL2X.BackgroundColor = Color.Yellow;
                                    AwayL2X.TextColor = Color.Black;
                                    BoxAwayL2X.BackgroundColor = Color.Yellow;
                                }
                                else
                                {
                                    AwayL2X.BackgroundColor = Color.Red;
                                    AwayL2X.TextColor = Color.White;
                                    BoxAwayL2X.BackgroundColor = Color.Red;
                                }
                            }
                            else
                            {
                                // This is the reversed test for the second fixture, where a home
                                // side that scored less means green.
                                if (int.Parse(_Games[i].casagolosmarcados) < _Games[i].casagolossofridos)
                                {
                                    AwayL2X.BackgroundColor = Color.Green;
                                    AwayL2X.TextColor = Color.White;
                                    BoxAwayL2X.BackgroundColor = Color.Green;
                                }
                                else if (int.Parse(_Games[i].casagolosmarcados) == _Games[i].casagolossofridos)
                                {
                                    AwayL2X.BackgroundColor = Color.Yellow;
                                    AwayL2X.TextColor = Color.Black;
                                    BoxAwayL2X.BackgroundColor = Color.Yellow;
                                }
                                else
                                {
                                    AwayL2X.BackgroundColor = Color.Red;
                                    AwayL2X.TextColor = Color.White;
                                    BoxAwayL2X.BackgroundColor = Color.Red;
                                }
                            }
                        }
                        // The third fixture goes to AwayL3X and BoxAwayL3X.
                        if (i == 2)
                        {
                            AwayL3X.Text = _Games[i].fultimescore;
                            if (_Games[i].idcasa == _Club)
                            {
                                if (int.Parse(_Games[i].casagolosmarcados) > _Games[i].casagolossofridos)
                                {
                                    AwayL3X.BackgroundColor = Color.Green;
                                    AwayL3X.TextColor = Color.White;
                                    BoxAwayL3X.BackgroundColor = Color.Green;
                                }
                                else if (int.Parse(_Games[i].casagolosmarcados) == _Games[i].casagolossofridos)
                                {
                                    AwayL3X.BackgroundColor = Color.Yellow;
                                    AwayL3X.TextColor = Color.Black;
                                    BoxAwayL3X.BackgroundColor = Color.Yellow;
                                }
                                else
                                {
                                    AwayL3X.BackgroundColor = Color.Red;
                                    AwayL3X.TextColor = Color.White;
                                    BoxAwayL3X.BackgroundColor = Color.Red;
                                }
                            }
                            else
                            {
                                // This is the reversed test for the third fixture.
                                if (int.Parse(_Games[i].casagolosmarcados) < _Games[i].casagolossofridos)
                                {
                                    AwayL3X.BackgroundColor = Color.Green;
                                    AwayL3X.TextColor = Color.White;
                                    BoxAwayL3X.BackgroundColor = Color.Green;
                                }
                                else if (int.Parse(_Games[i].casagolosmarcados) == _Games[i].casagolossofridos)
                                {
                                    AwayL3X.BackgroundColor = Color.Yellow;
                                    AwayL3X.TextColor = Color.Black;
                                    BoxAwayL3X.BackgroundColor = Color.Yellow;
                                }
                                else
                                {
                                    AwayL3X.BackgroundColor = Color.Red;
                                    AwayL3X.TextColor = Color.White;
                                    BoxAwayL3X.BackgroundColor = Color.Red;
                                }
                            }
                        }
                        // The fourth and last labelled fixture goes to AwayL4X.
                        if (i == 3)
                        {
                            AwayL4X.Text = _Games[i].fultimescore;
                            if (_Games[i].idcasa == _Club)
                            {
                                if (int.Parse(_Games[i].casagolosmarcados) > _Games[i].casagolossofridos)
                                {
                                    AwayL4X.BackgroundColor = Color.Green;
                                    AwayL4X.TextColor = Color.White;
                                    BoxAwayL4X.BackgroundColor = Color.Green;
                                }
                                else if (int.Parse(_Games[i].casagolosmarcados) == _Games[i].casagolossofridos)
                                {
                                    AwayL4X.BackgroundColor = Color.Yellow;
                                    AwayL4X.TextColor = Color.Black;
                                    BoxAwayL4X.BackgroundColor = Color.Yellow;
                                }
                                else
                                {
                                    AwayL4X.BackgroundColor = Color.Red;
                                    AwayL4X.TextColor = Color.White;
                                    BoxAwayL4X.BackgroundColor = Color.Red;
                                }
                            }
                            else
                            {
                                // This is the reversed test for the fourth fixture. Example: "1"
                                // against 0 gives red, because the home side won.
                                if (int.Parse(_Games[i].casagolosmarcados) < _Games[i].casagolossofridos)
                                {
                                    AwayL4X.BackgroundColor = Color.Green;
                                    AwayL4X.TextColor = Color.White;
                                    BoxAwayL4X.BackgroundColor = Color.Green;
                                }
                                else if (int.Parse(_Games[i].casagolosmarcados) == _Games[i].casagolossofridos)
                                {
                                    AwayL4X.BackgroundColor = Color.Yellow;
                                    AwayL4X.TextColor = Color.Black;
                                    BoxAwayL4X.BackgroundColor = Color.Yellow;
                                }
                                else
                                {
                                    AwayL4X.BackgroundColor = Color.Red;
                                    AwayL4X.TextColor = Color.White;
                                    BoxAwayL4X.BackgroundColor = Color.Red;
                                }

                            }
                        }
                    }
                }
                // The whole list is bound to ListaJogosCasa, then the first four fixtures colour
                // HomeL1 to HomeL4. Unlike the _HomeAway 4 blocks, idcasa is never checked. The
                // result is always read from the casa goal fields, so each colour reflects the
                // home side of that fixture.
                if (_HomeAway == 1 && _ShowDiv == 1)
                {
                    // The list gets every fixture, not just the four the labels show. The loop
                    // below only reads the fixtures, so binding before it leaves the items as they
                    // are.
                    ListaJogosCasa.ItemsSource = _Games;
                    // Uses the same four-label cap, with the break at i = 5, as the blocks above.
                    for (int i = 0; i < _Games.Count; i++)
                    {
                        if (i > 4)
                        {
                            break;
                        }
                        if (i == 0)
                        {
                            HomeL1.Text = _Games[i].fultimescore;
                            // Example: casagolosmarcados "1" and casagolossofridos 3 give neither
                            // > nor ==, so HomeL1 ends up red with white text.
                            if (int.Parse(_Games[i].casagolosmarcados) > _Games[i].casagolossofridos)
                            {
                                HomeL1.BackgroundColor = Color.Green;
                                HomeL1.TextColor = Color.White;
                                BoxHomeL1.BackgroundColor = Color.Green;
                            }
                            else if (int.Parse(_Games[i].casagolosmarcados) == _Games[i].casagolossofridos)
                            {
                                HomeL1.BackgroundColor = Color.Yellow;
                                HomeL1.TextColor = Color.Black;
                                BoxHomeL1.BackgroundColor = Color.Yellow;
                            }
                            else
                            {
                                HomeL1.BackgroundColor = Color.Red;
                                HomeL1.TextColor = Color.White;
                                BoxHomeL1.BackgroundColor = Color.Red;
                            }
                        }
                        // The second fixture goes to HomeL2 and BoxHomeL2.
                        if (i == 1)
                        {
                            HomeL2.Text = _Games[i].fultimescore;
                            if (int.Parse(_Games[i].casagolosmarcados) > _Games[i].casagolossofridos)
                            {
                                HomeL2.BackgroundColor = Color.Green;
                                HomeL2.TextColor = Color.White;
                                BoxHomeL2.BackgroundColor = Color.Green;
                            }
                            else if (int.Parse(_Games[i].casagolosmarcados) == _Games[i].casagolossofridos)
                            {
                                HomeL2.BackgroundColor = Color.Yellow;
                                HomeL2.TextColor = Color.Black;
                                BoxHomeL2.BackgroundColor = Color.Yellow;
                            }
                            else
                            {
                                HomeL2.BackgroundColor = Color.Red;
                                HomeL2.TextColor = Color.White;
                                BoxHomeL2.BackgroundColor = Color.Red;
                            }
                        }
                        // The third fixture goes to HomeL3 and BoxHomeL3.
                        if (i == 2)
                        {
                            HomeL3.Text = _Games[i].fultimescore;
                            if (int.Parse(_Games[i].casagolosmarcados) > _Games[i].casagolossofridos)
                            {
                                HomeL3.BackgroundColor = Color.Green;
                                HomeL3.TextColor = Color.White;
                                BoxHomeL3.BackgroundColor = Color.Green;
                            }
                            else if (int.Parse(_Games[i].casagolosmarcados) == _Games[i].casagolossofridos)
                            {
                                HomeL3.BackgroundColor = Color.Yellow;
                                HomeL3.TextColor = Color.Black;
                                BoxHomeL3.BackgroundColor = Color.Yellow;
                            }
                            else
                            {
                                HomeL3.BackgroundColor = Color.Red;
                                HomeL3.TextColor = Color.White;
                                BoxHomeL3.BackgroundColor = Color.Red;
                            }
                        }
                        // The fourth fixture goes to HomeL4. Later fixtures appear only in the
                        // bound list.
                        if (i == 3)
                        {
                            HomeL4.Text = _Games[i].fultimescore;
                            if (int.Parse(_Games[i].casagolosmarcados) > _Games[i].casagolossofridos)
                            {
                                HomeL4.BackgroundColor = Color.Green;
                                HomeL4.TextColor = Color.White;
                                BoxHomeL4.BackgroundColor = Color.Green;
                            }
                            else if (int.Parse(_Games[i].casagolosmarcados) == _Games[i].casagolossofridos)
                            {
                                HomeL4.BackgroundColor = Color.Yellow;
                                HomeL4.TextColor = Color.Black;
                                BoxHomeL4.BackgroundColor = Color.Yellow;
                            }
                            else
                            {
                                HomeL4.BackgroundColor = Color.Red;
                                HomeL4.TextColor = Color.White;
                                BoxHomeL4.BackgroundColor = Color.Red;
                            }
                        }
                    }
                }
                // Away games shown in the home-side list. Only the list is filled and no label is
                // coloured.
                if (_HomeAway == 2 && _ShowDiv == 1)
                {
                    // Every fixture is rewritten, not just the first four, because the whole list
                    // is bound below.
                    for (int i = 0; i < _Games.Count; i++)
                    {
                        // This overwrites the away name on the shared Fixture objects so the XAML
                        // template, which binds awayTeamName, shows the opponent's name. The objects
                        // in _Games are changed in place, so anything else holding this list sees
                        // the change too.
                        _Games[i].awayTeamName = _Games[i].homeTeamName; // Apenas para mudar o nome do clube para a conf. XAML
                    }
                    // The list is bound only after the loop, so it is built from fixtures whose
                    // names are already rewritten. Example: a fixture with homeTeamName "A" and
                    // awayTeamName "B" ends with both fields "A", and the old away name is gone
                    // from that object.
                    ListaJogosCasa.ItemsSource = _Games;
                }
                // The whole list goes to ListaJogosfora, and the first four fixtures colour AwayL1
                // to AwayL4 from the fora goal fields. Both fora fields are compared directly as
                // numbers, with no parsing, and idcasa isn't checked.
                if (_HomeAway == 2 && _ShowDiv == 2)
                {
                    ListaJogosfora.ItemsSource = _Games;
                    // Capped at four labels like every other labelled block, with the break at i =
                    // 5.
                    for (int i = 0; i < _Games.Count; i++)
                    {
                        if (i > 4)
                        {
                            break;
                        }
                        if (i == 0)
                        {
                            AwayL1.Text = _Games[i].fultimescore;
                            // Example: foragolosmarcados 3 and foragolossofridos 1 give green,
                            // while 0 and 2 give red.
                            if (_Games[i].foragolosmarcados > _Games[i].foragolossofridos)
                            {
                                AwayL1.BackgroundColor = Color.Green;
                                AwayL1.TextColor = Color.White;
                                BoxAwayL1.BackgroundColor = Color.Green;
                            }
                            else if (_Games[i].foragolosmarcados == _Games[i].foragolossofridos)
                            {
                                // Level fora goals give yellow with black text.
                                AwayL1.BackgroundColor = Color.Yellow;
                                AwayL1.TextColor = Color.Black;
                                BoxAwayL1.BackgroundColor = Color.Yellow;
                            }
                            else
                            {
                                AwayL1.BackgroundColor = Color.Red;
                                AwayL1.TextColor = Color.White;
                                BoxAwayL1.BackgroundColor = Color.Red;
                            }
                        }
                        // The second fixture goes to AwayL2 and BoxAwayL2.
                        if (i == 1)
                        {
                            AwayL2.Text = _Games[i].fultimescore;
                            if (_Games[i].foragolosmarcados > _Games[i].foragolossofridos)
                            {
                                AwayL2.BackgroundColor = Color.Green;
                                AwayL2.TextColor = Color.White;
                                BoxAwayL2.BackgroundColor = Color.Green;
                            }
                            else if (_Games[i].foragolosmarcados == _Games[i].foragolossofridos)
                            {
                                AwayL2.BackgroundColor = Color.Yellow;
                                AwayL2.TextColor = Color.Black;
                                BoxAwayL2.BackgroundColor = Color.Yellow;
                            }
                            else
                            {
                                AwayL2.BackgroundColor = Color.Red;
                                AwayL2.TextColor = Color.White;
                                BoxAwayL2.BackgroundColor = Color.Red;
                            }
                        }
                        // The third fixture goes to AwayL3 and BoxAwayL3.
                        if (i == 2)
                        {
                            AwayL3.Text = _Games[i].fultimescore;
                            if (_Games[i].foragolosmarcados > _Games[i].foragolossofridos)
                            {
                                AwayL3.BackgroundColor = Color.Green;
                                AwayL3.TextColor = Color.White;
                                BoxAwayL3.BackgroundColor = Color.Green;
                            }
                            else if (_Games[i].foragolosmarcados == _Games[i].foragolossofridos)
                            {
                                AwayL3.BackgroundColor = Color.Yellow;
                                AwayL3.TextColor = Color.Black;
                                BoxAwayL3.BackgroundColor = Color.Yellow;
                            }
                            else
                            {
                                AwayL3.BackgroundColor = Color.Red;
                                AwayL3.TextColor = Color.White;
                                BoxAwayL3.BackgroundColor = Color.Red;
                            }
                        }
                        // The fourth fixture goes to AwayL4. The rest show only in ListaJogosfora.
                        if (i == 3)
                        {
                            AwayL4.Text = _Games[i].fultimescore;
                            if (_Games[i].foragolosmarcados > _Games[i].foragolossofridos)
                            {
                                AwayL4.BackgroundColor = Color.Green;
                                AwayL4.TextColor = Color.White;
                                BoxAwayL4.BackgroundColor = Color.Green;
                            }
                            else if (_Games[i].foragolosmarcados == _Games[i].foragolossofridos)
                            {
                                AwayL4.BackgroundColor = Color.Yellow;
                                AwayL4.TextColor = Color.Black;
                                BoxAwayL4.BackgroundColor = Color.Yellow;
                            }
                            else
                            {
                                AwayL4.BackgroundColor = Color.Red;
                                AwayL4.TextColor = Color.White;
                                BoxAwayL4.BackgroundColor = Color.Red;
                            }
                        }
                    }
                }
                // Home games shown in the away-side list, the crossed case of the one above. Only
                // the list is filled.
                if (_HomeAway == 1 && _ShowDiv == 2)
                {
                    // Every fixture is rewritten, with no four-item cap, because the whole list is
                    // bound after the loop. Example: homeTeamName "A" and awayTeamName "B" become
                    // "B" in both fields.
                    for (int i = 0; i < _Games.Count; i++)
                    {
                        // This copies awayTeamName over homeTeamName in place so the away-list
                        // template, which binds homeTeamName, shows the opponent. The same Fixture
                        // objects stay changed for any other holder of this list.
                        _Games[i].homeTeamName = _Games[i].awayTeamName; // Apenas para mudar o nome do clube para a conf. XAML
                    }
                    // The list is bound after the rewrite so it reads the final names. No label is
                    // coloured in this block.
                    ListaJogosfora.ItemsSource = _Games;
                }

            }
            else
            {
                // Reached only when the list is non-empty and its first fixture has HasError set,
                // so the [0] index can't fail here. Only that fixture's ErrorDescription is shown,
                // the rest of the list is ignored, and no label or list changes. The alert is
                // awaited, so the method finishes only after it is dismissed.
                await DisplayAlert("ATENTION", _Games[0].ErrorDescription, "OK");
            }
        }
    }
}
