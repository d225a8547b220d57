using System.Collections.Generic;

// 宝箱表的一行: money in [lestMoney, mostMoney]; group n gives one of itemsN (count countsN) with probaN percent
[System.Serializable]
public class OneTreasureData
{
	public int id;
	public int lestMoney;
	public int mostMoney;
	public int proba1;
	public int proba2;
	public int proba3;
	public int proba4;
	public List<string> items1 = new List<string>();
	public List<string> items2 = new List<string>();
	public List<string> items3 = new List<string>();
	public List<string> items4 = new List<string>();
	public List<int> counts1 = new List<int>();
	public List<int> counts2 = new List<int>();
	public List<int> counts3 = new List<int>();
	public List<int> counts4 = new List<int>();
}
