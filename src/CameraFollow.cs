/*
 * Eases this object toward a target on each physics step. UpdateWalkZone turns a 2D collider's
 * bounds into a clamp rectangle and enables the component, or clears the rectangle and disables
 * the component when given null. Release also drops the target. FixedUpdate moves scrollPos only
 * as far as needed to keep the target's desired point within deadZone. It then lerps x and y
 * toward scrollPos and z toward that point, and clamps the result to the walk zone widened by
 * showArea.
 */
using UnityEngine;

public class CameraFollow : BaseObject {
	public GameObject target;

	public float devWidth = 1920;
	public float tweenSpeed = 5f;
	public Vector3 distanceToTarget = new Vector3(0, 0, -10);
	public bool distanceWithFace = false;
	[Tooltip("在x、y两边多少距离内不跟随镜头")]
	public Vector2 deadZone = new Vector2(2f, 2f);

	public bool followX = true;
	public bool followY = true;
	public bool followZ = true;

	public Camera thisCamera;
	
	public Rect showArea = new Rect(0, 0, 0, 0);
	
	private Vector3 cachePos;
	private Vector2 scrollPos = new Vector2();

	private float cacheDevWidth;

	private Rect zeroRect = new Rect(0, 0, 0, 0);
	private Rect walkZone = new Rect();

	protected override void OnAwake() {
		base.OnAwake();
		// Half of devWidth divided by 100 becomes DevWidth, so the default 1920 gives 9.6.
		cacheDevWidth = devWidth * 0.5f * 0.01f;
		cachePos = transform.position;
		if( thisCamera == null ) {
			thisCamera = GetComponent<Camera>();
		}
	}

	
	 
	public void SetProperty(CamFollowParam param) {
		this.tweenSpeed = param.tweenSpeed;
		this.distanceToTarget = param.distanceToTarget;
		this.distanceWithFace = param.distanceWithFace;
		this.deadZone = param.deadZone;
	}

	public void UpdateWalkZone( Collider2D coll, bool resetPosition ) {
		if( resetPosition ) {
			transform.position = cachePos;
		}
		if( coll == null ) {
			walkZone = zeroRect;
			enabled = false;
			return;
		}
		enabled = true;
		// 根据collider2d面积及坐标得出x,y,w,h;
		Bounds bounds = coll.bounds;
		Vector3 pos = bounds.center - bounds.size * 0.5f;
        walkZone.x = pos.x;
        walkZone.y = pos.y;
		// Widening the zone to at least twice the half-extent keeps the clamp range ordered: a
		// 10-wide zone with DevWidth 9.6 becomes 19.2 wide, so the minimum and maximum x both
		// equal x + 9.6 and the camera is pinned on that axis.
		walkZone.width = Mathf.Max( bounds.size.x, DevWidth * 2 );
		walkZone.height = Mathf.Max( bounds.size.y, DevHeight * 2 );
	}
	


	public void Release( bool resetPosition ) {
		target = null;
		UpdateWalkZone( null, resetPosition );
	}

	private void FixedUpdate() {
		if( target && thisCamera ) {
			Vector3 dist = distanceToTarget;
			if( distanceWithFace ) {
				// A negative x scale mirrors the x offset, so an offset of 3 with scale -1 becomes
				// -3.
				dist.x *= target.transform.localScale.x;
			}
			Vector3 desiredPos = target.transform.position + dist;
			// scrollPos starts at (0,0), so with deadZone.x 2 and a desired x of 3 it is pulled up
			// to 1 and stays there while the target moves within 2 of it.
			float ex = desiredPos.x + deadZone.x;
			if( scrollPos.x > ex ) {
				scrollPos.x = ex;
			}
			ex = desiredPos.x - deadZone.x;
			if( scrollPos.x < ex ) {
				scrollPos.x = ex;
			}
			ex = desiredPos.y + deadZone.y;
			if( scrollPos.y > ex ) {
				scrollPos.y = ex;
			}
			ex = desiredPos.y - deadZone.y;
			if( scrollPos.y < ex ) {
				scrollPos.y = ex;
			}
			
			// Mathf.Lerp clamps t to 1, so a product of 1 or more snaps straight to the goal; 5 ×
			// 0.02 closes 10% of the gap per step.
			float spd = tweenSpeed * Time.deltaTime;
			Vector3 position = transform.position;
			if( followX ) {
				position.x = Mathf.Lerp( position.x, scrollPos.x, spd );
			}
			if( followY ) {
				position.y = Mathf.Lerp( position.y, scrollPos.y, spd );
			}
			if( followZ ) {
				position.z = Mathf.Lerp( position.z, desiredPos.z, spd );
			}

			if( !walkZone.Equals( zeroRect ) ) {
				float mMinX = walkZone.x + DevWidth;
				float mMaxX = walkZone.x + walkZone.width - DevWidth;
				float mMaxY = walkZone.y + walkZone.height - DevHeight;
				float mMinY = walkZone.y + DevHeight;

				mMinX -= showArea.x;
				mMaxX += showArea.width;
				mMaxY += showArea.y;
				mMinY -= showArea.height;

				position.x = Mathf.Clamp( position.x, mMinX, mMaxX );
                position.y = Mathf.Clamp( position.y, mMinY, mMaxY );
			}
			if( false == transform.position.Equals( position ) ) {
				transform.position = position;
			}
		}
	}

	private float DevWidth {
		get {
			return cacheDevWidth;
		}
	}

	private float DevHeight {
		get {
			return thisCamera.orthographicSize;
		}
	}

	

}
