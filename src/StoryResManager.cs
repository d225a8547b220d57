using System.Collections;
using System.Collections.Generic;

//剧情资源数据
public static class StoryResManager
{
	public static StoryRes StoryData;
	public static StoryMusic MusicData;
	public static EffectData RoleEffect;
	public static StoryAnimation CameraAniData;
	public static StorySaveTrigger AutoTriggerData;

	// bigId + "_" + smallId -> talks, built from StoryData on first use
	static Hashtable htTalk;
	static StoryRes talkSource;

	// Runs before the tables are loaded: only forgets what was built from the old ones
	public static void Init()
	{
		htTalk = null;
		talkSource = null;
	}

	// The Talk bundles of one segment; null when none are listed
	public static List<string> getStoryTalk(string bigId, string smallId)
	{
		if (StoryData == null)
		{
			return null;
		}
		if (htTalk == null || talkSource != StoryData)
		{
			htTalk = new Hashtable();
			talkSource = StoryData;
			foreach (OneStoryRes res in StoryData.allStoryRes)
			{
				htTalk[res.bigId + "_" + res.smallId] = res.talks;
			}
		}
		return (List<string>)htTalk[bigId + "_" + smallId];
	}
}
