/*
 * Listens for finger releases and, when the touch misses every NGUI widget and an item is selected
 * in UserData, asks the PropArea under the finger on propAreaLayer to use that item at the
 * matching world position. If nothing takes the item, the selection is cleared, so a tap on empty
 * scene drops the selected item.
 */
using UnityEngine;

public class PropUseArea : BaseObject
{
    public LayerMask propAreaLayer;

    protected override void OnEnable()
    {
        base.OnEnable();
        // Added here and removed in OnDisable, so a disabled object gets no calls from the static
        // event.
        FingerGestures.OnFingerUp += FingerGestures_OnFingerUp;
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        FingerGestures.OnFingerUp -= FingerGestures_OnFingerUp;
    }

    private void FingerGestures_OnFingerUp(int fingerIndex, Vector2 fingerPos, float timeHeldDown)
    {
        CheckUseProp(fingerPos);
    }

    private void CheckUseProp(Vector2 fingerPos)
    {
        // A release over any NGUI widget belongs to the UI, so it neither uses nor clears the
        // selection.
        GameObject hitObj = EgoTool.PickNGUIObject(fingerPos);
        if (hitObj != null)
        {
            return;
        }

        PropId propType = UserData.SelectedProp;
        if (propType == PropId.PROP_NONE)
        {
            return;
        }

        bool useSucc = false;
        var keepObject = GetObjectByScreenPos(fingerPos);
        if(keepObject != null)
        {
            var propArea = keepObject.GetComponent<PropArea>();
            if (propArea != null)
            {
                useSucc = propArea.TryToUseItem(propType, EgoTool.GetWorldPos(fingerPos));
            }
        }

        // Clears when no object was hit, the hit object has no PropArea, or TryToUseItem returns
        // false.
        if (!useSucc)
        {
            UserData.CleanSelectProp();
        }
    }

    public GameObject GetObjectByScreenPos(Vector2 screenPos)
    {
        // Picks with the main camera and the layer set in the inspector.
        return GetObjectByScreenPos(screenPos, Camera.main, propAreaLayer);
    }

    public GameObject GetObjectByScreenPos(Vector2 screenPos, Camera camera,LayerMask layer)
    {
        return EgoTool.PickObject2D(screenPos, camera, layer);
    }
}
