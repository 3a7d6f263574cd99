// Input, tweens, Spine and triggers: finger and NGUI input, frame steps and Spine tracks drive the project's classes,
// and its triggers chain as a level holds them.
using System;
using System.Collections.Generic;
using AnimationOrTween;
using Spine.Unity;
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using Xunit;

namespace Game.Tests
{
	public class InputTriggerTests : IDisposable
	{
		/// <summary>
		/// Entries are appended by Log delegates in the order they fire, so tests compare this list
		/// against expected sequences.
		/// </summary>
		readonly List<string> log = new List<string> ();
		GameObject level;

		/// <summary>
		/// Runs after each test. It clears saved game data and returns to the Menu scene if a test
		/// left another screen open. It then steps three frames so the scene change completes
		/// before the next test.
		/// </summary>
		public void Dispose ()
		{
			UserData.DeleteGameData ();
			if (GUIControl.currentScene != ScreenName.Menu) EgoManager.Current.GotoMainScene ();
			Play.Frames (3);
		}

		void NewLevel ()
		{
			// Saved data is deleted after the level is made, so each test starts with no unlocked
			// games, props or played animations.
			level = Play.NewLevel ();
			UserData.DeleteGameData ();
		}

		/// <summary>
		/// With active false, a test can add and set up components before Unity runs their Awake
		/// and OnEnable, which wait for activation. The node is parented to the level, so it goes
		/// away with the level.
		/// </summary>
		GameObject Node (string name, float x = 0, float y = 0, bool collider = false, bool active = true)
		{
			GameObject go = new GameObject (name);
			go.SetActive (active);
			go.transform.SetParent (level.transform);
			go.transform.position = new Vector3 (x, y, 0);
			if (collider) go.AddComponent<BoxCollider2D> ();
			return go;
		}

		/// <summary>
		/// With logged set, the trigger's handles get a delegate that appends the node's name to
		/// log. Tests use it to check when, and in what order, chained triggers fire. Callers here
		/// pass logged only for EgoMessage triggers.
		/// </summary>
		T Trigger<T> (string name, bool logged = false) where T : TriggerObject
		{
			T t = Node (name).AddComponent<T> ();
			if (logged) ((EgoMessage)(object)t).handles.Add (Log (name));
			return t;
		}

		EventDelegate Log (string entry) { return new EventDelegate (() => log.Add (entry)); }

		/// <summary>
		/// Init runs before the lookup so the AudioSourceControll object exists. The result is true
		/// only if some pooled source holds this clip and is still playing, so a sound that has
		/// ended reads false.
		/// </summary>
		static bool Sounded (AudioClip clip)
		{
			AudioSourceControll.Instance.Init ();
			foreach (AudioSource s in GameObject.Find ("AudioSourceControll").GetComponents<AudioSource> ())
				if (s.clip == clip && s.isPlaying) return true;
			return false;
		}

		static AudioClip Clip (AudioId id) { return AudioSystem.Instance.GetAudio (id); }

		/// <summary>
		/// The 0.25 margin either side absorbs frame-step overshoot. For example, a tween expected
		/// at 1 passes anywhere from 0.75 to 1.25.
		/// </summary>
		static void Near (float expected, float actual) { Assert.InRange (actual, expected - 0.25f, expected + 0.25f); }

		static Sprite NewSprite () { return Sprite.Create (null, new Rect (0, 0, 10, 10), Vector2.zero); }

		/// <summary>
		/// Sets the pointer position and left-button state, then steps one frame so the input is
		/// read. A press followed by a release therefore takes two calls.
		/// </summary>
		static void Press (Vector2 screen, bool down) { Input.mousePosition = screen; Input.SetMouseButton (0, down); Play.Frames (); }

