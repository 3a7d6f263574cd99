// How an achievement is listed: the type column of Config/achievement, as a number.
public enum AchievementType
{
}
