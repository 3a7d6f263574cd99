/*
 * Shows localized dialog text on either an NGUI UILabel or a TextMesh, preferring the UILabel when
 * both are set. The text is refreshed on start, on each enable and whenever ConfigManager raises
 * On_LanguageChanged, while dialogId is not none.
 */
using UnityEngine;

public class SceneLabel : BaseObject 
{
    public DialogId dialogId;

    public UILabel label;
    public TextMesh text3d;

    protected override void OnStart()
    {
        base.OnStart();
        UpdateLanguage();
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        ConfigManager.On_LanguageChanged += OnLanguageChanged;
        UpdateLanguage();
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        ConfigManager.On_LanguageChanged -= OnLanguageChanged;
    }

    void OnLanguageChanged()
    {
        UpdateLanguage();
    }

    void UpdateLanguage()
    {
        // A none id leaves text that was set directly through ChangeText or the string overload
        // untouched on a language change.
        if (dialogId.Equals(DialogId.none))
        {
            return;
        }
        ChangeText(ConfigManager.GetDialogText(dialogId));
    }

    public void ChangeDialog(DialogId id)
    {
        dialogId = id;
        UpdateLanguage();
    }

    /// <summary>
    /// Looks the key up once and leaves dialogId as it is, so a later language change re-applies
    /// the stored dialogId, not this key.
    /// </summary>
    public void ChangeDialog(string id)
    {
        ChangeText(ConfigManager.GetDialogText(id));
    }

    public void ChangeText(string text)
    {
        if(label != null)
        {
            ObjectControl.CheckFont(label);
            label.text = text;
        }
        else if (text3d != null)
        {
            ObjectControl.CheckFont(text3d);
            text3d.text = text;
        }
    }

    /// <summary>
    /// Reads from the same component ChangeText writes to, UILabel first.
    /// </summary>
    public string CurrentText
    {
        get
        {
            if (label != null)
            {
                return label.text;
            }
            if (text3d != null)
            {
                return text3d.text;
            }
            return "";
        }
    }
}
