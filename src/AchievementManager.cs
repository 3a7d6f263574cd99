/*
 * Keeps the unlocked achievements as one list of ids in DataManager. Unlocking a new one stores
 * it, plays the achievement sound and shows its title from Config/achievement; unlocking it again
 * does nothing. Clean forgets them all.
 */
using System;
using System.Collections.Generic;

public class AchievementManager
{
	private const string achievementsKey = "Achievements";

	private static AchievementManager instance;

	public static AchievementManager GetInstance()
	{
		if (instance == null)
		{
			instance = new AchievementManager();
		}
		return instance;
	}

	public void UnlockAchievement(AchievementId id)
	{
		List<string> list = LoadUnlocked();
		string key = ((int)id).ToString();
		if (list.Contains(key))
		{
			return;
		}
		list.Add(key);
		DataManager.SetData(achievementsKey, string.Join(",", list));

		AudioSystem.PlayAudioWith(AudioId.AchievementUnlock);
		AchievementVO vo = ConfigManager.GetAchievementConfig(id);
		if (vo.inited)
		{
			MessageBoard.Show(vo.title);
		}
	}

	public void Clean()
	{
		DataManager.DeleteData(achievementsKey);
	}

	private List<string> LoadUnlocked()
	{
		string data = DataManager.GetData(achievementsKey, string.Empty);
		return new List<string>(data.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
	}
}
