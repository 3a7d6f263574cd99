/*
 * Hides its assigned camera's GameObject as soon as the object wakes.
 */
using UnityEngine;

public class FakieScript : BaseObject
{
    public Camera fakieCamera;

    protected override void OnAwake()
    {
        base.OnAwake();
        fakieCamera.gameObject.SetActive(false);
    }
}
