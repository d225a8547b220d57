/*
 * Fades a scene's display name in over fadeTime, holds it for showTime, fades it out, then
 * deactivates itself; PlayTween restarts the timing, and InitAwake must run first.
 */
using UnityEngine;

//场景名表演: on entering a scene its name fades in, stays a while and fades out
public class SceneNameWindow : MonoBehaviour
{
	//三元楼的场景名只在继续游戏或读档进入时显示
	public static bool isShowSYLFont = false;
	public float fadeTime = 1f;
	public float showTime = 2f;
	UILabel nameLabel;
	float startTime;

	public void InitAwake()
	{
		nameLabel = transform.FindChild("NameLabel").GetComponent<UILabel>();
		gameObject.SetActive(false);
	}

	public void PlayTween(string sceneName)
	{
		// The flag is read and then cleared, so it allows SanYuanLou's name for only the next
		// call.
		bool showSYL = isShowSYLFont;
		isShowSYLFont = false;
		string text = MiniMapConfig.GetChinaSceneName(sceneName);
		if (text == string.Empty || (sceneName == "SanYuanLou" && !showSYL))
		{
			//上一个场景名还在时也收起
			gameObject.SetActive(false);
			return;
		}
		nameLabel.text = text;
		nameLabel.alpha = 0f;
		startTime = Time.time;
		gameObject.SetActive(true);
	}

	void Update()
	{
		float t = Time.time - startTime;
		if (t < fadeTime)
		{
			nameLabel.alpha = t / fadeTime;
		}
		else if (t < fadeTime + showTime)
		{
			nameLabel.alpha = 1f;
		}
		else if (t < fadeTime * 2f + showTime)
		{
			// With fadeTime 1 and showTime 2, at t = 3.5 the alpha is 1 - 0.5 = 0.5.
			nameLabel.alpha = 1f - (t - fadeTime - showTime) / fadeTime;
		}
		else
		{
			nameLabel.alpha = 0f;
			gameObject.SetActive(false);
		}
	}
}
