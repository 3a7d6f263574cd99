// The tap mini-games (toggles, dials, pictures, order, push arrows, melody) built as a level holds them and played by clicks.
using System;
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class TapGamesTests : IDisposable
	{
		/// <summary>
		/// Collects every GameId that UserData.On_UnlockGame reports during one test, in order.
		/// AssertSolved expects exactly one entry, so a second unlock of the same game fails there.
		/// </summary>
		readonly List<GameId> unlocked = new List<GameId> ();
		/// <summary>
		/// The "LevelObject" root that Play.NewLevel returns. Node parents objects here when it is
		/// given no parent.
		/// </summary>
		readonly GameObject level;

		public TapGamesTests ()
		{
			// The level is entered first and the game data is deleted afterwards. Each test
			// therefore starts with no unlocks or item state saved by an earlier test, while the
			// rebuild tests still see what they saved themselves.
			level = Play.NewLevel ();
			UserData.DeleteGameData ();
			// On_UnlockGame is a static event, reached through the type name. The handler is added
			// after the wipe and removed in Dispose, so a finished test instance is never called
			// and never records another test's unlocks.
			UserData.On_UnlockGame += Unlocked;
		}

		public void Dispose () { UserData.On_UnlockGame -= Unlocked; }

		void Unlocked (GameId id) { unlocked.Add (id); }

		// ---- building: objects are wired while the game is inactive, then it is activated as a loaded scene is ----

		GameObject Node (string name, Transform parent, float x = 0, float y = 0)
		{
			GameObject go = new GameObject (name);
			// A null parent falls back to the level root. The position is set in world space after
			// parenting.
			go.transform.SetParent (parent ?? level.transform);
			go.transform.position = new Vector3 (x, y, 0);
			return go;
		}

		BaseMiniGame Game (Type type)
		{
			GameObject go = Node ("Game", null);
			// The object is deactivated before AddComponent. The game's own startup code then only
			// meets the fields filled in below once Run activates it.
			go.SetActive (false);
			BaseMiniGame game = (BaseMiniGame)go.AddComponent (type);
			// Every built game, whatever its type, uses E3Door as its id. AssertSolved, the unlock
			// lists and the pre-unlock in DialsTruth_Unlocked all compare against this value.
			game.gameId = GameId.E3Door;
			game.door = Node ("Door", go.transform).AddComponent<Door> ();
			// "Next" is the level behind the door. AssertSolved waits for CurrentLevel to become
			// it.
			game.door.normalLevel.defaultLevel = "Next";
			return game;
		}

		T Item<T> (Transform parent, float x, float y = 0) where T : Component
		{
			GameObject go = Node ("Item", parent, x, y);
			// The collider is what Play.Click's click through the event camera hits.
			go.AddComponent<BoxCollider2D> ();
			return go.AddComponent<T> ();
		}

		static Sprite[] Sprites (int count)
		{
			Sprite[] sprites = new Sprite[count];
			// The sprites have no texture. The tests only compare sprite identity with
			// Assert.Same, so distinct instances are all that matter.
			for (int i = 0; i < count; i++) sprites[i] = Sprite.Create (null, new Rect (0, 0, 100, 100), Vector2.zero);
			return sprites;
		}

		static T Tween<T> (GameObject go, EventDelegate.Callback finished) where T : UITweener
		{
			T tween = go.AddComponent<T> ();
			// With a duration of 0.1 s, the 0.2 s waits in the tests cover one whole run. The
			// tween starts disabled so it plays only when its item triggers it, and onFinished
			// then calls the item's callback.
			tween.duration = 0.1f;
			tween.enabled = false;
			EventDelegate.Add (tween.onFinished, finished);
			return tween;
		}

		static SkeletonAnimation Spine (GameObject go, params (string, float)[] animations)
		{
			SkeletonAnimation anim = go.AddComponent<SkeletonAnimation> ();
			anim.skeletonDataAsset = new SkeletonDataAsset ();
			// The asset holds only (name, duration) pairs. The arrows test relies on them:
			// "backToNothing" is current right after the back click, and "nothing" 0.5 s later.
			anim.skeletonDataAsset.animations.AddRange (animations);
			return anim;
		}

		static void Run (BaseMiniGame game)
		{
			game.gameObject.SetActive (true);
			// One frame after activation lets the game start before the first click is made.
			Play.Frames ();
		}

		/// <summary>Unlocked once, and the door is entered after backDelay (not before).</summary>
		void AssertSolved (BaseMiniGame game)
		{
			Assert.Equal (new[] { game.gameId }, unlocked);
			// Right after solving, the level has not changed yet. It becomes "Next" only after
			// backDelay, with 0.3 s added for frame stepping.
			Assert.NotEqual ("Next", EgoManager.Current.CurrentLevel);
			Play.Seconds (game.backDelay + 0.3f);
			Assert.Equal ("Next", EgoManager.Current.CurrentLevel);
		}

		// ---- toggles: GameE3A and its subclasses over ItemE3A ----

		GameE3A Toggles (Type type, int count = 2)
		{
			GameE3A game = (GameE3A)Game (type);
			// Every toggle starts false, and the answer for two items is true, false. The C1A seed
			// test replaces the answer for its single item.
			game.initIndexs = new List<bool> (new bool[count]);
			game.answers = new List<bool> { true, false };
			game.items = new ItemE3A[count];
			for (int i = 0; i < count; i++) {
				// Items sit 2 units apart on x, so each click point lands on a single item.
				ItemE3A item = game.items[i] = Item<ItemE3A> (game.transform, i * 2);
				item.spRender = item.gameObject.AddComponent<SpriteRenderer> ();
				item.icons = Sprites (2);
				item.playTween = item.gameObject.AddComponent<PlayUITweens> ();
			}
			return game;
		}

		[Fact]
		public void TogglesE3A_ClickedToTheAnswer_UnlocksLocksItsItemsAndEntersTheDoor ()
		{
			GameE3A game = Toggles (typeof (GameE3A));
			Run (game);
			// Start [false, false], answer [true, false]. Clicking item 0 shows it (icons[0]), and
			// the state now matches. The following click on item 1 must leave it hidden, because a
			// solved game locks its items.
			Play.Click (game.items[0].gameObject);
			Assert.Same (game.items[0].icons[0], game.items[0].spRender.sprite);
			Play.Click (game.items[1].gameObject);
			Assert.False (game.items[1].IsShow);
			AssertSolved (game);
		}

		[Fact]
		public void TogglesE3A_WrongClick_DoesNotUnlock ()
		{
			GameE3A game = Toggles (typeof (GameE3A));
			Run (game);
			// Item 1 becomes shown, giving [false, true], which is not the answer.
			Play.Click (game.items[1].gameObject);
			Assert.True (game.items[1].IsShow);
			Assert.Empty (unlocked);
		}

		[Fact]
		public void TogglesC1A_TheRandomSeedPicksTheAnswer ()
		{
			UserData.RandomSeed = 0; // seed 0 picks index 1 of 2
			GameC1A game = (GameC1A)Toggles (typeof (GameC1A), 1);
			// game.answers says false, but the cfg at index 1 says true. One click that turns the
			// item true unlocks only if that cfg's answer is the one in use.
			game.answers = new List<bool> { false };
			game.cfgs = new[] { new GameC1A.Cfg { answer = new List<bool> { false } }, new GameC1A.Cfg { answer = new List<bool> { true } } };
			Run (game);
			Play.Click (game.items[0].gameObject);
			Assert.Equal (new[] { GameId.E3Door }, unlocked);
		}

		[Theory]
		[InlineData (typeof (GameE3A))]
		[InlineData (typeof (GameC1A))]
		[InlineData (typeof (GameF2B))]
		[InlineData (typeof (GameH4A))]
		public void Toggles_BuiltAgain_RestoreTheShownItems (Type type)
		{
			// Pass 0 shows item 1 and deactivates the game. Pass 1 builds a new game with the same
			// id. Its initIndexs are all false, so a shown item 1 can only come from the restored
			// state.
			for (int pass = 0; pass < 2; pass++) {
				GameE3A game = Toggles (type);
				// C1A takes its answer from cfgs. A single cfg holding the same answers makes the
				// random seed irrelevant.
				if (game is GameC1A c1A) c1A.cfgs = new[] { new GameC1A.Cfg { answer = game.answers } };
				Run (game);
				if (pass == 0) {
					Play.Click (game.items[1].gameObject);
					game.gameObject.SetActive (false);
				} else {
					Assert.False (game.items[0].IsShow);
					Assert.True (game.items[1].IsShow);
				}
			}
		}

		// ---- dials: GameC4A / GameE7 over ItemC4A, GameTruth over GameItemTruth (3 steps of 40 degrees) ----

		GameC4A Dials (Type type)
		{
			GameC4A game = (GameC4A)Game (type);
			game.initIndexs = new List<int> { 0, 0 };
			// Item 1 already sits at its answer. Item 0 needs two clicks, 0 → 1 → 2, which puts
			// the arrow at 2 × 40 = 80 degrees.
			game.answers = new List<int> { 2, 0 };
			game.items = new ItemC4A[2];
			for (int i = 0; i < 2; i++) {
				// E7 games get ItemE7 items, and the other types get ItemC4A.
				ItemC4A item = game.items[i] = type == typeof (GameE7) ? Item<ItemE7> (game.transform, i * 2) : Item<ItemC4A> (game.transform, i * 2);
				item.maxStep = 3;
				item.arrow = Node ("Arrow", item.transform).transform;
				// The rotation's onFinished calls RotateFinish. The test below expects the unlock
				// only after this point, not at the click.
				item.tweenRot = Tween<TweenRotation> (item.arrow.gameObject, item.RotateFinish);
			}
			return game;
		}

		[Fact]
		public void DialsC4A_TurnedToTheAnswer_UnlocksWhenTheTurnEndsAndEntersTheDoor ()
		{
			GameC4A game = Dials (typeof (GameC4A));
			Run (game);
			Play.Click (game.items[0].gameObject);
			Play.Click (game.items[0].gameObject);
			// Both clicks are done, but the turn tween is still running, so nothing is unlocked
			// yet.
			Assert.Empty (unlocked);
			Play.Seconds (0.2f);
			Assert.Equal (80f, game.items[0].arrow.localEulerAngles.z, 3);
			Play.Click (game.items[1].gameObject);
			// After solving, a click on item 1 leaves its index at 0, because the items are
			// locked.
			Assert.Equal (0, game.items[1].CurrentIndex);
			AssertSolved (game);
		}

		[Fact]
		public void Dials_WrongTurn_DoesNotUnlock ()
		{
			GameC4A game = Dials (typeof (GameC4A));
			Run (game);
			// Item 1 turns 0 → 1 while its answer is 0.
			Play.Click (game.items[1].gameObject);
			Play.Seconds (0.2f);
			Assert.Empty (unlocked);
		}

		[Fact]
		public void DialsC4A_BuiltAgain_RestoresTheTurns ()
		{
			GameC4A game = Dials (typeof (GameC4A));
			Run (game);
			Play.Click (game.items[0].gameObject);
			Play.Seconds (0.2f);
			game.gameObject.SetActive (false);
			game = Dials (typeof (GameC4A));
			Run (game);
			// One click left item 0 at index 1 (40 degrees). The fresh build reads this back
			// instead of its initIndexs of 0.
			Assert.Equal (1, game.items[0].CurrentIndex);
			Assert.Equal (40f, game.items[0].arrow.localEulerAngles.z, 3);
		}

		[Fact]
		public void DialsE7_OnceUnlocked_SavesNothingAndIsBuiltAgainAtItsAnswerLocked ()
		{
			GameC4A game = Dials (typeof (GameE7));
			// Solving this game therefore changes no level.
			game.door = null; // the level stays, to build the game again
			Run (game);
			Play.Click (game.items[0].gameObject);
			Play.Click (game.items[0].gameObject);
			Play.Seconds (0.2f);
			Assert.Equal (new[] { game.gameId }, unlocked);
			game.gameObject.SetActive (false);
			// Deactivating the solved E7 game leaves CacheData.e7CacheData null.
			Assert.Null (CacheData.e7CacheData);
			game = Dials (typeof (GameE7));
			Run (game);
			Play.Click (game.items[0].gameObject);
			// The rebuilt game starts at the answer, and the click does not move item 0 off index
			// 2.
			Assert.Equal (2, game.items[0].CurrentIndex);
		}

		GameTruth Truth ()
		{
			GameTruth game = (GameTruth)Game (typeof (GameTruth));
			game.initIndexs = new List<int> { 0, 0 };
			game.answers = new List<int> { 2, 0 };
			game.items = new GameItemTruth[2];
			for (int i = 0; i < 2; i++) {
				GameItemTruth item = game.items[i] = Item<GameItemTruth> (game.transform, i * 2);
				item.maxStep = 3;
				item.arrow = Node ("Arrow", item.transform).transform;
				// GameItemTruth has no rotation tween here, so the test below checks the 80
				// degrees straight after the clicks without waiting.
				item.playTween = item.gameObject.AddComponent<PlayUITweens> ();
			}
			return game;
		}

		[Fact]
		public void DialsTruth_TurnedToTheAnswer_UnlocksAndEntersTheDoor ()
		{
			GameTruth game = Truth ();
			Run (game);
			Play.Click (game.items[0].gameObject);
			Play.Click (game.items[0].gameObject);
			Assert.Equal (80f, game.items[0].arrow.localEulerAngles.z, 3);
			AssertSolved (game);
		}

		[Fact]
		public void DialsTruth_Unlocked_IsBuiltAtItsAnswerLocked ()
		{
			// The game is unlocked before it is built. The new game must show its answer and
			// ignore clicks.
			UserData.UnlockGame (GameId.E3Door);
			GameTruth game = Truth ();
			Run (game);
			Play.Click (game.items[0].gameObject);
			Assert.Equal (2, game.items[0].CurrentIndex);
			Assert.Equal (80f, game.items[0].arrow.localEulerAngles.z, 3);
		}

		// ---- pictures: GameD7A / GameF0_1A, each picture stepping through 3 icons on a ClickArea ----

		GameD7A Pictures (Type type)
		{
			GameD7A game = (GameD7A)Game (type);
			game.initIndexs = new List<int> { 1, 1 };
			// Indices count from 1 against the icon array. Item 0 goes 1 → 2 → 3 in two clicks and
			// then shows icons[2]; one click shows icons[1].
			game.answers = new List<int> { 3, 1 };
			game.items = new ItemD7A[2];
			for (int i = 0; i < 2; i++) {
				ItemD7A item = game.items[i] = type == typeof (GameF0_1A) ? Item<ItemF0_1A> (game.transform, i * 2) : Item<ItemD7A> (game.transform, i * 2);
				item.spRender = item.gameObject.AddComponent<SpriteRenderer> ();
				item.icons = Sprites (3);
				item.playTweens = item.gameObject.AddComponent<PlayUITweens> ();
				// Picture items are clicked through a ClickArea whose clickHandles call
				// OnClickItem.
				EventDelegate.Add (item.gameObject.AddComponent<ClickArea> ().clickHandles, item.OnClickItem);
			}
			return game;
		}

		[Fact]
		public void PicturesD7A_ClickedToTheAnswer_UnlocksLocksItsItemsAndEntersTheDoor ()
		{
			GameD7A game = Pictures (typeof (GameD7A));
			Run (game);
			Play.Click (game.items[0].gameObject);
			Play.Click (game.items[0].gameObject);
			Assert.Same (game.items[0].icons[2], game.items[0].spRender.sprite);
			Play.Click (game.items[1].gameObject);
			Assert.Equal (1, game.items[1].Index);
			AssertSolved (game);
		}

		[Fact]
		public void Pictures_WrongClick_DoesNotUnlock ()
		{
			GameD7A game = Pictures (typeof (GameD7A));
			Run (game);
			Play.Click (game.items[1].gameObject);
			Assert.Equal (2, game.items[1].Index);
			Assert.Empty (unlocked);
		}

		[Theory]
		[InlineData (typeof (GameD7A))]
		[InlineData (typeof (GameF0_1A))]
		public void Pictures_BuiltAgain_RestoreThePictures (Type type)
		{
			GameD7A game = Pictures (type);
			Run (game);
			Play.Click (game.items[0].gameObject);
			game.gameObject.SetActive (false);
			game = Pictures (type);
			Run (game);
			Assert.Same (game.items[0].icons[1], game.items[0].spRender.sprite);
		}

		// ---- order: GameD9A, three tiles to show in the order 1, 0, 2 ----

		GameD9A Order ()
		{
			GameD9A game = (GameD9A)Game (typeof (GameD9A));
			// One answer entry that holds the order 1, 0, 2.
			game.answers = new[] { new GameD9A.Item { orders = new List<int> { 1, 0, 2 } } };
			game.items = new ItemD9A[3];
			for (int i = 0; i < 3; i++) {
				ItemD9A item = game.items[i] = Item<ItemD9A> (game.transform, i * 2);
				item.spRender = item.gameObject.AddComponent<SpriteRenderer> ();
				item.icons = Sprites (2);
				item.playTween = item.gameObject.AddComponent<PlayUITweens> ();
			}
			return game;
		}

		[Fact]
		public void OrderD9A_TilesInTheirOrder_UnlockAndEnterTheDoor ()
		{
			GameD9A game = Order ();
			Run (game);
			foreach (int i in new[] { 1, 0, 2 }) Play.Click (game.items[i].gameObject);
			Assert.All (game.items, item => Assert.True (item.IsShow));
			AssertSolved (game);
		}

		[Fact]
		public void OrderD9A_WrongTile_IsShownThenAllAreHiddenWithoutUnlocking ()
		{
			GameD9A game = Order ();
			Run (game);
			Play.Click (game.items[1].gameObject);
			// Tile 1 is the right first tile, but tile 2 is wrong because 0 comes next. The wrong
			// tile is still shown, and after delayWrong every tile is hidden, including tile 1.
			Play.Click (game.items[2].gameObject);
			Assert.True (game.items[2].IsShow);
			Play.Seconds (game.delayWrong + 0.1f);
			Assert.All (game.items, item => Assert.False (item.IsShow));
			Assert.Empty (unlocked);
		}

		// ---- push arrows: GameE2A on a 3x1 board typed empty, red, blue; a red and a blue piece pointing right at 0 and 1 ----

		GameE2A Arrows ()
		{
			GameE2A game = (GameE2A)Game (typeof (GameE2A));
			// The cell prefab that ItemListE2A instantiates. hCount 3 with autoCreate off gives
			// the 3x1 board.
			GameObject cell = EngineHost.CreatePrefab ("State");
			StateE2A state = cell.AddComponent<StateE2A> ();
			state.child = new GameObject ("child");
			state.child.transform.SetParent (cell.transform);
			state.spRender = state.child.AddComponent<SpriteRenderer> ();
			// Six icon slots, all left null.
			state.icons = new Sprite[6];
			game.itemList = Node ("List", game.transform, -2, 0).AddComponent<ItemListE2A> ();
			game.itemList.prefab = cell;
			game.itemList.hCount = 3;
			game.itemList.autoCreate = false;
			GameObject pieces = Node ("Pieces", game.transform);
			game.cfgs = new[] { new GameE2A.Cfg {
				list = pieces,
				itemTypes = new[] { StateE2A.ItemType.empty, StateE2A.ItemType.red, StateE2A.ItemType.blue },
				items = new[] { Piece (pieces, 0, StateE2A.ItemType.red), Piece (pieces, 1, StateE2A.ItemType.blue) },
			} };
			GameObject back = Node ("Back", game.transform, 0, -3);
			back.AddComponent<BoxCollider2D> ();
			// The back button's ClickArea calls game.ClickBack. Its animation is the backAnim set
			// just below.
			EventDelegate.Add (back.AddComponent<ClickArea> ().clickHandles, game.ClickBack);
			game.backAnim = Spine (back, ("nothing", 1f), ("idle", 1f), ("back", 0.5f), ("backToNothing", 0.5f));
			game.nothing = "nothing";
			game.idle = "idle";
			game.backAct = "back";
			game.backToNothingAct = "backToNothing";
			return game;
		}

		ItemE2A Piece (GameObject parent, int x, StateE2A.ItemType type)
		{
			// Pieces are created at the same local spot. Their board cell comes from initIndex.
			ItemE2A item = Item<ItemE2A> (parent.transform, 0, 3);
			item.itemType = type;
			item.direction = ItemE2A.Direction.right;
			item.initIndex = new Vector2 (x, 0);
			item.icon = item.gameObject.AddComponent<SpriteRenderer> ();
			item.lightIcons = Sprites (6);
			item.darkIcons = Sprites (6);
			item.arrow = Node ("Arrow", item.transform).transform;
			// The arrow rotation and the move each run for 0.1 s and finish into the piece's own
			// callbacks.
			item.arrowRotTween = Tween<TweenRotation> (item.arrow.gameObject, item.RotateArrowFinish);
			item.tweenPos = Tween<TweenPosition> (item.gameObject, item.MoveToFinish);
			return item;
		}

		[Fact]
		public void ArrowsE2A_TappedPiecePushesTheOneAhead_EveryPieceOnItsColourUnlocks ()
		{
			GameE2A game = Arrows ();
			Run (game);
			ItemE2A red = game.cfgs[0].items[0], blue = game.cfgs[0].items[1];
			// Red at cell 0 points right and pushes blue out of cell 1: red ends on 1 and blue on
			// 2. The board types are empty, red, blue, so each piece now sits on its own colour.
			Play.Click (red.gameObject);
			Play.Seconds (0.2f);
			Assert.Equal (game.itemList.GetPosition (1, 0), red.transform.position);
			Assert.Equal (game.itemList.GetPosition (2, 0), blue.transform.position);
			AssertSolved (game);
		}

		[Fact]
		public void ArrowsE2A_WrongTap_DoesNotUnlockAndBackUndoesItBehindItsAnimation ()
		{
			GameE2A game = Arrows ();
			Run (game);
			ItemE2A red = game.cfgs[0].items[0], blue = game.cfgs[0].items[1];
			// Blue moves alone to cell 2 and red stays on the empty cell 0, so the game is not
			// solved.
			Play.Click (blue.gameObject);
			Play.Seconds (0.2f);
			Assert.Equal (new EgoPoint2 (2, 0), blue.CurrentIndex);
			Assert.Empty (unlocked);
			Play.Click (game.backAnim.gameObject);
			Assert.Equal ("backToNothing", game.backAnim.AnimationName);
			Play.Click (red.gameObject); // ignored while the back animation plays
			// The indices are undone as soon as back is clicked: blue is at 1 again and red has
			// not moved.
			Assert.Equal (new EgoPoint2 (0, 0), red.CurrentIndex);
			Assert.Equal (new EgoPoint2 (1, 0), blue.CurrentIndex);
			Play.Seconds (0.5f);
			Assert.Equal ("nothing", game.backAnim.AnimationName);
			// Once the 0.5 s animation ends, blue's transform is back at cell 1's position.
			Assert.Equal (game.itemList.GetPosition (1, 0), blue.transform.position);
			Assert.Empty (unlocked);
		}

		// ---- melody: GameE4B with two notes (tones 1 and 2) and the tune 1, 1, 2 ----

		GameE4B Melody (out ItemE4B[] notes)
		{
			GameE4B game = (GameE4B)Game (typeof (GameE4B));
			// Note i has index i and plays tone i + 1, so clicks 0, 0, 1 give the tune 1, 1, 2.
			// Both audio ids are None.
			game.answers = new List<int> { 1, 1, 2 };
			game.audioList = new[] { AudioId.None, AudioId.None };
			game.bugAnimTriggers = new[] { Trigger (Node ("Bug", game.transform)) };
			notes = new ItemE4B[2];
			for (int i = 0; i < 2; i++) {
				ItemE4B note = notes[i] = Item<ItemE4B> (game.transform, i * 2);
				note.index = i;
				note.icon = note.gameObject.AddComponent<SpriteRenderer> ();
				note.icons = Sprites (2);
				note.lineAnimTrigger = Trigger (note.gameObject);
			}
			return game;
		}

		static SKAnimTrigger Trigger (GameObject go)
		{
			SKAnimTrigger trigger = go.AddComponent<SKAnimTrigger> ();
			// Every trigger plays a "play" animation lasting 0.2 s.
			trigger.skAnim = Spine (go, ("play", 0.2f));
			trigger.turnOn = "play";
			return trigger;
		}

		[Fact]
		public void MelodyE4B_NotesInOrder_UnlockAndEnterTheDoor ()
		{
			GameE4B game = Melody (out ItemE4B[] notes);
			Run (game);
			foreach (int i in new[] { 0, 0, 1 }) Play.Click (notes[i].gameObject);
			AssertSolved (game);
		}

		[Fact]
		public void MelodyE4B_WrongNote_ClearsTheTuneWithoutUnlocking ()
		{
			GameE4B game = Melody (out ItemE4B[] notes);
			Run (game);
			// Tones 1, 2 go wrong at the second note, which should be 1.
			foreach (int i in new[] { 0, 1 }) Play.Click (notes[i].gameObject);
			Assert.Empty (unlocked);
			// A full 0, 0, 1 right afterwards unlocks. The wrong note cleared the tune instead of
			// leaving its tones in front.
			foreach (int i in new[] { 0, 0, 1 }) Play.Click (notes[i].gameObject);
			Assert.Equal (new[] { game.gameId }, unlocked);
		}
	}
}
