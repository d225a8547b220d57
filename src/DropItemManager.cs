using UnityEngine;
using System.Collections;

// 掉落管理: the drop bags lying in the current scene
public class DropItemManager
{
	private ArrayList arrDropBag = new ArrayList();

	// The last scene's bag objects went with its LoadLevel
	public void EnterScene()
	{
		arrDropBag.Clear();
	}

	// 敌人死亡掉落: rolls the drop table row of the NPC and lays the bag at pos; null when nothing drops
	public DropBag CreateDropBag(int npcID, Vector3 pos)
	{
		DropInfo dropInfo = Main.dataMgr.dropData.GetDropInfo(npcID);
		if (dropInfo == null)
		{
			return null;
		}

		DropBag bag = new DropBag();
		bag.nMoney = Random.Range(dropInfo.nMinMoney, dropInfo.nMaxMoney + 1);
		for (int i = 0; i < dropInfo.arrItemID.Length; i++)
		{
			if (Random.Range(0, 100) < dropInfo.arrItemProba[i])
			{
				DropItemInfo info = new DropItemInfo();
				info.nItemID = dropInfo.arrItemID[i];
				info.nNum = dropInfo.arrItemNum[i];
				bag.arrDropItem.Add(info);
			}
		}
		if (bag.nMoney <= 0 && bag.arrDropItem.Count == 0)
		{
			return null;
		}

		GameObject obj = new GameObject("DropBag");
		obj.transform.position = pos;
		obj.layer = GetItemLayer();
		obj.AddComponent<BoxCollider>();
		obj.AddComponent<DropItem>().dropBag = bag;
		bag.obj = obj;
		arrDropBag.Add(bag);
		return bag;
	}

	// 拾取: money and items go to the bag, the loot leaves the ground
	public void PickDropBag(DropBag i_bag)
	{
		if (i_bag == null || arrDropBag.Contains(i_bag) == false)
		{
			return;
		}
		Main.itemMgr.ChangeMoney(i_bag.nMoney);
		foreach (DropItemInfo info in i_bag.arrDropItem)
		{
			Main.itemMgr.ObtainItem(info.nItemID, info.nNum);
		}
		arrDropBag.Remove(i_bag);
		if (i_bag.obj != null)
		{
			Object.Destroy(i_bag.obj);
		}
	}

	// the lowest layer in the item mask, so the pick-up ray and R key find the bag
	private int GetItemLayer()
	{
		int mask = ActorManager.s_ItemLayerMask.value;
		for (int i = 0; i < 32; i++)
		{
			if ((mask & (1 << i)) != 0)
			{
				return i;
			}
		}
		return 0;
	}
}
