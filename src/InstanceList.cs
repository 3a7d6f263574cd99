using UnityEngine;

/// <summary>
/// InstanceList
/// 一个静态列表
/// 属性：
/// 1、数量hCount，vCount，次序从左到右，由上而下
/// 2、每一个的大小
/// 3、间距
/// 4、自动排列
/// 功能
/// 可通过x、y直接获取实例化的gameobject
/// X从左到右，Y从上而下
/// </summary>
[ExecuteInEditMode]
public class InstanceList : BaseObject
{
	public delegate void CreateCompleteHandle();

	public event CreateCompleteHandle On_CreateCompleteHandle;

	/// <summary>
	/// prefab
	/// </summary>
	public GameObject prefab;
	
	/// <summary>
	/// instances
	/// </summary>
	protected GameObject[,] instances;
	
	/// <summary>
	/// hCount
	/// </summary>
	public int hCount = 1;
	
	/// <summary>
	/// vCount
	/// </summary>
	public int vCount = 1;
	
	/// <summary>
	/// UpdateNow
	/// </summary>
	public bool UpdateNow;
	
	/// <summary>
	/// Size
	/// </summary>
	[Header("Size")]
	public Vector2 size = new Vector2 (1, 1);
	
	[Header("Space")]
	/// <summary>
	/// Space
	/// </summary>
	public Vector2 space = new Vector2 (0.1f, 0.1f);

	public bool autoCreate = true;

	protected override void OnStart ()
	{
		base.OnStart ();

		if (autoCreate) {

			ReCreat ();

		}
	}
	
	void Update ()
	{
		if (UpdateNow) {

			UpdateNow = false;
			
			ReCreat ();
		}
	}
	
	/// <summary>
	/// Starts the grid.
	/// </summary>
	public void ReCreat ()
	{
		ReadyCreat ();

		EgoTool.CleanChildren (transform);
		
		instances = new GameObject[hCount, vCount];
		
		for (int y = 0; y < vCount; y++) {

			for (int x = 0; x < hCount; x++) {
				
				OnCreat(x, y);
				
			}
		}

		CreatComplete ();

		if (On_CreateCompleteHandle != null) {
			
			On_CreateCompleteHandle();
			
		}

	}
	
	/// <summary>
	/// OnCreat
	/// </summary>
	protected virtual void OnCreat (int x, int y)
	{
		if (prefab != null) {
			
			GameObject go = EgoTool.Instance (prefab, transform);
			
			go.name = x + "_" + y;
			
			SetLocalPosition (x, y, go.transform);

			SetGameObject (go, x, y);

			IsCreated (go, x, y);
		}
	}

	protected virtual void ReadyCreat ()
	{
		
	}
	
	protected virtual void CreatComplete ()
	{
		
	}

	/// <summary>
	/// IsCreatedComplete
	/// </summary>
	protected virtual void IsCreated (GameObject obj, int x, int y)
	{
		
	}
	
	/// <summary>
	/// Set the position to target.
	/// </summary>
	public void SetLocalPosition (EgoPoint2 index, Transform target)
	{
		SetLocalPosition (index.IntX, index.IntY, target);
	}
	
	/// <summary>
	/// Set the position to target.
	/// </summary>
	public void SetLocalPosition (int x, int y, Transform target)
	{
		Vector3 pos = GetLocalPosition (x, y);
		
		target.localPosition = pos;
	}
	
	/// <summary>
	/// Gets the position.
	/// </summary>
	/// <returns>
	/// position is 2D coordinate.
	/// </returns>
	/// <param name='x'>
	/// The x coordinate.
	/// </param>
	/// <param name='y'>
	/// The y coordinate.
	/// </param>
	public Vector3 GetLocalPosition (EgoPoint2 index)
	{
		return GetLocalPosition (index, true);
	}

	/// <summary>
	/// Gets the position.
	/// </summary>
	/// <returns>
	/// position is 2D coordinate.
	/// </returns>
	/// <param name='x'>
	/// The x coordinate.
	/// </param>
	/// <param name='y'>
	/// The y coordinate.
	/// </param>
	public Vector3 GetLocalPosition (EgoPoint2 index, bool fixOutSide)
	{
		return GetLocalPosition ((int)index.x, (int)index.y, fixOutSide);
	}
	
	/// <summary>
	/// Gets the position.
	/// </summary>
	/// <returns>
	/// position is 2D coordinate.
	/// </returns>
	/// <param name='x'>
	/// The x coordinate.
	/// </param>
	/// <param name='y'>
	/// The y coordinate.
	/// </param>
	public Vector3 GetLocalPosition (int x, int y)
	{
		return GetLocalPosition (x, y, true);
	}

	public Vector3 GetLocalPosition (int x, int y, bool fixOutSide)
	{
		if (fixOutSide) {
			
			x = Mathf.Clamp (x, 0, hCount - 1);
			
			y = Mathf.Clamp (y, 0, vCount - 1);
			
		}

		Vector2 pos = new Vector3 (x * (size.x + space.x), -y * (size.y + space.y));
		
		return (Vector3)pos;
	}
	
	/// <summary>
	/// Gets the position.
	/// </summary>
	/// <returns>
	/// position is world coordinate.
	/// </returns>
	/// <param name='x'>
	/// The x coordinate.
	/// </param>
	/// <param name='y'>
	/// The y coordinate.
	/// </param>
	public Vector3 GetPosition (EgoPoint2 index)
	{
		return GetPosition (index, true);
	}

