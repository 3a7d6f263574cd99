// Achievements; the number is the id column of Config/achievement.
public enum AchievementId
{
	EndShipFlyOut = 1,
}
