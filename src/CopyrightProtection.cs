/*
 * Draws on-screen labels and, for an expired build, hides the interface by deactivating the object
 * named UI Root at start. Start works out validity once in play mode, and OnGUI reads it every
 * frame. forceExpire overrides the date check on every platform.
 */
using UnityEngine;
using System;

[ExecuteInEditMode]
public class CopyrightProtection : MonoBehaviour
{
    [Tooltip("版权保护模式")]
    public bool protectionMode = false;

    [Tooltip("是否强制过期")]
    public bool forceExpire = false;

    [Tooltip("过期天数")]
    public float expiredDay = 30;

    public Color copyrightColor = Color.red;
    public string copyright = "Copyright©prinebex(Beta version)";
    public string expireDesc = "Beta版本已过期~";

    [SerializeField]
    string buildTime = string.Empty;

    bool isValid = true;

    void Start()
    {
        if (Application.isPlaying)
        {
            // In edit mode isValid stays true, so there only forceExpire makes the expired label
            // appear.
            isValid = CheckVaild();
            if (!IsValid)
            {
                var uiRoot = GameObject.Find("UI Root");
                if (uiRoot != null) uiRoot.SetActive(false);
            }
        }
    }


    void OnGUI()
    {
        GUILayout.BeginArea(new Rect(5, 5, 1920, 1080));
        {
            if (protectionMode)
            {
                GUI.color = copyrightColor;
                GUILayout.Label(copyright);
            }
            if (!IsValid)
            {
                GUI.color = Color.red;
                GUILayout.Label(expireDesc);
            }
        }
        GUILayout.EndArea();
    }

    bool CheckVaild()
    {
        bool isProtect = false;
        // Only Android and Windows player builds check the date; every other platform, the editor
        // included, counts as valid.
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
            case RuntimePlatform.WindowsPlayer:
                isProtect = protectionMode;
                break;
        }
        if (isProtect)
        {
            DateTime packageDate = DateTime.Parse(buildTime);
            // Example: with expiredDay 30, a buildTime ten days back gives 10 and stays valid,
            // while 30.0 days or more returns false.
            double dayDiff = (DateTime.Now - packageDate).TotalDays;
            if (dayDiff >= expiredDay)
                return false;
            else return true;
        }
        return true;
    }

    bool IsValid { get { return isValid && !forceExpire; } }
}
