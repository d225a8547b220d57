/*
 * Reads the saved quality level and window resolution at Init and applies them, then writes each
 * later change back to the same file.
 */
using UnityEngine;
using System.Collections;

//画质与分辨率: kept in setting.ini [Video]; a width or height of 0 means not set (the desktop size is used)
public class GameSettingManager
{
	private IniHelper ini;
	private int currQuality;
	private int width;
	private int height;

	public void Init()
	{
		ini = new IniHelper(Application.dataPath + "/setting.ini");
		currQuality = ReadInt("Quality");
		QualitySettings.SetQualityLevel(currQuality);
		width = ReadInt("Width");
		height = ReadInt("Height");
		// Only a positive width and height apply; ReadInt turns a missing, unreadable or negative
		// value into 0, so the desktop size stays.
		if (width > 0 && height > 0)
		{
			Screen.SetResolution(width, height, false);
		}
	}

	public int getCurrQuality()
	{
		return currQuality;
	}

	public void setCurrQuality(int quality)
	{
		currQuality = quality;
		QualitySettings.SetQualityLevel(quality);
		ini.IniWriteValue("Video", "Quality", quality.ToString());
	}

	//[0] width, [1] height, boxed ints
	public ArrayList getResolution()
	{
		ArrayList arr = new ArrayList();
		arr.Add(width);
		arr.Add(height);
		return arr;
	}

	/// <summary>
	/// Only stores and saves the size, without calling Screen.SetResolution; the saved size is
	/// applied by the next Init.
	/// </summary>
	public void setResolution(int w, int h)
	{
		width = w;
		height = h;
		ini.IniWriteValue("Video", "Width", w.ToString());
		ini.IniWriteValue("Video", "Height", h.ToString());
	}

	private int ReadInt(string key)
	{
		int val;
		return int.TryParse(ini.IniReadValue("Video", key), out val) && val >= 0 ? val : 0;
	}
}