		[Fact]
		public void A_finger_tap_swaps_an_EgoButton_and_fires_its_chain_and_moves_taps_and_long_presses_the_toolbox ()
		{
			NewLevel ();
			// Only the BoxCollider that EgoButton requires.
			GameObject go = Node ("Button", 2, 1);
			EgoButton button = go.AddComponent<EgoButton> ();
			button.normal = NewSprite ();
			button.down = NewSprite ();
			AudioClip down = button.downAudio = new AudioClip ("down", 5), up = button.upAudio = new AudioClip ("up", 5), tap = button.tapAudio = new AudioClip ("tap", 5);
			button.downTriggers = new TriggerObject[] { Trigger<EgoMessage> ("downTrigger", true) };
			button.upTriggers = new TriggerObject[] { Trigger<EgoMessage> ("upTrigger", true) };
			button.clickTriggers = new TriggerObject[] { Trigger<EgoMessage> ("clickTrigger", true) };
			button.On_DownHandle += () => log.Add ("down");
			button.On_UpHandle += () => log.Add ("up");
			button.On_ClickHandle += () => log.Add ("click");
			Transform mover = Node ("Mover", -3, -2).AddComponent<MoveToFinger> ().transform;

			// The pointer first moves over the button without pressing, so the next call is a
			// clean down on a hovered button.
			Press (Play.ScreenOf (go), false);
			Press (Play.ScreenOf (go), true);
			Assert.Same (button.down, go.GetComponent<SpriteRenderer> ().sprite);
			Assert.True (Sounded (down));
			// MoveToFinger pulls the mover from (-3, -2) onto the pressed point, so it ends within
			// 0.01 of the button at (2, 1).
			Assert.True (Vector3.Distance (go.transform.position, mover.position) < 0.01f);
			Press (Play.ScreenOf (go), false);
			Assert.Same (button.normal, go.GetComponent<SpriteRenderer> ().sprite);
			Assert.True (Sounded (up) && Sounded (tap));
			// In each phase the trigger fires before the C# event: down on press, then up and
			// click on release.
			Assert.Equal (new[] { "downTrigger", "down", "upTrigger", "up", "clickTrigger", "click" }, log);

			GameObject box = Node ("Box", -2, 1, true);
			TBTap doubleTap = box.AddComponent<TBTap> ();
			doubleTap.tapCount = 2;
			doubleTap.OnTap += t => log.Add ("double tap");
			box.AddComponent<TBLongPress> ().OnLongPress += t => log.Add ("long press");
			log.Clear ();
			// tapCount is 2, so a single tap logs nothing and only the second tap completes the
			// gesture.
			Play.Tap (box);
			Assert.Empty (log);
			Play.Tap (box);
			Assert.Equal (new[] { "double tap" }, log);
			// The half-second pause separates the hold from the earlier taps. The 0.6 s hold then
			// logs only "long press", with no further tap entry.
			Play.Seconds (0.5f);
			Press (Play.ScreenOf (box), true);
			Play.Seconds (0.6f);
			Press (Play.ScreenOf (box), false);
			Assert.Equal (new[] { "double tap", "long press" }, log);
		}

