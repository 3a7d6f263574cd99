/*
 * Keeps other objects shown exactly while this one is: enabling shows the bound objects and
 * disabling hides them. SetBindActive sets them directly, for a screen that is hidden before it
 * was ever enabled.
 */
using UnityEngine;

public class BindActiveObjects : BaseObject
{
	public GameObject[] bindObjects;

	protected override void OnEnable()
	{
		base.OnEnable();
		SetBindActive(true);
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		SetBindActive(false);
	}

	public void SetBindActive(bool active)
	{
		foreach (GameObject obj in bindObjects)
		{
			obj.SetActive(active);
		}
	}
}
