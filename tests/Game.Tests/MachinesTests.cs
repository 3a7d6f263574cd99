// Prop slots (GameP0A, GameF4) and the level machines and characters, built as their level holds them and played through input.
using System.Collections.Generic;
using System.Linq;
using Spine.Unity;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Builds small levels by hand under an inactive holder from Play.NewLevel, sets the fields a
	/// scene would set, then activates the holder so the components wake with those fields. Each
	/// test then drives its level through taps, clicks and simulated seconds and checks animations,
	/// active states and UserData unlocks. The prop-slot tests share PropGame, which wires every
	/// slot's PropControl, PropArea and take-back click area to one prop prefab, and Choose or
	/// Place, which pick a prop before a tap. Unlocks counts UserData.On_UnlockGame raises per
	/// game, so a test can tell one unlock from several. Level deletes the game data by default, so
	/// most tests start from a new game.
	/// </summary>
	public class MachinesTests
	{
		/// <summary>
		/// Layer index given to every slot collider; PropUseArea gets the mask 1 &lt;&lt; 8 = 256,
		/// so the slots sit on the layer it is told about.
		/// </summary>
		const int PropLayer = 8;

		/// <summary>Counts UserData.On_UnlockGame per game while alive.</summary>
		sealed class Unlocks : System.IDisposable
		{
			/// <summary>
			/// Every raised id is kept in order, duplicates included, so a second unlock of the
			/// same game shows as a count of 2.
			/// </summary>
			readonly List<GameId> list = new List<GameId> ();
			/// <summary>
			/// Subscribed for the object's lifetime; the tests hold it with using var, so it
			/// listens until the test method returns.
			/// </summary>
			public Unlocks () { UserData.On_UnlockGame += list.Add; }
			/// <summary>
			/// Returns 0 when the id was never raised.
			/// </summary>
			public int Of (GameId id) { return list.FindAll (g => g == id).Count; }
			/// <summary>
			/// A new delegate to list.Add compares equal to the one subscribed (same target and
			/// method), so this removes the handler.
			/// </summary>
			public void Dispose () { UserData.On_UnlockGame -= list.Add; }
		}

		/// <summary>Stands for the game above ItemF2B, which src does not hold.</summary>
		sealed class CheckUnlockProbe : MonoBehaviour
		{
			/// <summary>
			/// Incremented once per CheckUnlock call; the ItemF2B test expects 10 after ten clicks,
			/// one per click. The probe sits on the level holder, the tile's parent.
			/// </summary>
			public int asked;
			void CheckUnlock () { asked++; }
		}

		/// <summary>An inactive holder in a level entered (in a new game unless told otherwise): its objects wake when it is
		/// activated, their fields set as a scene sets them.</summary>
		static GameObject Level (bool newGame = true)
		{
			// The holder is a child of the fresh level root, at the origin.
			GameObject level = Obj (Play.NewLevel (), "Level", Vector3.zero);
			// Clearing the save before anything wakes gives the components a new game; with
			// newGame false, the props and unlocks of an earlier build stay, which the rebuilt
			// GameP0A check relies on.
			if (newGame)
				UserData.DeleteGameData ();
			// Deactivated before any child is added, so no component wakes until the caller has
			// set its fields and reactivates the holder.
			level.SetActive (false);
			return level;
		}

		static GameObject Obj (GameObject parent, string name, Vector3 pos)
		{
			var go = new GameObject (name);
			// The position is set after parenting and is a world position, so children made with
			// the same pos share their slot's world spot.
			go.transform.SetParent (parent.transform);
			go.transform.position = pos;
			return go;
		}

		/// <summary>A collider whose NGUI click runs target.method, as the levels wire ClickArea.</summary>
		static GameObject ClickTo (GameObject go, MonoBehaviour target, string method)
		{
			go.AddComponent<BoxCollider2D> ();
			// The handler is named by a string, as a scene's EventDelegate stores it; the target
			// must have a method of that name.
			go.AddComponent<ClickArea> ().clickHandles.Add (new EventDelegate (target, method));
			return go;
		}

		/// <summary>A skeleton whose animations last 1 s, with (animation, event, time) events.</summary>
		static SkeletonAnimation Skeleton (GameObject go, params (string, string, float)[] events)
		{
			var sk = go.AddComponent<SkeletonAnimation> ();
			sk.skeletonDataAsset = new SkeletonDataAsset ();
			// Each tuple is (animation, event name, time in seconds). With animations lasting 1 s,
			// an event at 0.5 fires halfway through.
			sk.skeletonDataAsset.events.AddRange (events);
			return sk;
		}

		#region Prop slots

		/// <summary>The level of a GameP0A-family game: the prop-use layer and one slot per key taking Match or Pencil.</summary>
		static T PropGame<T> (GameId gameId, bool newGame, params ExtraKey[] keys) where T : GameP0A
		{
			GameObject level = Level (newGame);
			// The prop-use layer is set before the slots are built, so it is present when they
			// wake.
			Obj (level, "PropUseArea", Vector3.zero).AddComponent<PropUseArea> ().propAreaLayer = 1 << PropLayer;
			GameObject prefab = EngineHost.CreatePrefab ("Prop");
			// One prefab is shared by all slots; its PropResource draws through the SpriteRenderer
			// added beside it.
			prefab.AddComponent<PropResource> ().spRender = prefab.AddComponent<SpriteRenderer> ();

			var game = Obj (level, "Game", Vector3.zero).AddComponent<T> ();
			game.gameId = gameId;
			game.answers = new[] { PropId.Match, PropId.Pencil };
			// One control per key; the key count fixes the number of slots.
			game.propControls = new PropControl[keys.Length];
			for (int i = 0; i < keys.Length; i++) {
				// Slots are three units apart: slot 0 at x = -1.5 and slot 1 at x = 1.5, so a tap
				// on one never lands on the other.
				Vector3 pos = new Vector3 (i * 3 - 1.5f, 0, 0);
				GameObject slot = Obj (game.gameObject, "Slot" + i, pos);
				slot.AddComponent<BoxCollider2D> ().gameObject.layer = PropLayer;
				var ctl = game.propControls[i] = slot.AddComponent<PropControl> ();
				ctl.propPrefab = prefab;
				ctl.child = slot;
				ctl.itemChild = Obj (slot, "ItemPos", pos);
				// The order follows answers: index 0 shows Match and index 1 shows Pencil, as the
				// asserts on matchTargets[0] and [1] expect.
				ctl.matchTargets = new[] { Obj (slot, "ShowMatch", pos), Obj (slot, "ShowPencil", pos) };
				// The take-back area sits one unit nearer the camera (z = -1), in front of the
				// slot collider that placement taps reach.
				ctl.clickArea = ClickTo (Obj (slot, "ClickArea", pos + new Vector3 (0, 0, -1)), ctl, "OnClick");
				var area = slot.AddComponent<PropArea> ();
				// The key ties the slot to its saved content: the GameP0A rebuild with the same
				// keys finds the placed props again.
				area.extraKey = keys[i];
				area.otherPropIds = new[] { PropId.Match, PropId.Pencil };
				area.otherGameIds = new[] { GameId.MatchUse, GameId.PencilUse };
				area.propAreaCtl = ctl;
			}
			// Activated only once every slot is wired, then run for frames so the components have
			// started before the game is returned.
			level.SetActive (true);
			Play.Frames ();
			return game;
		}

		static void Place (PropId prop, PropControl slot)
		{
			// Selects through UserData, skipping the HUD bar that Choose goes through.
			UserData.SelectProp (prop);
			Play.Tap (slot.gameObject);
		}

		/// <summary>A player's choice in the HUD prop bar: browse right until a tap on the bar selects the prop.</summary>
		static void Choose (PropId prop)
		{
			// At most ten passes. The first taps the bar without browsing, and each later one
			// presses right first; the loop stops as soon as the wanted prop is selected.
			for (int i = 0; i < 10 && UserData.SelectedProp != prop; i++) {
				if (i > 0)
					Host.Click ("PropRightBtn");
				Host.Click ("PropBg");
				// A tap that selected some other prop is undone by a second tap before browsing
				// on.
				if (UserData.SelectedProp != prop && UserData.SelectedProp != PropId.PROP_NONE)
					Host.Click ("PropBg");
			}
			// Fails when ten passes never reached the prop.
			Assert.Equal (prop, UserData.SelectedProp);
		}

		[Fact]
		public void GameP0A_TheRightPropsInTheSlotsUnlock ()
		{
			// A fresh game with two slots keyed to the P0A places.
			var game = PropGame<GameP0A> (GameId.P0AGame, true, ExtraKey.P0APropPlace1, ExtraKey.P0APropPlace2);
			UserData.AddProp (PropId.Match);
			UserData.AddProp (PropId.Pencil);
			// Counting starts after setup, so only unlocks caused by the placements are seen.
			using var unlocks = new Unlocks ();

			// Chosen in the prop bar, placed by a tap on the slot under its take-back area.
			Choose (PropId.Match);
			Play.Tap (game.propControls[0].gameObject);
			Assert.Equal (PropId.Match, game.propControls[0].CurrentPropId);
			Assert.True (game.propControls[0].matchTargets[0].activeSelf);
			// A placed prop leaves the inventory.
			Assert.False (UserData.HasProp (PropId.Match));
			// One right prop alone does not solve the game.
			Assert.False (UserData.GameIsUnLock (GameId.P0AGame));

			Choose (PropId.Pencil);
			Play.Tap (game.propControls[1].gameObject);
			// The second right prop raises the unlock exactly once.
			Assert.Equal (1, unlocks.Of (GameId.P0AGame));
			Assert.True (UserData.GameIsUnLock (GameId.P0AGame));
			// Once solved, the take-back area of a slot is off, so a placed prop can no longer be
			// clicked back.
			Assert.False (game.propControls[0].clickArea.activeSelf);

			// Built again, the slots show their props and stay locked.
			game = PropGame<GameP0A> (GameId.P0AGame, false, ExtraKey.P0APropPlace1, ExtraKey.P0APropPlace2);
			// Slot 1 still shows Pencil through matchTargets[1], read from the save kept by
			// newGame false.
			Assert.True (game.propControls[1].matchTargets[1].activeSelf);
			Assert.False (game.propControls[1].clickArea.activeSelf);
		}

		[Fact]
		public void GameF4_WrongPropsDoNotUnlockAndAClickTakesAPropBack ()
		{
			var game = PropGame<GameF4> (GameId.F4Game, true, ExtraKey.F4PropPlace1, ExtraKey.F4PropPlace2);
			UserData.AddProp (PropId.Match);
			UserData.AddProp (PropId.Pencil);
			// Shell is not among answers, so it is the wrong prop here.
			UserData.AddProp (PropId.Shell);

			// A wrong prop is refused: the selection is cleared, the prop stays in the inventory
			// and the slot stays empty.
			Place (PropId.Shell, game.propControls[0]);
			Assert.Equal (PropId.PROP_NONE, UserData.SelectedProp);
			Assert.True (UserData.HasProp (PropId.Shell));
			Assert.Equal (PropId.PROP_NONE, game.propControls[0].CurrentPropId);

			Place (PropId.Pencil, game.propControls[0]);
			// Both right props, but swapped against answers (Match, Pencil), so the game stays
			// locked: slot order matters.
			Place (PropId.Match, game.propControls[1]);
			Assert.False (UserData.GameIsUnLock (GameId.F4Game));

			// With nothing selected, the click on the take-back area only returns the prop instead
			// of placing one.
			UserData.CleanSelectProp ();
			Play.Click (game.propControls[0].clickArea);
			Assert.True (UserData.HasProp (PropId.Pencil));
			Assert.Equal (PropId.PROP_NONE, game.propControls[0].CurrentPropId);
			Assert.False (game.propControls[0].matchTargets[1].activeSelf);
			// Taking the pencil back does not unlock its PencilUse game from otherGameIds.
			Assert.False (UserData.GameIsUnLock (GameId.PencilUse));
			Assert.False (UserData.GameIsUnLock (GameId.F4Game));
		}

		#endregion

		#region Level machines and characters

		[Fact]
		public void GameF4TwicePlay_AfterItsGamesUnlockLoopsTheEyeThroughShowIndexs ()
		{
			GameObject level = Level ();
			var play = Obj (level, "TwicePlay", Vector3.zero).AddComponent<GameF4TwicePlay> ();
			// Both games must be unlocked before the loop starts; unlocking only the first changes
			// nothing, as the asserts below show.
			play.gameIds = new List<GameId> { GameId.F4Game, GameId.F4BoxOpen };
			// Items 2 and 0 are lit in this order. In the asserts, the arrow stands at 0° for item
			// 2 and at 40° for item 0.
			play.showIndexs = new[] { 2, 0 };
			play.redEye = Obj (level, "RedEye", Vector3.zero);
			play.eye = Obj (level, "Eye", Vector3.zero).AddComponent<EyeItemF4> ();
			play.eye.arrow = Obj (play.eye.gameObject, "Arrow", Vector3.zero).transform;
			play.eye.playTween = play.eye.gameObject.AddComponent<PlayUITweens> ();
			play.items = new ItemF4[3];
			for (int i = 0; i < 3; i++) {
				var item = play.items[i] = Obj (level, "Item" + i, Vector3.zero).AddComponent<ItemF4> ();
				item.child = Obj (item.gameObject, "Light", Vector3.zero);
				// The light grows from scale zero, so localScale.x reads 1 when an item is lit and
				// 0 when it is out.
				var tween = item.child.AddComponent<TweenScale> ();
				tween.from = Vector3.zero;
				tween.enabled = false;
				item.child.SetActive (false);
				item.playTween = item.gameObject.AddComponent<PlayUITweens> ();
				item.playTween.target = item.child;
			}
			level.SetActive (true);
			Play.Frames ();

			UserData.UnlockGame (GameId.F4Game);
			Assert.False (play.redEye.activeSelf);
			Assert.False (play.eye.gameObject.activeSelf);

			UserData.UnlockGame (GameId.F4BoxOpen);
			Assert.True (play.redEye.activeSelf);
			Assert.True (play.eye.gameObject.activeSelf);
			// The loop trace: 1.5 s after the unlock item 2 is lit; at 3.5 s item 0 is lit and
			// item 2 is out; at 5.5 s item 2 is lit again, so the loop wraps showIndexs.
			Play.Seconds (1.5f);
			Assert.Equal (1f, play.items[2].child.transform.localScale.x, 3);
			Assert.Equal (0f, play.eye.arrow.localEulerAngles.z, 3);

			Play.Seconds (2);
			Assert.Equal (1f, play.items[0].child.transform.localScale.x, 3);
			Assert.Equal (0f, play.items[2].child.transform.localScale.x, 3);
			Assert.Equal (40f, play.eye.arrow.localEulerAngles.z, 3);

			Play.Seconds (2);
			Assert.Equal (1f, play.items[2].child.transform.localScale.x, 3);
			Assert.Equal (0f, play.items[0].child.transform.localScale.x, 3);
			Assert.Equal (0f, play.eye.arrow.localEulerAngles.z, 3);

			// switched off and on again, the loop goes on where it stopped
			play.enabled = false;
			Play.Seconds (3);
			play.enabled = true;
			// Had the loop restarted, item 2 would be lit here, as it was right after the unlock;
			// item 0 being lit means it resumed at the next step.
			Play.Seconds (1.5f);
			Assert.Equal (1f, play.items[0].child.transform.localScale.x, 3);
			Assert.Equal (0f, play.items[2].child.transform.localScale.x, 3);
			Assert.Equal (40f, play.eye.arrow.localEulerAngles.z, 3);
		}

		/// <summary>The machine in a new game where the given games are solved.</summary>
		static EggMechine_F2 EggMechine (GameId solved)
		{
			GameObject level = Level ();
			// Unlocked before the machine wakes, so it starts in that solved state.
			UserData.UnlockGame (solved);
			GameObject go = Obj (level, "EggMechine", Vector3.zero);
			var m = go.AddComponent<EggMechine_F2> ();
			// No events; each animation lasts 1 s.
			m.skAnim = Skeleton (go);
			m.repairGameId = GameId.HandleUse;
			m.eggUseGameId = GameId.EggStoneUse;
			m.eggPressGameId = GameId.EggPressed;
			m.otherArea = Obj (level, "OtherArea", Vector3.zero);
			m.pressedObj = Obj (level, "Pressed", Vector3.zero);
			m.idle_noEgg = "idle_noEgg";
			m.idle_hasEgg = "idle_hasEgg";
			m.idle_eggPressed = "idle_eggPressed";
			m.act_noEgg_notRepaired = "act_noEgg_notRepaired";
			m.act_noEgg_Repaired = "act_noEgg_Repaired";
			m.act_hasEgg_notRepaired = "act_hasEgg_notRepaired";
			m.act_hasEgg_Repaired = "act_hasEgg_Repaired";
			// The click area is the machine's own object.
			ClickTo (go, m, "ClickMechine");
			level.SetActive (true);
			Play.Frames ();
			return m;
		}

		[Fact]
		public void EggMechine_F2_RepairedWithTheEggPressesItAtTheActionsEnd ()
		{
			using var unlocks = new Unlocks ();
			// HandleUse solved: the machine is repaired but has no egg yet.
			EggMechine_F2 m = EggMechine (GameId.HandleUse);
			Assert.Equal ("idle_noEgg", m.skAnim.AnimationName);

			// The unlock arrives while the machine runs, and it switches its idle animation at
			// once.
			UserData.UnlockGame (GameId.EggStoneUse);
			Assert.Equal ("idle_hasEgg", m.skAnim.AnimationName);

			Play.Click (m.gameObject);
			Assert.Equal ("act_hasEgg_Repaired", m.skAnim.AnimationName);
			// The other area is hidden while the action plays, and the egg is not pressed before
			// the action ends.
			Assert.False (m.otherArea.activeSelf);
			Assert.False (UserData.GameIsUnLock (GameId.EggPressed));

			// After the 1 s action: EggPressed is raised once, the pressed idle plays, the pressed
			// object shows and the other area returns.
			Play.Seconds (1);
			Assert.Equal (1, unlocks.Of (GameId.EggPressed));
			Assert.Equal ("idle_eggPressed", m.skAnim.AnimationName);
			Assert.True (m.pressedObj.activeSelf);
			Assert.True (m.otherArea.activeSelf);
		}

		[Fact]
		public void EggMechine_F2_NotRepairedTheActionLeavesTheEgg ()
		{
			// Only the egg is solved, so the machine is not repaired.
			EggMechine_F2 m = EggMechine (GameId.EggStoneUse);

			Play.Click (m.gameObject);
			Assert.Equal ("act_hasEgg_notRepaired", m.skAnim.AnimationName);
			// After the action, the egg stays unpressed and the machine goes back to the has-egg
			// idle.
			Play.Seconds (1);
			Assert.False (UserData.GameIsUnLock (GameId.EggPressed));
			Assert.Equal ("idle_hasEgg", m.skAnim.AnimationName);
			Assert.False (m.pressedObj.activeSelf);
			Assert.True (m.otherArea.activeSelf);
		}

		[Fact]
		public void E0_1Xiyi_XiyiWalkingInWhileTheBirdIsThereScaresIt ()
		{
			using var unlocks = new Unlocks ();
			GameObject level = Level ();
			// Unlocked before the level wakes; after the click on Xiyi below, the check finds it
			// locked.
			UserData.UnlockGame (GameId.XiyiClick1);
			var xiyi = Obj (level, "E0_1", Vector3.zero).AddComponent<E0_1Xiyi> ();
			xiyi.birdScareGameId = GameId.E0_1BirdScared;
			xiyi.xiyiClickGameId = GameId.XiyiClick1;
			// Bird at x = -2; its fly animation fires birdinarea 0.5 s in.
			GameObject bird = Skeleton (Obj (level, "Bird", new Vector3 (-2, 0, 0)), ("fly", "birdinarea", 0.5f)).gameObject;
			xiyi.birdTrigger = bird.AddComponent<SequenceSKAnimTrigger> ();
			xiyi.birdTrigger.turnOnAnims = new[] { "fly" };
			xiyi.birdScaredTrigger = bird.AddComponent<SKAnimTrigger> ();
			xiyi.birdScaredTrigger.turnOn = "scared";
			ClickTo (bird, xiyi, "ClickBird");
			// Xiyi at x = 2; the walk fires inarea at 0.5 s and outarea at 1.5 s.
			GameObject man = Skeleton (Obj (level, "Xiyi", new Vector3 (2, 0, 0)), ("walk", "inarea", 0.5f), ("walk", "outarea", 1.5f)).gameObject;
			xiyi.xiyiTrigger = man.AddComponent<SKAnimTrigger> ();
			xiyi.xiyiTrigger.turnOn = "walk";
			xiyi.xiyiNormalTrigger = man.AddComponent<SKAnimTrigger> ();
			xiyi.xiyiNormalTrigger.turnOn = "idle";
			xiyi.xiyiNormalTrigger.turnOnLoop = true;
			xiyi.clickArea = ClickTo (Obj (man, "ClickArea", man.transform.position), xiyi, "ClickXiyi");
			level.SetActive (true);
			Play.Frames ();

			Play.Click (bird);
			// The bird alone, with Xiyi not walking, scares nothing within its second of flight.
			Play.Seconds (1);
			Assert.False (UserData.GameIsUnLock (GameId.E0_1BirdScared));

			// The click on Xiyi hides its click area and starts the walk; within 2 s the walk
			// passes inarea after the bird's birdinarea has fired, and the scare is raised exactly
			// once.
			Play.Click (xiyi.clickArea);
			Assert.False (xiyi.clickArea.activeSelf);
			Assert.False (UserData.GameIsUnLock (GameId.XiyiClick1));
			Play.Seconds (2);
			Assert.Equal (1, unlocks.Of (GameId.E0_1BirdScared));
		}

		[Fact]
		public void E5Guanzi_TheNthClickUnlocks ()
		{
			using var unlocks = new Unlocks ();
			GameObject level = Level ();
			GameObject go = Skeleton (Obj (level, "Guanzi", Vector3.zero)).gameObject;
			var shake = go.AddComponent<SequenceSKAnimTrigger> ();
			shake.turnOnAnims = new[] { "shake" };
			shake.turnOffAnims = new[] { "idle" };
			// The shake turns itself off when its 1 s animation ends and returns to idle.
			shake.autoTurnOff = true;
			var guanzi = go.AddComponent<E5Guanzi> ();
			guanzi.skAnimTrigger = shake;
			guanzi.unlockIndex = 3;
			guanzi.unlockGameId = GameId.E5PotBroken;
			ClickTo (go, guanzi, "ClickGuanzi");
			level.SetActive (true);
			Play.Frames ();

			// The second click falls while the pot shakes and does not count.
			Play.Click (go);
			Play.Click (go);
			Play.Seconds (1);
			Play.Click (go);
			Play.Seconds (1);
			Assert.False (UserData.GameIsUnLock (GameId.E5PotBroken));
			Play.Click (go);
			Assert.Equal (1, unlocks.Of (GameId.E5PotBroken));
			// The unlocking click does not start another shake.
			Assert.False (shake.IsTurnOn);
		}

		[Fact]
		public void GirlControlD7_EveryTenthEntryShowsAnotherGirlWhoseClickUnlocksHerState ()
		{
			var datas = new[] { new SkeletonDataAsset (), new SkeletonDataAsset (), new SkeletonDataAsset () };
			// Each call builds the level anew and shares datas; newGame false keeps the save, so
			// the entry count carries over between builds.
			System.Func<bool, GirlControlD7> enter = newGame => {
				GameObject level = Level (newGame);
				GameObject go = Obj (level, "Girl", Vector3.zero);
				var girl = go.AddComponent<GirlControlD7> ();
				girl.datas = datas;
				girl.skAnim = go.AddComponent<SkeletonAnimation> ();
				girl.dialogTrigger = Obj (level, "Talk", Vector3.zero).AddComponent<DialogTrigger> ();
				girl.dialogTrigger.turnOnAnims = new[] { "talk" };
				girl.dialogTrigger.dialogs = new[] { TalkId.None };
				girl.dialogTrigger.skAnim = girl.skAnim;
				girl.dialogTrigger.animTrigger = go.AddComponent<SequenceSKAnimTrigger> ();
				ClickTo (go, girl, "ClickGril");
				level.SetActive (true);
				Play.Frames ();
				return girl;
			};

			GirlControlD7 first = enter (true);
			// The new-game entry shows the first data asset.
			Assert.Same (datas[0], first.skAnim.skeletonDataAsset);
			Play.Click (first.gameObject);
			Assert.Equal ("talk", first.skAnim.AnimationName);
			Assert.True (UserData.GameIsUnLock (GameId.Talk_D7Girl));

			// Counting the new-game entry, these calls make entries two to ten.
			for (int i = 1; i < 10; i++)
				enter (false);
			// The eleventh entry shows the third data asset, and its click unlocks FoundPumpkin
			// instead of the talk.
			GirlControlD7 tenth = enter (false);
			Assert.Same (datas[2], tenth.skAnim.skeletonDataAsset);
			Assert.False (UserData.GameIsUnLock (GameId.FoundPumpkin));
			Play.Click (tenth.gameObject);
			Assert.True (UserData.GameIsUnLock (GameId.FoundPumpkin));
		}

		[Fact]
		public void DoctorControl_TheFourthTalkShowsTheAnswerAnimation ()
		{
			GameObject level = Level ();
			SkeletonAnimation sk = Skeleton (Obj (level, "Doctor", Vector3.zero));
			var talk = Obj (level, "Talk", Vector3.zero).AddComponent<DialogTrigger> ();
			talk.turnOnAnims = new[] { "talk0", "talk1", "talk2", "talk3", "talk4" };
			talk.turnOffAnims = new[] { "idle", "idle", "idle", "idle", "idle" };
			talk.dialogs = new TalkId[5];
			talk.skAnim = sk;
			talk.animTrigger = sk.gameObject.AddComponent<SequenceSKAnimTrigger> ();
			// The end of each talk animation calls TalkFinish on the trigger.
			talk.animTrigger.onFinishHandles.Add (new EventDelegate (talk, "TalkFinish"));
			ClickTo (sk.gameObject, talk, "StartTalkAnim");
			var doctor = sk.gameObject.AddComponent<DoctorControl> ();
			doctor.dialogTrigger = talk;
			// Each finished talk reports to the doctor, which counts talks.
			talk.talkFinishHandles.Add (new EventDelegate (doctor, "TalkOnceFinish"));
			doctor.dialogObj = Obj (level, "DialogArea", Vector3.zero);
			SkeletonAnimation answer = Skeleton (Obj (level, "Answer", Vector3.zero));
			doctor.showAnimTrigger = answer.gameObject.AddComponent<SKAnimTrigger> ();
			doctor.showAnimTrigger.turnOn = "answer";
			// The end of the answer animation calls ShowAnimFinish on the doctor.
			doctor.showAnimTrigger.onFinishHandles.Add (new EventDelegate (doctor, "ShowAnimFinish"));
			level.SetActive (true);
			Play.Frames ();

			// Talks one to three each end within their 1 s animation, and the dialog area stays
			// on.
			for (int i = 0; i < 3; i++) {
				Play.Click (sk.gameObject);
				Play.Seconds (1);
				Assert.True (doctor.dialogObj.activeSelf);
			}
			Play.Click (sk.gameObject);
			Play.Seconds (1);
			// The fourth talk hides the dialog area and plays the answer.
			Assert.False (doctor.dialogObj.activeSelf);
			Assert.Equal ("answer", answer.AnimationName);
			// The answer lasts 1 s, so 1.4 s later its finish has brought the dialog area back.
			Play.Seconds (1.4f);
			Assert.True (doctor.dialogObj.activeSelf);
		}

		[Fact]
		public void BookH4B_APageFlipsBehindItsAnimationAndFadesIn ()
		{
			GameObject level = Level ();
			// Unlocked before the book wakes.
			UserData.UnlockGame (GameId.PencilUse);
			SkeletonAnimation sk = Skeleton (Obj (level, "Book", Vector3.zero));
			var book = sk.gameObject.AddComponent<BookH4B> ();
			book.skAnim = sk;
			book.nextPageAnim = "next";
			book.prePageAnim = "pre";
			book.normalAnim = "normal";
			book.normalLastAnim = "last";
			book.normalLast2Anim = "last2";
			book.pencilUseId = GameId.PencilUse;
			book.pages = new GameObject[2];
			for (int i = 0; i < 2; i++) {
				book.pages[i] = Obj (level, "Page" + i, Vector3.zero);
				// Each page has an ink sprite whose alpha the flip fades.
				Obj (book.pages[i], "Ink", Vector3.zero).AddComponent<SpriteRenderer> ();
			}
			book.leftBtn = ClickTo (Obj (level, "Left", new Vector3 (-3, 0, 0)), book, "PrePage");
			book.rightBtn = ClickTo (Obj (level, "Right", new Vector3 (3, 0, 0)), book, "NextPage");
			level.SetActive (true);
			// Half a second after waking, the first page shows, the left button is hidden and the
			// normal idle plays.
			Play.Seconds (0.5f);
			Assert.True (book.pages[0].activeSelf);
			Assert.False (book.pages[1].activeSelf);
			Assert.False (book.leftBtn.activeSelf);
			Assert.Equal ("normal", sk.AnimationName);

			Play.Click (book.rightBtn);
			// The right button hides while the page turns.
			Assert.False (book.rightBtn.activeSelf);
			Assert.Equal ("next", sk.AnimationName);
			// The first page's ink is already fading out as the next animation starts.
			Assert.True (book.pages[0].GetComponentInChildren<SpriteRenderer> ().color.a < 1f);
			// After 1.2 s the second page is fully shown. Left is back, right stays hidden on the
			// last page, and the idle is last2 with PencilUse unlocked.
			Play.Seconds (1.2f);
			Assert.False (book.pages[0].activeSelf);
			Assert.True (book.pages[1].activeSelf);
			Assert.Equal (1f, book.pages[1].GetComponentInChildren<SpriteRenderer> ().color.a, 3);
			Assert.True (book.leftBtn.activeSelf);
			Assert.False (book.rightBtn.activeSelf);
			Assert.Equal ("last2", sk.AnimationName);
		}

		[Fact]
		public void ItemF2B_AClickTurnsTheDigitOnShowsItsIconsAndAsksCheckUnlock ()
		{
			GameObject level = Level ();
			// The probe sits on the tile's parent.
			var probe = level.AddComponent<CheckUnlockProbe> ();
			var tile = Obj (level, "Tile", Vector3.zero).AddComponent<ItemF2B> ();
			tile.icons = new[] { Obj (level, "Icon1", Vector3.zero), Obj (level, "Icon2", Vector3.zero) }
				.Select (go => go.AddComponent<SpriteRenderer> ()).ToArray ();
			tile.configs = new ItemF2B.Item[10];
			for (int d = 0; d < 10; d++)
				tile.configs[d] = new ItemF2B.Item { cfg = d == 0 ? new[] { 1, 2 } : new[] { d % 2 + 1 } };
			tile.gameObject.AddComponent<BoxCollider2D> ();
			level.SetActive (true);

			Play.Click (tile.gameObject);
			Assert.Equal (1, tile.CurrentNum);
			Assert.False (tile.icons[0].gameObject.activeSelf);
			Assert.True (tile.icons[1].gameObject.activeSelf);
			// One click and nine more make ten, which wraps the digit from 9 back to 0.
			for (int i = 0; i < 9; i++)
				Play.Click (tile.gameObject);
			Assert.Equal (0, tile.CurrentNum);
			Assert.True (tile.icons[0].gameObject.activeSelf);
			Assert.True (tile.icons[1].gameObject.activeSelf);
			Assert.Equal (10, probe.asked);
		}

		#endregion
	}
}
