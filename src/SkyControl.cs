/*
 * Sets up the sky on awake. The effect shows only outdoors, and outdoors the fly effect follows
 * showFlyEffect. Two independent cloud layers are then spawned. Each layer creates a random number
 * of cloud prefabs at random heights between its down and up anchors, each with a random sprite
 * from that layer's list.
 */
using UnityEngine;
public class SkyControl : BaseObject {
	public GameObject effect;
	public GameObject flyEffect;
	[Header("Cloud")]
	public GameObject cloudPrefab;
	public GameObject skylineCloudPrefab;
	public Transform cloudParent;
	public Sprite[] skyClouds;
	public Sprite[] skylineClouds;
	public Transform skyCloudUpAnchor;
	public Transform skyCloudDownAnchor;
	public Transform skyLineCloudUpAnchor;
	public Transform skyLineCloudDownAnchor;
	[Header("属性")]
	public bool isInside;
	public bool showFlyEffect = true;
	public bool showSkyCloud = true;
	public int skyCloudMinCount = 3;
	public int skyCloudMaxCount = 5;
	public bool showSkylineCloud = true;
	public int skylineCloudMinCount = 3;
	public int skylineCloudMaxCount = 5;

	protected override void OnAwake ()
	{
		base.OnAwake ();
		effect.SetActive (!isInside);
		if (!isInside && flyEffect != null) {
			flyEffect.SetActive (showFlyEffect);
		}
        if (showSkyCloud)
        {
            CreateClouds(false);
        }
        if (showSkylineCloud)
        {
            CreateClouds(true);
        }
	}

	void CreateClouds(bool isSkyline)
	{
		int minCount = isSkyline ? skylineCloudMinCount : skyCloudMinCount;
		int maxCount = isSkyline ? skylineCloudMaxCount : skyCloudMaxCount;
		// Integer Random.Range excludes its maximum, so the +1 makes maxCount reachable; for
		// example, min 3 and max 5 gives 3, 4 or 5 clouds.
		int count = Random.Range (minCount, maxCount + 1);
		for (int i = 0; i < count; i++) {
			CreateCloud (isSkyline);
		}
	}

	void CreateCloud(bool isSkyline)
	{
		Transform from = isSkyline ? skyLineCloudDownAnchor : skyCloudDownAnchor;
		Transform to = isSkyline ? skyLineCloudUpAnchor : skyCloudUpAnchor;
		var pos = Vector3.zero;
		// Only local y is randomised and x and z stay 0; for example, a down anchor at 1 and an up
		// anchor at 4 give a y between 1 and 4.
		pos.y = from.GetLocalY () + Random.Range(0, to.GetLocalY() - from.GetLocalY());
		//根据配置获取是那个天空层的云
		GameObject prefab = isSkyline ? skylineCloudPrefab : cloudPrefab;
		var obj = EgoTool.Instance (prefab, cloudParent);
		obj.transform.localPosition = pos;
		Cloud cloudCtl = obj.GetComponent<Cloud> ();
		var clouds = isSkyline ? skylineClouds : skyClouds;
		// The layer's sprite array must not be empty, since index 0 is used even when the length
		// is 0.
		int i = Random.Range (0, clouds.Length);
		cloudCtl.ChangeCloud (clouds[i]);
		cloudCtl.RandomShow ();
	}
}
