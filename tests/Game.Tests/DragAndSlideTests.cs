// Drag, slider and tap mini-games built as a level scene holds them and played through the stand-in input:
// E5A (polyomino placement), D1A (clock), E1A (rotating blocks), F4A (sliders), H2A (graph slide).
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>Counts UserData.On_UnlockGame for one game while alive (after a new game).</summary>
	file sealed class UnlockCount : IDisposable
	{
		/// <summary>
		/// Only unlocks of this game are counted; events for other games are ignored.
		/// </summary>
		readonly GameId id;
		public int Count;

		public UnlockCount (GameId id)
		{
			this.id = id;
			// Deleting the game data before subscribing leaves the game locked, so Count measures
			// only unlocks made during the test.
			UserData.DeleteGameData ();
			UserData.On_UnlockGame += OnUnlock;
		}

		void OnUnlock (GameId g) { if (g == id) Count++; }

		/// <summary>
		/// The tests hold the counter with `using var`, so the handler is removed when the test
		/// method ends.
		/// </summary>
		public void Dispose () { UserData.On_UnlockGame -= OnUnlock; }
	}

	file static class DragScene
	{
		/// <summary>An object with components under parent at a world position; the level root is kept inactive
		/// while building, so Awake comes once the fields are set, as when a scene loads.</summary>
		public static T Make<T> (Component parent, string name, Vector3 pos, params Type[] more) where T : Component
		{
			GameObject go = Empty (parent, name, pos).gameObject;
			// The extra components are added before T, so they already exist on the object when T
			// is added.
			foreach (Type t in more)
				go.AddComponent (t);
			return go.AddComponent<T> ();
		}

		public static Transform Empty (Component parent, string name, Vector3 pos)
		{
			var go = new GameObject (name);
			// Parenting comes before setting the position, so pos stays a world position whatever
			// the parent's transform is.
			go.transform.SetParent (parent.transform);
			go.transform.position = pos;
			return go.transform;
		}

		/// <summary>A finger drag on a circle about centre, from one angle to another (degrees, counter-clockwise, under 180 apart).</summary>
		public static void DragAround (Vector3 centre, float radius, float fromDeg, float toDeg)
		{
			// Both ends lie on the circle; for example, centre (0,0,0), radius 1.5 and fromDeg 90
			// start the drag at (0,1.5,0).
			Play.DragWorld (centre + radius * Dir (fromDeg), centre + radius * Dir (toDeg));
		}

		/// <summary>Positions equal within Unity's Vector3 == tolerance.</summary>
		public static void At (Vector3 expected, Vector3 actual) { Assert.True (expected == actual, "expected " + expected + ", was " + actual); }

		/// <summary>
		/// Unit vector for an angle measured counter-clockwise from +x: 0 gives (1,0,0) and 90
		/// gives (0,1,0).
		/// </summary>
		static Vector3 Dir (float deg) { return new Vector3 (Mathf.Cos (deg * Mathf.Deg2Rad), Mathf.Sin (deg * Mathf.Deg2Rad), 0); }
	}

	public class DragAndSlideE5ATests
	{
		GameE5A game;
		ItemE5A domino;

		// A 2x1 board (cells from (-1,0) and (0,0)) with a domino waiting at (3,-3); the puzzle's prop piece stays
		// hidden while its game is locked.
		void Build ()
		{
			Transform root = Play.NewLevel ().transform;
			root.gameObject.SetActive (false);
			game = DragScene.Make<GameE5A> (root, "GameE5A", Vector3.zero);
			game.gameId = GameId.E5AGame;
			game.pieceGameId = GameId.PuzzlePieceUse;

			GameObject cell = EngineHost.CreatePrefab ("Cell");
			// The cell prefab carries a StateItemE5A whose child object sits under the cell.
			cell.AddComponent<StateItemE5A> ().child = new GameObject ("child");
			cell.GetComponent<StateItemE5A> ().child.transform.SetParent (cell.transform);
			// With the list at x -1, two cells across and no spacing, the cells fall at (-1,0) and
			// (0,0).
			game.list = DragScene.Make<PuzzleList_E5A> (game, "List", new Vector3 (-1, 0, 0));
			game.list.prefab = cell;
			game.list.hCount = 2;
			game.list.space = Vector2.zero;

			// The drop area is centred at (0,-0.5) with size 2x1, so it covers x from -1 to 1 and
			// y from -1 to 0.
			game.dropArea = DragScene.Make<DragAreaE5A> (game, "DropArea", new Vector3 (0, -0.5f, 0), typeof (BoxCollider2D));
			game.dropArea.GetComponent<BoxCollider2D> ().size = new Vector2 (2, 1);
			game.dropArea.puzzleList = game.list;

			var puzzle = DragScene.Empty (game, "Puzzle0", Vector3.zero).gameObject;
			domino = Piece (puzzle, new Vector3 (3, -3, 0), new Vector2 (0, 0), new Vector2 (1, 0));
			ItemE5A single = Piece (puzzle, new Vector3 (-3, -3, 0), new Vector2 (0, 0));
			// Only the domino is listed to place, so it alone has to fill both cells; the single
			// piece is the prop item.
			game.puzzles = new [] { new GameE5A.Item { list = puzzle, propItem = single, placeItems = new [] { domino } } };
			root.gameObject.SetActive (true);
			// Activating the root wakes every component; two frames pass so their Start has run
			// before any input.
			Play.Frames (2);
		}

		ItemE5A Piece (GameObject puzzle, Vector3 pos, params Vector2[] places)
		{
			var piece = DragScene.Make<ItemE5A> (puzzle.transform, "Piece", pos, typeof (SpriteRenderer), typeof (BoxCollider2D));
			// The collider is one unit wide per place, so the domino's collider is 2x1.
			piece.GetComponent<BoxCollider2D> ().size = new Vector2 (places.Length, 1);
			piece.sprite = piece.GetComponent<SpriteRenderer> ();
			piece.coll2D = piece.GetComponent<BoxCollider2D> ();
			// The anchor is the piece's own transform, so checking the piece position checks the
			// anchor.
			piece.anchor = piece.transform;
			piece.dropArea = game.dropArea;
			piece.places = places;
			return piece;
		}

		[Fact]
		public void DominoDroppedOnTheBoardFillsItAndUnlocks ()
		{
			// The counter is made before Build so the game data is cleared before the scene wakes.
			using var unlocks = new UnlockCount (GameId.E5AGame);
			Build ();
			// PuzzlePieceUse is locked after the counter cleared the game data, so the prop piece
			// starts inactive.
			Assert.False (game.puzzles [0].propItem.gameObject.activeSelf);

			// Grabbed at its anchor and let go near the corner of the first cell: the anchor follows the finger.
			Play.DragWorld (domino.transform.position, new Vector3 (-0.9f, -0.9f, 0));

			Assert.Equal (1, unlocks.Count);
			// Let go at (-0.9,-0.9), the domino snaps to the first cell at (-1,0).
			DragScene.At (new Vector3 (-1, 0, 0), domino.transform.position);
			// A placed piece no longer takes input.
			Assert.False (domino.ControlEnable);
		}

		[Fact]
		public void DominoHangingOffTheBoardReturns ()
		{
			using var unlocks = new UnlockCount (GameId.E5AGame);
			Build ();

			// Let go here, the domino would take the second cell and leave its other place at x 1,
			// off the 2-wide board, so it goes back to (3,-3) and holds no cells.
			Play.DragWorld (domino.transform.position, new Vector3 (0.5f, -0.5f, 0));

			DragScene.At (new Vector3 (3, -3, 0), domino.transform.position);
			Assert.Null (domino.IntoItems);
			Assert.Equal (0, unlocks.Count);
		}
	}

	public class DragAndSlideD1ATests
	{
		D1ADragControl clock;

		// A clock face (collider 4x4 at the origin) whose hands start at 0:00 (or at the time kept when the level was
		// left); the answer is 11:45.
		void Build (bool again = false)
		{
			Transform root = Play.NewLevel ().transform;
			if (!again)
				CacheData.d1ACacheData = null;
			root.gameObject.SetActive (false);
			var game = DragScene.Make<GameD1A> (root, "GameD1A", Vector3.zero);
			game.gameId = GameId.D1RightDoor;
			// The first entry of each list is the hour and the second the minutes.
			game.initIndexs = new List<int> { 0, 0 };
			game.answers = new List<int> { 11, 45 };
			clock = DragScene.Make<D1ADragControl> (game, "Clock", Vector3.zero, typeof (BoxCollider2D));
			// The 4x4 collider covers the 1.5 radius used by the drags.
			clock.GetComponent<BoxCollider2D> ().size = new Vector2 (4, 4);
			clock.hourStick = DragScene.Empty (clock, "Hour", Vector3.zero);
			clock.mimutesStick = DragScene.Empty (clock, "Minutes", Vector3.zero);
			clock.game = game;
			game.dragControl = clock;
			root.gameObject.SetActive (true);
			Play.Frames (2);
		}

		[Fact]
		public void TurningTheMinuteHandBackPastTwelveSetsTheAnswerTime ()
		{
			using var unlocks = new UnlockCount (GameId.D1RightDoor);
			Build ();

			// 87 degrees counter-clockwise from 0:00: back to the previous hour.
			DragScene.DragAround (Vector3.zero, 1.5f, 90, 177);

			Assert.Equal (1, unlocks.Count);
			Assert.Equal (11, clock.CurrentHour);
			Assert.Equal (45, clock.CurrentMinutes);
			Assert.Equal (90f, clock.mimutesStick.localEulerAngles.z, 2);
			// The clock object is turned off once the answer time is set.
			Assert.False (clock.gameObject.activeSelf);
		}

		[Fact]
		public void AWrongTimeDoesNotUnlockAndIsKeptWhenTheLevelIsEnteredAgain ()
		{
			using var unlocks = new UnlockCount (GameId.D1RightDoor);
			Build ();

			// 57 degrees clockwise: 0:09.
			DragScene.DragAround (Vector3.zero, 1.5f, 0, -57);
			Assert.Equal (0, unlocks.Count);
			// Passing true keeps CacheData, so the new clock starts at the time left behind.
			Build (true);

			Assert.Equal (0, clock.CurrentHour);
			Assert.Equal (9, clock.CurrentMinutes);
			Assert.Equal (306f, clock.mimutesStick.localEulerAngles.z, 2);
			// The wrong time leaves the clock active.
			Assert.True (clock.gameObject.activeSelf);
		}
	}

	public class DragAndSlideE1ATests
	{
		ItemE1A left, right;

		// Two blocks on circles of radius 1.5 about (-3,0) and (3,0), at 0 degrees (or at the angles kept when the
		// level was left); the answer is 90 and 342 degrees.
		void Build (bool again = false)
		{
			Transform root = Play.NewLevel ().transform;
			if (!again)
				CacheData.e1ACacheData = null;
			root.gameObject.SetActive (false);
			var game = DragScene.Make<GameE1A> (root, "GameE1A", Vector3.zero);
			game.gameId = GameId.E1Door;
			left = Item (game, -3);
			right = Item (game, 3);
			game.items = new [] { left, right };
			game.initIndexs = new List<int> { 0, 0 };
			game.answers = new List<int> { 90, 342 };
			root.gameObject.SetActive (true);
			Play.Frames (2);
		}

		static ItemE1A Item (GameE1A game, float x)
		{
			var item = DragScene.Make<ItemE1A> (game, "Item", new Vector3 (x, 0, 0));
			item.radius = 1.5f;
			// The anchor and block start at the item centre; the block is moved out to the radius
			// at the item's angle.
			item.anchor = DragScene.Empty (item, "Anchor", item.transform.position);
			item.block = DragScene.Empty (item, "Block", item.transform.position);
			var drag = DragScene.Make<ItemE1ADragControl> (item, "Drag", item.transform.position, typeof (BoxCollider2D));
			// The 4x4 drag collider covers the whole 1.5 circle about the item.
			drag.GetComponent<BoxCollider2D> ().size = new Vector2 (4, 4);
			drag.item = item;
			item.dragColl = drag.GetComponent<BoxCollider2D> ();
			return item;
		}

		[Fact]
		public void BlocksTurnedToTheAnswerAnglesUnlock ()
		{
			using var unlocks = new UnlockCount (GameId.E1Door);
			Build ();

			// 95 degrees counter-clockwise snaps to 90; 20 clockwise from 0 snaps to 342.
			DragScene.DragAround (left.transform.position, 1.5f, 0, 95);
			Assert.Equal (90, left.CurrentIntAngle);
			// At 90 degrees the block sits 1.5 above the left centre.
			DragScene.At (new Vector3 (-3, 1.5f, 0), left.block.position);
			Assert.Equal (0, unlocks.Count);
			DragScene.DragAround (right.transform.position, 1.5f, 0, -20);

			Assert.Equal (342, right.CurrentIntAngle);
			Assert.Equal (1, unlocks.Count);
			// The solved item's drag collider is switched off.
			Assert.False (right.dragColl.enabled);
		}

		[Fact]
		public void AWrongTurnDoesNotUnlockAndTheAnglesAreKeptWhenTheLevelIsEnteredAgain ()
		{
			using var unlocks = new UnlockCount (GameId.E1Door);
			Build ();

			DragScene.DragAround (left.transform.position, 1.5f, 0, 95);
			// Turning 20 degrees counter-clockwise ends at 18, not the 342 the right block needs.
			DragScene.DragAround (right.transform.position, 1.5f, 0, 20);
			Assert.Equal (0, unlocks.Count);
			Build (true);

			Assert.Equal (90, left.CurrentIntAngle);
			// Both angles come back from CacheData after re-entering.
			Assert.Equal (18, right.CurrentIntAngle);
			DragScene.At (new Vector3 (-3, 1.5f, 0), left.block.position);
		}
	}

	public class DragAndSlideF4ATests
	{
		ItemF4A top, bottom;

		// Two 5-step sliders from x -2 to 2, at y 1 and -1, at step 0 (or at the steps kept when the level was left);
		// the answer is steps 2 and 4.
		void Build (bool again = false)
		{
			Transform root = Play.NewLevel ().transform;
			if (!again)
				CacheData.f4ACacheData = null;
			root.gameObject.SetActive (false);
			var game = DragScene.Make<GameF4A> (root, "GameF4A", Vector3.zero);
			game.gameId = GameId.F4Game;
			top = Item (game, 1);
			bottom = Item (game, -1);
			game.items = new [] { top, bottom };
			game.initSteps = new List<int> { 0, 0 };
			game.answers = new [] { 2, 4 };
			root.gameObject.SetActive (true);
			Play.Frames (2);
		}

		static ItemF4A Item (GameF4A game, float y)
		{
			var item = DragScene.Make<ItemF4A> (game, "Item", Vector3.zero);
			// The slider sits at y 1 or -1; its 4.5-wide collider covers the thumb's whole track
			// from x -2 to 2.
			var slider = DragScene.Make<EgoUISlider> (item, "Slider", new Vector3 (0, y, 0), typeof (BoxCollider));
			slider.GetComponent<BoxCollider> ().size = new Vector3 (4.5f, 0.5f, 1);
			slider.thumb = DragScene.Empty (slider, "Thumb", Vector3.zero);
			slider.fromPos = new Vector3 (-2, 0, 0);
			slider.toPos = new Vector3 (2, 0, 0);
			// Five steps between x -2 and 2 put the steps one unit apart: step i is at x -2 + i.
			slider.numberOfSteps = 5;
			item.slider = slider;
			return item;
		}

		static void Slide (ItemF4A item, float toX)
		{
			// The drag starts on the thumb and stays at the slider's height.
			Play.DragWorld (item.slider.thumb.position, new Vector3 (toX, item.slider.transform.position.y, 0));
		}

		[Fact]
		public void SlidersAtTheAnswerStepsUnlockAndLock ()
		{
			using var unlocks = new UnlockCount (GameId.F4Game);
			Build ();

			// Let go at x 0.1, the top thumb takes step 2 at x 0.
			Slide (top, 0.1f);
			Assert.Equal (0, unlocks.Count);
			// Let go at x 2.4, past the end of the track, the bottom thumb stays at the last step,
			// 4, at x 2.
			Slide (bottom, 2.4f);

			Assert.Equal (1, unlocks.Count);
			DragScene.At (new Vector3 (2, -1, 0), bottom.slider.thumb.position);
			// A drag along the top slider after the unlock leaves its step at 2.
			Play.DragWorld (new Vector3 (-2, 1, 0), new Vector3 (-1, 1, 0));
			Assert.Equal (2, top.CurrentStep);
		}

		[Fact]
		public void AWrongStepDoesNotUnlockAndTheStepsAreKeptWhenTheLevelIsEnteredAgain ()
		{
			using var unlocks = new UnlockCount (GameId.F4Game);
			Build ();

			Slide (top, 0.1f);
			// Let go at x 0.9, the bottom thumb takes step 3 at x 1, which is not the answer.
			Slide (bottom, 0.9f);
			Assert.Equal (0, unlocks.Count);
			Build (true);

			Assert.Equal (2, top.CurrentStep);
			// The bottom thumb comes back at step 3 after re-entering.
			DragScene.At (new Vector3 (1, -1, 0), bottom.slider.thumb.position);
		}
	}

	public class DragAndSlideH2ATests
	{
		ItemH2A red, blue;
		StateH2A[] nodes;

		// Three nodes bound in a triangle; red (type1) starts on node 0 whose type is type2, blue (type2) on node 1
		// whose type is type1, node 2 is empty. Swapping them through node 2 puts both in place.
		void Build ()
		{
			Transform root = Play.NewLevel ().transform;
			root.gameObject.SetActive (false);
			var game = DragScene.Make<GameH2A> (root, "GameH2A", Vector3.zero);
			game.gameId = GameId.UpstairDoorH2;
			var graph = DragScene.Empty (game, "Graph", Vector3.zero);
			nodes = new [] {
				Node (graph, new Vector3 (-2, 0, 0), StateH2A.ItemType.type2),
				Node (graph, new Vector3 (2, 0, 0), StateH2A.ItemType.type1),
				Node (graph, new Vector3 (0, 2, 0), StateH2A.ItemType.none),
			};
			for (int i = 0; i < 3; i++)
				nodes [i].bindStates = new [] { nodes [(i + 1) % 3], nodes [(i + 2) % 3] };
			red = Item (game, StateH2A.ItemType.type1);
			blue = Item (game, StateH2A.ItemType.type2);
			game.items = new [] { red, blue };
			// The entries, taken by node, give item 0 on node 0, item 1 on node 1 and -1 for the
			// empty node 2.
			game.cfgs = new [] { new GameH2A.Cfg { list = graph.gameObject, states = nodes, matchItemIndexs = new List<int> { 0, 1, -1 } } };

			// DrawLine is given a line prefab that carries a LineRenderer.
			GameObject line = EngineHost.CreatePrefab ("Line");
			line.AddComponent<LineRenderer> ();
			game.drawLine = DragScene.Make<DrawLine> (game, "Lines", Vector3.zero);
			game.drawLine.parent = game.drawLine.transform;
			game.drawLine.lineInstance = line;
			root.gameObject.SetActive (true);
			Play.Frames (2);
		}

		static StateH2A Node (Transform graph, Vector3 pos, StateH2A.ItemType type)
		{
			var node = DragScene.Make<StateH2A> (graph, "Node", pos, typeof (BoxCollider));
			node.currentType = type;
			return node;
		}

		static ItemH2A Item (GameH2A game, StateH2A.ItemType type)
		{
			var item = DragScene.Make<ItemH2A> (game, "Item", Vector3.zero, typeof (SpriteRenderer));
			item.spRender = item.GetComponent<SpriteRenderer> ();
			item.itemType = type;
			item.lightIcons = new Sprite [3];
			item.darkIcons = new Sprite [3];
			// Icons are indexed by (int)type; only the lit icon of the item's own type is set,
			// from a 1x1 texture.
			item.lightIcons [(int)type] = Sprite.Create (new Texture2D (1, 1), new Rect (0, 0, 1, 1), Vector2.zero);
			item.tweenPos = item.gameObject.AddComponent<TweenPosition> ();
			item.tweenPos.enabled = false;
			// A 0.2 second move; MoveToFinish is called when the tween ends.
			item.tweenPos.duration = 0.2f;
			EventDelegate.Add (item.tweenPos.onFinished, item.MoveToFinish);
			return item;
		}

		static void Tap (StateH2A node)
		{
			Play.Click (node.gameObject);
			// Half a second outlasts the 0.2 second move, so the piece has arrived before the next
			// tap.
			Play.Seconds (0.5f);
		}

		[Fact]
		public void SwappingThePiecesThroughTheEmptyNodeUnlocks ()
		{
			using var unlocks = new UnlockCount (GameId.UpstairDoorH2);
			Build ();

			// Tapping node 0 sends red to the empty node 2; tapping node 1 then sends blue to node
			// 0.
			Tap (nodes [0]);
			DragScene.At (nodes [2].transform.position, red.transform.position);
			Tap (nodes [1]);
			Assert.Equal (0, unlocks.Count);
			// Red goes from node 2 to node 1, so both pieces stand on nodes of their own type.
			Tap (nodes [2]);

			DragScene.At (nodes [1].transform.position, red.transform.position);
			DragScene.At (nodes [0].transform.position, blue.transform.position);
			// In place, red shows its lit icon.
			Assert.Same (red.lightIcon, red.spRender.sprite);
			Assert.Equal (1, unlocks.Count);
			Assert.False (nodes [0].ControlEnable);
		}

		[Fact]
		public void TapsThatLeaveAPieceOutOfPlaceDoNotUnlock ()
		{
			using var unlocks = new UnlockCount (GameId.UpstairDoorH2);
			Build ();

			// Red goes to node 2 and back to node 0, ending on a node of the wrong type.
			Tap (nodes [2]);
			Tap (nodes [0]);
			Tap (nodes [2]);

			DragScene.At (nodes [0].transform.position, red.transform.position);
			Assert.Equal (0, unlocks.Count);
		}
	}
}
