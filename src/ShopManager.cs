using UnityEngine;
using System.Collections;

// 商店管理: a shop NPC's stock (NPCInfo.arrShopItemID) and the task its NPC can take in
public class ShopManager
{
	// ItemInfo of each stock id the item table knows; empty for an unknown NPC
	public ArrayList GetShopItemList(int npcID)
	{
		ArrayList arrItem = new ArrayList();
		NPCInfo npcInfo = Main.dataMgr.npcData.GetNPCInfo(npcID);
		if (npcInfo == null)
		{
			return arrItem;
		}
		foreach (int itemID in npcInfo.arrShopItemID)
		{
			ItemInfo itemInfo = Main.dataMgr.itemData.GetItemInfo(itemID);
			if (itemInfo != null)
			{
				arrItem.Add(itemInfo);
			}
		}
		return arrItem;
	}

	// 交谈按钮: the NPC's task trigger has something to start
	public bool HasTriggerTask(int npcID)
	{
		ActorTriggerTask trigger = GetTrigger(npcID);
		return trigger != null && trigger.IsCanJiaoHu();
	}

	public void TriggerTask(int npcID)
	{
		ActorTriggerTask trigger = GetTrigger(npcID);
		if (trigger != null)
		{
			trigger.TriggerTask();
		}
	}

	private ActorTriggerTask GetTrigger(int npcID)
	{
		ArrayList arrActor = Main.actorMgr.GetActorsFromID(npcID);
		if (arrActor == null)
		{
			return null;
		}
		foreach (Actor actor in arrActor)
		{
			if (actor.GetObject() == null)
			{
				continue;
			}
			ActorTriggerTask trigger = actor.GetObject().GetComponent<ActorTriggerTask>();
			if (trigger != null)
			{
				return trigger;
			}
		}
		return null;
	}
}
