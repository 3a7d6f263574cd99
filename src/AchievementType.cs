// How an achievement is listed: a hidden one shows the hidden title and description until unlocked.
public enum AchievementType
{
	Normal = 0,
	Hidden = 1,
}
