/*
 * One light on a StateB5A cell: it stores its type and direction and shows the light or dark
 * sprite for its type, indexed by the ItemType value. ChangeType always resets it to dark.
 */
using UnityEngine;

public class LightB5A: BaseObject
{
	public SpriteRenderer icon;
	public Sprite[] lightIcons;
	public Sprite[] darkIcons;

	public StateB5A.ItemType itemType;
	private bool isLight = false;
	private EgoDirection lightDir;

	public void ChangeType (StateB5A.ItemType type, EgoDirection dir)
	{
		this.itemType = type;
		lightDir = dir;
		ChangeLight (false);
	}

	public void ChangeLight (bool light)
	{
		isLight = light;
		icon.sprite = light ? lightIcon : darkIcon;
	}

	public Sprite lightIcon {
		get {
			return lightIcons [(int)itemType];
		}
	}

	public Sprite darkIcon {
		get {
			return darkIcons [(int)itemType];
		}
	}

	public bool IsShowLight {
		get {
			return isLight;
		}
	}

	public EgoDirection LightDir {
		get {
			return lightDir;
		}
	}
}
