using UnityEngine;
using System.Globalization;

//音频管理 (on "AudioMgrObj"): the music, ambience and talk sources and the volumes, kept in setting.ini [Sound] (0..1).
//Music and ambience come from the Sound bundles (a scene's music is the bundle named after the scene, its
//ambience "<scene>_HJ"); a clip still loading plays when AssetLoadFinish brings it. Story voices come from the
//Talk bundles, the others from the Sound bundles.
public class GameAudioManager : MonoBehaviour
{
	private IniHelper ini;
	private string backgroundName = string.Empty;
	private string ambienceName = string.Empty;
	private bool bListenAsset = false;
	private AudioSource backgroundAudio;
	private AudioSource ambienceAudio;
	private AudioSource talkAudio;
	private float effectVolume = 1f;
	private float ambienceVolume = 1f;
	private float talkVolume = 1f;

	//建立音源并读取音量
	public void Reset()
	{
		ini = new IniHelper(Application.dataPath + "/setting.ini");
		if (backgroundAudio == null)
		{
			backgroundAudio = NewSource("BackgroundAudio", true);
			ambienceAudio = NewSource("AmbienceAudio", true);
			talkAudio = NewSource("TalkAudio", false);
		}
		effectVolume = ReadVolume("Effect");
		ambienceVolume = ReadVolume("Ambience");
		talkVolume = ReadVolume("Talk");
		backgroundAudio.volume = ambienceVolume;
		ambienceAudio.volume = ambienceVolume;
		talkAudio.volume = talkVolume;
	}

	//停止音乐与环境音
	public void Clear()
	{
		backgroundName = string.Empty;
		ambienceName = string.Empty;
		backgroundAudio.Stop();
		backgroundAudio.clip = null;
		ambienceAudio.Stop();
		ambienceAudio.clip = null;
	}

	//剧情音乐
	public void PlayBackground(string soundId)
	{
		backgroundName = soundId;
		PlayOn(backgroundAudio, soundId);
	}

	public void PlaySceneMusic(string sceneName)
	{
		PlayBackground(sceneName);
	}

	//环境音 of the loaded scene
	public void StartAmbienceAudio()
	{
		ambienceName = Application.loadedLevelName + "_HJ";
		PlayOn(ambienceAudio, ambienceName);
	}

	//语音: story voices (isStory) were loaded with the story's Talk bundles, others come from the Sound bundles;
	//the clip's length, or 0 when it is not there (yet)
	public float PlayTalk(string soundId, bool isStory)
	{
		talkAudio.Stop();
		AudioClip clip = Main.assetMgr.queryNormalAsset(soundId, isStory ? ABdataType.Talk : ABdataType.Sound) as AudioClip;
		if (clip == null)
		{
			return 0f;
		}
		talkAudio.clip = clip;
		talkAudio.Play();
		return clip.length;
	}

	public void StopTalk()
	{
		talkAudio.Stop();
	}

	public float getEffectVolume()
	{
		return effectVolume;
	}

	public float getAmvienceVolume()
	{
		return ambienceVolume;
	}

	public float getTalkVolume()
	{
		return talkVolume;
	}

	public void setEffectVolume(float volume)
	{
		effectVolume = Mathf.Clamp01(volume);
		ini.IniWriteValue("Sound", "Effect", effectVolume.ToString("0.###", CultureInfo.InvariantCulture));
	}

	//音乐与环境音
	public void setAmbienceVolume(float volume)
	{
		ambienceVolume = Mathf.Clamp01(volume);
		backgroundAudio.volume = ambienceVolume;
		ambienceAudio.volume = ambienceVolume;
		ini.IniWriteValue("Sound", "Ambience", ambienceVolume.ToString("0.###", CultureInfo.InvariantCulture));
	}

	public void setTalkVolume(float volume)
	{
		talkVolume = Mathf.Clamp01(volume);
		talkAudio.volume = talkVolume;
		ini.IniWriteValue("Sound", "Talk", talkVolume.ToString("0.###", CultureInfo.InvariantCulture));
	}

	//the same clip goes on playing; another one replaces it, at once or when loaded
	private void PlayOn(AudioSource source, string name)
	{
		if (!bListenAsset)
		{
			Main.assetMgr.AssetLoadFinish += OnAssetLoadFinish;
			bListenAsset = true;
		}
		AudioClip clip = Main.assetMgr.queryNormalAsset(name, ABdataType.Sound) as AudioClip;
		if (clip != null && clip == source.clip && source.isPlaying)
		{
			return;
		}
		source.Stop();
		source.clip = clip;
		if (clip != null)
		{
			source.Play();
		}
	}

	private void OnAssetLoadFinish(string name, ABdataType type)
	{
		if (type != ABdataType.Sound)
		{
			return;
		}
		if (name == backgroundName && backgroundAudio.clip == null)
		{
			PlayOn(backgroundAudio, name);
		}
		if (name == ambienceName && ambienceAudio.clip == null)
		{
			PlayOn(ambienceAudio, name);
		}
	}

	private AudioSource NewSource(string name, bool loop)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = transform;
		AudioSource source = go.AddComponent<AudioSource>();
		source.loop = loop;
		return source;
	}

	//未设置或无法读取时为 1
	private float ReadVolume(string key)
	{
		float val;
		if (float.TryParse(ini.IniReadValue("Sound", key), NumberStyles.Float, CultureInfo.InvariantCulture, out val))
		{
			return Mathf.Clamp01(val);
		}
		return 1f;
	}
}
