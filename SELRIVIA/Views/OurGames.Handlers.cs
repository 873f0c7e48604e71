/*
 * Event handlers for the games page: a toolbar item and the apply button reload the list through
 * LoadGames(1), and another toolbar item shows or hides the odds filter panel. The reset button
 * puts every range picker back to its first entry before reloading. The two ad handlers hide the
 * ad grid, show the main grid and reload the games. The odd buttons only read values from the
 * Fixture bound to the tapped button.
 */
using SELRIVIA.Models;
using static SELRIVIA.Models.cEntityGames;
using SELRIVIA.Services;
using System;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SELRIVIA.Views
{
	public partial class OurGames : ContentPage
	{
		private async void Button_Clicked(object sender, EventArgs e)
		{
			// The cast throws InvalidCastException if CommandParameter is not a Fixture, and the
			// "as" cast leaves a null that throws if the sender is not a Button.
			Fixture Info = (Fixture)(sender as Button).CommandParameter;
			Info.Odd1.ToString();
			_ = Info.idgame;
		}

		private async void Button_Clicked_1(object sender, EventArgs e)
		{
			Fixture Info = (Fixture)(sender as Button).CommandParameter;
			Info.Oddx.ToString();
			_ = Info.idgame;
		}

		private async void Button_Clicked_2(object sender, EventArgs e)
		{
			Fixture Info = (Fixture)(sender as Button).CommandParameter;
			Info.Odd2.ToString();
			_ = Info.idgame;
		}

		private async void Button_Clicked_3(object sender, EventArgs e)
		{
			Fixture Info = (Fixture)(sender as Button).CommandParameter;
			Info.Odd1x.ToString();
			_ = Info.idgame;
		}

		private async void Button_Clicked_4(object sender, EventArgs e)
		{
			Fixture Info = (Fixture)(sender as Button).CommandParameter;
			Info.Odd12.ToString();
			_ = Info.idgame;
		}

		private async void Button_Clicked_5(object sender, EventArgs e)
		{
			Fixture Info = (Fixture)(sender as Button).CommandParameter;
			Info.Oddx2.ToString();
			_ = Info.idgame;
		}

		private void ToolbarItem_Clicked_1(object sender, EventArgs e)
		{
			// Reloads with mode 1 and leaves the picker choices and the filter panel's visibility
			// as they are.
			LoadGames(1);
		}

		private void ToolbarItem_Clicked_2(object sender, EventArgs e)
		{
			// Each tap flips the panel, so it stays open across reloads until this item, the close
			// button, reset or apply hides it.
			if (_OddFilter.IsVisible == true)
			{
				_OddFilter.IsVisible = false;
			}
			else
			{
				_OddFilter.IsVisible = true;
			}
		}

		private async void Button_Clicked_6(object sender, EventArgs e)
		{
			Fixture Info = (Fixture)(sender as Button).CommandParameter;
			Info.OddMore05.ToString();
			_ = Info.idgame;
		}

		private async void Button_Clicked_7(object sender, EventArgs e)
		{
			Fixture Info = (Fixture)(sender as Button).CommandParameter;
			Info.OddMore15.ToString();
			_ = Info.idgame;
		}

		private async void Button_Clicked_8(object sender, EventArgs e)
		{
			Fixture Info = (Fixture)(sender as Button).CommandParameter;
			Info.OddMore25.ToString();
			_ = Info.idgame;
		}


		private async void Button_Clicked_9(object sender, EventArgs e)
		{
			Fixture Info = (Fixture)(sender as Button).CommandParameter;
			Info.OddLess05.ToString();
			_ = Info.idgame;
		}

		private async void Button_Clicked_10(object sender, EventArgs e)
		{
			Fixture Info = (Fixture)(sender as Button).CommandParameter;
			Info.OddLess15.ToString();
			_ = Info.idgame;
		}
		private async void Button_Clicked_11(object sender, EventArgs e)
		{
			Fixture Info = (Fixture)(sender as Button).CommandParameter;
			Info.OddLess25.ToString();
			_ = Info.idgame;
		}

		private void Button_Clicked_12(object sender, EventArgs e)
		{
			// Close only hides the panel: nothing is reloaded, and any picker changes made while
			// it was open stay selected.
			_OddFilter.IsVisible = false;
		}

		private void Button_Clicked_13(object sender, EventArgs e)
		{
			// Reset puts all 22 pickers back to index 0, a From and a To for each of the 11 odds
			// ranges, whatever item index 0 holds.
			_PickerLess25To.SelectedIndex = 0;
			_PickerLess15To.SelectedIndex = 0;
			_PickerLess05To.SelectedIndex = 0;
			_PickerMore25To.SelectedIndex = 0;
			_PickerMore15To.SelectedIndex = 0;
			_PickerMore05To.SelectedIndex = 0;
			_PickerLess25From.SelectedIndex = 0; _PickerLess15From.SelectedIndex = 0; _PickerLess05From.SelectedIndex = 0; _PickerMore25From.SelectedIndex = 0; _PickerMore15From.SelectedIndex = 0; _PickerMore05From.SelectedIndex = 0;
			_Picker12To.SelectedIndex = 0;
			_Picker12From.SelectedIndex = 0;
			_PickerX2To.SelectedIndex = 0;
			_PickerX2From.SelectedIndex = 0;
			_Picker1XTo.SelectedIndex = 0;
			_Picker1XFrom.SelectedIndex = 0;
			_Picker2To.SelectedIndex = 0;
			_Picker2From.SelectedIndex = 0;
			_Picker1To.SelectedIndex = 0;
			_Picker1From.SelectedIndex = 0;
			// The reload runs only after every picker has been reset, so LoadGames sees the
			// cleared choices.
			LoadGames(1);
			_OddFilter.IsVisible = false;
		}

		/// <summary>
		/// Apply keeps the current picker choices and reloads with mode 1, the same mode the reset
		/// path uses: only a fetch sends the ranges.
		/// </summary>
		private void Button_Clicked_14(object sender, EventArgs e)
		{
			LoadGames(1);
			_OddFilter.IsVisible = false;
		}

		private void myAds_AdsClosed(object sender, EventArgs e)
		{
			// Once the ad closes, the ad grid gives way to the main grid and IsBusy is cleared
			// before the reload.
			_GridAds.IsVisible = false;
			_mainGrid.IsVisible = true;
			// This is the only difference from the failed-load handler, which sets App._Pub1 to 0
			// instead of 1.
			App._Pub1 = 1;
			IsBusy = false;
			LoadGames(1);
			// Clearing _Inicio and _LoadFirsttime after the reload means the next load is not
			// handled as the first one.
			_Inicio = 0;
				_LoadFirsttime = false;
		}

		private void myAds_AdsFailedToLoad(object sender, EventArgs e)
		{
			// A failed ad load ends the same way as a closed ad, so the page still shows the main
			// grid and loads the games.
			_GridAds.IsVisible = false;
			_mainGrid.IsVisible = true;
			App._Pub1 = 0;
			IsBusy = false;
			LoadGames(1);
			_Inicio = 0;
			_LoadFirsttime = false;

		}
	}
}
