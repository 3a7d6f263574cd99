/*
 * Grid of StateC3A cells. As InstanceList creates each cell, it is stored by (x, y), named x_y(n),
 * and given the nth entry of itemTypes while entries remain. PutInto registers an item only in an
 * empty cell, and lookups outside the grid return null.
 */
using UnityEngine;

public class ItemListC3A : InstanceList
{
	public StateC3A.ItemType[] itemTypes;

	private StateC3A[,] selectItems;
	private int index;

	protected override void ReadyCreat ()
	{
		base.ReadyCreat ();
		index = 0;
		selectItems = new StateC3A[hCount, vCount];
	}

	public override void SetGameObject (GameObject obj, int x, int y)
	{
		base.SetGameObject (obj, x, y);
		StateC3A state = obj.GetComponent<StateC3A> ();
		state.child.name = x + "_" + y + "(" + index + ")";
		selectItems [x, y] = state;

		// Cells past the end of itemTypes keep the type they already had.
		if (index <= itemTypes.Length - 1) {
			StateC3A.ItemType itemType = itemTypes [index];
			state.ChangeType (itemType);
		}

		index++;
	}

	public bool PutInto (ItemC3A item, EgoPoint2 index, bool refreshPos)
	{
		StateC3A state = GetSelctItem (index);
		if (!state.IsEmpty) {
			return false;
		}
		state.MoveIn (item, index, refreshPos);
		return true;
	}

	public StateC3A GetSelctItem (EgoPoint2 index)
	{
		return GetSelctItem ((int)index.x, (int)index.y);
	}

	public StateC3A GetSelctItem (int x, int y)
	{
		if (CheckOutSide (x, y)) {
			return null;
		}
		return selectItems != null ? selectItems [x, y] : null;
	}
}
