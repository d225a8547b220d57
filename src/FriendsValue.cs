using System.Collections.Generic;

// 好感度分支: go to nxtnodeid when every requirement holds
[System.Serializable]
public class FriendsValue
{
	public string nxtnodeid = string.Empty;
	public List<Requirement> requirement = new List<Requirement>();
}
