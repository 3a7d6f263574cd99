// One row of Config/achievement, filled by ConfigManager.
public struct AchievementVO
{
	public bool inited;
	public AchievementId id;
	public DialogId title;
	public DialogId desc;
	public AchievementType type;
	public int order;
	public string icon;
}
