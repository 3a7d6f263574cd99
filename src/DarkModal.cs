/*
 * Sizes a dimming sprite a little larger than the camera view whenever it is enabled. Show puts
 * its panel one step below a parent window so it draws behind that window.
 */
using UnityEngine;

public class DarkModal : BaseObject
{
    public UIPanel panel;
    public UISprite darkSp;

    protected override void OnEnable()
    {
        base.OnEnable();

        float orthographicSize = 0f;
        // Uses the first camera size it finds; if none is above zero, the sprite keeps its
        // previous dimensions.
        if (EgoManager.Current != null) orthographicSize = EgoManager.Current.CameraOrthographicSize;
        else if (Camera.main != null) orthographicSize = Camera.main.orthographicSize;
        else if (Camera.current != null) orthographicSize = Camera.current.orthographicSize;
        if (orthographicSize > 0)
        {
            Vector2 size = EgoTool.GetCameraSizeInPixel(orthographicSize);
            // Adds ten pixels on each axis, e.g. 1280 by 720 becomes 1290 by 730.
            UpdateSize(size.x + 10, size.y + 10);
        }
    }

    public void UpdateSize(float width, float height)
    {
        darkSp.width = (int)width;
        darkSp.height = (int)height;

        // Keeps the collider the same size as the sprite, so input is blocked over the whole
        // dimmed area.
        if (darkSp.hasBoxCollider) darkSp.ResizeCollider();
    }

    public void Show(EgoWindow parent)
    {
        if (parent != null)
        {
            panel.sortingLayerName = parent.SortingLayerName;
            panel.sortingOrder = parent.SortingLayerOrder - 1;
            // A null parent leaves the previous sorting and depth in place; activating then runs
            // OnEnable, which resizes the sprite.
            panel.depth = parent.Depth - 1;
        }
        gameObject.SetActive(true);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }
}
