/*
 * Plays sound effects by AudioId, using the id's integer value as an index into both the audios
 * clip list and the audioParams list. Both lists must therefore stay in enum order. The last
 * instance to run Awake becomes the static Instance, and without one the static helpers do nothing
 * or return null. Every gcFrameRate frames, Update asks AudioSourceControll to run AutoGC, but
 * only once AudioSourceControll has been initialised.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class AudioParam
{
	public string name = string.Empty;

	public float volume = 1.0f;

	public float pitch = 1.0f;

	public bool isLoop = false;

	// 在编辑器中是否折叠
	[System.NonSerialized]
	public bool editorFold = false;

	[System.NonSerialized]
	public int index = 0;

    public AudioFolder folder; // 用于编辑器中筛选
}

public class AudioSystem : MonoBehaviour
{
    public List<AudioClip> audios;

	public List<AudioParam> audioParams;

    static AudioSystem instance;

	public int gcFrameRate = 300;

    #region function

    void Start()
    {

    }

    void Awake()
    {
        instance = this;
    }

    // Update is called once per frame
    void Update()
    {
		// Zero or a negative value turns the periodic cleanup off; with the default of 300 it runs
		// on frames 300, 600 and so on.
		if(gcFrameRate > 0){
			if(AudioSourceControll.IsInit && Time.frameCount % gcFrameRate == 0){
				AudioSourceControll.Instance.AutoGC();
			}
		}
    }

    public void PlayAudio(AudioId id)
    {
        if (id == AudioId.None)
        {
            return;
        }
        AudioParam p = GetAudioParam(id);
        if (p == null)
        {
			// A missing parameter entry falls back to volume 1, pitch 1 and no loop, so the clip
			// still plays.
			p = new AudioParam();
            Debug.LogWarning("[音效参数未初始化]:" + id);
        }
        // The clip is null when the id lies past the end of audios, and it is passed on as it is.
        AudioClip clip = GetAudio(id);
        AudioSourceControll.Instance.PlaySound(clip, p.volume, p.pitch, p.isLoop);
    }

    public AudioClip GetAudio(AudioId id)
    {
        int index = ((int)id);
        // An id above Count - 1 or below zero gives null instead of throwing.
        if (index > audios.Count - 1)
        {
            return null;
        }
		if (index < 0){
			return null;
		}
        return audios[index];
    }

    public AudioParam GetAudioParam(AudioId id)
    {
        int index = ((int)id);
        if (index > audioParams.Count - 1)
        {
            return null;
        }
		if (index < 0){
			return null;
		}
        return audioParams[index];
    }

	public static void PlayAudioWith (AudioId id)
	{
		if (Instance == null) {
			return;
		}
		Instance.PlayAudio (id);
	}

	public static void StopAllAudios ()
	{
		if (Instance == null) {
			return;
		}
		// Only Instance is checked here; the stop itself goes through AudioSourceControll.
		AudioSourceControll.Instance.StopAllAudios ();
	}

	public static AudioClip GetAudioWith (AudioId id)
	{
		if (Instance == null) {
			return null;
		}
		return Instance.GetAudio (id);
	}

	public static AudioSystem Instance {
		get {
			return instance;
		}
	}

    #endregion
}