		[Fact]
		public void NGUI_events_drive_EgoUIButton_AnimButton_the_HUD_buttons_and_EgoUISlider ()
		{
			NewLevel ();
			GameObject go = Node ("UIButton", -3, 2, true);
			EgoUIButton button = go.AddComponent<EgoUIButton> ();
			button.spRender = go.AddComponent<SpriteRenderer> ();
			button.normalSprite = NewSprite ();
			button.hoverSprite = NewSprite ();
			button.pressedSprite = NewSprite ();
			button.disabledSprite = NewSprite ();
			button.onClick.Add (Log ("click"));
			// Pointer over the button with no press shows hover. Pressing shows pressed, and
			// releasing returns to hover. Moving the pointer to the screen origin, off the button,
			// restores normal.
			Press (Play.ScreenOf (go), false);
			Assert.Same (button.hoverSprite, button.spRender.sprite);
			Press (Play.ScreenOf (go), true);
			Assert.Same (button.pressedSprite, button.spRender.sprite);
			Press (Play.ScreenOf (go), false);
			Assert.Same (button.hoverSprite, button.spRender.sprite);
			Press (Vector2.zero, false);
			Assert.Same (button.normalSprite, button.spRender.sprite);
			// Disabling swaps to disabledSprite at once, without a frame step.
			button.isEnabled = false;
			Assert.Same (button.disabledSprite, button.spRender.sprite);
			Play.Click (go);
			// The press and release above and the click made while disabled together leave a
			// single "click" in log.
			Assert.Equal (new[] { "click" }, log);

			GameObject animGo = Node ("AnimButton", 3, 2, true);
			AnimButton anim = animGo.AddComponent<AnimButton> ();
			anim.skAnimTrigger = Node ("Anim").AddComponent<SKAnimTrigger> ();
			anim.skAnimTrigger.SkAnim = Skeleton (anim.skAnimTrigger.gameObject);
			anim.skAnimTrigger.turnOn = "on";
			anim.onClickHandle.AddListener (() => log.Add ("anim"));
			Play.Click (animGo);
			// The second click adds no second "anim" entry, so onClickHandle ran once.
			Play.Click (animGo);
			Assert.Equal ("on", anim.skAnimTrigger.SkAnim.AnimationName);
			Assert.Equal (new[] { "click", "anim" }, log);

			// Blueberry, added last, is the prop shown in the HUD, so tapping the bar background
			// selects it. The left button clears the selection, and the next background tap
			// selects Match.
			UserData.AddProp (PropId.Match);
			UserData.AddProp (PropId.Blueberry);
			Play.Click (GameObject.Find ("PropBg"));
			Assert.Equal (PropId.Blueberry, UserData.SelectedProp);
			Play.Click (GameObject.Find ("PropLeftBtn"));
			Assert.Equal (PropId.PROP_NONE, UserData.SelectedProp);
			Play.Click (GameObject.Find ("PropBg"));
			Assert.Equal (PropId.Match, UserData.SelectedProp);

			GameObject sliderGo = Node ("Slider", 0, -2, true);
			sliderGo.GetComponent<BoxCollider2D> ().size = new Vector2 (4.4f, 0.5f);
			EgoUISlider slider = sliderGo.AddComponent<EgoUISlider> ();
			slider.thumb = Node ("Thumb").transform;
			slider.fromPos = new Vector3 (-2, 0, 0);
			slider.toPos = new Vector3 (2, 0, 0);
			// Five steps between x -2 and 2 sit one unit apart: -2, -1, 0, 1, 2. A tap at 1.1 is
			// nearest step 3, so the thumb snaps to x 1.
			slider.numberOfSteps = 5;
			slider.onChange.Add (Log ("change"));
			log.Clear ();
			Play.Tap (Play.ScreenOf (new Vector3 (1.1f, -2, 0)));
			Assert.Equal (3, slider.CurrentStep);
			Near (1, slider.thumb.position.x);
			// Dragging past the left end, to -2.1, clamps value to 0.
			Play.DragWorld (new Vector3 (1, -2, 0), new Vector3 (-2.1f, -2, 0));
			Assert.Equal (0f, slider.value);
			// With ControlEnable off, a tap at the right end leaves value at 0.
			slider.ControlEnable = false;
			Play.Tap (Play.ScreenOf (new Vector3 (2, -2, 0)));
			Assert.Equal (0f, slider.value);
			// log must hold at least two "change" entries, from the tap and the drag; any later
			// entries are not checked.
			Assert.Equal (new[] { "change", "change" }, log.GetRange (0, 2));
		}

