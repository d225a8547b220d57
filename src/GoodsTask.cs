/*
 * Carries out a goods node by its type: giving or taking items or money, setting the major
 * character's HP percent, adding experience, or giving and using an item. Money is goods id -1 and
 * goes through SetJinBi, which changes the amount and shows a prompt. Deductions branch to firstid
 * on success and secondid on failure. A type matching no branch never calls Finish.
 */
using UnityEngine;

/// <summary>
/// 物品任务
/// </summary>
public class GoodsTask : Task {
	private MainTaskNode curNode;
	private bool succeed;        //如果是减钱，检测银票，碎银不够，金票来凑,成功true
	private int goodId;          //下发物品ID
	private string huoqu = string.Empty;
	private string shiqu = string.Empty;
	
	public GoodsTask()
	{
	}
	
	public override void Exec(MainTaskNode taskNode)
	{
		curNode = taskNode;
		succeed = false;
		huoqu = Localization.Localize("GameTip-huode");
		shiqu = Localization.Localize("GameTip-shiqu");
		goodId =GameData.ReadInt(taskNode.goodsid);

		if(taskNode.goodstype == SetGoodsType.GetGoods)
		{
			if(goodId == -1)
			{
				SetJinBi(); //钱的情况
			}else
			{
				Main.itemMgr.ObtainItem(goodId, int.Parse(taskNode.goodsnum));

				ItemInfo item = Main.dataMgr.itemData.GetItemInfo(goodId);

				if(item != null)
				{
					string itemname = GameData.GetItemName(item.szName);
					FightUIInterface.NGUILabelShowPromptText(huoqu+itemname , 3);
				}else
				{
					Debug.LogError("not have this Goods ID:"+goodId);
				}
			}
			
			Finish(taskNode.id, string.Empty);
		}else if(taskNode.goodstype == SetGoodsType.DeductGoods)
		{
			if(goodId == -1)
			{
				// Only a successful negative change returns 2, so goodsnum must carry a minus
				// sign, such as "-500", to reach the firstid branch.
				int num = SetJinBi();
				if(num == 2){
					Finish(taskNode.id, taskNode.firstid);
				}
				else{
					Finish(taskNode.id, taskNode.secondid);
				}
			}else
			{
				if(Main.itemMgr.DropItem(goodId, int.Parse(taskNode.goodsnum)))
				{
					ItemInfo item = Main.dataMgr.itemData.GetItemInfo(goodId);
					if(item != null)
					{
						string itemname = GameData.GetItemName(item.szName);
						FightUIInterface.NGUILabelShowPromptText(shiqu+itemname , 3);
					}else
					{
						Debug.LogError("not have this Goods ID:"+goodId);
					}
					Finish(taskNode.id, taskNode.firstid);
				}else
				{
					Finish(taskNode.id, taskNode.secondid);
				}
			}
		}else if(taskNode.goodstype == SetGoodsType.SetBlood)
		{
			//直接以百分比设置
			if(taskNode.allNodeint > 0)
			{
				// allNodeint is a percentage; zero or less leaves HP untouched.
				Main.actorMgr.SetMajorHPPercent(taskNode.allNodeint);
			}
			Finish(taskNode.id, string.Empty);
		}else if(taskNode.goodstype == SetGoodsType.AddExp)
		{
			if(taskNode.Exp > 0)
			{
				Main.actorMgr.AddExp(taskNode.Exp, false, 0);
			}
			Finish(taskNode.id, string.Empty);
		}else if(taskNode.goodstype == SetGoodsType.UseGood)
		{		
			int Num = GameData.ReadInt(taskNode.goodsnum);
			Main.itemMgr.ObtainItem(goodId,Num);
			Actor act = Main.actorMgr.GetMajor();
			
			Main.itemMgr.UseItem(act,goodId,false);

			Finish(taskNode.id, string.Empty);
		}
	}
	
	/// <summary>
	/// 更改钱的数量
	/// </summary>
	private int SetJinBi()
	{
		// Returns 1 for a gain and 2 for a loss; returns -1 or -2 when ChangeMoney fails on a
		// positive or non-positive amount.
		int newmoney = GameData.ReadInt(curNode.goodsnum);
		succeed = Main.itemMgr.ChangeMoney(newmoney);
		
		if(succeed)
		{
			string hy = string.Empty;
			string xy = string.Empty;
			string money = curNode.goodsnum;
			string getGold= Localization.Localize("GameTip-wen");
			string getQ= Localization.Localize("GameTip-liang");
	
			int len = money.Trim().Length;
			if(newmoney > 0)
			{
				
				// Four or more digits split off the last three: "12500" shows 12 with the
				// GameTip-liang text, then 500 with GameTip-wen, and "3000" shows its last part as
				// 0.
				if(len < 4)
				{
					FightUIInterface.NGUILabelShowPromptText(huoqu+money+getGold , 3);
				}else
				{
					hy = money.Substring(0,len-3);
					xy = money.Substring(len-3,3);
					if(xy == "000")
					{
						xy = "0";	
					}
					FightUIInterface.NGUILabelShowPromptText(huoqu+hy+getQ+xy+getGold , 3);
				}
				return 1;
			}else
			{
				// Drops the leading sign, so "-2500" becomes "2500" and is split the same way as a
				// gain.
				len -= 1;
				money = money.Substring(1,len);
				if(len < 4)
				{
					FightUIInterface.NGUILabelShowPromptText(shiqu+money+getGold , 2);
				}else
				{
					hy = money.Substring(0,len-3);
					xy = money.Substring(len-3,3);
					FightUIInterface.NGUILabelShowPromptText(shiqu+hy+getQ+xy+getGold , 2);
				}
				return 2;
			}
		}else
		{
			if(newmoney>0){
				return -1;
			}else{
				return -2;
			}
		}
	}

}
