/*
 * Tracks the previous and current level and keeps the audio in step with the scene. On scene
 * changes and level loads it picks a background track and starts or stops the looping wave source.
 * It listens to EgoManager level events and GUIControl scene changes only while enabled. A level
 * load stores the level, runs the entry effects, clears the selected prop and sets the wave audio
 * from any WaveAudioControl in the scene.
 */
using EgoEventId;
using UnityEngine;

/// <summary>
/// 记录关卡类
/// </summary>
public class LevelControl : EgoModule
{
	public static LevelControl instance;
	private string lastLevel = string.Empty;
	public AudioSource waveSource;
	private static string currentLevel = string.Empty;

    protected override void OnInitHandle()
    {
        base.OnInitHandle();

        instance = this;
		UpdateBgm ();
    }

	protected override void OnEnable()
	{
		base.OnEnable ();
		EgoManager.On_LevelLoadingHandle += OnLevelLoadingHandle;
		EgoManager.On_LevelLoadedHandle += OnLevelLoadedHandle;
		EgoManager.On_LevelExitHandle += OnLevelExitHandle;
		GUIControl.On_SceneChangeHandle += OnSceneChangeHandle;
	}

	protected override void OnDisable()
	{
		base.OnDisable ();
		EgoManager.On_LevelLoadingHandle -= OnLevelLoadingHandle;
		EgoManager.On_LevelLoadedHandle -= OnLevelLoadedHandle;
		EgoManager.On_LevelExitHandle -= OnLevelExitHandle;
		GUIControl.On_SceneChangeHandle -= OnSceneChangeHandle;
	}

	//场景切换
	private void OnSceneChangeHandle (ScreenName oldState, ScreenName newState)
	{
		UpdateBgm ();
	}

	//更新 音乐场景
	private void UpdateBgm()
	{
		switch (GUIControl.currentScene)
		{
		// Menu and every other non-game scene stop the wave source; Game leaves it to the
		// level-load handler.
		case ScreenName.Menu:
			ChangeBgm (AudioId.MenuMusic);
			UpdateWaveAudio (play: false, volume: 0);
			break;
		case ScreenName.Game:
			// Checks run in order, so a level matching several categories gets the first match:
			// truth, ending, teach, ancient, then the default game music.
			string realLevel = CurrentLevel;
			if (Config.IsTruthLevel (realLevel))
			{
				ChangeBgm (AudioId.TruthMusic);
			}
			else if (Config.IsEndingLevel (realLevel))
			{
				ChangeBgm (AudioId.EndMusic);
			} else if (realLevel == Config.TeachLevel) {
				ChangeBgm (AudioId.TeachMusic);
			} else if (Config.IsAncientLevel (CurrentLevel)) {
				ChangeBgm (AudioId.Game2Music);
			}
			else
			{
				ChangeBgm (AudioId.GameMusic);
			}
			break;
		default:
			UpdateWaveAudio(play: false, volume: 0);
			break;
		}
	}

	private void ChangeBgm(AudioId audio)
	{
		// AudioId.None clears the background music instead of looking up a clip.
		if (audio == AudioId.None)
		{
			EgoManager.Current.ChangeBgm (null);
		}
		else
		{
			AudioClip ac = AudioSystem.GetAudioWith(audio);
			EgoManager.Current.ChangeBgm (ac);
		}
	}

	private void OnLevelLoadingHandle(string level)
	{
		// Loading fires before loaded, so this copies the old UserData level before
		// OnLevelLoadedHandle overwrites it.
		lastLevel = UserData.CurrentLevel;
	}

	//获得最后次关卡
	public string LastLevel
	{
		get{ return lastLevel;}
	}

	public static string CurrentLevel
	{
		get{ return currentLevel; }
	}

    //载入关卡后
    private void OnLevelLoadedHandle(string level)
    {
        UserData.CurrentLevel = level;
        currentLevel = level;
        Debug.Log("当前关卡：Level" + level);
        //进入关卡
        LevelEntered();
		EffectManager.LevelEntered ();
		UserData.CleanSelectProp ();

		WaveAudioControl wac = FindObjectOfType<WaveAudioControl> ();
		if (wac != null)
		{
			UpdateWaveAudio (play: true, volume: wac.Volume);
		}
		else
		{
			UpdateWaveAudio (play: false, volume: 0);
		}
    }

    private void OnLevelExitHandle()
    {
		if (ObjectControl.instance != null)
		{
			ObjectControl.instance.Clean ();
		}
		if (DialogUI.instance != null)
		{
			DialogUI.instance.CloseDialog(TalkId.None, true);
		}
    }

	private void UpdateWaveAudio(bool play, float volume)
	{
		if(play)
		{
			waveSource.volume = volume;
			// Volume is applied on every call, but Play runs only when the source is stopped, so a
			// playing loop is not restarted.
			if (!waveSource.isPlaying)
			{
				waveSource.Play ();
			}
		}
		else
		{
			if (waveSource.isPlaying)
			{
				waveSource.Stop ();
			}
		}
	}

    //进入一个关卡
	private void LevelEntered()
	{
		UpdateBgm ();
	}
}
