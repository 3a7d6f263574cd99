// A loaded level: level changes, music, level scripts, props, checkpoints, audio, camera fitting and drawing helpers,
// built as a level scene holds them and driven by the stand-ins' input and frames.
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class LevelTests : IDisposable
	{
		public LevelTests () { Play.Boot (); }

		public void Dispose ()
		{
			Play.Seconds (1.2f);
			EgoManager.Current.GotoMainScene ();
			Play.Frames (2);
		}

		static T Make<T> (Transform parent, string name, float x = 0, float y = 0, params Type[] more) where T : Component
		{
			var go = new GameObject (name);
			go.transform.SetParent (parent);
			go.transform.position = new Vector3 (x, y, 0);
			foreach (Type t in more) go.AddComponent (t);
			return go.AddComponent<T> ();
		}

		static void WaitLevel (string level)
		{
			for (int i = 0; i < 60 && EgoManager.Current.CurrentLevel != level; i++) Play.Frames ();
		}

		/// <summary>A clip for each AudioId in the game's AudioSystem, as its inspector list holds them, while the action runs.</summary>
		static void WithClips (Action action)
		{
			List<AudioClip> audios = AudioSystem.Instance.audios;
			AudioSystem.Instance.audios = new List<AudioClip> ();
			foreach (AudioId id in Enum.GetValues (typeof (AudioId))) AudioSystem.Instance.audios.Add (new AudioClip (id.ToString (), 1f));
			try { action (); } finally { AudioSystem.Instance.audios = audios; }
		}

		static float SwitchAlpha { get { return ObjectControl.instance.sceneSwitchEffect.GetComponent<UIWidget> ().alpha; } }

		// ---- 1 level change ----

		[Fact]
		public void A_GotoLevel_trigger_loads_its_level_once_and_the_game_enters_it ()
		{
			Transform root = Play.NewLevel ("H3").transform;
			var gotoLevel = Make<GotoLevel> (root, "Goto");
			gotoLevel.level = "C4";
			gotoLevel.useEffect = false;
			var area = Make<ClickArea> (root, "Area", 0, 0, typeof (BoxCollider2D));
			area.clickHandles.Add (new EventDelegate (gotoLevel, "TurnOn"));

			Play.Click (area.gameObject);
			EgoManager.Current.GotoLevel ("E1");
			WaitLevel ("C4");

			Assert.Equal ("LevelC4", EngineHost.LoadedScene);
			Assert.Equal ("C4", UserData.CurrentLevel);
			Assert.Equal ("H3", LevelControl.instance.LastLevel);
			Assert.Equal (ScreenName.Game, GUIControl.currentScene);
			Assert.True (root == null);
			Assert.Equal (1f, SwitchAlpha);
			Play.Seconds (0.4f);
			Assert.Equal (0f, SwitchAlpha);
			Play.Seconds (0.5f);
			Assert.Equal ("LevelC4", EngineHost.LoadedScene);

			EgoManager.Current.PauseGame ();
			float time = Time.time;
			Play.Frames (3);
			Assert.Equal (time, Time.time);
			EgoManager.Current.ResumeGame ();
			Play.Frames ();
			Assert.True (Time.time > time);

			var level = new GameObject ("LevelObject");
			EgoManager.Current.GotoMainScene ();
			Play.Frames ();
			Assert.True (level == null);
			Assert.Equal (ScreenName.Menu, GUIControl.currentScene);
		}

		string EnterDoor ()
		{
			Transform root = Play.NewLevel ("H3").transform;
			var door = Make<Door> (root, "Door", 0, 0, typeof (BoxCollider2D));
			door.gameId = GameId.B1Door;
			door.normalLevel.defaultLevel = "B1";
			door.unlockLevel.defaultLevel = "B1-1";
			door.gameObject.AddComponent<UIButton> ().onClick.Add (new EventDelegate (door, "Enter"));
			Play.Click (door.gameObject);
			Play.Seconds (0.3f);
			return EgoManager.Current.CurrentLevel;
		}

		[Fact]
		public void A_door_leads_to_its_unlock_level_once_its_game_is_unlocked ()
		{
			UserData.DeleteGameData ();
			Assert.Equal ("B1", EnterDoor ());
			UserData.UnlockGame (GameId.B1Door);
			Assert.Equal ("B1-1", EnterDoor ());
			UserData.DeleteGameData ();
		}

		[Fact]
		public void The_time_machine_twirls_the_camera_into_the_next_level_and_ignores_clicks_meanwhile ()
		{
			var machine = Make<TimeMechine> (Play.NewLevel ("H3").transform, "Machine", 0, 0, typeof (BoxCollider2D));
			machine.level = "E1";
			var twirl = ObjectControl.instance.tweenTwirl.twirlEffect;

			Play.Seconds (0.4f);
			Play.Click (machine.gameObject);
			Play.Seconds (0.3f);
			Assert.True (twirl.enabled && twirl.angle > 0 && twirl.angle < 180, "angle " + twirl.angle);
			Play.Click (machine.gameObject);
			Assert.Single (machine.GetComponents<TimeMechineEffect> ());
			Assert.Equal ("H3", EgoManager.Current.CurrentLevel);

			WaitLevel ("E1");
			Assert.True (twirl.enabled && twirl.angle >= 180, "angle " + twirl.angle);
			Play.Seconds (1.1f);
			Assert.False (twirl.enabled);
			Assert.Equal (360f, twirl.angle);
			Assert.False (EffectManager.IsRunning);
		}

		// ---- 2 music ----

		[Fact]
		public void The_music_follows_the_screen_and_the_level_kind_with_waves_and_mutes () => WithClips (() => {
			AudioSource bgm = EgoManager.Current.bgmSource, waves = LevelControl.instance.waveSource;
			float volume = EgoTool.musicVolume;
			waves.clip = new AudioClip ("Waves", 10f);
			EngineHost.RegisterScene ("LevelW1", () => Make<WaveAudioControl> (null, "Waves").volumeFix = 0.5f);
			try {
				EgoTool.musicVolume = 0.8f;
				Assert.Equal (0.8f, bgm.volume);
				foreach (var (level, music) in new[] { ("Teach", "TeachMusic"), ("Truth", "TruthMusic"), ("Ending2", "EndMusic"), ("E1", "Game2Music"), ("W1", "GameMusic") }) {
					Play.NewLevel (level);
					Assert.Equal (music, bgm.clip.name);
					Assert.True (bgm.isPlaying);
				}
				Assert.True (waves.isPlaying);
				Assert.Equal (0.4f, waves.volume, 3);

				Transform root = GameObject.Find ("LevelObject").transform;
				var mute = Make<MuteBgmTrigger> (root, "Mute");
				mute.TurnOn ();
				Assert.True (bgm.mute);
				mute.TurnOff ();
				Assert.False (bgm.mute);
				mute.TurnOn ();
				mute.gameObject.SetActive (false);
				Assert.False (bgm.mute);
				var d9 = Make<LevelD9> (root, "D9");
				d9.MuteBgm ();
				Assert.True (bgm.mute);
				EgoManager.Current.GotoMainScene ();
				Play.Frames ();
				Assert.False (bgm.mute);
				Assert.Equal ("MenuMusic", bgm.clip.name);
				Assert.False (waves.isPlaying);
			} finally {
				EgoTool.musicVolume = volume;
				waves.clip = null;
			}
		});
	}
}