		[Fact]
		public void Tweens_move_their_values_over_time_and_are_played_reversed_closed_and_reset ()
		{
			NewLevel ();
			GameObject go = Node ("Tweens");
			SpriteRenderer sprite = go.AddComponent<SpriteRenderer> ();
			Camera cam = go.AddComponent<Camera> ();
			// The camera never renders; it carries the orthographic size that TweenOrthoSize
			// drives.
			cam.enabled = false;
			TweenPosition pos = Tween<TweenPosition> (go);
			pos.to = new Vector3 (2, 0, 0);
			Tween<TweenScale> (go).to = Vector3.one * 2;
			Tween<TweenRotation> (go).to = new Vector3 (0, 0, 90);
			EgoTweenAlpha alpha = Tween<EgoTweenAlpha> (go);
			alpha.to = 0;
			TweenOrthoSize size = Tween<TweenOrthoSize> (go);
			size.from = 5;
			size.to = 3;
			TweenTwirl twirl = Tween<TweenTwirl> (go);
			twirl.twirlEffect = go.AddComponent<Twirl> ();
			PlayUITweens play = Node ("Player").AddComponent<PlayUITweens> ();
			play.target = go;

			// Every tween lasts 0.5 s, so at 0.25 s the position tween is halfway from x 0 to 2.
			play.PlayTweens ();
			Play.Seconds (0.25f);
			Near (1, go.transform.position.x);
			Play.Seconds (0.35f);
			// By 0.6 s all six have finished, and log shows their onFinished calls in the order
			// the components were added.
			Assert.Equal (new[] { "TweenPosition", "TweenScale", "TweenRotation", "EgoTweenAlpha", "TweenOrthoSize", "TweenTwirl" }, log.ToArray ());
			Near (2, go.transform.localScale.y);
			Near (90, go.transform.localEulerAngles.z);
			Near (0, sprite.color.a);
			Near (3, cam.orthographicSize);
			// twirl.to is never set, yet the test expects the twirl angle to reach 360.
			Near (360, twirl.twirlEffect.angle);
			// Reverse plays every tween back to its start, returning x to 0 within 0.6 s.
			play.PlayReverse ();
			Play.Seconds (0.6f);
			Near (0, go.transform.position.x);
			play.PlayTweens ();
			Play.Seconds (0.25f);
			// Closing at the halfway point halts the tweens, so x stays near 1 after another 0.3
			// s. ResetTweens then puts it back at 0 at once.
			play.CloseTweens ();
			Play.Seconds (0.3f);
			Near (1, go.transform.position.x);
			play.ResetTweens ();
			Near (0, go.transform.position.x);

			// With false, the tween restarts reversed: x jumps to its end value 2 and then runs
			// back to 0.
			EgoTool.ReplayUITweener (pos, false);
			Near (2, go.transform.position.x);
			Play.Seconds (0.6f);
			Near (0, go.transform.position.x);
			// The trigger behaves like PlayUITweens: TurnOn plays, and TurnOff at the halfway
			// point leaves x near 1.
			PlayTweenTrigger trigger = Trigger<PlayTweenTrigger> ("TweenTrigger");
			trigger.target = go;
			trigger.TurnOn ();
			Play.Seconds (0.25f);
			trigger.TurnOff ();
			Play.Seconds (0.3f);
			Near (1, go.transform.position.x);

			UIPlayTween uiPlay = go.AddComponent<UIPlayTween> ();
			uiPlay.disableWhenFinished = DisableCondition.DisableAfterReverse;
			uiPlay.resetIfDisabled = true;
			// Play(false) runs the tweens in reverse from x 1 to 0. DisableAfterReverse then
			// deactivates the object.
			uiPlay.Play (false);
			Play.Seconds (0.6f);
			Near (0, go.transform.position.x);
			Assert.False (go.activeSelf);
		}

		/// <summary>
		/// Tweens are added disabled so none starts before a player drives it. Each lasts 0.5 s and
		/// logs its type name when it finishes.
		/// </summary>
		T Tween<T> (GameObject go) where T : UITweener
		{
			T tween = go.AddComponent<T> ();
			tween.enabled = false;
			tween.duration = 0.5f;
			tween.onFinished.Add (Log (typeof (T).Name));
			return tween;
		}

		/// <summary>
		/// Builds a skeleton with two 0.5 s animations, "on" and "off", and a "hit" event 0.2 s
		/// into "on". Initialize runs after the data is filled in.
		/// </summary>
		static SkeletonAnimation Skeleton (GameObject go)
		{
			SkeletonAnimation anim = go.AddComponent<SkeletonAnimation> ();
			anim.skeletonDataAsset = new SkeletonDataAsset ();
			anim.skeletonDataAsset.animations.AddRange (new[] { ("on", 0.5f), ("off", 0.5f) });
			anim.skeletonDataAsset.events.Add (("on", "hit", 0.2f));
			anim.Initialize (true);
			return anim;
		}

