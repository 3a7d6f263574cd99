/*
 * A grid cell whose type is shown by a sprite from icons, indexed by the type value, and which
 * refers to the ItemC3A it holds. MoveIn sets the cell's item before the item records the cell.
 * Clean also detaches the cell from the item, while MoveOut only forgets the item.
 */
using UnityEngine;

public class StateC3A : BaseObject
{
	public enum ItemType
	{
		empty = 0,
		black, // 黑色
		red,
		blue,
		green,
		yellow,
		disable, // 不可用的格子
	}

	public GameObject child;
	public ItemType itemType;
	public SpriteRenderer spRender;
	public Sprite[] icons;

	public ItemC3A inItem;

	public void ChangeType (ItemType type)
	{
		itemType = type;
		int index = (int)type;
		Sprite icon = icons [index];
		spRender.sprite = icon;
		ExtraTransform.SetLocalAngleZ (spRender.transform, 0);
	}

	public void MoveIn (ItemC3A item, EgoPoint2 index, bool refreshPos)
	{
		inItem = item;
		item.MoveIn (this, index, refreshPos);
	}

    public void MoveOut ()
	{
		inItem = null;
	}

	/// <summary>
	/// 清除item的state
	/// </summary>
	public void Clean(){
        if (inItem != null)
        {
            inItem.CleanState();
        }
        MoveOut ();
	}

	public bool IsEmpty {
		get {
			return inItem == null;
		}
	}
}
