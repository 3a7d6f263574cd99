// The in-game windows (hint, shop, trial, map, notebook, screenshot), the ending's achievement and report, and the tester tools, reached as the game reaches them.
using System;
using System.Collections.Generic;
using System.IO;
using LLHInde;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
	/// <summary>
	/// Each test starts the game with Play.Boot, records the notices on the message board and every
	/// Unity log line, and Dispose brings the game back to the main scene. xUnit creates a new
	/// instance for each test, so messages and logs hold only that test's output.
	/// </summary>
	public class WindowTests : IDisposable
	{
		/// <summary>
		/// Notice texts in the order the board showed them, filled by Record before each engine
		/// update.
		/// </summary>
		readonly List<string> messages = new List<string> ();
		/// <summary>
		/// Every Unity log message of the test; the tests search it for the lines the LLHIndeSDK
		/// class writes, such as ReportEvent and ShareImage.
		/// </summary>
		readonly List<string> logs = new List<string> ();
		/// <summary>
		/// Looked up with inactive children included, so the label is found even while the board is
		/// hidden.
		/// </summary>
		readonly UILabel board;
		/// <summary>
		/// Whether the board was up at the previous Record call, so a new appearance can be told
		/// from the same notice still on screen.
		/// </summary>
		bool boardShown;

		public WindowTests ()
		{
			// Booting comes first, because the MessageBoard lookup below needs the booted scene.
			Play.Boot ();
			board = GameObject.Find ("MessageBoard").GetComponentInChildren<UILabel> (true);
			// Both handlers are removed in Dispose; if they stayed subscribed, a finished test's
			// lists would keep growing during later tests.
			EngineHost.BeforeUpdate += Record;
			Application.logMessageReceived += Log;
		}

		public void Dispose ()
		{
			EngineHost.BeforeUpdate -= Record;
			Application.logMessageReceived -= Log;
			// Clears the paid flag some tests turn on, so purchases fail again by default.
			LLHIndeSDK.TestPaid = false;
			GUIControl.CloseAllWindow (false);
			if (GUIControl.currentScene == ScreenName.Game) {
				// The `?.` makes the comparison false when PaintBtn is absent. A scale above 0.5
				// means the HUD menu is slid out (the same check Hud uses), so it is slid back in
				// before leaving.
				if (Find ("PaintBtn")?.transform.localScale.x > 0.5f) Press ("GameMenuBtn", 0.5f);
				EgoManager.Current.GotoMainScene ();
			}
			// Waits up to 900 frames for a lingering notice to go. Otherwise the next test's
			// Record would see it with boardShown still false and add it as that test's first
			// notice.
			for (int i = 0; i < 900 && board.gameObject.activeInHierarchy; i++) Play.Frames ();
		}

		/// <summary>Each notice the message board shows.</summary>
		void Record ()
		{
			bool shown = board.gameObject.activeInHierarchy;
			// `!boardShown` short-circuits on a fresh appearance, so the last entry is read only
			// when an earlier call has already added one. A notice held over several frames is
			// added once. One shown, hidden and shown again is added twice. Example: "A" for three
			// frames, then "B", gives "A","B".
			if (shown && (!boardShown || board.text != messages[messages.Count - 1])) messages.Add (board.text);
			boardShown = shown;
		}

		/// <summary>
		/// Only the text is kept; stack and type are dropped, so warnings and errors land here too.
		/// </summary>
		void Log (string text, string stack, LogType type) { logs.Add (text); }

		/// <summary>
		/// Counts calls to Hit; tests wire it as an EventDelegate target to see whether a trigger
		/// passed its event on.
		/// </summary>
		sealed class Probe : MonoBehaviour
		{
			public int hits;
			public void Hit () { hits++; }
		}

		static GameObject Find (string name) { return GameObject.Find (name); }

		/// <summary>
		/// The new object is parented under the given one, so it becomes part of that level.
		/// </summary>
		static GameObject Obj (GameObject parent, string name)
		{
			var go = new GameObject (name);
			go.transform.SetParent (parent.transform);
			return go;
		}

		/// <summary>
		/// After the click the game runs for the given seconds, so animations and window changes
		/// settle before the asserts.
		/// </summary>
		static void Press (string name, float seconds = 1.5f)
		{
			Play.Click (Find (name));
			Play.Seconds (seconds);
		}

		/// <summary>A HUD button, sliding the HUD menu out first if it is in.</summary>
		static void Hud (string button, float seconds = 1.5f)
		{
			// A scale below 0.5 means the HUD menu is slid in and its buttons cannot be reached
			// yet.
			if (Find (button).transform.localScale.x < 0.5f) Press ("GameMenuBtn", 0.5f);
			Press (button, seconds);
		}

		/// <summary>The start's "gui" command: a press on the IMGUI button or toggle with that text.</summary>
		static void Gui (string button) { Host.Run ("gui " + button); }

		/// <summary>
		/// Sets an exact balance by adding the difference, which is negative when lowering: from 5
		/// coins, Coins (1) adds -4.
		/// </summary>
		static void Coins (int count) { UserData.AddCoin (count - UserData.CoinCount); }

		static string Text (DialogId id) { return ConfigManager.GetDialogText (id); }

		static Color Pixel (string png, int x, int y)
		{
			// LoadImage resizes the 1x1 texture to the PNG's own size.
			var tex = new Texture2D (1, 1);
			tex.LoadImage (File.ReadAllBytes (png));
			return tex.GetPixel (x, y);
		}

		[Fact]
		public void Hint_gives_the_locked_game_free_and_paid_hints_charging_once_and_skips_it ()
		{
			GameObject level = Play.NewLevel ("E2A");
			UserData.DeleteGameData ();
			// A MatchUse mini game in the level is what the hint window reports as the game found
			// here.
			Obj (level, "Game").AddComponent<BaseMiniGame> ().gameId = GameId.MatchUse;
			// One coin: the paid hint is viewed twice below, yet the balance must settle at 0.
			Coins (1);
			string art = Path.Combine (Resources.Root, "Hint");
			Directory.CreateDirectory (Path.Combine (art, "Game"));
			// Three blank 2x2 pictures named after the level; the finally block removes them even
			// when an assert fails.
			for (int i = 1; i <= 3; i++) File.WriteAllBytes (Path.Combine (art, "Game", "E2A_" + i + ".png"), new Texture2D (2, 2).EncodeToPNG ());
			try {
				Hud ("HintBtn");
				HintWindow hint = (HintWindow)GUIControl.CurrentWindow;
				// While the window is open the blur is on and the TopLeft HUD is gone; both come
				// back after the skip.
				Assert.True (ObjectControl.instance.blurEffect.enabled);
				Assert.Null (Find ("TopLeft"));
				Assert.Equal (Text (DialogId.foundGame_hint), hint.gameViewContentLabel.label.text);
				Press ("HintFreeViewBtn");
				Assert.Equal (ConfigManager.GetDialogText ("5109"), hint.answerLabel.label.text);
				// Both paid views leave the balance at 0 and the window on Hint. With no coins the
				// same press leads to the Shop instead, as the next test shows.
				for (int i = 0; i < 2; i++) {
					Press ("HintCloseAnswerBtn");
					Press ("HintPayViewBtn");
					Assert.Equal (0, UserData.CoinCount);
					Assert.Equal (ScreenName.Hint, GUIControl.currentWindow);
				}
				// The picture index is RandomRange (0, 3, RandomSeed) plus one, so a roll of 2
				// shows E2A_3.
				Assert.Equal ("E2A_" + (EgoTool.RandomRange (0, 3, UserData.RandomSeed) + 1), hint.answerText.mainTexture.name);
				Press ("HintSkipBtn");
				// Skipping asks for confirmation; the three seconds let the unlock and the window
				// closing finish.
				Press ("AlertConfirmBtn", 3);
				Assert.True (UserData.GameIsUnLock (GameId.MatchUse));
				Assert.Equal (ScreenName.None, GUIControl.currentWindow);
				Assert.False (ObjectControl.instance.blurEffect.enabled);
				Assert.NotNull (Find ("TopLeft"));
			} finally {
				Directory.Delete (art, true);
			}
		}

		[Fact]
		public void Hint_prop_tab_lists_the_owned_props_and_without_coins_the_paid_hint_leads_to_the_Shop ()
		{
			Play.NewLevel ();
			UserData.DeleteGameData ();
			UserData.AddProp (PropId.Match);
			UserData.AddProp (PropId.Pencil);
			Coins (0);
			Hud ("HintBtn");
			HintPropView view = ((HintWindow)GUIControl.CurrentWindow).propView;
			// Items come out in child order, Match before Pencil, and the selected label shows the
			// first prop's name.
			Assert.Equal (new[] { "Match", "Pencil" }, Array.ConvertAll (view.propParent.GetComponentsInChildren<HintPropItem> (), p => p.name));
			Assert.Equal (Text (ConfigManager.GetPropName (PropId.Match)), view.selectPropLabel.text);
			Press ("HintFreeViewBtn");
			Assert.Equal (ConfigManager.GetDialogText ("5001"), ((HintWindow)GUIControl.CurrentWindow).answerLabel.label.text);
			Press ("HintCloseAnswerBtn");
			// With zero coins the paid hint raises an alert, and its confirm opens the Shop
			// without buying anything.
			Press ("HintPayViewBtn");
			Assert.Equal (ScreenName.Alert, GUIControl.currentWindow);
			Press ("AlertConfirmBtn");
			Assert.Equal (ScreenName.Shop, GUIControl.currentWindow);
			Assert.False (UserData.HasBoughtProduct ("1001"));
		}

		[Fact]
		public void Shop_lists_the_local_products_and_only_a_paid_purchase_adds_coins_to_the_hint_machine ()
		{
			Play.NewLevel ();
			Coins (0);
			Hud ("HintBtn");
			HintWindow hint = (HintWindow)GUIControl.CurrentWindow;
			Press ("HintBuyBtn");
			ShopWindow shop = (ShopWindow)GUIControl.CurrentWindow;
			Assert.Equal (Text (DialogId.isQueryingProductMsg), shop.descLabel.label.text);
			// Each entry joins the item's count label and its price label.
			Assert.Equal (new[] { "X1 6元", "X6 6元", "X12 12元", "X30 30元" }, Array.ConvertAll (shop.shopItems, i => i.countLabel.text + " " + i.priceLabel.text));
			// TestPaid is still false here, so the purchase fails with payFailMsg, coins stay at 0
			// and the shop stays open.
			Press ("ShopBuyBtn1");
			Assert.Contains (Text (DialogId.payFailMsg), messages);
			Assert.Equal (0, UserData.CoinCount);
			Assert.Equal (ScreenName.Shop, GUIControl.currentWindow);

			var bought = new List<string> ();
			// Held in a variable so the same delegate can be removed after the press.
			Ego.BuyCoinHandle onBuy = bought.Add;
			Ego.On_BuyCoinHandle += onBuy;
			LLHIndeSDK.TestPaid = true;
			// The short wait catches the machine's buyCoinAnim while it plays; the coin label is
			// read only after three more seconds.
			Press ("ShopBuyBtn1", 0.2f);
			Ego.On_BuyCoinHandle -= onBuy;
			Assert.Equal (new[] { "1001" }, bought);
			Assert.Equal (1, UserData.CoinCount);
			Assert.Equal (ScreenName.Hint, GUIControl.currentWindow);
			Assert.Equal ("buyCoinAnim", hint.mechineSpine.AnimationName);
			Play.Seconds (3);
			Assert.Equal ("1", hint.coinCountLabel.text);
			Assert.Contains (string.Format (Text (DialogId.buyCoinSuccessAlert), 1), messages);
		}

		[Fact]
		public void Trial_window_opens_while_the_game_is_locked_and_only_a_paid_unlock_lets_the_trigger_through ()
		{
			GameObject door = Obj (Play.NewLevel (), "TrialDoor");
			// With the full game locked, TurnOn opens the trial window instead of invoking its
			// handles.
			UserData.IsFullGameUnlocked = false;
			door.AddComponent<BoxCollider2D> ();
			var trigger = door.AddComponent<TriggerByFullGameUnlock> ();
			var probe = door.AddComponent<Probe> ();
			trigger.handles.Add (new EventDelegate (probe, "Hit"));
			// A tap on the door's ClickArea calls TurnOn; the probe counts each time the trigger
			// lets it through.
			door.AddComponent<ClickArea> ().clickHandles.Add (new EventDelegate (trigger, "TurnOn"));
			try {
				Play.Tap (door);
				var trial = (TrailEndWindow)GUIControl.CurrentWindow;
				Assert.Contains (" 12元 ", trial.contentLabel.label.text);
				Press ("TrialConfirmBtn");
				Assert.Contains (Text (DialogId.payFailMsg), messages);
				Assert.False (UserData.IsFullGameUnlocked);
				// Cancel closes the window without unlocking.
				Press ("TrialCancelBtn");
				Assert.Equal (ScreenName.None, GUIControl.currentWindow);

				Play.Tap (door);
				LLHIndeSDK.TestPaid = true;
				Press ("TrialConfirmBtn", 3);
				Assert.True (UserData.IsFullGameUnlocked);
				Assert.Equal (ScreenName.None, GUIControl.currentWindow);
				Assert.Contains (Text (DialogId.trialUnlockMsg), messages);
				// Unlocking does not fire the handles itself; only the next tap passes through,
				// giving one hit.
				Assert.Equal (0, probe.hits);
				Play.Tap (door);
				Assert.Equal (1, probe.hits);
			} finally {
				// The unlock flag is global, so it is reset even when an assert fails.
				UserData.IsFullGameUnlocked = false;
			}
		}

		[Fact]
		public void Map_marks_the_point_of_the_current_level_on_the_modern_or_the_ancient_map ()
		{
			// Each tuple holds the level, the map point and whether the modern map is expected:
			// C4A on the modern map, E2A on the ancient one.
			foreach (var (level, point, modern) in new[] { ("C4A", "C4", true), ("E2A", "E2", false) }) {
				Play.NewLevel (level);
				Hud ("MapBtn");
				var map = (MapWindow)GUIControl.CurrentWindow;
				// The boy marker must sit at the named point's local position under the expected
				// map's parent.
				Assert.Equal ((modern ? map.modernParent : map.ancientParent).Find (point).localPosition, map.boy.localPosition);
				Assert.Equal (modern, map.modernUI.gameObject.activeSelf);
				Assert.Equal (!modern, map.ancientUI.gameObject.activeSelf);
				Press ("MapCloseBtn");
			}
		}

		[Fact]
		public void Notebook_paints_and_erases_its_one_page_asks_before_clearing_and_keeps_the_page_over_close_and_a_restart ()
		{
			Play.NewLevel ();
			Hud ("PaintBtn");
			Painter painter = ((NotebookWindow)GUIControl.CurrentWindow).painter;
			Assert.NotNull (Find ("PageTab1"));
			Assert.Null (Find ("PageTab2"));
			// The page texture itself is read, so pixels can be checked without saving.
			var page = (Texture2D)painter.GetComponent<UITexture> ().mainTexture;
			// A line at y 500 from x 500 to 900 is painted; the eraser pass from 650 to 750 clears
			// its middle, so x 600 stays black and x 700 turns white.
			Play.Drag (new Vector2 (500, 500), new Vector2 (900, 500));
			Press ("EraserBtn", 0.1f);
			Play.Drag (new Vector2 (650, 500), new Vector2 (750, 500));
			Assert.Equal (Color.black, page.GetPixel (600, 500));
			Assert.Equal (Color.white, page.GetPixel (700, 500));
			Press ("NotebookCleanBtn", 0.5f);
			// Cleaning asks first; cancelling keeps the drawing.
			Press ("AlertCancelBtn", 0.5f);
			Assert.Equal (Color.black, page.GetPixel (600, 500));
			Press ("NotebookCloseBtn");

			string data = Path.Combine (Path.GetTempPath (), "game-paint-" + Guid.NewGuid ().ToString ("N"));
			string file = Path.Combine (data, "painter", "paint_0.png");
			Directory.CreateDirectory (Path.GetDirectoryName (file));
			// The saved page is copied into a fresh data folder for a second run of the game,
			// which opens and closes the notebook there; the copy still being black at (600, 500)
			// shows the page survives the restart.
			File.Copy (Path.Combine (Application.persistentDataPath, "painter", "paint_0.png"), file);
			string run = Play.RunExample (data, "click NewGameBtn\nwait 3\nclick GameMenuBtn\nclick PaintBtn\nclick NotebookCloseBtn\nquit\n");
			Assert.Contains ("window Notebook closed", run);
			Assert.Equal (Color.black, Pixel (file, 600, 500));

			Hud ("PaintBtn");
			// The drawing also stays after the window was closed in this run.
			Assert.Equal (Color.black, page.GetPixel (600, 500));
			Press ("NotebookCleanBtn", 0.5f);
			Press ("AlertConfirmBtn", 0.5f);
			Assert.Equal (Color.white, page.GetPixel (600, 500));
			Press ("NotebookCloseBtn");
		}

		[Fact]
		public void Screenshot_hides_the_HUD_shows_the_frame_and_saves_it_to_share_and_download ()
		{
			Play.NewLevel ();
			// A frame with one red pixel that the capture must carry; it is set back to null in
			// the finally block.
			Texture2D.screenImage = new Texture2D (1920, 1080);
			Texture2D.screenImage.SetPixel (10, 20, Color.red);
			try {
				// No wait, so the HUD is caught hidden during the capture; one second later the
				// window is up and the HUD is back.
				Hud ("CaptureBtn", 0);
				Assert.Null (Find ("TopLeft"));
				Play.Seconds (1);
				var capture = (CaptureWindow)GUIControl.CurrentWindow;
				Assert.NotNull (Find ("TopLeft"));
				Assert.Equal (Color.red, ((Texture2D)capture.itemIcon.mainTexture).GetPixel (10, 20));

				Press ("CaptureShareBtn");
				// Substring (23) drops the 23-character "LLHIndeSDK: ShareImage " prefix and
				// leaves the file path.
				string shared = logs.Find (l => l.StartsWith ("LLHIndeSDK: ShareImage ")).Substring (23);
				Assert.Equal (Color.red, Pixel (shared, 10, 20));
				// Deleting the shared file leaves the download as the only PNG in that folder for
				// the check below.
				File.Delete (shared);
				// shown where Config.SupportShareDownload is on
				capture.downloadBtn.SetActive (true);
				// The newly shown button needs the grid repositioned and a frame run before it can
				// be clicked.
				capture.shareGrid.repositionNow = true;
				Play.Frames ();
				Press ("CaptureDownloadBtn");
				Assert.Single (Directory.GetFiles (Path.GetDirectoryName (shared), "*.png"));
				Assert.Contains (Text (DialogId.captureSuccessMsg), messages);
				capture.downloadBtn.SetActive (false);
			} finally {
				Texture2D.screenImage = null;
			}
		}

		[Fact]
		public void Ending_reports_the_stage_clear_and_its_easter_egg_unlocks_the_achievement_once_until_cleaned ()
		{
			GameObject root = Obj (Play.NewLevel ("Ending"), "LevelEnd");
			// Kept inactive so every component and handler is wired before Unity runs the
			// LevelEnd's Awake on activation.
			root.SetActive (false);
			// Cleared first, so the achievement notice can appear during the ending.
			AchievementManager.GetInstance ().Clean ();
			LevelEnd end = root.AddComponent<LevelEnd> ();
			Placeholders.Fill (end);
			// The start animation's end runs RocketFlyFinish and the first-play report; the
			// credits tween runs CreditFinishOnce; the landing animation runs EggAnimFinish.
			end.startAnimTrigger.onFinishHandles.Add (new EventDelegate (end, "RocketFlyFinish"));
			end.startAnimTrigger.onFinishHandles.Add (new EventDelegate (root.AddComponent<ReportEvnt> (), "ReportFirstPlayFinishEvent"));
			end.contentTween.onFinished.Add (new EventDelegate (end, "CreditFinishOnce"));
			end.landAnimTrigger.onFinishHandles.Add (new EventDelegate (end, "EggAnimFinish"));
			root.SetActive (true);
			Play.Seconds (200);
			// The reported stage-clear count is ReplayCount plus one.
			Assert.Contains ("LLHIndeSDK: ReportEvent StageClear [" + (UserData.ReplayCount + 1) + "]", logs);
			string title = ConfigManager.GetDialogText ("6001");
			Assert.Single (messages, title);
			// A second unlock without Clean adds no notice, so the title still appears once.
			AchievementManager.GetInstance ().UnlockAchievement (AchievementId.EndShipFlyOut);
			Play.Seconds (2);
			Assert.Single (messages, title);
			// After Clean the same unlock shows the notice again, making two.
			AchievementManager.GetInstance ().Clean ();
			AchievementManager.GetInstance ().UnlockAchievement (AchievementId.EndShipFlyOut);
			Play.Seconds (2);
			Assert.Equal (2, messages.FindAll (m => m == title).Count);
		}

		[Fact]
		public void Tester_overlay_adds_props_unlocks_games_sets_the_replay_clears_achievements_and_opens_the_log ()
		{
			// The registered scene gives the tester buttons something to act on: an area with
			// Pencil and PencilUse plus Shell and ShellUse, and a KnifeUse mini game.
			EngineHost.RegisterScene ("LevelTools", () => {
				PropArea area = new GameObject ("Area").AddComponent<PropArea> ();
				area.propId = PropId.Pencil;
				area.gameId = GameId.PencilUse;
				area.otherPropIds = new[] { PropId.Shell };
				area.otherGameIds = new[] { GameId.ShellUse };
				new GameObject ("Game").AddComponent<BaseMiniGame> ().gameId = GameId.KnifeUse;
			});
			UserData.DeleteGameData ();
			Host.Run ("tester");
			try {
				Play.NewLevel ("Tools");
				// Each gui text names an overlay button; the asserts that follow show what each
				// one changed.
				Gui ("展开");
				Gui ("添加道具 Pencil");
				Gui ("解锁 KnifeUse");
				Gui ("设为二周目");
				Assert.True (UserData.HasProp (PropId.Pencil));
				Assert.True (UserData.GameIsUnLock (GameId.KnifeUse));
				// the area's own game solved, its other prop still gets its button
				UserData.UnlockGame (GameId.PencilUse);
				// One frame lets the overlay redraw its buttons before the Shell button is
				// pressed.
				Play.Frames ();
				Gui ("添加道具 Shell");
				Assert.True (UserData.HasProp (PropId.Shell));
				Assert.Contains ("当前周目:" + TwicePlayType.twice, GUI.DrawnLabels);
				AchievementManager.GetInstance ().UnlockAchievement (AchievementId.EndShipFlyOut);
				Play.Seconds (2);
				// The first unlock and its notice are cleared, so only a notice shown after
				// clearing the achievements counts.
				messages.Clear ();
				Gui ("清除成就");
				AchievementManager.GetInstance ().UnlockAchievement (AchievementId.EndShipFlyOut);
				Play.Seconds (2);
				Assert.Contains (ConfigManager.GetDialogText ("6001"), messages);

				Gui ("打开Log");
				// The log button hides the tester overlay; after a frame the logged line is listed
				// among the screens.
				Assert.False (TestGUI.instance.gameObject.activeSelf);
				Debug.Log ("tester line");
				Debug.LogWarning ("tester warning");
				Play.Frames ();
				Assert.Contains ("tester line", Host.Screens ());
				Gui ("All");
				Gui ("Log");
				// After these two toggles, plain log lines are no longer drawn while the warning
				// still is; Clear then removes the warning too.
				Assert.DoesNotContain ("tester line", GUI.DrawnLabels);
				Assert.Contains (GUI.DrawnLabels, l => l.StartsWith ("tester warning"));
				Gui ("Clear");
				Assert.DoesNotContain (GUI.DrawnLabels, l => l.StartsWith ("tester warning"));
			} finally {
				// Resets the replay count and destroys the overlay and the log output, if one was
				// created, so later tests start without them.
				UserData.ReplayCount = 0;
				Object.Destroy (TestGUI.instance.gameObject);
				if (EgoLogOutput.instance != null) Object.Destroy (EgoLogOutput.instance.gameObject);
			}
		}

		[Fact]
		public void The_tester_start_shows_TestScene_whose_buttons_reach_the_SDK_stand_in_and_whose_StartGame_boots_the_game ()
		{
			string data = Path.Combine (Path.GetTempPath (), "game-tester-" + Guid.NewGuid ().ToString ("N"));
			// The script reads the first screen, presses the purchase, unlock and share buttons,
			// then starts the game and waits for the menu.
			string output = Play.RunExample (data, "gui <Size=30>Init</size>\nscreens\ngui <Size=30>Buy 1001</size>\ngui <Size=30>Unlock</size>\n"
				+ "gui <Size=30>Share</size>\nwait 1\ngui <Size=30>StartGame</size>\nwait 20\nscreens\nquit\n", Program.TestSceneOption);
			Assert.Contains ("engine scene: TestScene, gui: <Size=20>显示兑换码按钮：False</size> | <Size=20>需要内购解锁：True</size>", output);
			// Without TestPaid, both the product purchase and the app unlock report paid: False.
			Assert.Contains ("LLHIndeSDK: pay android.coin1 (Product1001), paid: False", output);
			Assert.Contains ("(Unlock_App), paid: False", output);
			// Sharing writes Share.png into the run's data folder and logs that path.
			Assert.Contains ("LLHIndeSDK: ShareImage " + data + "/Share.png", output);
			Assert.True (File.Exists (Path.Combine (data, "Share.png")));
			Assert.Contains ("scene: Menu, window: None, engine scene: MainScene", output);
		}
	}
}
