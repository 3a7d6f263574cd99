// The drag mini-games B5A, C3A, F0A and F2A, each built on a 3x1 board of unit cells (grid at the
// world origin, cell x spans x..x+1) with its drag area over the board, played by finger drags.
using System;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Shared builders for the four board test classes. Each Build calls NewLevel first, creates
	/// prefabs and components and fills their fields, then calls Open last.
	/// </summary>
	static class BoardScene
	{
		/// <summary>
		/// The level of the current test. NewLevel replaces it and Open activates it, so Open works
		/// only after NewLevel.
		/// </summary>
		public static GameObject Level;

		/// <summary>
		/// worldPositionStays is false, so the object keeps its local values under the new parent
		/// and the given local position is applied relative to that parent.
		/// </summary>
		public static GameObject Obj (string name, Transform parent, Vector3 local = default (Vector3))
		{
			var go = new GameObject (name);
			go.transform.SetParent (parent, false);
			go.transform.localPosition = local;
			return go;
		}

		/// <summary>
		/// Four children named anchor0 to anchor3, all at the parent's origin, for the components
		/// whose anchors array needs four entries.
		/// </summary>
		public static Transform[] Anchors (Transform parent)
		{
			var list = new Transform[4];
			for (int i = 0; i < 4; i++)
				list [i] = Obj ("anchor" + i, parent).transform;
			return list;
		}

		/// <summary>A fresh level, inactive while the test fills it (as a scene's fields are set before Awake); gameData cleared.</summary>
		public static Transform NewLevel ()
		{
			UserData.DeleteGameData ();
			Level = Play.NewLevel ();
			Level.SetActive (false);
			return Level.transform;
		}

		/// <summary>
		/// Activating the level is the step that brings the filled components to life, which is why
		/// every Build calls this only after all fields are set. Play.Frames then lets the start-up
		/// run before the test drags.
		/// </summary>
		public static void Open ()
		{
			Level.SetActive (true);
			Play.Frames ();
		}

		/// <summary>
		/// hCount 3 with zero spacing matches the single row of three touching cells that Cell and
		/// Area assume. autoCreate is switched off.
		/// </summary>
		public static T Grid<T> (Transform parent, GameObject cellPrefab) where T : InstanceList
		{
			T grid = Obj ("Grid", parent).AddComponent<T> ();
			grid.prefab = cellPrefab;
			grid.hCount = 3;
			grid.space = Vector2.zero;
			grid.autoCreate = false;
			return grid;
		}

		/// <summary>
		/// The 3 by 1 collider centred at (1.5, -0.5) spans x 0..3 and y -1..0, the whole board, so
		/// every cell centre used by the tests lies inside it.
		/// </summary>
		public static T Area<T> (Transform parent) where T : EgoDragArea
		{
			GameObject go = Obj ("DragArea", parent, new Vector3 (1.5f, -0.5f));
			go.AddComponent<BoxCollider2D> ().size = new Vector2 (3, 1);
			return go.AddComponent<T> ();
		}

		/// <summary>
		/// The DrawLine uses its own transform as parent, and its lineInstance is a fresh prefab
		/// that carries a LineRenderer.
		/// </summary>
		public static DrawLine Lines (Transform parent)
		{
			DrawLine line = Obj ("Lines", parent).AddComponent<DrawLine> ();
			line.parent = line.transform;
			line.lineInstance = EngineHost.CreatePrefab ("Line");
			line.lineInstance.AddComponent<LineRenderer> ();
			return line;
		}

		/// <summary>
		/// Centre of board cell x, e.g. Cell(2) is (2.5, -0.5). A fractional x such as 0.45 gives
		/// (0.95, -0.5), still inside cell 0.
		/// </summary>
		public static Vector3 Cell (float x) { return new Vector3 (x + 0.5f, -0.5f); }

		/// <summary>
		/// A finger drag between two cell centres, e.g. Drag(1, 0) goes from (1.5, -0.5) to (0.5,
		/// -0.5), one unit to the left.
		/// </summary>
		public static void Drag (float fromX, float toX) { Play.DragWorld (Cell (fromX), Cell (toX)); }

		/// <summary>
		/// Only unlock events for this id that are raised after this call are counted, so the tests
		/// call it after Build and setup cannot add to the count.
		/// </summary>
		public static Func<int> CountUnlocks (GameId id)
		{
			int count = 0;
			UserData.On_UnlockGame += g => { if (g == id) count++; };
			return () => count;
		}
	}

	public class BoardDragB5ATests
	{
		const GameId Id = GameId.B1Door;
		const StateB5A.ItemType Red = StateB5A.ItemType.red, Blue = StateB5A.ItemType.blue;

		// Lamps (red) on cells 0 and 1; pieces blue, red, red: a slide left by one lights both.
		static ItemListB5A Build ()
		{
			Transform level = BoardScene.NewLevel ();
			GameObject lamp = EngineHost.CreatePrefab ("Lamp");
			LightB5A light = lamp.AddComponent<LightB5A> ();
			light.icon = lamp.AddComponent<SpriteRenderer> ();
			light.lightIcons = light.darkIcons = new Sprite[6];
			GameObject cell = EngineHost.CreatePrefab ("Cell");
			StateB5A state = cell.AddComponent<StateB5A> ();
			state.child = BoardScene.Obj ("child", cell.transform);
			state.lightPrefab = lamp;
			state.anchors = BoardScene.Anchors (cell.transform);
			GameObject piece = EngineHost.CreatePrefab ("Piece");
			ItemB5A item = piece.AddComponent<ItemB5A> ();
			// The centre anchor at (0.5, -0.5) is the middle of a unit cell whose top-left corner
			// is the piece's origin.
			item.anchor = BoardScene.Obj ("center", piece.transform, new Vector3 (0.5f, -0.5f)).transform;
			item.icon = piece.AddComponent<SpriteRenderer> ();
			item.icons = new Sprite[6];
			item.lightPrefab = EngineHost.CreatePrefab ("Ray");
			item.anchors = BoardScene.Anchors (piece.transform);
			// The slide tween starts disabled, lasts 0.05 s and calls MoveToFinish on the piece
			// when it ends.
			item.tweenPos = piece.AddComponent<TweenPosition> ();
			item.tweenPos.enabled = false;
			item.tweenPos.duration = 0.05f;
			item.tweenPos.onFinished.Add (new EventDelegate (item, "MoveToFinish"));

			GameB5A game = BoardScene.Obj ("GameB5A", level).AddComponent<GameB5A> ();
			game.gameId = Id;
			game.itemList = BoardScene.Grid<ItemListB5A> (game.transform, cell);
			game.itemPrefab = piece;
			game.itemParent = BoardScene.Obj ("Items", game.transform).transform;
			// the forwarder passes the finger's delta in screen pixels: 100 px are one unit here
			game.dragPercent = 0.01f;
			game.maxDelta = Vector2.one;
			// Cells 0 and 1 share this red-up property. Cell 2 gets a default LightProperty.
			var lit = new StateB5A.LightProperty { upType = Red };
			game.cfgs = new[] { new GameB5A.Cfg {
				states = new[] { lit, lit, new StateB5A.LightProperty () },
				itemTypes = new[] { Blue, Red, Red } } };
			// The drag area sits beside the game under the level and reaches it only through this
			// game field.
			BoardScene.Area<DragAreaB5A> (level).game = game;
			game.door = BoardScene.Obj ("Door", level).AddComponent<Door> ();
			game.door.gameId = Id;
			// The level the first test expects to be in once the door opens after solving.
			game.door.unlockLevel.defaultLevel = "B4";
			BoardScene.Open ();
			return game.itemList;
		}

		/// <summary>
		/// Piece types from left to right, e.g. "blue red red" at the start.
		/// </summary>
		static string Row (ItemListB5A grid)
		{
			string s = "";
			for (int x = 0; x < 3; x++)
				s += grid.GetSelctItem (x, 0).inItem.itemType + " ";
			return s.Trim ();
		}

		[Fact]
		public void SlidingTheRowLeftWrapsThePiecesLightsTheLampsAndUnlocksOnce ()
		{
			ItemListB5A grid = Build ();
			var unlocks = BoardScene.CountUnlocks (Id);

			// One unit left from cell 1 shifts the whole row. Blue wraps from the left end to the
			// right end, and red lands on both lamp cells.
			BoardScene.Drag (1, 0);

			Assert.Equal ("red red blue", Row (grid));
			Assert.True (grid.GetSelctItem (0, 0).IsAllLightShow () && grid.GetSelctItem (1, 0).IsAllLightShow ());
			Assert.Equal (1, unlocks ());
			// solved: the row no longer moves; after backDelay the door leads to its unlocked level
			BoardScene.Drag (1, 0);
			Assert.Equal ("red red blue", Row (grid));
			Play.Seconds (1);
			Assert.Equal ("B4", EgoManager.Current.CurrentLevel);
			Assert.Equal (1, unlocks ());
		}

		[Fact]
		public void AShortDragSnapsBackAndAWrongSlideLeavesTheLampsDark ()
		{
			ItemListB5A grid = Build ();
			var unlocks = BoardScene.CountUnlocks (Id);

			// Three steps take the finger 0.45 units right from cell 0's centre, less than half a
			// cell. Seconds(0.2) outlasts the 0.05 s tween, so the snap back has finished before
			// the asserts.
			Play.Drag (Play.ScreenOf (BoardScene.Cell (0)), Play.ScreenOf (BoardScene.Cell (0.45f)), 3);
			Play.Seconds (0.2f);
			Assert.Equal ("blue red red", Row (grid));
			// Assert.Equal goes through Vector3.Equals, which compares exactly rather than with
			// the tolerance of ==, so the piece must land exactly on its cell's position.
			Assert.Equal (grid.GetSelctItem (0, 0).transform.position, grid.GetSelctItem (0, 0).inItem.transform.position);

			// Sliding right instead wraps red to the left end and leaves blue on cell 1.
			BoardScene.Drag (0, 1);

			Assert.Equal ("red blue red", Row (grid));
			Assert.False (grid.GetSelctItem (0, 0).IsAllLightShow ());
			Assert.Equal (0, unlocks ());
		}
	}

	public class BoardDragC3ATests
	{
		const GameId Id = GameId.C3SleepBoxDoor;

		// Cells empty, red, red; a red chain with its head on cell 0 and its tail on cell 1.
		static GameC3A Build ()
		{
			Transform level = BoardScene.NewLevel ();
			GameObject cell = EngineHost.CreatePrefab ("Cell");
			StateC3A state = cell.AddComponent<StateC3A> ();
			state.child = BoardScene.Obj ("child", cell.transform);
			state.spRender = BoardScene.Obj ("bg", cell.transform).AddComponent<SpriteRenderer> ();
			state.icons = new Sprite[7];
			GameObject piece = EngineHost.CreatePrefab ("Piece");
			ItemC3A item = piece.AddComponent<ItemC3A> ();
			item.anchor = piece.transform;
			item.icon = piece.AddComponent<SpriteRenderer> ();
			item.lightIcons = item.darkIcons = new Sprite[7];

			GameC3A game = BoardScene.Obj ("GameC3A", level).AddComponent<GameC3A> ();
			game.gameId = Id;
			game.itemList = BoardScene.Grid<ItemListC3A> (game.transform, cell);
			game.itemPrefab = piece;
			game.itemParent = BoardScene.Obj ("Items", game.transform).transform;
			game.drawLine = BoardScene.Lines (game.transform);
			const StateC3A.ItemType red = StateC3A.ItemType.red;
			game.cfgs = new[] { new GameC3A.Cfg {
				itemTypes = new[] { StateC3A.ItemType.empty, red, red },
				items = new[] {
					new GameC3A.ItemCfg { initIndex = new Vector2 (0, 0), type = red, name = "head" },
					new GameC3A.ItemCfg { initIndex = new Vector2 (1, 0), type = red, parentName = "head" } } } };
			BoardScene.Area<DragAreaC3A> (level).game = game;
			BoardScene.Open ();
			return game;
		}

		/// <summary>
		/// The piece on cell x, or null when that cell has none.
		/// </summary>
		static ItemC3A At (GameC3A game, int x) { return game.itemList.GetSelctItem (x, 0).inItem; }

		[Fact]
		public void DraggingTheTailOneCellPullsTheHeadAlongAndUnlocksOnce ()
		{
			GameC3A game = Build ();
			var unlocks = BoardScene.CountUnlocks (Id);
			ItemC3A head = At (game, 0), tail = At (game, 1);

			// Pulling the tail onto cell 2 moves the head onto cell 1. Both red cells end up
			// covered, so the board is solved and both pieces stop accepting drags.
			BoardScene.Drag (1, 2);

			Assert.Same (head, At (game, 1));
			Assert.Same (tail, At (game, 2));
			Assert.Null (At (game, 0));
			Assert.Equal (1, unlocks ());
			Assert.False (head.AllowDrag || tail.AllowDrag);
		}

		[Fact]
		public void DraggingTheHeadOntoItsTailReversesTheChainWithoutUnlocking ()
		{
			GameC3A game = Build ();
			var unlocks = BoardScene.CountUnlocks (Id);
			ItemC3A head = At (game, 0), tail = At (game, 1);

			// Dragging the head onto its tail swaps the two ends. Cell 2, a red cell, stays
			// uncovered, so there is no unlock.
			BoardScene.Drag (0, 1);

			Assert.Same (tail, At (game, 0));
			Assert.Same (head, At (game, 1));
			Assert.Equal (0, unlocks ());
		}
	}

	public class BoardDragF0ATests
	{
		const GameId Id = GameId.F0Door;

		// Head on cell 0, cells 1 and 2 empty.
		static GameF0A Build ()
		{
			Transform level = BoardScene.NewLevel ();
			GameObject cell = EngineHost.CreatePrefab ("Cell");
			StateF0A state = cell.AddComponent<StateF0A> ();
			state.child = BoardScene.Obj ("child", cell.transform);
			state.bg = BoardScene.Obj ("bg", cell.transform);
			state.lightItem = BoardScene.Obj ("light", cell.transform);
			state.effect = BoardScene.Obj ("effect", cell.transform);

			GameF0A game = BoardScene.Obj ("GameF0A", level).AddComponent<GameF0A> ();
			game.gameId = Id;
			game.itemList = BoardScene.Grid<ItemListF0A> (game.transform, cell);
			game.drawLine = BoardScene.Lines (game.transform);
			// Only cell 0 starts full. Solving means filling cells 1 and 2 through drags or
			// presses.
			game.cfgs = new[] { new GameF0A.Cfg { itemTypes = new[] { StateF0A.ItemType.full, StateF0A.ItemType.empty, StateF0A.ItemType.empty } } };
			// Unlike B5A and C3A, this game also holds its drag area, and the tests read
			// ControlEnable through it.
			game.dragArea = BoardScene.Area<DragAreaF0A> (level);
			game.dragArea.game = game;
			BoardScene.Open ();
			return game;
		}

		[Fact]
		public void ADragThenAPressOnTheNextCellCoverTheBoardAndUnlockOnce ()
		{
			GameF0A game = Build ();
			ItemListF0A grid = game.itemList;
			var unlocks = BoardScene.CountUnlocks (Id);

			// The drag fills cell 1 but leaves cell 2 empty, so nothing unlocks yet. The press on
			// cell 2 then extends the path to the end of the board.
			BoardScene.Drag (0, 1);
			Assert.Equal (0, unlocks ());
			Play.Tap (Play.ScreenOf (BoardScene.Cell (2)));

			Assert.True (grid.GetSelctItem (2, 0).IsFull && grid.GetSelctItem (2, 0).lightItem.activeSelf);
			Assert.Equal (1, unlocks ());
			Assert.False (game.dragArea.ControlEnable);

			// Solved, a press on a covered cell no longer cuts the path back.
			Play.Tap (Play.ScreenOf (BoardScene.Cell (0)));
			Assert.True (grid.GetSelctItem (2, 0).IsFull);
		}

		[Fact]
		public void APartialPathDoesNotUnlockAndTouchingAnEarlierCellCutsBack ()
		{
			ItemListF0A grid = Build ().itemList;
			var unlocks = BoardScene.CountUnlocks (Id);

			// The path still ends on cell 0, so a press on cell 2, which is not next to it, fills
			// nothing.
			Play.Tap (Play.ScreenOf (BoardScene.Cell (2)));
			Assert.False (grid.GetSelctItem (2, 0).IsFull);
			BoardScene.Drag (0, 1);
			Assert.True (grid.GetSelctItem (1, 0).IsFull);
			// Dragging back from cell 1 to cell 0 empties cell 1 and leaves the starting cell
			// full.
			BoardScene.Drag (1, 0);

			Assert.False (grid.GetSelctItem (1, 0).IsFull);
			Assert.True (grid.GetSelctItem (0, 0).IsFull);
			Assert.Equal (0, unlocks ());
		}
	}

	public class BoardDragF2ATests
	{
		const GameId Id = GameId.F2LeftDoorOpen;

		// A head "two" on cell 0, cells 1 and 2 empty; a replay button with its spin tween.
		static GameF2A Build (out GameObject replay)
		{
			Transform level = BoardScene.NewLevel ();
			GameObject cell = EngineHost.CreatePrefab ("Cell");
			StateF2A state = cell.AddComponent<StateF2A> ();
			state.child = BoardScene.Obj ("child", cell.transform);
			state.head = BoardScene.Obj ("head", cell.transform);
			state.tail = BoardScene.Obj ("tail", cell.transform);
			state.hightLight = BoardScene.Obj ("highlight", cell.transform);

			GameF2A game = BoardScene.Obj ("GameF2A", level).AddComponent<GameF2A> ();
			game.gameId = Id;
			game.itemList = BoardScene.Grid<ItemListF2A> (game.transform, cell);
			game.drawLine = BoardScene.Lines (game.transform);
			// The head on cell 0 is of type two, and its two neighbours to the right start empty.
			game.cfgs = new[] { new GameF2A.Cfg { itemTypes = new[] { StateF2A.ItemType.two, StateF2A.ItemType.empty, StateF2A.ItemType.empty } } };
			game.dragArea = BoardScene.Area<DragAreaF2A> (level);
			game.dragArea.game = game;
			// The replay button sits at (-3, 3), outside the drag area's span of x 0..3 and y
			// -1..0.
			replay = BoardScene.Obj ("Replay", level, new Vector3 (-3, 3));
			replay.AddComponent<BoxCollider> ();
			replay.AddComponent<UIButton> ().onClick.Add (new EventDelegate (game, "ClickReplay"));
			// The spin tween starts disabled, lasts 0.2 s and calls ReplayTweenFinish when it
			// ends. A click on the button calls ClickReplay.
			game.replayTween = replay.AddComponent<TweenRotation> ();
			game.replayTween.enabled = false;
			game.replayTween.duration = 0.2f;
			game.replayTween.onFinished.Add (new EventDelegate (game, "ReplayTweenFinish"));
			BoardScene.Open ();
			return game;
		}

		static StateF2A At (GameF2A game, int x) { return game.itemList.GetSelctItem (x, 0); }

		[Fact]
		public void GrowingTheHeadOverTheBoardUsesItsCountAndUnlocksOnce ()
		{
			GameObject replay;
			GameF2A game = Build (out replay);
			var unlocks = BoardScene.CountUnlocks (Id);

			// One drag across both empty cells lays the tail out. Cell 2 becomes a tail that
			// points back at the head, and the head has no steps left.
			BoardScene.Drag (0, 2);

			Assert.Equal (StateF2A.ItemType.tail, At (game, 2).itemType);
			Assert.Same (At (game, 0), At (game, 2).headItem);
			Assert.False (At (game, 0).HasStep);
			Assert.Equal (1, unlocks ());
			Assert.False (game.dragArea.ControlEnable);
		}

		[Fact]
		public void APartialTailDoesNotUnlockDraggingBackUndoesAndReplayRebuilds ()
		{
			GameObject replay;
			GameF2A game = Build (out replay);
			var unlocks = BoardScene.CountUnlocks (Id);

			BoardScene.Drag (0, 1);
			Assert.Equal (StateF2A.ItemType.tail, At (game, 1).itemType);
			Assert.Equal (0, unlocks ());
			// Dragging back onto the head undoes the last step and empties cell 1 again.
			BoardScene.Drag (1, 0);
			Assert.Equal (StateF2A.ItemType.empty, At (game, 1).itemType);

			BoardScene.Drag (0, 1);
			StateF2A before = At (game, 1);
			Play.Click (replay);
			// Seconds(0.3) outlasts the 0.2 s spin, so ReplayTweenFinish has run before the
			// asserts. Cell 1 is then a new object and cell 0 is the only head.
			Play.Seconds (0.3f);
			Assert.NotSame (before, At (game, 1));
			Assert.Equal (StateF2A.ItemType.empty, At (game, 1).itemType);
			Assert.Same (At (game, 0), Assert.Single (game.itemList.HeadItems));
			Assert.Equal (0, unlocks ());

			// After the replay, the full drag over the board still solves it.
			BoardScene.Drag (0, 2);
			Assert.Equal (1, unlocks ());
		}
	}
}
