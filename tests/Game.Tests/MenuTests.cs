// Menus, options, language, save data, alerts, the back key, the in-game HUD and the beta protection, through the screens.
using System;
using System.Collections.Generic;
using System.IO;
using Spine.Unity;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Drives the booted game through its screens: it clicks named UI objects, sends keys, drags
	/// sliders and advances simulated time, then checks the current scene, window, level, labels
	/// and UserData. Click and Escape wait Host.SettleFrames after each input, so the screens have
	/// reacted before the asserts. ToMenu closes windows, stops any running guide and returns to
	/// the main scene between steps and at test ends. Tests that change volumes, language, replay
	/// count, platform or the UI Root name restore them in finally blocks, and several delete the
	/// game data at their end. One test runs the example twice against a temporary data folder to
	/// see what survives a restart.
	/// </summary>
	public class MenuTests
	{
		/// <summary>
		/// GameObject.Find returns only active objects, so Assert.Null on it covers hidden objects
		/// as well as absent ones.
		/// </summary>
		static GameObject Find (string name) { return GameObject.Find (name); }
		static string Text (string name) { return Find (name).GetComponent<UILabel> ().text; }
		static string Level { get { return EgoManager.Current.CurrentLevel; } }

		static void Click (string name)
		{
			// The name is the failure message, so a button that cannot be clicked fails naming
			// itself.
			Assert.True (Host.Click (name), name);
			Play.Frames (Host.SettleFrames);
		}

		static void Escape ()
		{
			Host.Key (KeyCode.Escape);
			Play.Frames (Host.SettleFrames);
		}

		static void ToMenu ()
		{
			GUIControl.CloseAllWindow (false);
			// A running guide is stopped, so later steps start outside it.
			if (GuideManager.Instance.InGuide) GuideManager.Instance.GuideStop ();
			EgoManager.Current.GotoMainScene ();
			// One simulated second lets the scene change finish.
			Play.Seconds (1f);
		}

		static void Slide (string name, float dx)
		{
			Camera ui = Find ("UI Root").GetComponentInChildren<Camera> ();
			// The control's world position goes through the UI camera to screen pixels, and the
			// drag moves dx pixels to the right. -300 takes music to 0 and +300 takes sound to 1,
			// as asserted.
			Vector2 from = ui.WorldToScreenPoint (Find (name).transform.position);
			Play.Drag (from, from + new Vector2 (dx, 0));
		}

		static GameObject Child (GameObject parent, string name, Vector3 pos)
		{
			var go = new GameObject (name);
			// Parenting through transform.parent keeps the world position, which is set next.
			go.transform.parent = parent.transform;
			go.transform.position = pos;
			return go;
		}

		[Fact]
		public void New_game_on_a_first_play_teaches_with_the_guide_and_continue_returns_there ()
		{
			Play.Boot ();
			ToMenu ();
			// Without game data, Continue is disabled and New Game asks no question, so no window
			// opens.
			UserData.DeleteGameData ();
			Assert.False (Find ("ContinueBtn").GetComponent<UIButton> ().isEnabled);
			Click ("NewGameBtn");
			Assert.Equal (ScreenName.None, GUIControl.currentWindow);
			// Two seconds let the level load.
			Play.Seconds (2f);
			Assert.Equal ("Teach", Level);
			Assert.Equal (ScreenName.Game, GUIControl.currentScene);
			Assert.True (GuideManager.Instance.InGuide);
			Assert.True (UserData.HasGameData);
			Assert.NotEqual (0, UserData.RandomSeed);
			ToMenu ();
			// Continue returns to the level the new game saved.
			Click ("ContinueBtn");
			Play.Seconds (2f);
			Assert.Equal ("Teach", Level);
			ToMenu ();
			Click ("OptionBtn");
			Assert.Equal (ScreenName.Option, GUIControl.currentScene);
			Escape ();
			Assert.Equal (ScreenName.Menu, GUIControl.currentScene);
			UserData.DeleteGameData ();
		}

		[Fact]
		public void Continue_maps_the_endings_by_play_through_and_a_new_game_after_the_last_game_replays_from_H3 ()
		{
			Play.Boot ();
			// The replay count is saved here and restored in finally.
			int replays = UserData.ReplayCount;
			try {
				UserData.ReplayCount = 0;
				Play.NewLevel ("E1");
				UserData.HasGameData = true;
				UserData.UnlockGame (GameId.C4RocketLaunch);
				UserData.CurrentLevel = "Ending";
				ToMenu ();
				// With C4RocketLaunch unlocked and the saved level Ending, Continue lands in C4.
				Click ("ContinueBtn");
				Play.Seconds (2f);
				Assert.Equal ("C4", Level);
				ToMenu ();
				// With game data present, New Game first shows the newGameAlert.
				Click ("NewGameBtn");
				Assert.Equal (ConfigManager.GetDialogText (DialogId.newGameAlert), Text ("AlertDesc"));
				Click ("AlertConfirmBtn");
				Play.Seconds (2f);
				// The confirmed replay starts at H3, raises the count from 0 to 1 and skips the
				// guide.
				Assert.Equal ("H3", Level);
				Assert.Equal (1, UserData.ReplayCount);
				Assert.False (GuideManager.Instance.InGuide);
				UserData.CurrentLevel = "Ending2";
				ToMenu ();
				Click ("ContinueBtn");
				Play.Seconds (2f);
				// A saved level of Ending2 continues into Truth.
				Assert.Equal ("Truth", Level);
			} finally {
				UserData.ReplayCount = replays;
				ToMenu ();
				UserData.DeleteGameData ();
			}
		}

		[Fact]
		public void Options_set_the_volumes_and_a_language_that_reaches_shown_labels_and_their_font ()
		{
			Play.Boot ();
			ToMenu ();
			float music = EgoTool.musicVolume, sound = NGUITools.soundVolume;
			LanguageId language = UserData.CurrentLanguage;
			try {
				UserData.CurrentLanguage = LanguageId.English;
				Click ("OptionBtn");
				// The option screen shows neither button on this platform.
				Assert.Null (Find ("RedeemBtn"));
				Assert.Null (Find ("LinkPhoneBtn"));
				Slide ("MusicSlider", -300);
				Slide ("SoundSlider", 300);
				Assert.Equal (0f, EgoTool.musicVolume);
				// Music at 0 reaches both the setting and the playing bgm source.
				Assert.Equal (0f, EgoManager.Current.bgmSource.volume);
				Assert.Equal (1f, NGUITools.soundVolume);
				Assert.Equal ("Options", Text ("OptionTitle"));
				Click ("LanguageChinese");
				Assert.Equal (LanguageId.Chinese, UserData.CurrentLanguage);
				UILabel title = Find ("OptionTitle").GetComponent<UILabel> ();
				Assert.Equal ("设置", title.text);
				// The label takes the language's UI font as well as its text.
				Assert.Same (ObjectControl.instance.GetUIFontByLanguage (LanguageId.Chinese), title.bitmapFont);
				Assert.NotNull (title.bitmapFont);
				Click ("LanguageEnglish");
				Assert.Equal ("Options", title.text);
				// English goes back to the default font, not to an English-specific one.
				Assert.Same (ObjectControl.instance.defaultFontData.uiFont, title.bitmapFont);
			} finally {
				EgoTool.musicVolume = music;
				NGUITools.soundVolume = sound;
				UserData.CurrentLanguage = language;
				ToMenu ();
			}
		}

		[Fact]
		public void Volumes_are_kept_across_a_restart_confirming_exit_quits_and_the_failed_signature_check_does_not_stop_the_boot ()
		{
			// A unique folder per run keeps both runs on the same save and away from other runs.
			string data = Path.Combine (Path.GetTempPath (), "game-menu-" + Guid.NewGuid ().ToString ("N"));
			// Option screen sliders at UI (0, 250) and (0, 130): screen y 790 and 670; the exit follows at once, within the 5 s between saves.
			string first = Play.RunExample (data, "click OptionBtn\ndrag 960 790 500 790\ndrag 960 670 1400 670\nkey Escape\nkey Escape\nclick AlertConfirmBtn\nscreens\nquit\n");
			// The signature check line and the Android-only error both appear, yet the boot line
			// still follows.
			Assert.Contains ("CheckSignature:[True]  ==platform:[]", first);
			Assert.Contains ("AndroidJavaClass is only supported on Android", first);
			Assert.Contains ("booted at", first);
			Assert.Contains ("> click AlertConfirmBtn", first);
			// Confirming the exit alert ends the run, so the later screens command is never
			// echoed.
			Assert.DoesNotContain ("> screens", first);
			string second = Play.RunExample (data, "quit\n");
			// The second run reads the values the first run dragged to (music 0, sound 1), so the
			// exit itself wrote them.
			Assert.Contains ("string_beta2_Music#_#0#;#", second);
			Assert.Contains ("string_beta2_Sound#_#1#;#", second);
		}

		[Fact]
		public void Save_data_is_written_every_few_seconds_and_at_SaveNow_backed_up_on_load_and_restored_from_the_SDK_record ()
		{
			Play.Boot ();
			ToMenu ();
			string dir = Application.persistentDataPath;
			string file = Path.Combine (dir, "savedatas", "savedata_beta2.sav");
			Func<bool> saved = () => File.ReadAllText (file).Contains ("MenuTestKey");
			// Saving first gives a known starting point for the save timer.
			DataManager.SaveNow ();
			DataManager.SetData ("MenuTestKey", 1);
			// The key is still not written after 4 s, but it is written by 5.5 s: the periodic
			// save falls in between.
			Play.Seconds (4f);
			Assert.False (saved ());
			Play.Seconds (1.5f);
			Assert.True (saved ());
			DataManager.DeleteData ("MenuTestKey");
			// SaveNow writes at once, so the deleted key is gone from the file.
			DataManager.SaveNow ();
			Assert.False (saved ());
			DataManager.LoadSaveData ();
			// Loading leaves a copy in the backup folder.
			Assert.NotEmpty (Directory.GetFiles (Path.Combine (dir, "savedatas_backup")));

			UserData.DeleteGameData ();
			// The SDK's private static resume callback is read by reflection and invoked with a
			// record, as the SDK would on a resume.
			var record = (Delegate)typeof (LLHInde.LLHIndeSDK).GetField ("OnLLHIndeOnRecordResumed", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue (null);
			record.DynamicInvoke ("string_beta2_HasData#_#1#;#string_beta2_CurrentLevel#_#E3#;#string_beta2_Sound#_#0.5#;#");
			Play.Frames ();
			// The record is not applied yet: an alert asks first and the game data is still
			// absent.
			Assert.Equal (ConfigManager.GetDialogText (DialogId.saveDataRestoreAlert), Text ("AlertDesc"));
			Assert.False (UserData.HasGameData);
			Click ("AlertConfirmBtn");
			// Confirming applies the record: data flag, level, sound 0.5, an enabled Continue and
			// the restore message.
			Assert.True (UserData.HasGameData);
			Assert.Equal ("E3", UserData.CurrentLevel);
			Assert.Equal (0.5f, NGUITools.soundVolume);
			Assert.True (Find ("ContinueBtn").GetComponent<UIButton> ().isEnabled);
			Assert.Equal (ConfigManager.GetDialogText (DialogId.saveDataRestoreOk), Text ("MessageLabel"));
			UserData.DeleteGameData ();
			Play.Seconds (2f);
		}

		[Fact]
		public void Alert_buttons_run_their_actions_and_notices_show_one_at_a_time ()
		{
			Play.Boot ();
			ToMenu ();
			var calls = new List<string> ();
			foreach (string button in new[] { "AlertConfirmBtn", "AlertCancelBtn", "AlertCloseBtn" }) {
				// Every pass shows a fresh alert with all three actions.
				AlertWindow.Show (DialogId.exitAlert, () => calls.Add ("confirm"), () => calls.Add ("cancel"), () => calls.Add ("close"));
				Play.Frames ();
				Click (button);
				Assert.Equal (ScreenName.None, GUIControl.currentWindow);
			}
			// Confirm and cancel each run close first, then their own action; the close button
			// runs only close.
			Assert.Equal (new[] { "close", "confirm", "close", "cancel", "close" }, calls);

			MessageBoard.Show ("first");
			MessageBoard.Show ("second");
			// Notices queue: the first still shows at 1.4 s, the second at 1.6 s, and by 3.1 s
			// none is left.
			Play.Seconds (1.4f);
			Assert.Equal ("first", Text ("MessageLabel"));
			Play.Seconds (0.2f);
			Assert.Equal ("second", Text ("MessageLabel"));
			Play.Seconds (1.5f);
			Assert.Null (Find ("MessageLabel"));
		}

		[Fact]
		public void A_dialog_trigger_shows_its_bubble_at_the_anchor_and_closes_it_after_its_delay ()
		{
			GameObject root = Play.NewLevel ("E1");
			var data = new SkeletonDataAsset ();
			data.animations.Add (("talk", 1f));
			GameObject npc = Child (root, "Npc", new Vector3 (-2, -1, 0));
			// Kept inactive while wired, so the components wake with their fields set.
			npc.SetActive (false);
			npc.AddComponent<BoxCollider2D> ().size = Vector2.one;
			var skAnim = npc.AddComponent<SkeletonAnimation> ();
			skAnim.skeletonDataAsset = data;
			var dialog = npc.AddComponent<DialogTrigger> ();
			dialog.skAnim = skAnim;
			dialog.animTrigger = npc.AddComponent<SequenceSKAnimTrigger> ();
			dialog.animTrigger.onFinishHandles.Add (new EventDelegate (dialog, "TalkFinish"));
			dialog.turnOnAnims = new[] { "talk" };
			dialog.dialogs = new[] { TalkId.H2Grandma1 };
			dialog.closeDelays = new[] { 1f };
			dialog.dialogAnchor = Child (npc, "Anchor", new Vector3 (-1.5f, 0, 0)).transform;
			npc.AddComponent<ClickArea> ().clickHandles.Add (new EventDelegate (dialog, "StartTalkAnim"));
			npc.SetActive (true);

			Play.Tap (npc);
			UILabel text = DialogUI.instance.dialogText;
			Assert.True (text.gameObject.activeInHierarchy);
			// The talk text is looked up by the talk id's number as a string.
			Assert.Equal (ConfigManager.GetDialogText (((int)TalkId.H2Grandma1).ToString ()), text.text);
			Camera ui = Find ("UI Root").GetComponentInChildren<Camera> ();
			Vector2 bubble = ui.WorldToScreenPoint (DialogUI.instance.transform.position);
			// The bubble's screen point lies within one pixel of the anchor's.
			Assert.True ((bubble - Play.ScreenOf (dialog.dialogAnchor.position)).magnitude < 1f);
			// Still shown at 5.5 s and gone by 6.5 s.
			Play.Seconds (5.5f);
			Assert.True (text.gameObject.activeInHierarchy);
			Play.Seconds (1f);
			Assert.False (text.gameObject.activeInHierarchy);
			ToMenu ();
		}

		[Fact]
		public void Escape_closes_the_window_asks_before_exit_and_leaves_a_level_for_the_menu_behind_a_fade ()
		{
			Play.Boot ();
			ToMenu ();
			Escape ();
			Assert.Equal (ConfigManager.GetDialogText (DialogId.exitAlert), Text ("AlertDesc"));
			Escape ();
			Assert.Equal (ScreenName.None, GUIControl.currentWindow);
			// The second Escape closes the alert without quitting.
			Assert.False (EngineHost.QuitRequested);

			Play.NewLevel ("E1");
			Escape ();
			// In a level, Escape asks about going back to the menu instead of exiting.
			Assert.Equal (ConfigManager.GetDialogText (DialogId.backMenuAlert), Text ("AlertDesc"));
			Click ("AlertConfirmBtn");
			// The scene stays Game through the fade, and the menu is reached within a second.
			Assert.Equal (ScreenName.Game, GUIControl.currentScene);
			Play.Seconds (1f);
			Assert.Equal (ScreenName.Menu, GUIControl.currentScene);
			Assert.Null (Find ("LevelObject"));
		}

		[Fact]
		public void The_game_menu_button_slides_its_buttons_which_open_their_windows_and_the_corners_and_prop_bar_show_as_asked ()
		{
			Play.NewLevel ("E1");
			GameMenuBtn paint = Find ("PaintBtn").GetComponent<GameMenuBtn> ();
			// The menu buttons start at their tween's from position and slide to its to position.
			Assert.Equal (paint.tweenPos.from, paint.transform.localPosition);
			Click ("GameMenuBtn");
			Play.Seconds (0.5f);
			Assert.Equal (paint.tweenPos.to, paint.transform.localPosition);
			foreach (var pair in new[] { ("HintBtn", ScreenName.Hint), ("MapBtn", ScreenName.Map), ("PaintBtn", ScreenName.Notebook) }) {
				Click (pair.Item1);
				Assert.Equal (pair.Item2, GUIControl.currentWindow);
				GUIControl.CloseAllWindow ();
			}
			Click ("GameMenuBtn");
			Play.Seconds (0.5f);
			Assert.Equal (paint.tweenPos.from, paint.transform.localPosition);

			Ego.ShowTopRight (false);
			Ego.ShowTopLeft (false, false);
			Ego.ShowBottomRight (false);
			Assert.Null (Find ("TopRight"));
			Assert.Null (Find ("TopLeft"));
			Assert.Null (Find ("BottomRight"));
			Ego.ShowTopRight (true);
			Ego.ShowTopLeft (true, false);
			// The prop bar comes back with the bottom-right corner.
			Ego.ShowBottomRight (true, false);
			Assert.NotNull (Find ("GameMenuBtn"));
			Assert.NotNull (Find ("TopLeft"));
			Assert.NotNull (Find ("PropUI"));

			Play.NewLevel ("Ending");
			// The Ending level has no prop bar.
			Assert.Null (Find ("PropUI"));
			ToMenu ();
		}

		[Fact]
		public void The_guide_keeps_the_menu_open_and_goes_from_the_teach_step_through_hint_draw_and_map_to_its_end ()
		{
			GameObject root = Play.NewLevel ("Teach");
			GameObject fix = Child (root, "FixStep", Vector3.zero);
			fix.SetActive (false);
			fix.AddComponent<BoxCollider2D> ().size = Vector2.one;
			GuideStep step = fix.AddComponent<GuideStep> ();
			// The fix step is guide step 1, and LevelTeach holds it.
			step.guideParam.step = 1;
			step.tip = Child (fix, "Tip", Vector3.zero);
			step.tipLabel = step.tip.AddComponent<SceneLabel> ();
			fix.AddComponent<LevelTeach> ().fixGuideStep = step;
			fix.SetActive (true);
			GameMenuBtn paint = Find ("PaintBtn").GetComponent<GameMenuBtn> ();
			GuideManager.Instance.GuideStart ();
			Play.Seconds (0.5f);
			Click ("GameMenuBtn");
			Play.Seconds (0.5f);
			// During the guide, the game menu opens like any other.
			Assert.Equal (paint.tweenPos.to, paint.transform.localPosition);

			var steps = new List<int> ();
			Play.Tap (fix);
			steps.Add (GuideManager.Instance.CurrentStep);
			foreach (string button in new[] { "HintBtn", "PaintBtn", "MapBtn" }) {
				Click (button);
				GUIControl.CloseAllWindow ();
				steps.Add (GuideManager.Instance.CurrentStep);
			}
			// Trace: the tap on the fix step gives 11, Hint 9, Paint 10, and Map 0, which ends the
			// guide.
			Assert.Equal (new[] { 11, 9, 10, 0 }, steps);
			Assert.False (GuideManager.Instance.InGuide);
			Play.Seconds (0.5f);
			// After the guide ends, the menu slides back closed.
			Assert.Equal (paint.tweenPos.from, paint.transform.localPosition);
			ToMenu ();
		}

		[Fact]
		public void An_expired_beta_hides_UI_Root_and_draws_the_expired_label_and_a_protected_build_expires_by_date ()
		{
			Play.Boot ();
			GameObject gameUI = Find ("UI Root");
			// Renamed so that only the fresh UI Root made in each pass carries the name.
			gameUI.name = "Game UI Root";
			RuntimePlatform platform = Application.platform;
			Application.platform = RuntimePlatform.WindowsPlayer;
			try {
				// buildTime is private, so it is set by reflection before the component wakes.
				var buildTime = typeof (CopyrightProtection).GetField ("buildTime", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
				// The cases are (force, protect, daysAgo, expired): a forced expiry expires at
				// once, and a protected build is valid at 29 days but expired at 31.
				foreach (var (force, protect, daysAgo, expired) in new[] { (true, false, 0, true), (false, true, 29, false), (false, true, 31, true) }) {
					var ui = new GameObject ("UI Root");
					var go = new GameObject ("Protection");
					go.SetActive (false);
					var protection = go.AddComponent<CopyrightProtection> ();
					protection.forceExpire = force;
					protection.protectionMode = protect;
					buildTime.SetValue (protection, DateTime.Now.AddDays (-daysAgo).ToString ("yyyy-MM-dd HH:mm:ss"));
					go.SetActive (true);
					Play.Frames (2);
					Assert.Equal (!expired, ui.activeSelf);
					Assert.Equal (expired, GUI.DrawnLabels.Contains (protection.expireDesc));
					Assert.Equal (protect, GUI.DrawnLabels.Contains (protection.copyright));
					// Both objects go each pass, so the next case finds only its own UI Root.
					UnityEngine.Object.Destroy (go);
					UnityEngine.Object.Destroy (ui);
					Play.Frames ();
				}
			} finally {
				Application.platform = platform;
				gameUI.name = "UI Root";
			}
			// The renamed game UI was never hidden by any case.
			Assert.True (gameUI.activeSelf);
		}
	}
}
