/*
 * Samples a cubic curve into a dense array of points. The constructor records the control points'
 * bounding box, estimates the curve length from a few short chords, and steps the curve parameter
 * so that samples fall about half a length unit apart. Get maps t to the nearest stored sample.
 */
using System.Collections.Generic;
using UnityEngine;

public class BezierPoint {

    public Vector2 main;
    public Vector2 control1;
    public Vector2 control2;

    public BezierCurve curve1;
    public BezierCurve curve2;

    public BezierPoint(Vector2 m, Vector2 l, Vector2 r){
        main = m;
        control1 = l;
        control2 = r;
    }
}

public class BezierCurve {

    public Vector2[] points;
    public float aproxLength;
    public Rect rect;

    public BezierCurve(Vector2 main, Vector2 control1, Vector2 control2, Vector2 end){
        Init(main, control1, control2, end);
    }

    public Vector2 Get(float t){
        // t must lie in 0..1; with 11 points, t = 0.33 gives Round(3.3) = 3.
        int index = (int)Mathf.Round(t * (points.Length - 1));
        return points[index];
    }

 
    void Init(Vector2 p0, Vector2 p1, Vector2 p2, Vector2 p3){
        Vector2 min = new Vector2(Mathf.Infinity, Mathf.Infinity);
        Vector2 max = new Vector2(-Mathf.Infinity, -Mathf.Infinity);

        min.x = Mathf.Min(min.x, p0.x);
        min.x = Mathf.Min(min.x, p1.x);
        min.x = Mathf.Min(min.x, p2.x);
        min.x = Mathf.Min(min.x, p3.x);
        min.y = Mathf.Min(min.y, p0.y);
        min.y = Mathf.Min(min.y, p1.y);
        min.y = Mathf.Min(min.y, p2.y);
        min.y = Mathf.Min(min.y, p3.y);

        max.x = Mathf.Max(max.x, p0.x);
        max.x = Mathf.Max(max.x, p1.x);
        max.x = Mathf.Max(max.x, p2.x);
        max.x = Mathf.Max(max.x, p3.x);
        max.y = Mathf.Max(max.y, p0.y);
        max.y = Mathf.Max(max.y, p1.y);
        max.y = Mathf.Max(max.y, p2.y);
        max.y = Mathf.Max(max.y, p3.y);
        
        // A cubic curve stays inside the hull of its four control points, so this box contains the
        // whole curve.
        rect = new Rect(min.x, min.y, max.x - min.x, max.y - min.y);
        
        List<Vector2> pointList = new List<Vector2>();

        Vector2 cp0 = Mathfx.CubicBezier(0.0f, p0, p1, p2, p3);
        Vector2 cp1 = Mathfx.CubicBezier(0.05f, p0, p1, p2, p3);
        Vector2 cp2 = Mathfx.CubicBezier(0.1f, p0, p1, p2, p3);
        Vector2 cp3 = Mathfx.CubicBezier(0.15f, p0, p1, p2, p3);
        
        Vector2 cp4 = Mathfx.CubicBezier(0.5f, p0, p1, p2, p3);
        Vector2 cp5 = Mathfx.CubicBezier(0.55f, p0, p1, p2, p3);
        Vector2 cp6 = Mathfx.CubicBezier(0.6f, p0, p1, p2, p3);




        // Five chords, each spanning 0.05 of the parameter, cover 0.25 in all, so multiplying by 4
        // below scales the estimate to the full range.
        aproxLength = Vector2.Distance(cp0, cp1) + Vector2.Distance(cp1, cp2) + Vector2.Distance(cp2, cp3)+Vector2.Distance(cp4, cp5)+Vector2.Distance(cp5, cp6);
        Debug.Log(Vector2.Distance(cp0, cp1)+"     "+ Vector2.Distance(cp2, cp3) +"   "+ Vector2.Distance(cp5, cp6) );
        aproxLength *=  4f;
        
        // An estimate of 100 gives a step of 0.005 and about 200 samples; the loop stops below 1,
        // so the end point at t = 1 may be missing. An estimate of 0 makes the step infinite, and
        // only the start point is stored.
        float additDistance = 0.5f /  aproxLength ;
        float s = 0;

        while(s < 1f){
            pointList.Add( Mathfx.CubicBezier(s, p0, p1, p2, p3));
            s += additDistance;
        }

        points = pointList.ToArray();
    }
}
