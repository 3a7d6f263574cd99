/*
 * The player's progress and settings, kept through DataManager. Single values are stored under
 * their UserKey name, extra prop slots under their ExtraKey name, unlocked games one key per
 * game id and bought products one key per product id; the owned props (id and count, in the
 * order they were got) and the played animations are each one list under a single key. The
 * language is also cached here: Init sets it before the save is loaded, SynchronizeUserData
 * re-reads it after a load or restore and hands it to ConfigManager. DeleteGameData starts a new
 * game and keeps the replay count, seed, coins, bought products, language and full-game unlock.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class UserData
{
	public delegate void UserDataChanged();
	public delegate void UnlockGameHandle(GameId gameId);
	public delegate void PropChangedHandle(PropId propId, int oldCount, int newCount);
	public delegate void UnSelectPropHandle(PropId propId);

	public static event UserDataChanged On_UserDataChanged;
	public static event UnlockGameHandle On_UnlockGame;
	public static event PropChangedHandle On_PropChanged;
	public static event UnSelectPropHandle On_UnSelectPropHandle;

	private const LanguageId defaultLanguage = LanguageId.English;
	private const string propsKey = "Props";
	private const string animationsKey = "Animations";

	private static LanguageId currentLanguage = defaultLanguage;
	private static PropId selectedProp = PropId.PROP_NONE;

	public static void Init()
	{
		currentLanguage = LoadLanguage();
		selectedProp = PropId.PROP_NONE;
	}

	public static void SynchronizeUserData()
	{
		currentLanguage = LoadLanguage();
		ConfigManager.ChangeLanguage(currentLanguage);
		RaiseUserDataChanged();
	}

	public static void DeleteGameData()
	{
		foreach (GameId gameId in Enum.GetValues(typeof(GameId)))
		{
			DataManager.DeleteData(GameKey(gameId));
		}
		foreach (ExtraKey extraKey in Enum.GetValues(typeof(ExtraKey)))
		{
			DataManager.DeleteData(extraKey.ToString());
		}
		DataManager.DeleteData(propsKey);
		DataManager.DeleteData(animationsKey);
		DataManager.DeleteData(UserKey.CurrentLevel.ToString());
		DataManager.DeleteData(UserKey.HasData.ToString());
		CleanSelectProp();
		CacheData.Clean();
		RaiseUserDataChanged();
	}

	public static bool HasGameData
	{
		get
		{
			return DataManager.GetData(UserKey.HasData.ToString(), false);
		}
		set
		{
			DataManager.SetData(UserKey.HasData.ToString(), value);
		}
	}

	public static string CurrentLevel
	{
		get
		{
			return DataManager.GetData(UserKey.CurrentLevel.ToString(), string.Empty);
		}
		set
		{
			DataManager.SetData(UserKey.CurrentLevel.ToString(), value);
		}
	}

	public static LanguageId CurrentLanguage
	{
		get
		{
			return currentLanguage;
		}
		set
		{
			if (currentLanguage == value)
			{
				return;
			}
			currentLanguage = value;
			DataManager.SetData(UserKey.CurrentLanguage.ToString(), (int)value);
			ConfigManager.ChangeLanguage(value);
		}
	}

	public static int RandomSeed
	{
		get
		{
			return DataManager.GetData(UserKey.RandomSeed.ToString(), 0);
		}
		set
		{
			DataManager.SetData(UserKey.RandomSeed.ToString(), value);
		}
	}

	public static int ReplayCount
	{
		get
		{
			return DataManager.GetData(UserKey.ReplayCount.ToString(), 0);
		}
		set
		{
			DataManager.SetData(UserKey.ReplayCount.ToString(), value);
		}
	}

	/// <summary>
	/// No replay yet is the first playthrough; any replay is the second.
	/// </summary>
	public static TwicePlayType CurPlayingType
	{
		get
		{
			return ReplayCount > 0 ? TwicePlayType.twice : TwicePlayType.first;
		}
	}

	#region Coins and products
	public static int CoinCount
	{
		get
		{
			return DataManager.GetData(UserKey.CoinCount.ToString(), 0);
		}
		private set
		{
			DataManager.SetData(UserKey.CoinCount.ToString(), value);
		}
	}

	public static void AddCoin(int count)
	{
		CoinCount = CoinCount + count;
	}

	/// <summary>
	/// A product is paid once: a bought one succeeds at no cost, otherwise the cost is taken
	/// from the coins when they suffice.
	/// </summary>
	public static bool PayProduct(string productId, int cost)
	{
		if (HasBoughtProduct(productId))
		{
			return true;
		}
		int coin = CoinCount;
		if (coin < cost)
		{
			return false;
		}
		CoinCount = coin - cost;
		DataManager.SetData(ProductKey(productId), true);
		return true;
	}

	public static bool HasBoughtProduct(string productId)
	{
		return DataManager.GetData(ProductKey(productId), false);
	}

	public static bool IsFullGameUnlocked
	{
		get
		{
			return DataManager.GetData(UserKey.FullGameUnlocked.ToString(), false);
		}
		set
		{
			DataManager.SetData(UserKey.FullGameUnlocked.ToString(), value);
		}
	}
	#endregion

	#region Games and animations
	public static bool GameIsUnLock(GameId gameId)
	{
		return DataManager.GetData(GameKey(gameId), false);
	}

	public static void UnlockGame(GameId gameId)
	{
		UnlockGame(gameId, true);
	}

	/// <summary>
	/// false locks the game again. On_UnlockGame is raised only when the state changes.
	/// </summary>
	public static void UnlockGame(GameId gameId, bool unlock)
	{
		if (GameIsUnLock(gameId) == unlock)
		{
			return;
		}
		if (unlock)
		{
			DataManager.SetData(GameKey(gameId), true);
		}
		else
		{
			DataManager.DeleteData(GameKey(gameId));
		}
		if (On_UnlockGame != null)
		{
			On_UnlockGame(gameId);
		}
	}

	public static bool IsAnimationPlayed(AnimationId animId)
	{
		return LoadAnimations().Contains((int)animId);
	}

	public static void AnimationPlayed(AnimationId animId)
	{
		AnimationPlayed(animId, true);
	}

	public static void AnimationPlayed(AnimationId animId, bool played)
	{
		List<int> list = LoadAnimations();
		if (list.Contains((int)animId) == played)
		{
			return;
		}
		if (played)
		{
			list.Add((int)animId);
		}
		else
		{
			list.Remove((int)animId);
		}
		DataManager.SetData(animationsKey, string.Join(",", list));
	}
	#endregion

	#region Props
	public static bool HasProp(PropId propId)
	{
		return GetPropCount(LoadProps(), propId) > 0;
	}

	public static void AddProp(PropId propId)
	{
		ChangeProp(propId, 1);
	}

	public static void DeleteProp(PropId propId)
	{
		ChangeProp(propId, -1);
	}

	/// <summary>
	/// The owned props in the order they were got, or the newest first.
	/// </summary>
	public static PropId[] GetPropList(bool newestFirst)
	{
		List<KeyValuePair<PropId, int>> props = LoadProps();
		PropId[] list = new PropId[props.Count];
		for (int i = 0; i < props.Count; i++)
		{
			list[i] = props[i].Key;
		}
		if (newestFirst)
		{
			Array.Reverse(list);
		}
		return list;
	}

	public static PropId SelectedProp
	{
		get
		{
			return selectedProp;
		}
	}

	public static void SelectProp(PropId propId)
	{
		selectedProp = propId;
	}

	/// <summary>
	/// Clears the selection; On_UnSelectPropHandle reports the prop that was selected.
	/// </summary>
	public static void CleanSelectProp()
	{
		if (selectedProp == PropId.PROP_NONE)
		{
			return;
		}
		PropId old = selectedProp;
		selectedProp = PropId.PROP_NONE;
		if (On_UnSelectPropHandle != null)
		{
			On_UnSelectPropHandle(old);
		}
	}

	public static PropId GetExtraPropData(ExtraKey extraKey)
	{
		return (PropId)DataManager.GetData(extraKey.ToString(), (int)PropId.PROP_NONE);
	}

	public static void SetExtraPropData(ExtraKey extraKey, PropId propId)
	{
		DataManager.SetData(extraKey.ToString(), (int)propId);
	}

	private static void ChangeProp(PropId propId, int change)
	{
		List<KeyValuePair<PropId, int>> props = LoadProps();
		int oldCount = GetPropCount(props, propId);
		int newCount = Mathf.Max(0, oldCount + change);
		if (newCount == oldCount)
		{
			return;
		}
		// A prop keeps its place in the list while it is owned.
		int index = props.FindIndex(p => p.Key == propId);
		if (newCount == 0)
		{
			props.RemoveAt(index);
		}
		else if (index >= 0)
		{
			props[index] = new KeyValuePair<PropId, int>(propId, newCount);
		}
		else
		{
			props.Add(new KeyValuePair<PropId, int>(propId, newCount));
		}
		SaveProps(props);
		if (On_PropChanged != null)
		{
			On_PropChanged(propId, oldCount, newCount);
		}
	}

	private static int GetPropCount(List<KeyValuePair<PropId, int>> props, PropId propId)
	{
		foreach (KeyValuePair<PropId, int> prop in props)
		{
			if (prop.Key == propId)
			{
				return prop.Value;
			}
		}
		return 0;
	}

	/// <summary>
	/// Stored as "id:count" entries joined by commas, e.g. "1001:1,1005:2".
	/// </summary>
	private static List<KeyValuePair<PropId, int>> LoadProps()
	{
		List<KeyValuePair<PropId, int>> props = new List<KeyValuePair<PropId, int>>();
		string data = DataManager.GetData(propsKey, string.Empty);
		foreach (string item in data.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
		{
			string[] pair = item.Split(':');
			props.Add(new KeyValuePair<PropId, int>((PropId)int.Parse(pair[0]), int.Parse(pair[1])));
		}
		return props;
	}

	private static void SaveProps(List<KeyValuePair<PropId, int>> props)
	{
		List<string> items = new List<string>();
		foreach (KeyValuePair<PropId, int> prop in props)
		{
			items.Add((int)prop.Key + ":" + prop.Value);
		}
		DataManager.SetData(propsKey, string.Join(",", items));
	}
	#endregion

	private static List<int> LoadAnimations()
	{
		List<int> list = new List<int>();
		string data = DataManager.GetData(animationsKey, string.Empty);
		foreach (string item in data.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
		{
			list.Add(int.Parse(item));
		}
		return list;
	}

	private static LanguageId LoadLanguage()
	{
		return (LanguageId)DataManager.GetData(UserKey.CurrentLanguage.ToString(), (int)defaultLanguage);
	}

	private static string GameKey(GameId gameId)
	{
		return "Game_" + (int)gameId;
	}

	private static string ProductKey(string productId)
	{
		return "Product_" + productId;
	}

	private static void RaiseUserDataChanged()
	{
		if (On_UserDataChanged != null)
		{
			On_UserDataChanged();
		}
	}
}
