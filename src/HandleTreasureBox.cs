/*
 * Drives a clickable treasure box. Hovering changes the cursor. A click either walks the
 * controlled actor toward the box or, when the actor is close enough, rolls the loot, turns the
 * actor to face the box, plays both open animations and hands the loot to the fight UI once the
 * box clip's length has passed. isOpen is the shared state: it blocks further clicks, picks the
 * cursor, is saved and restored through TreasureBoxArchive, and together with isTask decides
 * whether the box is visible. Init sets the open clip to ClampForever, which keeps a box restored
 * as opened at the clip's final frame.
 */
using System;
using System.Collections;
using UnityEngine;

public class HandleTreasureBox : MonoBehaviour {
    /// <summary>
    /// 宝箱ID
    /// </summary>
   public int id;

   /// <summary>
   /// 触发任务是否可见
   /// </summary>
   public bool isTask;

    /// <summary>
    /// 是否开过
    /// </summary>
    public bool isOpen;
    private bool canOpen;    
    private float distance ;
    private Actor majorActor;
    private Vector3 actorPos;
    private int money;
    private ArrayList boxitems = new ArrayList();
    /// <summary>
    /// Hides a task box that has not been opened, so it stays invisible until ShowBox or SetBoxData
    /// reveals it. ClampForever holds the open clip on its last frame instead of looping or
    /// resetting it.
    /// </summary>
    public void Init()
    {      
        majorActor = Main.actorMgr.GetMajor();
        if (isOpen==false && isTask == true)
        {
            gameObject.SetActive(false);
        }

        animation["open"].wrapMode = WrapMode.ClampForever;
        
    }

   
    /// <summary>
    /// 计算可以掉落的东西
    /// </summary>
    void CalcBoxItems()
    {
        // Rebuilds boxitems as a list of two-string pairs, item id then count. An id with no
        // treasure data leaves the previous list untouched. A new System.Random is created on
        // every call.
        OneTreasureData boxdata = TreasureBoxManager.GetTreasureById(id);
        if (boxdata != null)
        {
            System.Random rand = new System.Random();
            int tempProba=0;
            int tempCount = 0;
            int tempIndex=0;
            // Next's upper bound is exclusive, so money ranges over lestMoney..mostMoney; values
            // of 0 or less add no money.
            money = rand.Next(boxdata.lestMoney,boxdata.mostMoney+1);
            boxitems = new ArrayList();
            // Each of the four slots rolls on its own. Next(100) gives 0..99, so a slot with
            // proba1 of 30 succeeds on rolls 0..29, a 30 percent chance, and a proba of 100 or
            // more always succeeds. A successful slot picks one entry uniformly and takes the
            // count at the same index in the matching counts list.
            tempProba = rand.Next(100);
            //对金钱添加  -1 特殊物品id
            if (money>0)
            {
                ArrayList itemnode = new ArrayList(); itemnode.Add("-1"); itemnode.Add(money.ToString());
                boxitems.Add(itemnode);                
            }
            //碎片钥匙粉末
            if (tempProba < boxdata.proba1)
            {
                tempCount = boxdata.items1.Count;
                tempIndex = rand.Next(tempCount);
                ArrayList itemnode = new ArrayList(); itemnode.Add(boxdata.items1[tempIndex]); itemnode.Add(boxdata.counts1[tempIndex].ToString());
                boxitems.Add(itemnode);
            }
            tempProba = rand.Next(100);
            if (tempProba < boxdata.proba2)
            {
                tempCount = boxdata.items2.Count;
                tempIndex = rand.Next(tempCount);
                ArrayList itemnode = new ArrayList(); itemnode.Add(boxdata.items2[tempIndex]); itemnode.Add(boxdata.counts2[tempIndex].ToString());
                boxitems.Add(itemnode);
            }
            tempProba = rand.Next(100);
            if (tempProba < boxdata.proba3)
            {
                tempCount = boxdata.items3.Count;
                tempIndex = rand.Next(tempCount);
                ArrayList itemnode = new ArrayList(); itemnode.Add(boxdata.items3[tempIndex]); itemnode.Add(boxdata.counts3[tempIndex].ToString());
                boxitems.Add(itemnode);
            }
            tempProba = rand.Next(100);
            if (tempProba < boxdata.proba4)
            {
                tempCount = boxdata.items4.Count;
                tempIndex = rand.Next(tempCount);
                ArrayList itemnode = new ArrayList(); itemnode.Add(boxdata.items4[tempIndex]); itemnode.Add(boxdata.counts4[tempIndex].ToString());
                boxitems.Add(itemnode);
            }
            
        }
    }
    