		[Fact]
		public void Spine_tracks_run_the_animation_triggers_their_sounds_and_colour ()
		{
			NewLevel ();
			AudioClip hit = Clip (AudioId.H2DoorOpen);
			// The node stays inactive until every component is configured, so their start-up code
			// sees the full setup.
			GameObject go = Node ("Spine", active: false);
			SkeletonAnimation anim = Skeleton (go);
			SKAnimTrigger trigger = go.AddComponent<SKAnimTrigger> ();
			trigger.turnOn = "on";
			trigger.turnOff = "off";
			trigger.autoTurnOff = true;
			trigger.onHandles.Add (Log ("on"));
			trigger.onFinishHandles.Add (Log ("on done"));
			trigger.offHandles.Add (Log ("off"));
			trigger.offFinishHandles.Add (Log ("off done"));
			go.AddComponent<SpineAudioEvent> ().events = new[] { new SkAudioEventParam { eventName = "hit", audio = AudioId.H2DoorOpen } };
			go.AddComponent<SpineColorExtra> ().color = Color.red;
			go.SetActive (true);
			Play.Frames ();
			// SpineColorExtra tints the skeleton red on activation, so the green channel reads 0.
			Assert.Equal (0f, anim.Skeleton.G);

			trigger.TurnOn ();
			// At 0.3 s the "hit" event at 0.2 s has passed, so SpineAudioEvent has played the door
			// clip. "on done" is not logged yet because "on" runs 0.5 s.
			Play.Seconds (0.3f);
			Assert.True (Sounded (hit));
			Assert.Equal (new[] { "on" }, log);
			// At 0.6 s "on" has finished, and autoTurnOff turns the trigger off and starts "off".
			Play.Seconds (0.3f);
			Assert.False (trigger.IsTurnOn);
			Assert.Equal ("off", anim.AnimationName);
			// Another 0.5 s lets "off" finish, completing the on, on done, off, off done order.
			Play.Seconds (0.5f);
			Assert.Equal (new[] { "on", "on done", "off", "off done" }, log);

			GameObject seqGo = Node ("Sequence", active: false);
			Skeleton (seqGo);
			SequenceSKAnimTrigger sequence = seqGo.AddComponent<SequenceSKAnimTrigger> ();
			sequence.turnOnAnims = new[] { "on", "off" };
			sequence.multiTurnOn = true;
			seqGo.SetActive (true);
			var names = new List<string> ();
			// With multiTurnOn, each TurnOn advances through turnOnAnims and wraps: on, off, then
			// on again.
			for (int i = 0; i < 3; i++) {
				sequence.TurnOn ();
				names.Add (sequence.SkAnim.AnimationName);
			}
			Assert.Equal (new[] { "on", "off", "on" }, names);

			RandomAnimTrigger random = Node ("Random").AddComponent<RandomAnimTrigger> ();
			random.SkAnim = Skeleton (random.gameObject);
			random.animations = new[] { "off" };
			random.onFinishHandles.Add (Log ("random done"));
			SKAnimCtl ctl = new SKAnimCtl (Skeleton (Node ("Ctl")));
			// Starts "off" on track 0 and queues "on" after it with no delay. After 0.6 s the 0.5
			// s "off" has ended, so "on" is current and the completion callback has run.
			ctl.SetAnimation (0, "off", false, () => log.Add ("ctl done"));
			ctl.AddAnimation (0, "on", false, 0);
			random.TurnOn ();
			Play.Seconds (0.6f);
			Assert.Equal ("on", ctl.AnimationName);
			Assert.Contains ("random done", log);
			Assert.Contains ("ctl done", log);
		}

