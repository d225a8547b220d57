// 好感度要求: type "0" favorability of firistid >= haogan, "1" firistid >= secondid
[System.Serializable]
public class Requirement
{
	public string type = "0";
	public string firistid = string.Empty;
	public string secondid = string.Empty;
	public string haogan = "0";
}
