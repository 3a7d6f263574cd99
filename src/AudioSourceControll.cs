/*
 * Plays one-shot and looping sound clips through a pool of AudioSource components that all live on
 * one GameObject kept across scene loads. Instance creates the singleton and that host object on
 * first access. PlaySound takes an idle pooled source or adds a new one, unloads the clip data
 * that source held if the new clip differs and no other source is playing it, and starts playback
 * scaled by NGUI's sound volume.
 * StopAllAudios and AutoGC walk the same pool, stopping every playing source or unloading the clip
 * data of idle ones that no playing source shares.
 */
using System.Collections.Generic;
using UnityEngine;

public class AudioSourceControll
{
	public AudioSourceControll() : base(){}
	/// <summary>
	/// Created lazily by Instance; IsInit only reports whether that has happened and never creates
	/// it.
	/// </summary>
	private static AudioSourceControll instance = null;
	private GameObject gameObject = null;
	private List<AudioSource> audioSources = null;
	
	public static AudioSourceControll Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new AudioSourceControll();
				instance.Init();
			}
			
			return instance;
		}
	}
	
	public static bool IsInit
	{
		get
		{
			return (instance != null);
		}
	}
	
	public void Init()
	{
		// Guarded so a repeated call keeps the existing host object instead of adding a second
		// one.
		if (gameObject == null)
		{
			gameObject = new GameObject("AudioSourceControll");
			MonoBehaviour.DontDestroyOnLoad(gameObject);
		}
	}

	public AudioSource PlaySound(AudioClip clip)
	{
		return PlaySound(clip, 1.0f);
	}
	
	public AudioSource PlaySound(AudioClip clip, float volume)
	{
		return PlaySound(clip, volume, false);
	}
	
	public AudioSource PlaySound(AudioClip clip, float volume, bool loop)
	{
		return PlaySound(clip, volume, 1.0f, loop);
	}
	
	public AudioSource PlaySound(AudioClip clip, float volume, float pitch, bool loop)
	{
		// Volume is multiplied by the global NGUI setting, e.g. 0.8 requested at a soundVolume of
		// 0.5 plays at 0.4.
		volume *= NGUITools.soundVolume;
		AudioSource source = GetOrCreateSource();
		// Runs before the new clip is assigned so the outgoing clip can still be compared; a
		// source replaying the same clip keeps its loaded data.
		CleanMemory(source, clip);
		source.priority = 50;
		source.pitch = pitch;
		source.clip = clip;
		source.loop = loop;
		source.volume = volume;
		source.Play();
		
		return source;
	}

	public void StopAllAudios()
	{
		if (null == audioSources)
		{
			return;
		}
		int count = audioSources.Count;
		for (int i = 0; i < count; ++i)
		{
			AudioSource item = audioSources[i];
			if (null == item)
				continue;
			if (item.isPlaying)
			{
				item.Stop();
			}
		}
	}

	public void AutoGC()
	{
		if (null == audioSources)
		{
			return;
		}
		int count = audioSources.Count;
		for (int i = 0; i < count; ++i)
		{
			AudioSource item = audioSources[i];
			if (null == item)
				continue;
			if (!item.isPlaying)
			{
				CleanMemory(item);
			}
		}
	}

	/// <summary>
	/// 清理内存
	/// </summary>
	private void CleanMemory(AudioSource audioSource)
	{
		CleanMemory(audioSource, null);
	}

	/// <summary>
	/// 清理内存
	/// </summary>
	private void CleanMemory(AudioSource audioSource, AudioClip nextClip)
	{
		if (null != audioSource.clip && !audioSource.clip.Equals(nextClip)
			&& !audioSources.Exists(s => null != s && s.isPlaying && s.clip == audioSource.clip))
		{
			audioSource.clip.UnloadAudioData();
		}
	}

	/// <summary>
	/// 获取或创建音效资源
	/// </summary>
	private AudioSource GetOrCreateSource()
	{
		if (null == audioSources)
		{
			audioSources = new List<AudioSource>();
		}
		AudioSource audioSource = null;
		int count = audioSources.Count;
		for (int i = 0; i < count; ++i)
		{
			AudioSource item = audioSources[i];
			if (null == item)
				continue;
			if (item.isPlaying)
			{
				continue;
			}
			// There is no break, so when several sources are idle the last idle one in the list is
			// used.
			audioSource = item;
		}
		// The pool grows only when every pooled source is playing, and sources are never removed
		// from it.
		if (null == audioSource )
		{
			audioSource = gameObject.AddComponent<AudioSource>();
			audioSource.playOnAwake = false;
			audioSource.loop = false;
			audioSources.Add(audioSource);
		}

		return audioSource;
	}
}