		[Fact]
		public void A_tapped_button_chains_triggers_through_waits_and_unlocks_to_a_first_time_animation ()
		{
			NewLevel ();
			AudioClip unlockSound = Clip (AudioId.H1MailBoxOpen), triggerSound = Clip (AudioId.SceneSwitch);
			GameId first = GameId.MatchUse, second = GameId.BlueberryUse, door = GameId.MailKeyUse;
			AnimationId animId = (AnimationId)9001;

			GameObject shown = Node ("Shown", active: false);
			ActiveTrigger show = shown.AddComponent<ActiveTrigger> ();
			// turnOffAtStart hides the object as soon as it becomes active.
			show.turnOffAtStart = true;
			shown.SetActive (true);
			Assert.False (shown.activeSelf);
			EnableTrigger disable = Trigger<EnableTrigger> ("Disable");
			UnlockTrigger unlockFirst = Trigger<UnlockTrigger> ("UnlockFirst");
			unlockFirst.gameId = first;
			UnlockTrigger unlockSecond = Trigger<UnlockTrigger> ("UnlockSecond");
			unlockSecond.gameId = second;
			WaitTrigger wait = Trigger<WaitTrigger> ("Wait");
			wait.triggers = new TriggerObject[] { unlockSecond };
			PlayAudioTrigger audio = Trigger<PlayAudioTrigger> ("Audio");
			audio.playAudio = AudioId.SceneSwitch;
			PlayTriggers all = Trigger<PlayTriggers> ("All");
			// Clicking the button runs all five of these triggers.
			all.triggers = new TriggerObject[] { show, disable, unlockFirst, wait, audio };
			EgoButton button = Node ("Button", 1, 1, true).AddComponent<EgoButton> ();
			button.clickTriggers = new TriggerObject[] { all };
			// The disable trigger targets the button itself, so after the click the button script
			// is off.
			disable.scripts = new Behaviour[] { button };

			UnlockByGameIds byGames = Node ("UnlockDoor").AddComponent<UnlockByGameIds> ();
			// The door game unlocks only once both first and second are unlocked.
			byGames.gameIds.AddRange (new[] { first, second });
			byGames.unlockGameId = door;
			GameObject controlGo = Node ("Control", active: false);
			AnimationControll control = controlGo.AddComponent<AnimationControll> ();
			control.gameId = door;
			control.animId = animId;
			control.unlockAudio = AudioId.H1MailBoxOpen;
			var onlyFirst = Trigger<PlayAnimTrigger> ("OnlyFirst");
			onlyFirst.triggerType = PlayAnimTrigger.TriggerType.onlyFirstTime;
			onlyFirst.triggers = new TriggerObject[] { Trigger<EgoMessage> ("first time", true) };
			var exceptFirst = Trigger<PlayAnimTrigger> ("ExceptFirst");
			exceptFirst.triggerType = PlayAnimTrigger.TriggerType.exceptFirstTime;
			exceptFirst.triggers = new TriggerObject[] { Trigger<EgoMessage> ("again", true) };
			// One branch fires only the first time control plays the door animation; the other
			// fires on every later run.
			control.triggers = new AnimTrigger[] { onlyFirst, exceptFirst };
			controlGo.SetActive (true);
			Play.Frames ();

			Play.Tap (button.gameObject);
			Assert.True (shown.activeSelf && Sounded (triggerSound));
			Assert.False (disable.scripts[0].enabled);
			Assert.True (UserData.GameIsUnLock (first));
			// At 0.8 s the wait has not run out, so second and the door stay locked and no
			// animation trigger has fired.
			Play.Seconds (0.8f);
			Assert.False (UserData.GameIsUnLock (second) || UserData.GameIsUnLock (door));
			Assert.Empty (log);
			// By 1.1 s the wait has fired unlockSecond, which completes the pair and unlocks the
			// door. control then plays its animation for the first time, with the unlock sound.
			Play.Seconds (0.3f);
			Assert.True (UserData.GameIsUnLock (door) && UserData.IsAnimationPlayed (animId) && Sounded (unlockSound));
			Assert.Equal (new[] { "first time" }, log);
			// Re-enabling control runs it again. The animation is now recorded as played, so only
			// the exceptFirstTime branch fires.
			controlGo.SetActive (false);
			controlGo.SetActive (true);
			Assert.Equal (new[] { "first time", "again" }, log);
		}

