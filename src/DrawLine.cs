/*
 * Draws straight line segments using a pool of LineRenderer children under parent. OnAwake
 * collects the existing children that carry a LineRenderer. DrawLineBy reuses the first inactive
 * renderer or instantiates lineInstance under parent, then applies sorting, width, colour and the
 * segment ends. During play, Clean deactivates pooled lines so later draws reuse them; in the
 * editor it removes the children instead.
 */
using UnityEngine;
using System.Collections.Generic;

public class DrawLine : BaseObject {
    public GameObject lineInstance;
    public Transform parent;
    public Material material;
    
    public bool useWorldSpace = false;
    [SortingLayer]
    public string sortLayerName;
    public int sortOrder = 0;

    public float thick = 0.1f;

    private List<LineRenderer> cacheLines = new List<LineRenderer>();

    protected override void OnAwake() {
        base.OnAwake();
        // parent must be assigned before Awake, or this loop throws.
        for( int i = 0; i < parent.childCount; i++ ) {
            Transform tf = parent.GetChild( i );
            LineRenderer line = tf.GetComponent<LineRenderer>();
            if( line != null ) {
                cacheLines.Add( line );
            }
        }
    }

    public void DrawByPoints( DrawLineVO[] points ) {
        for( int i = 0, imax = points.Length; i < imax; i++ ) {
            DrawLineVO vo = points[i];
            DrawLineBy( vo );
        }
    }

    public void DrawByPoints( List<DrawLineVO> points ) {
        for( int i = 0, imax = points.Count; i < imax; i++ ) {
            DrawLineVO vo = points[i];
            DrawLineBy( vo );
        }
    }

    public void DrawLineBy( DrawLineVO vo ) {
        LineRenderer line = GetCacheRender();
        if( line == null ) {
            GameObject lineObj = EgoTool.Instance( lineInstance, parent );
            line = lineObj.GetComponent<LineRenderer>();
            // A prefab without a LineRenderer adds null here; GetCacheRender and Clean skip null
            // entries.
            cacheLines.Add( line );
        } else {
            line.gameObject.SetActive( true );
        }
        if( line != null ) {
            line.useWorldSpace = useWorldSpace;
            // Settings are reapplied on each reuse because the renderer may come from the prefab
            // or from pre-existing children.
            line.sortingLayerName = sortLayerName;
            line.sortingOrder = sortOrder;
            if( material != null ) {
                line.material = material;
            }
            line.SetWidth( thick, thick );
            line.SetColors( vo.color, vo.color );
            // Only indices 0 and 1 are set, so each vo yields one segment.
            line.SetPosition( 0, vo.from );
            line.SetPosition( 1, vo.to );
        }
        
    }

    public void Clean() {
        if( Application.isPlaying == false ) {
            EgoTool.CleanChildren( parent );
        } else {
            foreach( var line in cacheLines ) {
                if( line == null ) {
                    continue;
                }
                line.gameObject.SetActive( false );
            }
        }
    }

    private LineRenderer GetCacheRender() {
        foreach( var line in cacheLines ) {
            if( line == null ) {
                continue;
            }
            // The first inactive renderer is free; active ones are still showing a line.
            if( !line.gameObject.activeSelf ) {
                return line;
            }
        }
        return null;
    }
}
