/*
 * Added to a renderer's object so that another component hears when that renderer becomes
 * visible or invisible to a camera: Unity's OnBecameVisible and OnBecameInvisible messages are
 * passed on as events.
 */
using UnityEngine;

public class RenderEvent : MonoBehaviour
{
	public delegate void BecameVisibleHandle();
	public delegate void BecameInvisibleHandle();

	public event BecameVisibleHandle On_BecameVisible;
	public event BecameInvisibleHandle On_BecameInvisible;

	void OnBecameVisible()
	{
		if (On_BecameVisible != null)
		{
			On_BecameVisible();
		}
	}

	void OnBecameInvisible()
	{
		if (On_BecameInvisible != null)
		{
			On_BecameInvisible();
		}
	}
}
