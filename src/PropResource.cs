/*
 * Represents a collectible scene prop that removes itself once the player owns its prop or once
 * its game, or any game in otherGameIds, is unlocked. With autoManager on, it checks this at Awake
 * and again whenever UserData reports a change to this prop or an unlock of gameId, and it
 * destroys the object. With autoManager off, it only deactivates, so UnCollected can bring it
 * back. Collected marks the prop as taken, swaps in the configured icon, plays the collect sound,
 * can add the prop to UserData, and removes the object after the tween or at once.
 */
using UnityEngine;

public class PropResource : ClickArea {
	public PlayUITweens playTween;
	public SpriteRenderer spRender;
	
	[Header("属性")]
	public PropId propId;
	public GameId gameId;
	public GameId[] otherGameIds;

	/// <summary>
	/// Guards Collected and CheckState so that a prop is handled only once until UnCollected resets
	/// the flag.
	/// </summary>
	private bool isCollected = false;
	private Collider2D coll2D;

	public AudioId collectAudio = AudioId.None;
	public bool autoManager = true;
    public bool changeIconWhenCollect = true;
    
	#region function
	protected override void OnAwake ()
	{
		base.OnAwake ();
		if (autoManager) {
			CheckState ();
		}
	}

	protected override void OnStart ()
	{
		base.OnStart ();
		if (autoManager && gameId.Equals (GameId.GAME_NONE)) {
			Debug.LogError (propId + "未指定游戏ID，可能会导致bug出现。");
		}
	}

	protected override void OnEnable ()
	{
		base.OnEnable ();
		if (autoManager) {
			UserData.On_PropChanged += OnPropChanged;
			UserData.On_UnlockGame += onUnlockGame;
		}
	}

	protected override void OnDisable ()
	{
		base.OnDisable ();
		// Unsubscribes whatever autoManager is now, since PropControl turns it off after OnEnable.
		UserData.On_PropChanged -= OnPropChanged;
		UserData.On_UnlockGame -= onUnlockGame;
	}

	private void onUnlockGame (GameId gid)
	{
		if (gid.Equals (gameId)) {
			CheckState ();
		}
	}

	private void OnPropChanged (PropId pid, int oldCount, int newCount)
	{
		if (pid.Equals (propId)) {
			CheckState ();
		}
	}

	private void CheckState ()
	{
		if (isCollected) {
			return;
		}
		// Owning the prop and having a linked game unlocked both count as already collected, so a
		// prop whose game was unlocked earlier disappears as soon as the scene loads.
		if (UserData.HasProp (propId) || IsGameUnlocked ())
			DestroySelf ();
	}

	private bool IsGameUnlocked ()
	{
		if (UserData.GameIsUnLock (gameId)) {
			return true;
		}
		// otherGameIds must not be null, because the loop reads its Length directly.
		for(int i = 0, imax = otherGameIds.Length; i < imax; i++){
			GameId gid = otherGameIds[i];
			if(UserData.GameIsUnLock(gid)){
				return true;
			}
		}

		return false;
	}

	public void ClickProp ()
	{
		Collected (true);
	}

	[ContextMenu("ChangeIcon")]
	void ChangeIcon(){
		Sprite sp = ConfigManager.GetPropIcon<Sprite>(propId);
		if(sp != null){
			spRender.sprite = sp;
		}
	}

	public void CleanIcon(){
		spRender.sprite = null;
	}
	
	/// <summary>
	/// Passing false for addProp shows the collect effect without changing the player's props.
	/// </summary>
	public void Collected(bool addProp){
		if (isCollected) {
			return;
		}

		isCollected = true;
        if (changeIconWhenCollect) {
            Sprite sp = ConfigManager.GetPropIcon<Sprite>(propId);
            if (sp != null)
                spRender.sprite = sp;
        }
		
		AudioSystem.PlayAudioWith (collectAudio);
		// isCollected is already set here, so any CheckState reached during AddProp returns early.
		if (addProp) {
			UserData.AddProp (propId);
		}
		if (playTween != null) {
			playTween.PlayTweens (true, false);

			// Cancelling first leaves only one removal pending, due 0.5 s after the latest tween
			// start.
			this.CancelInvoke ("DestroySelf");
			Invoke ("DestroySelf", 0.5f);
		} else {
			DestroySelf ();
		}
	}

	public void SetUnCollected ()
	{
		UnCollected (false);
	}

	public void UnCollected (bool useTween)
	{
		if (!isCollected) {
			return;
		}

		// Stops a removal that a Collected call scheduled and that is still inside its 0.5 s
		// delay.
		CancelInvoke ("DestroySelf");

		// autoManager objects are destroyed rather than hidden, so only non-managed props are
		// reactivated here.
		if (!autoManager) {
			gameObject.SetActive (true);
		}

		isCollected = false;

		// With useTween the tween runs with false; without it the tween is closed and reset at
		// once.
		if (useTween) {
			if (playTween != null) {
				playTween.PlayTweens (false);
			}
		} else {
			if (playTween != null) {
				playTween.CloseTweens ();
				playTween.ResetTweens ();
			}
		}
	}

	void DestroySelf(){
		if (autoManager) {
			GameObject.Destroy (gameObject);
		} else {
			gameObject.SetActive (false);
		}
	}

	public bool ColliderEnable {
		get{
			if(CurrentCollider == null){
				return false;
			}
			return CurrentCollider.enabled;
		}
		set{
			if(CurrentCollider != null){
				CurrentCollider.enabled = value;
			}
		}
	}

	/// <summary>
	/// Looks up the Collider2D once and caches it; when none exists, ColliderEnable reads as false
	/// and ignores writes.
	/// </summary>
	private Collider2D CurrentCollider {
		get{
			if(coll2D == null){
				coll2D = GetComponent<Collider2D>();
			}
			return coll2D;
		}
	}

	#endregion

}
