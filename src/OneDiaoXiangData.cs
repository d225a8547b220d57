// 五弦池一个调簧: id, done flag, position and angles
[System.Serializable]
public class OneDiaoXiangData
{
	public int id;
	public int states;
	public float Xpos, Ypos, Zpos;
	public float Xang, Yang, Zang;
}
