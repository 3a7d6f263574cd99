/*
 * Draws a circle outline of the given radius, centred on the origin at z 0, as a chain of straight
 * segments through the DrawLine component, optionally once at start.
 */
using UnityEngine;

public class EgoCircle : BaseObject
{
    public DrawLine drawLine;
    public Color color = Color.white;
    public bool drawAtStart = true;
    [Header("属性")]
    public float radius = 1f;
    [Tooltip("值越低圆环越平滑")]
    public float theta = .1f;

    protected override void OnStart()
    {
        base.OnStart();
        if (drawAtStart)
        {
            ReDraw();
        }
    }

    public void ReDraw()
    {
        // Clears the earlier lines, so redrawing after changing radius, theta or color replaces
        // the old circle.
        drawLine.Clean();
        Vector3 lastPos = Vector3.zero;
        Vector3 newPos;
        Vector3 firstPos = Vector3.zero;
        // Angles step by theta from 0 while they stay below 2π. With theta 0.1 that gives 63
        // points and 62 segments, and the closing segment makes 63.
        for (float i = 0; i < 2 * Mathf.PI; i += theta)
        {
            float x = radius * Mathf.Cos(i);
            float y = radius * Mathf.Sin(i);
            newPos = new Vector3(x, y, 0);

            if (i == 0)
            {
                firstPos = newPos;
            }
            else
            {
                DrawLine(lastPos, newPos);
            }

            lastPos = newPos;
        }
        DrawLine(firstPos, lastPos);
    }

    private void DrawLine(Vector3 fromPos, Vector3 toPos)
    {
        var d = new DrawLineVO();
        d.from = fromPos;
        d.to = toPos;
        d.color = this.color;
        drawLine.DrawLineBy(d);
    }
}
