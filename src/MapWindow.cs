/*
 * Map window that places the boy marker on the current level's point. The point name is looked up
 * as a child of the modern map first, then the ancient one, and the matching map UI is shown. If
 * neither has it, the ancient UI shows and the marker is hidden.
 */
using UnityEngine;

public class MapWindow : EgoWindow
{
    public Transform boy;

    public Transform modernParent;
    public Transform ancientParent;

    public Transform modernUI;
    public Transform ancientUI;

    protected override void OnShowIng(params object[] arg)
    {
        base.OnShowIng(arg);

        string level = LevelControl.CurrentLevel;
        string point = Config.ExchangeLevelPoint(level);
        Debug.Log("Point:" + point);

        Transform anchor = GetAnchor(modernParent, point);
        if (anchor != null)
        {
            ShowUI(true);
        }
        else
        {
            anchor = GetAnchor(ancientParent, point);
            ShowUI(false);
        }

        if (anchor != null)
        {
            boy.gameObject.SetActive(true);
            // Copies the anchor's local position, so the boy ends up at the anchor's spot only if
            // both share the same parent space.
            boy.localPosition = anchor.localPosition;
        }
        else
        {
            boy.gameObject.SetActive(false);
        }
    }

    protected override void OnClosing()
    {
        base.OnClosing();

        AudioSystem.PlayAudioWith(AudioId.MapWindowClose);
    }

    private void ShowUI(bool isModern)
    {
        modernUI.gameObject.SetActive(isModern);
        ancientUI.gameObject.SetActive(!isModern);
    }

    private Transform GetAnchor(Transform parent,string point)
    {
        // Transform.Find matches a child by name or by a path relative to parent and returns null
        // when none exists.
        return parent.Find(point);
    }
}
