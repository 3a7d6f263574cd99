/*
 * A trigger checkpoint: when a collider with targetTag enters, the shared CheckPointManager
 * notifies every registered EgoObject and raises a static event. Objects register through
 * EgoObject.CheckPointMarked. Each Saved or Reset call empties the list, so an object must mark
 * itself again to be saved or reset later.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 房间存档点类
/// </summary>
public class CheckPoint : BaseObject {
    /// <summary>
    /// 玩家复活坐标
    /// </summary>
    public Transform revivePosition;

    public string targetTag;

    private bool isIn;

    private void OnTriggerEnter2D( Collider2D coll ) {
        // isIn blocks repeat saves until a matching collider leaves or the IsIn setter clears it.
        if( isIn ) {
            return;
        }
        if( CheckTag( coll.tag ) ) {
            isIn = true;
            // The manager runs before the virtual Saved hook.
            CheckPointManager.getInstance.Saved( this );
            Saved();
        }
    }

    private void OnTriggerExit2D( Collider2D coll ) {
        if( !isIn ) {
            return;
        }
        if( CheckTag( coll.tag ) ) {
            isIn = false;
        }
    }

    private bool CheckTag( string tag ) {
        // A null targetTag never matches.
        return tag.Equals( targetTag );
    }

    protected virtual void Saved() {
    }

    public Vector3 RevivePosition {
        get {
            return revivePosition.position;
        }
    }

    public bool IsIn {
        set {
            this.isIn = value;
        }
    }
}

/// <summary>
/// Egos
/// </summary>
/// <description>
/// send message for objects who are related to a checkpoint when saved、reset its data.
/// </description>
public class CheckPointManager {
    private static CheckPointManager instance;
    public delegate void CheckPointHandle( CheckPoint point );
    public static event CheckPointHandle On_CheckPointSaved;
    public static event CheckPointHandle On_CheckPointReset;
    private CheckPoint currentCheck;

    private List<EgoObject> objectList = new List<EgoObject>();
	

    public void Add( EgoObject obj ) {
        objectList.Add( obj );
    }

    public void Saved( CheckPoint point ) {
        currentCheck = point;
        EgoObject[] objects = objectList.ToArray();
        // Clearing before the callbacks means any object that marks itself again during them lands
        // in the fresh list.
        Clear();
        for( int i = 0, imax = objects.Length; i < imax; i++ ) {
            var obj = objects[i];
            obj.CheckPointSaved();
        }
        if( On_CheckPointSaved != null ) {
            On_CheckPointSaved( currentCheck );
        }
    }

    public void Reset() {
        var objects = objectList.ToArray();
        Clear();
        for( int i = 0, imax = objects.Length; i < imax; i++ ) {
            var obj = objects[i];
            // Skips entries whose Unity object was destroyed after it was marked.
            if( obj == null ) {
                continue;
            }
            obj.CheckPointReset();
        }
        if( On_CheckPointReset != null ) {
            // currentCheck is null if no save has happened since the manager was created.
            On_CheckPointReset( currentCheck );
        }
    }

    public void Clear() {
        objectList.Clear();
    }

    public static CheckPointManager getInstance {
        get {
            if( instance == null ) {
                instance = new CheckPointManager();
            }
            return instance;
        }
    }

}