    public  void ShowBox()
    {

            gameObject.SetActive(true);
        
    }
    private ItemInfo  GetItemInfo(int itemId)
    {
        return Main.dataMgr.itemData.GetItemInfo(itemId);
    }

    /// <summary>
    /// An unopened box shows the TuoDong cursor and an opened one shows the default cursor.
    /// </summary>
    public void mouseEnter()
    {
        if (isOpen == true)
        {
            Main.MouseSet.ChangeMousesor(MouseType.Default);
        }
        else
        {
            Main.MouseSet.ChangeMousesor(MouseType.TuoDong);
        }
    }

    public void mouseDown()
    {
        // Once opened, the box ignores clicks. isOpen is set only when the loot is handed to the
        // UI.
        if (isOpen == true)
            return;
        // CheckDistance returns false both when no actor is controlled and when it has just sent
        // the actor walking toward the box.
        if (CheckDistance())
        {

            CalcBoxItems();
            Vector3 target = transform.position - Main.actorMgr.GetCurControlActor().moveCtrl.GetPosition();
            // Zeroing y keeps the actor's turn horizontal even when the box sits higher or lower
            // than the actor.
            target.y = 0;
            Main.actorMgr.GetCurControlActor().moveCtrl.Look(target);
            // The actor's kaixiang clip and the box's default animation start together.
            Main.actorMgr.GetCurControlActor().aniCtrl.Play("kaixiang");
            animation.Play();
            // The loot shows when the open clip ends (an animation event in the scene).
            Invoke("DisplayItemsOnUI", animation["open"].length);
        }
    }
    /// <summary>
    /// 显示 物品界面
    /// </summary>
    private void DisplayItemsOnUI()
    {
        // The isOpen guard means boxitems reaches the UI at most once per box.
        if (isOpen == false)
        {
            FightUIInterface.GetBoxItems(boxitems);
            isOpen = true;
        }
        
    }

    /// <summary>
    /// 返回宝箱数据
    /// </summary>
    /// <returns></returns>
    public TreasureBoxArchive CreateBoxArchive()
    {
        return new TreasureBoxArchive() { id = this.id, isOpen = isOpen, isTask = this.isTask };
    }
    /// <summary>
    /// 设置宝箱数据
    /// </summary>
    /// <param name="data"></param>
    public void SetBoxData(TreasureBoxArchive data)
    {
        // Visibility follows the same rule as Init: the box is shown when opened or not a task
        // box, and hidden only when it is an unopened task box.
        isOpen = data.isOpen;
        isTask = data.isTask;
        if (isOpen)
        {
            // With ClampForever set by Init, a box restored as opened rests on the last frame of
            // its open clip.
            animation.Play("open");
        }
        if (isOpen || isTask== false)
        {
            gameObject.SetActive(true);
        }
        else if (isOpen == false && isTask == true)
        {
            gameObject.SetActive(false);
           
            
        }
    }

    /// <summary>
    /// Beyond s_fClickDistance, the actor is sent to the point GetMiddlePoint returns for
    /// s_fClickMoveToDistance, or to the box itself when that point is Vector3.zero. The box is
    /// then registered as the left-click target after the move. Only within range does this return
    /// true.
    /// </summary>
    private bool CheckDistance()
    {
        Actor player = Main.actorMgr.GetCurControlActor();
        if (player != null)
        {

            float distance = Vector3.Distance(transform.position, player.moveCtrl.GetPosition());

            if (distance > InputController.s_fClickDistance)
            {
                //4.13 经典与炫目模式，玩家给NPC/宝箱TEST，必须玩家和NPC/宝箱位于同一水平面时才能拾取/对话
                Vector3 closePoint = player.ai.moveAI.GetMiddlePoint(transform.position, player.moveCtrl.GetPosition(),
                                                                    InputController.s_fClickMoveToDistance);
                if (closePoint == Vector3.zero)
                {
                    closePoint = this.transform.position;
                }

                player.moveCtrl.MoveTo(closePoint, ActorMoveType.None);
                player.moveCtrl.SetLeftClickTargetAfterMoveTo(this);
                return false;
            }
            else
            {
                return true;
            }
        }
        else
        {
            return false;
        }
    }
}
