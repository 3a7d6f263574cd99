using UnityEngine;

/// <summary>
/// Egos
/// </summary>
/// <description>
/// The base object of game unit which must inherit it
/// </description>
public class EgoObject : BaseObject {
    
	public Renderer targetRenderer;
	/// <summary>
    /// 是否已标记状态还原属性
    /// </summary>
    /// <value><c>true</c> if is marked; otherwise, <c>false</c>.</value>
    protected bool isMarked;
	private bool isVisbile;

    protected override void OnAwake() {
        base.OnAwake();
        Renderer render = GetComponent<Renderer>();//以早它自身上检测
        if( render == null ) {
			render = targetRenderer ? targetRenderer : GetComponentInChildren<Renderer>();//若在自身上找不到，则去子级里(只找一个，可找其它渲染器类）寻找。
			if (render != null) {
				RenderEvent evt = render.GetComponent<RenderEvent>();
				if (evt == null)
					evt = render.gameObject.AddComponent<RenderEvent>();
				evt.On_BecameVisible += OnBecameVisible;
				evt.On_BecameInvisible += OnBecameInvisible;
			}
        }
    }

    /// <summary>
    /// 保存游戏了后执行此方法
    /// </summary>
    public void CheckPointSaved() {
        if( isMarked == false ) {
            return;
        }
        isMarked = false;
        OnCheckPointSaved();
    }

    /// <summary>
    /// 使用镜头后执行此方式，设置游戏这物品应有的属性
    /// </summary>
    /// <returns>The point marked.</returns>
    public void CheckPointMarked() {
        if( isMarked ) {
            return;
        }
        CheckPointManager.getInstance.Add( this );
        isMarked = true;
        OnCheckPointMarked();
    }

    /// <summary>
    /// 重置当前状态到将被CheckMark之前的状态
    /// </summary>
    public void CheckPointReset() {
        if( isMarked == false ) {
            return;
        }
        isMarked = false;
        OnCheckPointReset();
    }

	protected void OnBecameVisible() {
		isVisbile = true;
		BecameVisible();
	}

	protected void OnBecameInvisible() {
		isVisbile = false;
		BecameInvisible();
	}

	protected virtual void BecameVisible() {
	}

	protected virtual void BecameInvisible() {
	}

    /// <summary>
    /// checkpoint曾执行此方法
    /// </summary>
    protected virtual void OnCheckPointMarked() {
    }
    
    /// <summary>
    /// checkpoint重置时执行此方法
    /// </summary>
    protected virtual void OnCheckPointReset() {
    }
    
    /// <summary>
    /// checkpoint保存时执行此方法
    /// </summary>
    protected virtual void OnCheckPointSaved() {
    }
    
    /// <summary>
    /// Destroies me.
    /// </summary>
    protected virtual void DestroyMe() {
        Destroy( gameObject );
    }

	public bool IsVisbile {
		set { this.isVisbile = value; }
		get { return isVisbile; }
	}
}
