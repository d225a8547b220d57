using UnityEngine;
using System.Globalization;

//音频管理 (on "AudioMgrObj"): the music, ambience and talk sources and the volumes, kept in setting.ini [Sound] (0..1)
public class GameAudioManager : MonoBehaviour
{
	private IniHelper ini;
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
		backgroundAudio.Stop();
		backgroundAudio.clip = null;
		ambienceAudio.Stop();
		ambienceAudio.clip = null;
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
