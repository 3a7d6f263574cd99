/*
 * A grid cell that can hold an ItemB5A and carries four directional lights, left, right, up and
 * down, each typed by ItemType, where empty means no light. UpdateTypes creates the lights under
 * the anchors on first use and retypes them from a LightProperty. Later queries treat empty lights
 * as absent, or as already shown. A per-direction checked flag map is set and read by callers and
 * reset with CleanCheckState.
 */
using UnityEngine;
using System.Collections.Generic;

public class StateB5A : BaseObject
{
	public enum ItemType
	{
		empty = 0,
		block, // 障碍物
		black, // 黑色
		red,
		blue,
		yellow,
	}

	public GameObject child;
	public GameObject lightPrefab;
	public EgoPoint2 currentIndex;
	/// <summary>
	/// Read in left, right, up, down order and needs at least four entries, since UpdateTypes maps
	/// list[0] to list[3] onto those directions.
	/// </summary>
	public Transform[] anchors;

	[System.Serializable]
	public class LightProperty
	{
		public ItemType leftType;
		public ItemType rightType;
		public ItemType upType;
		public ItemType downType;
	}

	public ItemB5A inItem;

	private LightB5A leftLight;
	private LightB5A rightLight;
	private LightB5A upLight;
	private LightB5A downLight;

	private Dictionary<EgoDirection, bool> checkStates = new Dictionary<EgoDirection, bool> ();
	private List<LightB5A> lightList = new List<LightB5A>();

	public void UpdateTypes (LightProperty property)
	{
		// Lights are created only on the first call, with leftLight as the marker; later calls
		// reuse and retype them.
		if (leftLight == null) {
			List<LightB5A> list = new List<LightB5A>();
			for (int i = 0; i < anchors.Length; i++) {
				Transform ach = anchors [i];
				GameObject lightObj = EgoTool.Instance (lightPrefab, ach);
				// Zeroing local position and rotation puts each light exactly on its anchor.
				lightObj.transform.localPosition = Vector3.zero;
				lightObj.transform.localEulerAngles = Vector3.zero;
				LightB5A light = lightObj.GetComponent<LightB5A> ();
				list.Add (light);
			}
			leftLight = list[0];
			rightLight = list[1];
			upLight = list[2];
			downLight = list[3];
		}
		// ChangeType also turns each light dark, so every UpdateTypes call resets the lit state.
		leftLight.ChangeType (property.leftType, EgoDirection.left);
		rightLight.ChangeType (property.rightType, EgoDirection.right);
		upLight.ChangeType (property.upType, EgoDirection.up);
		downLight.ChangeType (property.downType, EgoDirection.down);

		// lightList is rebuilt in left, right, up, down order on every call.
		lightList.Clear ();
		AddLight(ref lightList, leftLight);
		AddLight (ref lightList, rightLight);
		AddLight (ref lightList, upLight);
		AddLight (ref lightList, downLight);
	}

	private void AddLight(ref List<LightB5A> lights, LightB5A lightItem){

		lights.Add (lightItem);
	}

	public void ShowAllLights (bool show)
	{
		ShowLight (EgoDirection.left, show);
		ShowLight (EgoDirection.right, show);
		ShowLight (EgoDirection.up, show);
		ShowLight (EgoDirection.down, show);
	}

	public void ShowLight (EgoDirection dir, bool show)
	{		
		LightB5A lightItem = GetLight (dir);

		if (lightItem == null) {
			return;
		}
		// Lights typed empty are never lit or darkened.
		if (lightItem.itemType == ItemType.empty) {
			return;
		}

		if (lightItem != null) {
			lightItem.ChangeLight (show);
		}
	}

	public void CleanCheckState ()
	{
		checkStates.Clear ();
	}

	public bool IsDirectionCheck (EgoDirection dir)
	{
		// Directions that were never set count as unchecked.
		if (checkStates.ContainsKey (dir)) {
			return checkStates [dir];
		}
		return false;
	}

	public void SetCheckState (EgoDirection dir, bool isChecked)
	{
		if (!checkStates.ContainsKey (dir)) {
			checkStates.Add (dir, isChecked);
		} else {
			checkStates [dir] = isChecked;
		}
	}

	public LightB5A GetLight (EgoDirection dir)
	{
		LightB5A light = null;
		switch (dir) {
		case EgoDirection.left:
			light = leftLight;
			break;
		case EgoDirection.right:
			light = rightLight;
			break;
		case EgoDirection.up:
			light = upLight;
			break;
		case EgoDirection.down:
			light = downLight;
			break;
		}
		return light;
	}

	public ItemType GetLightType (EgoDirection dir)
	{
		LightB5A light = GetLight (dir);
		if (light != null) {
			return light.itemType;
		} else {
			// Before UpdateTypes has run, every direction reads as empty.
			return ItemType.empty;
		}
	}

	public bool IsAllLightShow ()
	{
		if (!IsLightShow (EgoDirection.left)) {
			return false;
		}
		if (!IsLightShow (EgoDirection.right)) {
			return false;
		}
		if (!IsLightShow (EgoDirection.up)) {
			return false;
		}
		if (!IsLightShow (EgoDirection.down)) {
			return false;
		}
		return true;
	}

	public bool IsLightShow (EgoDirection dir)
	{
		// An empty direction counts as shown. A cell with lights only on left and up is all shown
		// once those two are lit, and a cell with no lights is always all shown.
		if (GetLightType (dir) != ItemType.empty) {
			return GetLight (dir).IsShowLight;
		}
		return true;
	}

	/// <summary>
	/// 是否有灯光
	/// </summary>
	/// <value><c>true</c> if this instance has light; otherwise, <c>false</c>.</value>
	public bool HasLight {
		get {
			if (GetLightType (EgoDirection.left) != ItemType.empty) {
				return true;
			}
			if (GetLightType (EgoDirection.right) != ItemType.empty) {
				return true;
			}
			if (GetLightType (EgoDirection.up) != ItemType.empty) {
				return true;
			}
			if (GetLightType (EgoDirection.down) != ItemType.empty) {
				return true;
			}
			return false;
		}
	}

	public bool HasLightType (ItemType type)
	{
		// Passing ItemType.empty returns true when any direction has no light.
		if (GetLightType (EgoDirection.left) == type) {
			return true;
		}
		if (GetLightType (EgoDirection.right) == type) {
			return true;
		}
		if (GetLightType (EgoDirection.up) == type) {
			return true;
		}
		if (GetLightType (EgoDirection.down) == type) {
			return true;
		}
		return false;
	}

	private void ChangeLight (LightB5A lightItem, bool show)
	{
		lightItem.ChangeLight (show);
	}

	public void MoveIn (ItemB5A item, EgoPoint2 index, bool useTween)
	{
		item.MoveIn (this, index, useTween);
		inItem = item;
	}

	public bool IsEmpty {
		get {
			return inItem == null;
		}
	}

	/// <summary>
	/// Returns the live list that UpdateTypes rebuilds.
	/// </summary>
	public List<LightB5A> LightList {
		get{ return lightList; }
	}
}
