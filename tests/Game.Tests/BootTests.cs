// The start and the data that the boot joins: the example's boot chain, the save file, the tables and UserData's rules.
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class BootTests
	{
		[Fact]
		public void The_start_boots_to_the_menu_and_the_next_run_finds_its_save ()
		{
			// A fresh directory for each run keeps another run's save file from being found here.
			string data = Path.Combine (Path.GetTempPath (), "game-boot-" + System.Guid.NewGuid ().ToString ("N"));
			// Runs the example with newline-separated commands; the returned output is searched
			// for the scenes it loaded.
			string first = Play.RunExample (data, "screens\nwait 6\nquit\n");
			Assert.Contains ("loading scene Logo_fenvebex", first);
			// The trailing newline makes this match the scene named exactly Logo, not the start of
			// Logo_fenvebex.
			Assert.Contains ("loading scene Logo\n", first);
			Assert.Contains ("loading scene MainScene", first);
			Assert.Contains ("scene: Menu, window: None", first);
			Assert.True (File.Exists (Path.Combine (data, "savedatas", "savedata_beta2.sav")));
			// The second run uses the same directory, so its output can only contain this message
			// if the save written by the first run is found.
			Assert.Contains ("发现存档", Play.RunExample (data, "quit\n"));
		}

		[Fact]
		public void Data_saved_through_DataManager_is_read_back_by_a_new_load ()
		{
			Play.Boot ();
			DataManager.SetData ("BootTestValue", 42);
			DataManager.SaveNow ();
			// 7 is set only in memory after the save; the reload must replace it with the saved
			// 42, and 0 would come back only if the key were missing.
			DataManager.SetData ("BootTestValue", 7);
			DataManager.LoadSaveData ();
			Assert.Equal (42, DataManager.GetData ("BootTestValue", 0));
		}

		[Fact]
		public void ConfigManager_gives_the_dialog_row_of_the_current_language ()
		{
			Play.Boot ();
			// The language is put back at the end so tests that run later see the same language as
			// before.
			LanguageId before = UserData.CurrentLanguage;
			UserData.CurrentLanguage = LanguageId.English;
			Assert.Equal ("New Game", ConfigManager.GetDialogText ("1002"));
			UserData.CurrentLanguage = LanguageId.Chinese;
			Assert.Equal ("新游戏", ConfigManager.GetDialogText ("1002"));
			UserData.CurrentLanguage = before;
		}

		[Fact]
		public void UserData_locks_games_changes_props_and_refuses_short_payments_with_its_events ()
		{
			Play.Boot ();
			// Clearing the game data first makes MatchUse locked, so the unlock event is the first
			// change.
			UserData.DeleteGameData ();
			var unlocks = new System.Collections.Generic.List<string> ();
			// The handler reads the lock state when the event fires, so "True" shows the state is
			// already set before On_UnlockGame is raised, and the second call with false relocks
			// it.
			UserData.UnlockGameHandle onUnlock = id => unlocks.Add (id + ":" + UserData.GameIsUnLock (id));
			UserData.On_UnlockGame += onUnlock;
			UserData.UnlockGame (GameId.MatchUse);
			UserData.UnlockGame (GameId.MatchUse, false);
			UserData.On_UnlockGame -= onUnlock;
			Assert.Equal (new[] { "MatchUse:True", "MatchUse:False" }, unlocks);

			var changes = new System.Collections.Generic.List<string> ();
			UserData.PropChangedHandle onProp = (id, from, to) => changes.Add (from + ">" + to);
			UserData.UnSelectPropHandle onUnselect = id => changes.Add ("unselect " + id);
			UserData.On_PropChanged += onProp;
			UserData.On_UnSelectPropHandle += onUnselect;
			PropId prop = PropId.Match;
			UserData.AddProp (prop);
			UserData.SelectProp (prop);
			UserData.DeleteProp (prop);
			UserData.CleanSelectProp ();
			UserData.On_PropChanged -= onProp;
			UserData.On_UnSelectPropHandle -= onUnselect;
			// Sorting drops the order between the two kinds of event; ordinal order puts the
			// digit-led count changes before "unselect".
			changes.Sort (System.StringComparer.Ordinal);
			Assert.Equal (new[] { "0>1", "1>0", "unselect " + prop }, changes);
			Assert.False (UserData.HasProp (prop));

			int coins = UserData.CoinCount;
			// Asking one coin more than is held must fail and leave the coin count unchanged.
			Assert.False (UserData.PayProduct ("BootTestProduct", coins + 1));
			Assert.Equal (coins, UserData.CoinCount);
		}
	}
}
