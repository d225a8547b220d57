using UnityEngine;
using System.Collections;

// 掉落包: silver and DropItemInfo entries lying on the ground, and the object that shows them
public class DropBag
{
	public int nMoney;
	public ArrayList arrDropItem = new ArrayList();
	public GameObject obj;
}
