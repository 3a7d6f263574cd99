// How an achievement is listed: the type column of Config/achievement, a number (0 normal, 1 hidden).
public enum AchievementType
{
}
