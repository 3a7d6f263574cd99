/*
 * While the notebook is open, the bottom-right, top-right and top-left interface corners are
 * hidden and the painter is told; closing restores them.
 */
using UnityEngine;

public class NotebookWindow : EgoWindow {
    public Painter painter;

    protected override void OnShowIng(params object[] arg) {
        base.OnShowIng(arg);

        Ego.ShowBottomRight(false);
        Ego.ShowTopRight(false);
        Ego.ShowTopLeft(false);

        painter.Showing();
    }

    protected override void OnClosing() {
        base.OnClosing();

        Ego.ShowBottomRight(true);
        Ego.ShowTopRight(true);
        Ego.ShowTopLeft(true);

        painter.Closing();
    }
}
