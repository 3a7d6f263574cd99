// A loaded level: level changes, music, level scripts, props, checkpoints, audio, camera fitting and drawing helpers,
// built as a level scene holds them and driven by the stand-ins' input and frames.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class LevelTests : IDisposable
	{
		/// <summary>
		/// Each test starts from a booted game.
		/// </summary>
		public LevelTests () { Play.Boot (); }

		/// <summary>
		/// After each test, waits 1.2 s for running effects and fades, then returns to the Menu.
		/// </summary>
		public void Dispose ()
		{
			Play.Seconds (1.2f);
			EgoManager.Current.GotoMainScene ();
			Play.Frames (2);
		}

		/// <summary>
		/// The extra component types are added before T, so they are already in place when T is
		/// added. The object is placed at (x, y, 0) in world space after parenting.
		/// </summary>
		static T Make<T> (Transform parent, string name, float x = 0, float y = 0, params Type[] more) where T : Component
		{
			var go = new GameObject (name);
			go.transform.SetParent (parent);
			go.transform.position = new Vector3 (x, y, 0);
			foreach (Type t in more) go.AddComponent (t);
			return go.AddComponent<T> ();
		}

		/// <summary>
		/// Steps up to 60 frames until the game reports the given level. It returns without failing
		/// if the level never arrives, leaving the caller's asserts to catch it.
		/// </summary>
		static void WaitLevel (string level)
		{
			for (int i = 0; i < 60 && EgoManager.Current.CurrentLevel != level; i++) Play.Frames ();
		}

		/// <summary>
		/// Alpha of the CameraFade widget: 1 while the screen is covered and 0 once it has faded
		/// in.
		/// </summary>
		static float FadeAlpha { get { return EgoManager.Current.uiParent.Find ("CameraFade").GetComponent<UIWidget> ().alpha; } }

		// ---- 1 level change ----

		[Fact]
		public void A_GotoLevel_trigger_loads_its_level_once_and_the_game_enters_it ()
		{
			Transform root = Play.NewLevel ("H3").transform;
			var gotoLevel = Make<GotoLevel> (root, "Goto");
			gotoLevel.level = "C4";
			gotoLevel.useEffect = false;
			var area = Make<ClickArea> (root, "Area", 0, 0, typeof (BoxCollider2D));
			// The delegate names TurnOn as a string, so a click calls gotoLevel.TurnOn.
			area.clickHandles.Add (new EventDelegate (gotoLevel, "TurnOn"));

			Play.Click (area.gameObject);
			// A second request made while C4 is loading is ignored, so the game ends up in C4, not
			// E1.
			EgoManager.Current.GotoLevel ("E1");
			WaitLevel ("C4");

			// The engine scene name is "Level" plus the level name.
			Assert.Equal ("LevelC4", EngineHost.LoadedScene);
			Assert.Equal ("C4", UserData.CurrentLevel);
			Assert.Equal ("H3", LevelControl.instance.LastLevel);
			Assert.Equal (ScreenName.Game, GUIControl.currentScene);
			// The old level root is destroyed, so Unity's overloaded == reports it equal to null.
			Assert.True (root == null);
			// The fade fully covers the screen on arrival and clears within 0.4 s.
			Assert.Equal (1f, FadeAlpha);
			Play.Seconds (0.4f);
			Assert.Equal (0f, FadeAlpha);

			// While paused, Time.time stays the same across three frames; it advances again after
			// resume.
			EgoManager.Current.PauseGame ();
			float time = Time.time;
			Play.Frames (3);
			Assert.Equal (time, Time.time);
			EgoManager.Current.ResumeGame ();
			Play.Frames ();
			Assert.True (Time.time > time);

			// An object named LevelObject is removed when the game returns to the main scene.
			var level = new GameObject ("LevelObject");
			EgoManager.Current.GotoMainScene ();
			Play.Frames ();
			Assert.True (level == null);
			Assert.Equal (ScreenName.Menu, GUIControl.currentScene);
		}

		/// <summary>
		/// Builds a fresh H3 with a door whose Enter runs on click, clicks it, waits 0.3 s and
		/// returns the level the game went to.
		/// </summary>
		string EnterDoor ()
		{
			Transform root = Play.NewLevel ("H3").transform;
			var door = Make<Door> (root, "Door", 0, 0, typeof (BoxCollider2D));
			door.gameId = GameId.B1Door;
			door.normalLevel.defaultLevel = "B1";
			door.unlockLevel.defaultLevel = "B1-1";
			door.gameObject.AddComponent<UIButton> ().onClick.Add (new EventDelegate (door, "Enter"));
			Play.Click (door.gameObject);
			Play.Seconds (0.3f);
			return EgoManager.Current.CurrentLevel;
		}

		[Fact]
		public void A_door_leads_to_its_unlock_level_once_its_game_is_unlocked ()
		{
			UserData.DeleteGameData ();
			// B1Door is locked here, so the door leads to its normal level, B1; after the unlock
			// it leads to B1-1.
			Assert.Equal ("B1", EnterDoor ());
			UserData.UnlockGame (GameId.B1Door);
			Assert.Equal ("B1-1", EnterDoor ());
			UserData.DeleteGameData ();
		}

		[Fact]
		public void The_time_machine_twirls_the_camera_into_the_next_level_and_ignores_clicks_meanwhile ()
		{
			var machine = Make<TimeMechine> (Play.NewLevel ("H3").transform, "Machine", 0, 0, typeof (BoxCollider2D));
			machine.level = "E1";
			var twirl = ObjectControl.instance.tweenTwirl.twirlEffect;

			Play.Seconds (0.4f);
			Play.Click (machine.gameObject);
			Play.Seconds (0.3f);
			// 0.3 s after the click the twirl is partway through, between 0 and 180 degrees.
			Assert.True (twirl.enabled && twirl.angle > 0 && twirl.angle < 180, "angle " + twirl.angle);
			// A second click during the effect adds no second TimeMechineEffect, and the level has
			// not changed yet.
			Play.Click (machine.gameObject);
			Assert.Single (machine.GetComponents<TimeMechineEffect> ());
			Assert.Equal ("H3", EgoManager.Current.CurrentLevel);

			WaitLevel ("E1");
			// On arrival the angle has reached at least 180 and the fade covers the screen. After
			// 1.1 s the twirl has gone to 360, is disabled, and EffectManager reports no effect
			// running.
			Assert.True (twirl.enabled && twirl.angle >= 180, "angle " + twirl.angle);
			Assert.Equal (1f, FadeAlpha);
			Play.Seconds (1.1f);
			Assert.Equal (0f, FadeAlpha);
			Assert.False (twirl.enabled);
			Assert.Equal (360f, twirl.angle);
			Assert.False (EffectManager.IsRunning);
		}

		// ---- 2 music ----

		[Fact]
		public void The_music_follows_the_screen_and_the_level_kind_with_waves_and_mutes ()
		{
			AudioSource bgm = EgoManager.Current.bgmSource, waves = LevelControl.instance.waveSource;
			float volume = EgoTool.musicVolume;
			// Loading W1 creates a WaveAudioControl with volumeFix 0.5.
			EngineHost.RegisterScene ("LevelW1", () => Make<WaveAudioControl> (null, "Waves").volumeFix = 0.5f);
			try {
				// Setting musicVolume applies to bgm at once.
				EgoTool.musicVolume = 0.8f;
				Assert.Equal (0.8f, bgm.volume);
				// Each pair gives a level and the clip the test expects it to play.
				foreach (var (level, music) in new[] { ("Teach", "TeachMusic"), ("Truth", "TruthMusic"), ("Ending2", "EndMusic"), ("E1", "Game2Music"), ("W1", "GameMusic") }) {
					Play.NewLevel (level);
					Assert.Equal (music, bgm.clip.name);
					Assert.True (bgm.isPlaying);
				}
				Assert.True (waves.isPlaying);
				// The wave volume is the music volume times volumeFix: 0.8 × 0.5 = 0.4.
				Assert.Equal (0.4f, waves.volume, 3);

				Transform root = GameObject.Find ("LevelObject").transform;
				var mute = Make<MuteBgmTrigger> (root, "Mute");
				mute.TurnOn ();
				Assert.True (bgm.mute);
				mute.TurnOff ();
				Assert.False (bgm.mute);
				mute.TurnOn ();
				// Deactivating the mute trigger's object while it is on unmutes the music.
				mute.gameObject.SetActive (false);
				Assert.False (bgm.mute);
				var d9 = Make<LevelD9> (root, "D9");
				d9.MuteBgm ();
				Assert.True (bgm.mute);
				// Returning to the menu clears the mute, switches to MenuMusic and stops the
				// waves.
				EgoManager.Current.GotoMainScene ();
				Play.Frames ();
				Assert.False (bgm.mute);
				Assert.Equal ("MenuMusic", bgm.clip.name);
				Assert.False (waves.isPlaying);
			} finally {
				// Restores the saved music volume even when an assert fails.
				EgoTool.musicVolume = volume;
			}
		}

		[Fact]
		public void The_example_s_menu_starts_a_new_game_in_the_teaching_level ()
		{
			// A new temp directory, named with a GUID, keeps this run's files apart. The script
			// clicks New Game, waits 2 s, prints the screens and quits.
			string output = Play.RunExample (System.IO.Path.Combine (System.IO.Path.GetTempPath (), "game-level-" + Guid.NewGuid ().ToString ("N")), "click NewGameBtn\nwait 2\nscreens\nquit\n");
			Assert.Contains ("UI scene Menu -> Game", output);
			Assert.Contains ("scene: Game, window: None, engine scene: LevelTeach", output);
		}

		// ---- 3 level scripts ----

		[Fact]
		public void Level_scripts_trigger_by_the_level_the_player_came_from_and_the_level_root_hides_its_fakie ()
		{
			// Loading C4 first makes C4 the level H3 is entered from.
			Play.NewLevel ("C4");
			Transform root = Play.NewLevel ("H3").transform;
			root.gameObject.SetActive (false);
			var on = new TriggerObject[4];
			for (int i = 0; i < 4; i++) on[i] = Make<TriggerObject> (root, "Trigger" + i);
			// From C4, triggers are on[0] and beforeTriggers on[1]; from E1, triggers are on[2]
			// and beforeTriggers on[3]. Coming from C4 turns on on[0], and not coming from E1
			// turns on on[3], giving true, false, false, true.
			foreach (var (from, i) in new[] { ("C4", 0), ("E1", 2) }) {
				var t = Make<TriggerFromLevel> (root, "From" + from);
				t.fromLevel = from;
				t.triggers = new[] { on[i] };
				t.beforeTriggers = new[] { on[i + 1] };
			}
			var level = root.gameObject.AddComponent<Prinebex.LevelObject> ();
			level.fakieObj = new GameObject ("Fakie");
			level.fakieObj.transform.SetParent (root);
			// The root is reactivated after wiring, so the components start with their fields set.
			root.gameObject.SetActive (true);
			Play.Frames (3);

			Assert.Equal (new[] { true, false, false, true }, Array.ConvertAll (on, t => t.IsTurnOn));
			Assert.False (level.fakieObj.activeSelf);
			Assert.Equal ("LevelH3", EngineHost.LoadedScene);
		}

		[Fact]
		public void The_teaching_level_fixes_its_guide_step_and_its_door_leads_through_the_intro_to_H3 ()
		{
			Transform root = Play.NewLevel ("Teach").transform;
			root.gameObject.SetActive (false);
			var teach = Make<LevelTeach> (root, "Teach");
			teach.fixGuideStep = Make<GuideStep> (root, "Step");
			teach.fixGuideStep.tip = new GameObject ("Tip");
			var door = Make<UIButton> (root, "OutDoor", 0, 0, typeof (BoxCollider2D));
			door.onClick.Add (new EventDelegate (teach, "OnOutDoor"));
			root.gameObject.SetActive (true);
			// LevelTeach sets the guide step's nextStep to 11 as soon as the root activates.
			Assert.Equal (11, teach.fixGuideStep.guideParam.nextStep);

			Play.Seconds (0.4f);
			// Clicking the out door goes to the Intro screen and destroys the Teach level. A click
			// on the Intro then starts H3, with no level current in between.
			Play.Click (door.gameObject);
			Play.Seconds (1.1f);
			Assert.Equal (ScreenName.Intro, GUIControl.currentScene);
			Assert.True (root == null);
			Play.Seconds (0.4f);
			Play.Click (GUIControl.CurrentScene.gameObject);
			Assert.Equal ("", EgoManager.Current.CurrentLevel);
			Play.Seconds (1.1f);
			WaitLevel ("H3");
			Assert.Equal ("LevelH3", EngineHost.LoadedScene);
			Assert.Equal (ScreenName.Game, GUIControl.currentScene);
		}

		[Fact]
		public void The_ending_rolls_the_credits_for_the_label_heights_then_the_easter_egg_unlocks_its_achievement ()
		{
			Transform root = Play.NewLevel ("Ending").transform;
			root.gameObject.SetActive (false);
			var end = Make<LevelEnd> (root, "End");
			end.startAnimTrigger = Anim (root, "Fly", end, "RocketFlyFinish");
			end.landAnimTrigger = Anim (root, "Land", end, "EggAnimFinish");
			end.contentTween = Make<TweenPosition> (root, "Credits");
			end.contentTween.enabled = false;
			// CreditFinishOnce runs when the credits tween ends.
			EventDelegate.Add (end.contentTween.onFinished, end.CreditFinishOnce);
			end.contentTarget = end.contentTween.gameObject;
			SceneLabel[] labels = new SceneLabel[3];
			for (int i = 0; i < 3; i++) {
				labels[i] = Make<SceneLabel> (end.contentTarget.transform, "Label" + i);
				labels[i].label = labels[i].gameObject.AddComponent<UILabel> ();
				labels[i].label.width = 300;
			}
			(end.contentLabel1, end.contentLabel2, end.contentLabel3) = (labels[0], labels[1], labels[2]);
			root.gameObject.SetActive (true);
			Play.Frames ();
			// The credits stay hidden until the fly animation finishes, and are shown by 1.1 s.
			Assert.False (end.contentTarget.activeSelf);

			Play.Seconds (1.1f);
			Assert.True (end.contentTarget.activeSelf);
			// The tween distance is 80 plus the three label heights, which must total more than 80
			// + 48. The duration is that distance divided by tweenSpeed.
			float height = 80;
			foreach (SceneLabel l in labels) height += l.label.height;
			Assert.True (height > 80 + 3 * 16, "height " + height);
			Assert.Equal (height, end.contentTween.to.y);
			Assert.Equal (height / end.tweenSpeed, end.contentTween.duration, 3);
			Play.Seconds (end.contentTween.duration + 0.1f);
			// After the tween ends the credits are hidden again.
			Assert.False (end.contentTarget.activeSelf);

			string key = ((int)AchievementId.EndShipFlyOut).ToString ();
			AchievementManager.GetInstance ().Clean ();
			// At timeScale 30 each frame advances game time 30 times as far. 59 frames are not
			// enough to unlock EndShipFlyOut, and 122 more are. The finally block restores
			// timeScale 1 and clears achievements.
			Time.timeScale = 30;
			try {
				Play.Frames (59);
				Assert.DoesNotContain (key, DataManager.GetData ("Achievements", ""));
				Play.Frames (122);
				// Achievements are stored as a comma-separated id list, so splitting checks for
				// the exact id.
				Assert.Contains (key, DataManager.GetData ("Achievements", "").Split (','));
			} finally {
				Time.timeScale = 1;
				AchievementManager.GetInstance ().Clean ();
			}
		}

		/// <summary>
		/// The fly and land animations call back into LevelEnd by method name when they finish.
		/// </summary>
		static SKAnimTrigger Anim (Transform root, string name, LevelEnd end, string finish)
		{
			var anim = Make<SKAnimTrigger> (root, name);
			anim.skAnim = anim.gameObject.AddComponent<Spine.Unity.SkeletonAnimation> ();
			anim.skAnim.skeletonDataAsset = new Spine.Unity.SkeletonDataAsset ();
			anim.turnOn = name;
			anim.onFinishHandles.Add (new EventDelegate (end, finish));
			return anim;
		}

		// ---- 4 props ----

		static PropResource Resource (Transform root, PropId prop, GameId game, float x)
		{
			// A clickable prop with its own sprite renderer; a click calls ClickProp.
			var res = Make<PropResource> (root, prop.ToString (), x, 0, typeof (BoxCollider2D), typeof (SpriteRenderer));
			res.spRender = res.GetComponent<SpriteRenderer> ();
			res.propId = prop;
			res.gameId = game;
			res.clickHandles.Add (new EventDelegate (res, "ClickProp"));
			return res;
		}

		[Fact]
		public void A_prop_is_collected_by_a_click_with_no_prop_selected_and_is_gone_at_load_when_owned_or_its_game_unlocked ()
		{
			UserData.DeleteGameData ();
			UserData.AddProp (PropId.Blueberry);
			UserData.UnlockGame (GameId.E3Door);
			Transform root = Play.NewLevel ().transform;
			root.gameObject.SetActive (false);
			PropResource match = Resource (root, PropId.Match, GameId.B1Door, 0), owned = Resource (root, PropId.Blueberry, GameId.C3SleepBoxDoor, 2);
			PropResource unlocked = Resource (root, PropId.MailKey, GameId.F0Door, 4);
			// Its own game, F0Door, is locked, but E3Door in otherGameIds is unlocked, which is
			// enough to remove it at load.
			unlocked.otherGameIds = new[] { GameId.E3Door };
			var tween = match.gameObject.AddComponent<TweenScale> ();
			tween.enabled = false;
			match.playTween = match.gameObject.AddComponent<PlayUITweens> ();
			root.gameObject.SetActive (true);
			Play.Frames ();
			// Blueberry is already owned and MailKey's other game is unlocked, so both are
			// destroyed at load; Match stays.
			Assert.True (owned == null && unlocked == null);

			UserData.SelectProp (PropId.Blueberry);
			// A click while another prop is selected does not collect Match. With no prop selected
			// it is collected and its scale tween plays, and the object is gone by 0.6 s.
			Play.Click (match.gameObject);
			Assert.False (UserData.HasProp (PropId.Match));
			UserData.CleanSelectProp ();
			Play.Click (match.gameObject);
			Assert.True (UserData.HasProp (PropId.Match));
			Assert.True (tween.enabled);
			Play.Seconds (0.6f);
			Assert.True (match == null);
			UserData.DeleteGameData ();
		}

		[Fact]
		public void The_prop_bar_browses_owned_props_with_wrap_around_and_selects_the_shown_one ()
		{
			Play.NewLevel ("H3");
			UserData.DeleteGameData ();
			foreach (PropId p in new[] { PropId.Match, PropId.Blueberry, PropId.MailKey }) UserData.AddProp (p);
			PropUI bar = UnityEngine.Object.FindObjectOfType<PropUI> ();
			string Name (PropId p) => ConfigManager.GetDialogText (ConfigManager.GetPropName (p));
			// Match, Blueberry and MailKey are added in that order, and the bar starts on the
			// last, MailKey.
			Assert.Equal (Name (PropId.MailKey), bar.propNameLabel.label.text);

			// Left from MailKey wraps to Match, and two rights step back through MailKey to
			// Blueberry.
			Play.Click (bar.leftBtn.gameObject);
			Assert.Equal (Name (PropId.Match), bar.propNameLabel.label.text);
			Play.Click (bar.rightBtn.gameObject);
			Play.Click (bar.rightBtn.gameObject);
			Assert.Equal (Name (PropId.Blueberry), bar.propNameLabel.label.text);
			Play.Seconds (2.1f);
			// Clicking the background selects the shown prop and schedules TweenCloseName, which
			// has run once propNameStayTime has passed.
			Play.Click (bar.bgBtn.gameObject);
			Assert.Equal (PropId.Blueberry, UserData.SelectedProp);
			Assert.True (bar.IsInvoking ("TweenCloseName"));
			Play.Seconds (bar.propNameStayTime + 0.1f);
			Assert.False (bar.IsInvoking ("TweenCloseName"));
			// Browsing after a selection clears it.
			Play.Click (bar.rightBtn.gameObject);
			Assert.Equal (PropId.PROP_NONE, UserData.SelectedProp);
			UserData.DeleteGameData ();
		}

		[Fact]
		public void A_selected_prop_released_on_its_area_is_placed_there_and_a_click_takes_it_back ()
		{
			UserData.DeleteGameData ();
			UserData.AddProp (PropId.Match);
			UserData.AddProp (PropId.Blueberry);
			Transform root = Play.NewLevel ().transform;
			root.gameObject.SetActive (false);
			Make<PropUseArea> (root, "UseArea").propAreaLayer = -1;
			var control = Make<PropControl> (root, "Control", 2, -3);
			control.propPrefab = EngineHost.CreatePrefab ("PropPrefab");
			var res = control.propPrefab.AddComponent<PropResource> ();
			res.spRender = control.propPrefab.AddComponent<SpriteRenderer> ();
			control.child = control.gameObject;
			control.itemChild = new GameObject ("Item");
			control.itemChild.transform.SetParent (control.transform);
			var shown = new GameObject ("Shown");
			shown.transform.SetParent (control.itemChild.transform);
			// matchTargets sit under itemChild and become visible only when Match is placed.
			control.matchTargets = new[] { shown };
			var back = Make<UIButton> (control.transform, "Back", 2, -3, typeof (BoxCollider2D));
			back.onClick.Add (new EventDelegate (control, "OnClick"));
			control.clickArea = back.gameObject;
			var area = Make<PropArea> (root, "Area", 2, 0, typeof (BoxCollider2D));
			area.otherPropIds = new[] { PropId.Match };
			area.otherGameIds = new[] { GameId.E3Door };
			area.extraKey = ExtraKey.F4PropPlace1;
			area.propAreaCtl = control;
			root.gameObject.SetActive (true);
			Play.Frames ();
			Assert.False (shown.activeSelf);

			// Two rejected cases: Blueberry tapped on the area, which accepts only Match, and
			// Match tapped on the level root, off the area. Each clears the selection, leaves the
			// prop owned and keeps E3Door locked.
			foreach (var (prop, spot) in new[] { (PropId.Blueberry, area.gameObject), (PropId.Match, root.gameObject) }) {
				UserData.SelectProp (prop);
				Play.Tap (spot);
				Assert.Equal (PropId.PROP_NONE, UserData.SelectedProp);
				Assert.True (UserData.HasProp (prop));
				Assert.False (UserData.GameIsUnLock (GameId.E3Door));
			}
			UserData.SelectProp (PropId.Match);
			// Match placed on the area leaves the inventory, is stored under F4PropPlace1, unlocks
			// E3Door and shows its target.
			Play.Tap (area.gameObject);
			Assert.False (UserData.HasProp (PropId.Match));
			Assert.Equal (PropId.Match, UserData.GetExtraPropData (ExtraKey.F4PropPlace1));
			Assert.True (UserData.GameIsUnLock (GameId.E3Door));
			Assert.True (shown.activeInHierarchy);

			// Clicking the placed prop reverses all four effects.
			Play.Click (back.gameObject);
			Assert.True (UserData.HasProp (PropId.Match));
			Assert.Equal (PropId.PROP_NONE, UserData.GetExtraPropData (ExtraKey.F4PropPlace1));
			Assert.False (UserData.GameIsUnLock (GameId.E3Door));
			Assert.False (shown.activeInHierarchy);
			UserData.DeleteGameData ();
		}

		// ---- 5 checkpoints ----

		sealed class Marked : EgoObject
		{
			/// <summary>
			/// Records each checkpoint and visibility callback, in order.
			/// </summary>
			public string log = "";
			protected override void OnCheckPointSaved () { log += "saved "; }
			protected override void OnCheckPointReset () { log += "reset "; }
			protected override void BecameVisible () { log += "visible "; }
			protected override void BecameInvisible () { log += "invisible "; }
		}

		[Fact]
		public void A_checkpoint_saves_the_marked_objects_when_its_target_enters_and_a_reset_restores_them ()
		{
			Transform root = Play.NewLevel ().transform;
			root.gameObject.SetActive (false);
			var point = Make<CheckPoint> (root, "Point", 0, 0, typeof (BoxCollider2D));
			point.GetComponent<BoxCollider2D> ().isTrigger = true;
			// Only colliders tagged Player set off the checkpoint.
			point.targetTag = "Player";
			var player = Make<BoxCollider2D> (root, "Player", -6, 0);
			player.gameObject.tag = "Player";
			var other = Make<BoxCollider2D> (root, "Other", 6, 0);
			var marked = Make<Marked> (root, "Marked");
			var look = Make<SpriteRenderer> (marked.transform, "Look", 3, 3);
			root.gameObject.SetActive (true);
			Play.Frames ();

			// The object is marked before a collider without the Player tag enters. That entry
			// saves nothing, so the only callback so far is becoming visible.
			marked.CheckPointMarked ();
			other.transform.position = Vector3.zero;
			Play.Frames ();
			Assert.Equal ("visible ", marked.log);
			// The player entering saves the marked object. It is marked again, Reset then restores
			// it with "reset", and moving its child sprite 50 units away makes it invisible.
			player.transform.position = Vector3.zero;
			Play.Frames ();
			marked.CheckPointMarked ();
			CheckPointManager.getInstance.Reset ();
			look.transform.position = new Vector3 (50, 0, 0);
			Play.Frames ();
			Assert.Equal ("visible saved reset invisible ", marked.log);
		}

		// ---- 6 audio ----

		[Fact]
		public void Sounds_play_by_id_through_a_pool_at_the_sound_volume_and_idle_clips_are_freed ()
		{
			AudioSystem audio = AudioSystem.Instance;
			// param is shared configuration, so it and the other globals are put back in the
			// finally block.
			AudioParam param = audio.audioParams[(int)AudioId.SceneSwitch];
			float sound = NGUITools.soundVolume;
			int gc = audio.gcFrameRate;
			try {
				NGUITools.soundVolume = 0.5f;
				param.volume = 0.8f;
				audio.gcFrameRate = 5;
				// The two sounds land on pooled sources in no fixed order, so their names are
				// sorted before comparing.
				AudioSystem.PlayAudioWith (AudioId.SceneSwitch);
				AudioSystem.PlayAudioWith (AudioId.H2DoorOpen);
				AudioSource[] pool = GameObject.Find ("AudioSourceControll").GetComponents<AudioSource> ();
				AudioSource[] playing = Array.FindAll (pool, a => a.isPlaying);
				Assert.Equal (new[] { "H2DoorOpen", "SceneSwitch" }, Array.ConvertAll (playing, a => a.clip.name).OrderBy (n => n).ToArray ());
				// The played volume is sound volume times clip volume: 0.5 × 0.8 = 0.4.
				Assert.Equal (0.4f, Array.Find (playing, a => a.clip.name == "SceneSwitch").volume, 3);
				// After five frames, the gc period set above, the clips are still loaded. Once
				// they have ended and 1.2 s have passed, they are unloaded.
				Play.Frames (5);
				Assert.Equal (AudioDataLoadState.Loaded, playing[0].clip.loadState);
				Play.Seconds (1.2f);
				Assert.All (playing, a => Assert.Equal (AudioDataLoadState.Unloaded, a.clip.loadState));
				// Replaying reuses the pool, so no AudioSource is added.
				AudioSystem.PlayAudioWith (AudioId.SceneSwitch);
				Assert.Equal (pool.Length, GameObject.Find ("AudioSourceControll").GetComponents<AudioSource> ().Length);

				var loop = Make<LoopAudioControl> (Play.NewLevel ().transform, "Loop", 0, 0, typeof (AudioSource));
				// The loop is set up while inactive. Activating it loads GameMusic by id and
				// starts playing.
				loop.gameObject.SetActive (false);
				loop.audioSource = loop.GetComponent<AudioSource> ();
				loop.audioId = AudioId.GameMusic;
				loop.gameObject.SetActive (true);
				Assert.Equal ("GameMusic", loop.audioSource.clip.name);
				Assert.True (loop.audioSource.isPlaying);
			} finally {
				NGUITools.soundVolume = sound;
				param.volume = 1f;
				audio.gcFrameRate = gc;
			}
		}

		// ---- 7 camera and screen fitting ----

		[Fact]
		public void The_follow_camera_keeps_its_target_within_the_dead_zone_inside_the_walk_zone ()
		{
			Transform root = Play.NewLevel ().transform;
			var target = Make<Transform> (root, "Target");
			var zone = Make<BoxCollider2D> (root, "Zone");
			zone.size = new Vector2 (40, 20);
			var follow = Make<CameraFollow> (root, "Camera", 0, 0, typeof (Camera));
			follow.target = target.gameObject;
			// The camera is bounded by the 40 × 20 zone, so x runs from -20 to 20.
			follow.UpdateWalkZone (zone, false);
			follow.GetComponent<Camera> ().orthographicSize = 5.4f;

			// A target 1.5 right of centre is inside the dead zone, so the camera stays at x 0 and
			// keeps z at -10.
			target.position = new Vector3 (1.5f, 0, 0);
			Play.Seconds (1f);
			Assert.Equal (0f, follow.transform.position.x, 3);
			Assert.Equal (-10f, follow.transform.position.z, 1);
			// At target x 8 the camera follows to 6, leaving the target 2 units off centre.
			target.position = new Vector3 (8, 0, 0);
			Play.Seconds (3f);
			Assert.Equal (6f, follow.transform.position.x, 1);
			// At target x 30 the camera stops at the zone edge. With orthographic size 5.4 on a
			// 16:9 screen the half width is 5.4 × 16 / 9 = 9.6, so x = 20 − 9.6 = 10.4.
			target.position = new Vector3 (30, 0, 0);
			Play.Seconds (3f);
			Assert.Equal (20 - 9.6f, follow.transform.position.x, 3);
		}

		[Fact]
		public void Clouds_drift_across_the_sky_between_its_anchors ()
		{
			Transform root = Play.NewLevel ().transform;
			root.gameObject.SetActive (false);
			var sky = Make<SkyControl> (root, "Sky");
			sky.effect = new GameObject ("Effect");
			sky.cloudParent = root;
			sky.skyCloudDownAnchor = Make<Transform> (root, "Down", 0, 1);
			sky.skyCloudUpAnchor = Make<Transform> (root, "Up", 0, 3);
			sky.showSkylineCloud = false;
			sky.skyClouds = new[] { Sprite.Create (null, new Rect (0, 0, 10, 10), Vector2.zero) };
			sky.cloudPrefab = EngineHost.CreatePrefab ("Cloud");
			var cloud = sky.cloudPrefab.AddComponent<Cloud> ();
			cloud.spRender = sky.cloudPrefab.AddComponent<SpriteRenderer> ();
			cloud.tweener = sky.cloudPrefab.AddComponent<TweenPosition> ();
			(cloud.tweener.from, cloud.tweener.to, cloud.tweener.style) = (new Vector3 (-10, 0, 0), new Vector3 (10, 0, 0), UITweener.Style.Loop);
			root.gameObject.SetActive (true);

			Cloud[] clouds = root.GetComponentsInChildren<Cloud> ();
			// SkyControl spawns between three and five clouds on activation.
			Assert.InRange (clouds.Length, 3, 5);
			float[] xs = Array.ConvertAll (clouds, c => c.transform.localPosition.x);
			// After two frames each cloud has moved along its looping tween. Each also sits
			// between the anchors at y 1 to 3, lasts 1 to 5 s and uses the only sprite given.
			Play.Frames (2);
			for (int i = 0; i < clouds.Length; i++) {
				Assert.InRange (clouds[i].transform.localPosition.y, 1f, 3f);
				Assert.InRange (clouds[i].tweener.duration, 1f, 5f);
				Assert.NotEqual (xs[i], clouds[i].transform.localPosition.x);
				Assert.Same (sky.skyClouds[0], clouds[i].spRender.sprite);
			}
			Assert.True (sky.effect.activeSelf);
		}

		[Fact]
		public void The_camera_and_the_UI_root_fit_the_design_size_to_the_screen ()
		{
			Transform root = Play.NewLevel ().transform;
			try {
				// At 1440 × 1080 the camera size is 7.2, the UI root height is 1440, and the
				// widget's left offset of 10 is not applied (absolute 0).
				Screen.SetResolution (1440, 1080, true);
				var fix = Make<FixCamera> (root, "Camera", 0, 0, typeof (Camera));
				var ui = Make<AutoFixUIRoot> (root, "UIRoot", 0, 0, typeof (UIRoot));
				ui.gameObject.SetActive (false);
				ui.devWidth = 100;
				ui.gameObject.AddComponent<NGUIRoot> ().fixRoot = ui;
				var widget = Make<NGUIWidgetFixForIPX> (root, "Widget", 0, 0, typeof (UIWidget));
				widget.GetComponent<UIWidget> ().leftAnchor.target = root;
				widget.offsetLeft = 10;
				ui.gameObject.SetActive (true);
				Play.Frames ();
				Assert.Equal (7.2f, fix.GetComponent<Camera> ().orthographicSize, 3);
				Assert.Equal (1440, ui.GetComponent<UIRoot> ().manualHeight);
				Assert.Equal (0, widget.widget.leftAnchor.absolute);

				// At 2436 × 1125 the root height becomes 1080 once refreshRightNow asks it to
				// recompute.
				Screen.SetResolution (2436, 1125, true);
				ui.refreshRightNow = true;
				Play.Frames ();
				Assert.Equal (1080, ui.GetComponent<UIRoot> ().manualHeight);
			} finally {
				// Puts the screen back to 1920 × 1080 even if an assert fails.
				Screen.SetResolution (1920, 1080, true);
			}
		}

		// ---- 8 drawing helpers ----

		[Fact]
		public void Lines_circles_curves_and_grids_are_laid_out_for_the_mini_games ()
		{
			Transform root = Play.NewLevel ().transform;
			root.gameObject.SetActive (false);
			var draw = Make<DrawLine> (root, "Lines");
			draw.parent = draw.transform;
			draw.lineInstance = EngineHost.CreatePrefab ("Line");
			draw.lineInstance.AddComponent<LineRenderer> ();
			var circle = draw.gameObject.AddComponent<EgoCircle> ();
			(circle.drawLine, circle.radius) = (draw, 2f);
			var grid = Make<InstanceList> (root, "Grid", 1, 1);
			(grid.prefab, grid.hCount, grid.vCount, grid.space) = (EngineHost.CreatePrefab ("Cell"), 3, 2, new Vector2 (0.5f, 0.5f));
			root.gameObject.SetActive (true);
			Play.Frames ();

			LineRenderer[] lines = draw.GetComponentsInChildren<LineRenderer> ();
			// At radius 2 the circle uses 63 lines, each starting 2 units from the centre.
			Assert.Equal (63, lines.Length);
			Assert.All (lines, l => Assert.Equal (2f, l.GetPosition (0).magnitude, 3));
			// Redrawn at radius 1 with theta 1, only 7 lines are active. childCount still counts
			// 63 because the surplus lines are kept as inactive children, and
			// GetComponentsInChildren skips inactive objects.
			circle.radius = 1f;
			circle.theta = 1f;
			circle.ReDraw ();
			Assert.Equal (7, draw.GetComponentsInChildren<LineRenderer> ().Length);
			Assert.Equal (63, draw.transform.childCount);

			// Get(0) is the start point. rect matches the control points' bounds: the curve itself
			// peaks at y = 0.375 × 10 + 0.375 × 10 = 7.5 at t 0.5, yet rect is 10 tall.
			var curve = new BezierCurve (Vector2.zero, new Vector2 (0, 10), new Vector2 (10, 10), new Vector2 (10, 0));
			Assert.Equal (Vector2.zero, curve.Get (0));
			Assert.True (curve.Get (1).x > 9.5f && curve.points.Length > 30);
			Assert.Equal (new Rect (0, 0, 10, 10), curve.rect);

			// Cells are 1.5 apart, and rows run downward from the grid at (1, 1). Cell (2, 1)
			// lands at x 1 + 2 × 1.5 = 4 and y 1 − 1 × 1.5 = −0.5, and is named "2_1".
			GameObject cell = grid.GetGameObject (2, 1);
			Assert.Equal ("2_1", cell.name);
			Assert.Equal (new Vector3 (4, -0.5f, 0), cell.transform.position);
			Assert.Equal (new EgoPoint2 (2, 1), grid.GetIndexByPosition (cell.transform.position));
			// A far point clamps to the nearest cell: column 2 is the last of three and row 0 is
			// the top. Column 3 is past hCount 3, so GetGameObject returns null.
			Assert.Equal (new EgoPoint2 (2, 0), grid.GetIndexByPosition (new Vector3 (50, 9, 0)));
			Assert.Null (grid.GetGameObject (3, 0));
		}
	}
}
