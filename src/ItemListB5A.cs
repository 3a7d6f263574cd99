/*
 * Grid of StateB5A cells built through InstanceList. Each created cell is stored by (x, y) and in
 * creation order, named x_y(n), and given the nth LightProperty while entries remain. PutInto
 * places an item only into an empty cell unless overwrite is set, and lookups outside the grid
 * return null.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemListB5A : InstanceList
{
	public StateB5A.LightProperty[] itemTypes;

	private StateB5A[,] selectItems;
	private int index;
	private List<StateB5A> currentItems = new List<StateB5A> ();

	protected override void ReadyCreat ()
	{
		base.ReadyCreat ();
		index = 0;
		selectItems = new StateB5A[hCount, vCount];
		currentItems.Clear ();
	}

	public override void SetGameObject (GameObject obj, int x, int y)
	{
		base.SetGameObject (obj, x, y);
		StateB5A state = obj.GetComponent<StateB5A> ();
		state.child.name = x + "_" + y + "(" + index + ")";
		selectItems [x, y] = state;
		currentItems.Add (state);

		// Cells past the end of itemTypes get no UpdateTypes call, so their lights are neither
		// created nor changed and currentIndex stays unset.
		if (index <= itemTypes.Length - 1) {
			StateB5A.LightProperty itemType = itemTypes [index];
			state.currentIndex = new EgoPoint2 (x, y);
			state.UpdateTypes (itemType);
		}

		index++;
	}

	public bool PutInto (ItemB5A item, EgoPoint2 index, bool useTween)
	{
		return PutInto (item, index, useTween, false);
	}

	public bool PutInto (ItemB5A item, EgoPoint2 index, bool useTween, bool overwrite)
	{
		StateB5A state = GetSelctItem (index);
		if (!state.IsEmpty && !overwrite) {
			return false;
		}
		state.MoveIn (item, index, useTween);
		return true;
	}

	public StateB5A GetSelctItem (EgoPoint2 index)
	{
		return GetSelctItem ((int)index.x, (int)index.y);
	}

	public StateB5A GetSelctItem (int x, int y)
	{
		if (CheckOutSide (x, y)) {
			return null;
		}
		return selectItems != null ? selectItems [x, y] : null;
	}

	public StateB5A GetItem (int i)
	{
		// i is the creation order, the same n as in the cell's name.
		return currentItems [i];
	}
}
