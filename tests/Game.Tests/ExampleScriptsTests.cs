// The NGUI inventory and Spine example scripts in src, driven by keys, axes, buttons and clicks.
using System;
using System.Collections.Generic;
using Spine.Unity;
using Spine.Unity.Examples;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
	public class ExampleScriptsTests : IDisposable
	{
		/// <summary>
		/// Every object built through Node is kept here so Dispose can destroy it.
		/// </summary>
		readonly List<GameObject> made = new List<GameObject> ();
		/// <summary>
		/// xUnit makes a new instance for each test, so each test gets its own level and database.
		/// </summary>
		readonly GameObject level = Play.NewLevel ();
		readonly InvDatabase db;
		readonly InvBaseItem sword, shield;

		public ExampleScriptsTests ()
		{
			db = Node ("Db").AddComponent<InvDatabase> ();
			// With min and max level both 3, an equipped sword always has level 3.
			sword = new InvBaseItem { id16 = 0, name = "Sword", slot = InvBaseItem.Slot.Weapon, minItemLevel = 3, maxItemLevel = 3 };
			shield = new InvBaseItem { id16 = 1, name = "Shield", slot = InvBaseItem.Slot.Shield };
			db.items.AddRange (new[] { sword, shield });
		}

		public void Dispose ()
		{
			foreach (GameObject go in made) Object.Destroy (go);
			// After the objects are destroyed, the main scene is loaded again and a frame lets the
			// load run.
			EgoManager.Current.GotoMainScene ();
			Play.Frames ();
		}

		GameObject Node (string name, float x = 0)
		{
			GameObject go = new GameObject (name);
			go.transform.parent = level.transform;
			go.transform.position = new Vector3 (x, 0, 0);
			made.Add (go);
			return go;
		}

		GameObject Clickable (string name, float x)
		{
			GameObject go = Node (name, x);
			// The box collider gives Play.Click something to hit.
			go.AddComponent<BoxCollider> ();
			return go;
		}

		InvEquipment Equipped (InvBaseItem item)
		{
			InvEquipment eq = Node ("Hero").AddComponent<InvEquipment> ();
			// The game item takes the base item's id16.
			eq.Equip (new InvGameItem (item.id16, item));
			return eq;
		}

		[Fact]
		public void EquipItemsEquipsTheListedIdsAtStartAndRemovesItself ()
		{
			GameObject hero = Node ("Hero");
			hero.AddComponent<EquipItems> ().itemIDs = new[] { 0, 1 };
			// Two frames let EquipItems run its Start before the checks.
			Play.Frames (2);
			InvEquipment eq = hero.GetComponent<InvEquipment> ();
			Assert.Same (sword, eq.GetItem (InvBaseItem.Slot.Weapon).baseItem);
			Assert.Equal (3, eq.GetItem (InvBaseItem.Slot.Weapon).itemLevel);
			Assert.Same (shield, eq.GetItem (InvBaseItem.Slot.Shield).baseItem);
			// EquipItems has removed itself after equipping.
			Assert.Null (hero.GetComponent<EquipItems> ());
		}

		[Fact]
		public void EquipRandomItemEquipsADatabaseItemOnClick ()
		{
			// With only the sword left in the database, the random pick can only be the sword.
			db.items.Remove (shield);
			InvEquipment eq = Node ("Hero").AddComponent<InvEquipment> ();
			Clickable ("Dice", 2).AddComponent<EquipRandomItem> ().equipment = eq;
			// The last object made is the dice.
			Play.Click (made[made.Count - 1]);
			Assert.Same (sword, eq.GetItem (InvBaseItem.Slot.Weapon).baseItem);
		}

		[Fact]
		public void EquipmentSlotsShowTheirItemsAndSwapThemByClicks ()
		{
			InvEquipment a = Equipped (sword), b = Equipped (new InvBaseItem { id16 = 2, name = "Axe", slot = InvBaseItem.Slot.Weapon });
			InvGameItem swordItem = a.GetItem (InvBaseItem.Slot.Weapon), axeItem = b.GetItem (InvBaseItem.Slot.Weapon);
			UIEquipmentSlot Slot (InvEquipment eq, float x)
			{
				GameObject go = Clickable ("Slot", x);
				UIEquipmentSlot slot = go.AddComponent<UIEquipmentSlot> ();
				slot.equipment = eq;
				slot.slot = InvBaseItem.Slot.Weapon;
				slot.label = go.AddComponent<UILabel> ();
				slot.label.text = "Empty";
				return slot;
			}
			UIEquipmentSlot slotA = Slot (a, -2), slotB = Slot (b, 2);
			// After one frame, the slot label shows "Sturdy Sword" instead of "Empty".
			Play.Frames ();
			Assert.Equal ("Sturdy Sword", slotA.label.text);

			// Clicking slot A takes its sword, leaving the slot empty. Clicking slot B swaps the
			// held sword for the axe, and clicking slot A again puts the axe there.
			Play.Click (slotA.gameObject);
			Assert.Null (a.GetItem (InvBaseItem.Slot.Weapon));
			Assert.Equal ("Empty", slotA.label.text);
			Play.Click (slotB.gameObject);
			Play.Click (slotA.gameObject);
			Assert.Same (axeItem, a.GetItem (InvBaseItem.Slot.Weapon));
			Assert.Same (swordItem, b.GetItem (InvBaseItem.Slot.Weapon));
			Assert.Equal ("Sturdy Axe", slotA.label.text);
		}

		[Fact]
		public void AttackSpineboyLosesTenHealthPerSpaceUntilDeath ()
		{
			GameObject go = Node ("Spineboy");
			AttackSpineboy attack = go.AddComponent<AttackSpineboy> ();
			attack.spineboy = go.AddComponent<SkeletonAnimation> ();
			attack.spineboy.skeletonDataAsset = new SkeletonDataAsset ();
			// The hit animation lasts 0.2 seconds, so 0.3 seconds later the track is back to idle.
			attack.spineboy.skeletonDataAsset.animations.Add (("hit", 0.2f));
			attack.gauge = go.AddComponent<SpineGauge> ();
			attack.healthText = go.AddComponent<Text> ();
			string Animation () { return attack.spineboy.AnimationState.GetCurrent (0).Animation.Name; }

			Input.PressKey (KeyCode.Space);
			Play.Frames (2);
			// Health starts at 100 and each press takes 10, giving 90 and a 0.9 gauge.
			Assert.Equal ("90/100", attack.healthText.text);
			Assert.Equal (0.9f, attack.gauge.fillPercent, 3);
			Assert.Equal ("hit", Animation ());
			Play.Seconds (0.3f);
			Assert.Equal ("idle", Animation ());

			// Nine more presses take the last 90 points.
			for (int i = 0; i < 9; i++) {
				Input.PressKey (KeyCode.Space);
				Play.Frames (2);
			}
			Assert.Equal ("0/100", attack.healthText.text);
			Assert.Equal (0f, attack.gauge.fillPercent);
			// The death animation is playing two seconds after health reaches 0.
			Play.Seconds (2);
			Assert.Equal ("death", Animation ());
		}

		[Fact]
		public void SpineboyBeginnerInputForwardsAxisAndButtonsToTheModel ()
		{
			GameObject go = Node ("Spineboy");
			SpineboyBeginnerModel model = go.AddComponent<SpineboyBeginnerModel> ();
			go.AddComponent<SpineboyBeginnerInput> ().model = model;
			int shots = 0;
			model.ShootEvent += () => shots++;
			try {
				Input.SetAxis ("Horizontal", 1f);
				Input.SetButton ("Fire1", true);
				// Nine frames with Fire1 held give three ShootEvent calls.
				Play.Frames (9);
				Assert.Equal (SpineBeginnerBodyState.Running, model.state);
				Assert.Equal (3, shots);
				Input.SetAxis ("Horizontal", 0f);
				Input.PressButton ("Jump");
				Play.Frames ();
				Assert.Equal (SpineBeginnerBodyState.Jumping, model.state);
			} finally {
				// The axis and button are reset even if an assert fails, so later tests don't
				// inherit them.
				Input.SetAxis ("Horizontal", 0f);
				Input.SetButton ("Fire1", false);
			}
		}

		[Fact]
		public void ConstrainedCameraEasesTowardItsTargetInsideItsBox ()
		{
			ConstrainedCamera cam = Node ("Camera").AddComponent<ConstrainedCamera> ();
			cam.target = Node ("Target", 10).transform;
			cam.offset = new Vector3 (0, 1, -10);
			cam.min = new Vector3 (-5, -5, -10);
			cam.max = new Vector3 (5, 5, -10);
			Play.Frames ();
			// The target's x of 10 is beyond the box's x limit of 5; after one frame the camera is
			// at x 5*5/30, about 0.833.
			Assert.Equal (5f * 5f / 30f, cam.transform.position.x, 3);
			Play.Seconds (3);
			// After three seconds it rests at x 5 (the box limit), y 1 from the offset and z -10.
			Assert.True (cam.transform.position == new Vector3 (5, 1, -10));
			cam.target.position = new Vector3 (-1, -20, 0);
			Play.Seconds (3);
			// The target's y of -20 plus the offset 1 is -19, which is held at the box's -5; x -1
			// lies inside the box and is kept.
			Assert.True (cam.transform.position == new Vector3 (-1, -5, -10));
		}
	}
}
