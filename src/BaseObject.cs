/*
 * Base of the project's behaviours. Unity's Awake runs OnReadyAwake and then OnAwake; Start runs
 * OnStart and then marks the object as started, so a later OnEnable can tell a re-enable from the
 * first one. OnEnable, OnDisable and OnDestroy are the Unity messages themselves, made virtual for
 * subclasses to extend. DrawGizmosHandle is the hook for subclasses' editor gizmos.
 */
using UnityEngine;

public class BaseObject : MonoBehaviour
{
	protected bool isStarted = false;

	void Awake()
	{
		OnReadyAwake();
		OnAwake();
	}

	void Start()
	{
		OnStart();
		isStarted = true;
	}

	protected virtual void OnReadyAwake()
	{
	}

	protected virtual void OnAwake()
	{
	}

	protected virtual void OnStart()
	{
	}

	protected virtual void OnEnable()
	{
	}

	protected virtual void OnDisable()
	{
	}

	protected virtual void OnDestroy()
	{
	}

	protected virtual void DrawGizmosHandle()
	{
	}
}
