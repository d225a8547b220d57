using System.Collections;

//宝箱管理: the Box table, and per scene whether a task has shown (state 1) or hidden (0) its task chests
public class TreasureBoxManager
{
	public static TreasureData treasureData;

	//场景名 -> isTask of that scene's task chests
	private Hashtable sceneTaskStates = new Hashtable();

	public static OneTreasureData GetTreasureById(int id)
	{
		if (treasureData == null)
		{
			return null;
		}
		foreach (OneTreasureData one in treasureData.allTreasureData)
		{
			if (one.id == id)
			{
				return one;
			}
		}
		return null;
	}

	public void Init()
	{
		sceneTaskStates.Clear();
	}

	public void SetTreasureBoxTaskState(string sceneName, int state)
	{
		sceneTaskStates[sceneName] = state == 0;
	}
}
