/*
 * Sends the player to another level on Enter. It uses unlockLevel when gameId is set and that game
 * is unlocked, and normalLevel otherwise. An empty level name leaves the door usable, while a
 * successful entry sets isEntered so the level is not loaded twice.
 */
using UnityEngine;
using System;

[Serializable]
public class LevelName
{
    [LevelAttribute, Tooltip("默认关卡")]
    public string defaultLevel;
    public string Level {
        get {
			return defaultLevel;
        }
    }
}

public class Door : BaseObject {
	public GameId gameId = GameId.GAME_NONE;
    public LevelName normalLevel;
    public LevelName unlockLevel;

    bool isEntered = false;

	public void Enter()
    {
        if (isEntered)
            return;
        LevelName tempName = normalLevel;
		bool isUnlocked = gameId != GameId.GAME_NONE && UserData.GameIsUnLock (gameId);
		if (isUnlocked) {
			tempName = unlockLevel;
		}
        string room = tempName.Level;
        if (string.IsNullOrEmpty(room))
            return;
        isEntered = true;
        EgoManager.Current.GotoLevel(room);
        AudioSystem.PlayAudioWith(AudioId.SceneSwitch);
	}
}
