// Stand-in for NGUI's example InvGameItem: an instance of a base item with its quality and level.
using System;
using UnityEngine;

[Serializable]
public class InvGameItem
{
	public enum Quality
	{
		Broken,
		Cursed,
		Damaged,
		Worn,
		Sturdy,
		Polished,
		Improved,
		Crafted,
		Superior,
		Enchanted,
		Epic,
		Legendary,
	}

	[SerializeField] int mBaseItemID = 0;
	public Quality quality = Quality.Sturdy;
	public int itemLevel = 1;

	InvBaseItem mBaseItem;

	public InvGameItem (int id, InvBaseItem bi)
	{
		mBaseItemID = id;
		mBaseItem = bi;
	}

	public int baseItemID { get { return mBaseItemID; } }

	/// <summary>The item given at creation, else looked up by baseItemID in the databases.</summary>
	public InvBaseItem baseItem
	{
		get
		{
			if (mBaseItem == null) mBaseItem = InvDatabase.FindByID(baseItemID);
			return mBaseItem;
		}
	}

	/// <summary>Quality then base name, e.g. "Sturdy Sword"; null without a base item.</summary>
	public string name
	{
		get { return baseItem == null ? null : quality.ToString() + " " + baseItem.name; }
	}
}
