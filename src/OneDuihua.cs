// 一句对话: text key, voice ("" = silent) and animation ("none" = no animation) with their delays
[System.Serializable]
public class OneDuihua
{
	public string msgKey = string.Empty;
	public string soundId = string.Empty;
	public float soundDely;
	public bool soundUse;
	public string animationId = "none";
	public float animationDely;
	public bool animationUse;

	public OneDuihua DeepCopy()
	{
		return (OneDuihua)MemberwiseClone();
	}
}
