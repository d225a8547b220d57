[System.Serializable]
public class OneTaskConditionData
{
    public string id;
    public string taskRang;
    public string haoGandu;
    public string wuGongId;
    public string itemId;
    public string finishZhiTaskId;
    public string npcId;
    public string sceneName;
    public float gaiLv;   
   
    public void SetData(object [] data)
    {
        id = data[0].ToString();
        taskRang = data[1].ToString();
        haoGandu = data[2].ToString();
        wuGongId = data[3].ToString();
        itemId = data[4].ToString();
        finishZhiTaskId = data[5].ToString();
        npcId = data[6].ToString();
        sceneName = data[7].ToString();
        // Read as an int through GameData and stored in a float.
        gaiLv = GameData.ReadInt(data[8].ToString());
    }
}
