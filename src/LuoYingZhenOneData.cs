// 落英阵一块石板: place id 0-7, slab number there, done flag, pressed flag
[System.Serializable]
public class LuoYingZhenOneData
{
	public int id;
	public int sbXuHao;
	public int states;
	public int PosStates;
}
