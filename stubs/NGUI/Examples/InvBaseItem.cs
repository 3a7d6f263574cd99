// Stand-in for NGUI's example InvBaseItem: an item definition in an InvDatabase (id within the database, name, slot, level range).
using System;

[Serializable]
public class InvBaseItem
{
	public enum Slot
	{
		None,
		Weapon,
		Shield,
		_LastDoNotUse,
	}

	/// <summary>Id within its database; the full id is databaseID << 16 | id16.</summary>
	public int id16 = 0;
	public string name = "New Item";
	public Slot slot = Slot.None;
	public int minItemLevel = 1;
	public int maxItemLevel = 50;
}
