/*
 * Shows short notices one at a time. Static Show calls build an entry and queue it on the single
 * live board, and the board opens for the oldest entry only when it is not already open. Each
 * notice closes itself after 1.5 seconds, and closing pulls the next entry, so notices appear in
 * the order they were sent.
 */
using UnityEngine;
using System.Collections.Generic;

public class MessageBoard : EgoScreen {
    public SceneLabel descLabel;
    public UITexture bg;
    public Texture2D[] bgTexts;

    static MessageBoard instance;

    List<MessageInfo> threadList = new List<MessageInfo>();

    protected override void OnAwake () {
        base.OnAwake();

        // Show calls made before this runs, or with no board present, drop their message.
        instance = this;
        target.gameObject.SetActive(false);
    }

    public static void Show(string msg) {
        Show(msg, MessageType.normal);
    }

    public static void Show(DialogId dialogId) {
        Show(dialogId, MessageType.normal);
    }

    public static void Show(DialogId dialogId, MessageType msgType) {
        Show(ConfigManager.GetDialogText(dialogId), msgType);
    }

    public static void Show(string msg, MessageType msgType) {
        if (instance == null) {
            return;
        }

        MessageInfo info = new MessageInfo();
        info.msg = msg;
        info.msgType = msgType;

        instance.ShowMsg(info);
    }

    public void ShowMsg(MessageInfo info) {
        threadList.Add(info);

        CheckNext();
    }

    protected override void OnShowed() {
        base.OnShowed();

        // Cancelling first keeps only one pending close timer.
        CancelInvoke("CloseScreen");
        Invoke("CloseScreen", 1.5f);
    }

    protected override void OnClosed() {
        base.OnClosed();

        CheckNext();
    }

    void CheckNext() {
        // While a notice is open, new entries wait here; OnClosed calls back to show them.
        if (IsOpened) {
            return;
        }

        if (threadList.Count > 0) {
            ShowBy(threadList[0]);
            threadList.RemoveAt(0);
        }
    }

    void ShowBy(MessageInfo info) {
        // bgTexts needs at least two textures: index 1 for errors, index 0 for everything else.
        bg.mainTexture = (info.msgType == MessageType.error) ? bgTexts[1] : bgTexts[0];
        bg.MakePixelPerfect();

        descLabel.ChangeText(info.msg);

        ShowScreen();
    }

    public enum MessageType {
        normal,
        error
    }

    public struct MessageInfo {
        public string msg;
        public MessageType msgType;
    }
}