		[Fact]
		public void Triggers_turn_on_once_unless_multiTurnOn_and_branch_on_games_props_replays_and_conditions ()
		{
			NewLevel ();
			GameId game = GameId.PencilUse;
			TriggerByGameId byGame = Trigger<TriggerByGameId> ("ByGame");
			byGame.gameId = game;
			byGame.beforeHandles.Add (Log ("game locked"));
			byGame.afterHandles.Add (Log ("game unlocked"));
			// The first TurnOn logs "game locked". The second does nothing, because the trigger
			// turns on only once until turned off.
			byGame.TurnOn ();
			byGame.TurnOn ();
			UserData.UnlockGame (game);
			// TurnOff re-arms the trigger, so the TurnOn after unlocking logs "game unlocked".
			// With multiTurnOn, the next TurnOn logs it again.
			byGame.TurnOff ();
			byGame.TurnOn ();
			byGame.multiTurnOn = true;
			byGame.TurnOn ();
			Assert.Equal (new[] { "game locked", "game unlocked", "game unlocked" }, log);

			log.Clear ();
			TriggerByPropResource byProp = Trigger<TriggerByPropResource> ("ByProp");
			byProp.multiTurnOn = true;
			byProp.propId = PropId.Shell;
			byProp.gameId = GameId.ShellUse;
			byProp.beforeHandles.Add (Log ("no shell"));
			byProp.afterHandles.Add (Log ("shell"));
			// Without the shell prop the before branch runs; after AddProp the after branch runs.
			byProp.TurnOn ();
			UserData.AddProp (PropId.Shell);
			byProp.TurnOn ();
			TriggerByTwicePlay byReplay = Trigger<TriggerByTwicePlay> ("ByReplay");
			byReplay.multiTurnOn = true;
			byReplay.beforeHandles.Add (Log ("first play"));
			byReplay.afterHandles.Add (Log ("second play"));
			// ReplayCount is saved here and put back below. A count of 0 gives the before branch
			// and 1 gives the after branch.
			int replays = UserData.ReplayCount;
			UserData.ReplayCount = 0;
			byReplay.TurnOn ();
			UserData.ReplayCount = 1;
			byReplay.TurnOn ();
			UserData.ReplayCount = replays;
			Assert.Equal (new[] { "no shell", "shell", "first play", "second play" }, log);

			log.Clear ();
			EgoMessage condition = Trigger<EgoMessage> ("condition");
			TriggerByTriggers byTriggers = Trigger<TriggerByTriggers> ("ByTriggers");
			byTriggers.multiTurnOn = true;
			byTriggers.conditions = new TriggerObject[] { condition };
			byTriggers.triggers = new TriggerObject[] { Trigger<EgoMessage> ("conditions on", true) };
			// While its condition is off nothing fires. Once condition is on, the next TurnOn
			// fires "conditions on".
			byTriggers.TurnOn ();
			Assert.Empty (log);
			condition.TurnOn ();
			byTriggers.TurnOn ();
			WaitTrigger wait = Trigger<WaitTrigger> ("Wait");
			wait.triggers = new TriggerObject[] { Trigger<EgoMessage> ("waited", true) };
			// TurnOff at 0.5 s, before the wait ends, cancels it, so "waited" never appears in
			// log.
			wait.TurnOn ();
			Play.Seconds (0.5f);
			wait.TurnOff ();
			Play.Seconds (1);
			UnlockAnimTrigger unlockAnim = Trigger<UnlockAnimTrigger> ("UnlockAnim");
			unlockAnim.animId = (AnimationId)9002;
			unlockAnim.TurnOn ();
			Assert.True (UserData.IsAnimationPlayed ((AnimationId)9002));

			GameObject started = Node ("Started", active: false);
			// TriggerOnStart fires when started becomes active, logging "started".
			started.AddComponent<TriggerOnStart> ().triggers = new TriggerObject[] { Trigger<EgoMessage> ("started", true) };
			var targets = new GameObject[3];
			for (int i = 0; i < 3; i++) targets[i] = Node ("Target" + i);
			// Exactly one target must end up active, at the index Ego.GetRandomGameIndex(0, 3)
			// returns.
			started.AddComponent<RandomShow> ().targets = targets;
			Assert.Equal (new[] { "conditions on" }, log);
			started.SetActive (true);
			Play.Frames ();
			Assert.Equal (new[] { "conditions on", "started" }, log);
			Assert.Single (Array.FindAll (targets, t => t.activeSelf));
			Assert.True (targets[Ego.GetRandomGameIndex (0, 3)].activeSelf);
		}

		[Fact]
		public void The_example_click_command_runs_a_Menu_button_and_comes_back ()
		{
			// Boots the full game rather than a bare level, so the Menu and its buttons exist.
			Play.Boot ();
			if (GUIControl.currentScene != ScreenName.Menu) EgoManager.Current.GotoMainScene ();
			Play.Seconds (1);
			// Host.Run takes the same text commands as the example's input. Each command is
			// followed by a second of frames for the screen change.
			Host.Run ("click OptionBtn");
			Play.Seconds (1);
			Assert.Equal (ScreenName.Option, GUIControl.currentScene);
			Host.Run ("click OptionBackBtn");
			Play.Seconds (1);
			Assert.Equal (ScreenName.Menu, GUIControl.currentScene);
		}
	}
}
