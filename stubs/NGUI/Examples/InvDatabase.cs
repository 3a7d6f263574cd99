// Stand-in for NGUI's example InvDatabase: a list of base items; the enabled databases are searched by full id (databaseID << 16 | id16).
using System.Collections.Generic;
using UnityEngine;

public class InvDatabase : MonoBehaviour
{
	static List<InvDatabase> mList = new List<InvDatabase>();

	public int databaseID = 0;
	public List<InvBaseItem> items = new List<InvBaseItem>();

	/// <summary>The enabled databases.</summary>
	static public InvDatabase[] list
	{
		get { return mList.FindAll(db => db != null).ToArray(); }
	}

	void OnEnable () { mList.Add(this); }

	void OnDisable () { mList.Remove(this); }

	static public InvBaseItem FindByID (int id32)
	{
		int dbID = id32 >> 16;
		int id16 = id32 & 0xFFFF;
		foreach (InvDatabase db in list)
		{
			if (db.databaseID != dbID) continue;
			foreach (InvBaseItem item in db.items)
			{
				if (item != null && item.id16 == id16) return item;
			}
		}
		return null;
	}
}
