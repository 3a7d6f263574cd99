/*
 * Shows a confirm-or-cancel alert for a DialogId. The static Show overloads all reach the
 * four-argument form, which opens the Alert screen with its arguments in a fixed order. OnShowIng
 * reads them back in that same order. The two button handlers run the matching callback, and close
 * runs from OnClosing.
 */
using UnityEngine;


/// ok or cancle
public class AlertWindow : EgoWindow {
    public SceneLabel descLabel;
    /// <summary>
    /// Set anew on each showing by OnShowIng and not saved with the object.
    /// </summary>
    [System.NonSerialized]
    public DialogId desc;

    [System.NonSerialized]
    public System.Action confirm;
    [System.NonSerialized]
    public System.Action cancle;
    [System.NonSerialized]
    public System.Action close;


    public static void Show(DialogId desc, System.Action confirm) {
        Show(desc, confirm, null);
    }

    public static void Show(DialogId desc, System.Action confirm, System.Action cancle) {
        Show(desc, confirm, cancle, null);
    }

    public static void Show(DialogId desc, System.Action confirm, System.Action cancle, System.Action close) {
        // Before EgoManager reports Inited the call does nothing, and no callback will ever run.
        if (!EgoManager.Inited) {
            return;
        }
        // Argument order desc, confirm, cancle, close must match the indices 0 to 3 that OnShowIng
        // reads.
        GUIControl.OpenWindow(ScreenName.Alert, false, desc, confirm, cancle, close);
    }


    protected override void OnShowIng(params object[] arg) {
        base.OnShowIng(arg);
        desc = (DialogId)arg[0];
        confirm = arg[1] as System.Action;
        cancle = arg[2] as System.Action;
        close = arg[3] as System.Action;
        descLabel.ChangeDialog(desc);
    }


    public void ConfirmHandle() {
        CloseScreen();
        if (confirm != null) {
            confirm();
        }
    }
    public void CancleHandle() {
        CloseScreen();
        if (cancle != null) {
            cancle();
        }
    }

    protected override void OnClosing() {
        base.OnClosing();
        if (close != null) {
            close();
        }
    }
}
