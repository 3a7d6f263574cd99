// Achievements; the number is the id column of Config/achievement.
public enum AchievementId
{
	None = 0,
	EndShipFlyOut = 1,
}