	public Vector3 GetPosition (EgoPoint2 index, bool fixOutSide)
	{
		return GetPosition ((int)index.x, (int)index.y, fixOutSide);
	}
	
	public Vector3 GetPosition (int x, int y)
	{
		return GetPosition (x, y, true);

	}

	public Vector3 GetPosition (int x, int y, bool fixOutSide)
	{
		Vector3 pos = GetLocalPosition (x, y, fixOutSide);
		
		pos.x += transform.position.x;
		
		pos.y += transform.position.y;
		
		return pos;
	}

	/// <summary>
	/// 以当前index为基准，返回dir方向的index
	/// </summary>
	public EgoPoint2 GetPointByDirection (EgoPoint2 current ,EgoDirection dir)
	{
		EgoPoint2 p = new EgoPoint2 ();

		EgoPoint2 tarPoint = current;

		switch (dir) {

			case EgoDirection.left:
				p = GetLeft (tarPoint);
				break;

			case EgoDirection.right:
				p = GetRight (tarPoint);
				break;

			case EgoDirection.up:
				p = GetUp (tarPoint);
				break;

			case EgoDirection.down:
				p = GetDown (tarPoint);
				break;
		}

		return p;
	}
	
	public EgoPoint2 GetLeft (EgoPoint2 index)
	{
		return GetLeft ((int)index.x, (int)index.y);
	}
	
	public EgoPoint2 GetRight (EgoPoint2 index)
	{
		return GetRight ((int)index.x, (int)index.y);
	}
	
	public EgoPoint2 GetUp (EgoPoint2 index)
	{
		return GetUp ((int)index.x, (int)index.y);
	}
	
	public EgoPoint2 GetDown (EgoPoint2 index)
	{
		return GetDown ((int)index.x, (int)index.y);
	}
	
	public EgoPoint2 GetLeftMost (EgoPoint2 index)
	{
		return GetLeftMost ((int)index.y);
	}
	
	public EgoPoint2 GetRightMost (EgoPoint2 index)
	{
		return GetRightMost ((int)index.y);
	}

	public EgoPoint2 GetUpMost (EgoPoint2 index)
	{
		return GetUpMost ((int)index.x);
	}

	public EgoPoint2 GetDownMost (EgoPoint2 index)
	{
		return GetDownMost ((int)index.x);
	}

	public EgoPoint2 GetLeft (int x, int y)
	{
		return new EgoPoint2 (x - 1, y);
	}
	
	public EgoPoint2 GetRight (int x, int y)
	{
		return new EgoPoint2 (x + 1, y);
	}
	
	public EgoPoint2 GetUp (int x, int y)
	{
		return new EgoPoint2 (x, y - 1);
	}
	
	public EgoPoint2 GetDown (int x, int y)
	{
		return new EgoPoint2 (x, y + 1);
	}
	
	public EgoPoint2 GetLeftMost (int y)
	{
		return new EgoPoint2 (0, y);
	}
	
	public EgoPoint2 GetRightMost (int y)
	{
		return new EgoPoint2 (hCount - 1, y);
	}
	
	public EgoPoint2 GetUpMost (int x)
	{
		return new EgoPoint2 (x, 0);
	}
	
	public EgoPoint2 GetDownMost (int x)
	{
		return new EgoPoint2 (x, vCount - 1);
	}
	
	/// <summary>
	/// Gets the index by position.
	/// </summary>
	/// <returns>
	/// Position is world coordinate.
	/// </returns>
	/// <param name='pos'>
	/// World coordinate pos.
	/// </param>
	public EgoPoint2 GetIndexByPosition (Vector3 pos)
	{
		return GetIndexByPosition (pos, true);
	}

	public EgoPoint2 GetIndexByPosition (Vector3 pos, bool fixIndex)
	{
		float x = (pos.x - transform.position.x) / (size.x + space.x);
		
		float y = -(pos.y - transform.position.y) / (size.y + space.y);
		
		int xx = x >= 0 ? (int)x : (int)Mathf.Floor (x);

		int yy = y >= 0 ? (int)y : (int)Mathf.Floor (y);
		
		if (fixIndex) {
			
			xx = Mathf.Clamp (xx, 0, hCount - 1);
			
			yy = Mathf.Clamp (yy, 0, vCount - 1);
			
		}

		return new EgoPoint2 (xx, yy);
	}

	public bool CheckOutSide (EgoPoint2 index)
	{
		return CheckOutSide ((int)index.x, (int)index.y);
	}

	public bool CheckOutSide (int x, int y)
	{
		if (x > hCount - 1 || x < 0) {

			return true;

		} 

		if (y > vCount - 1 || y < 0) {
			
			return true;
			
		}

		return false;
	}
	
	public GameObject GetGameObject (EgoPoint2 index)
	{
		return GetGameObject ((int)index.x, (int)index.y);
	}

	/// <summary>
	/// Gets the game object.
	/// </summary>
	public GameObject GetGameObject (int x, int y)
	{
		if (CheckOutSide (x, y)) {

			return null;

		}

		return instances != null ? instances [x, y] : null;
	}
	
	/// <summary>
	/// Sets the game object.
	/// </summary>
	public void SetGameObject (GameObject obj, EgoPoint2 index)
	{
		SetGameObject (obj, (int)index.x, (int)index.y);
	}
	
	/// <summary>
	/// Sets the game object.
	/// </summary>
	public virtual void SetGameObject (GameObject obj, int x, int y)
	{
		instances [x, y] = obj;
	}
}
