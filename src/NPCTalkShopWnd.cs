/*
 * Runs an NPC dialog menu with three buttons: task talk, shop, and return to game. InitAwake maps
 * each child of "BtnGridListObj" to its label, keyed by the number after the child name's first
 * six characters. It then localizes the three labels and hides the window through InitUI(0).
 * OpenShop and OpenNetShop show the menu, reveal the task button only when the shop manager
 * reports a task for the NPC, and set the second label to mark the shop type. OnClickBtn branches
 * on the button name and, for the shop button, on that label text, then resumes the game and hides
 * the window.
 */
using UnityEngine;
using System.Collections;

public class NPCTalkShopWnd : MonoBehaviour
{
	private Hashtable nameList = new Hashtable() ;
    /// <summary>
    /// The NPC id stored by the Open methods and passed to TriggerTask when the first button is
    /// clicked.
    /// </summary>
    private int mNpcID = 0;
    private UIGrid mGrid;

    public void InitAwake()
	{
		transform.parent.localPosition = Vector3.zero ;
	    Transform tempTransform = transform.Find("BtnGridListObj");
	    mGrid = tempTransform.GetComponent<UIGrid>();
		for(int i=0; i<tempTransform.childCount;i++)
		{
			Transform childTransform = tempTransform.GetChild(i);
			// A child whose name ends in "2" after six characters gets key 2. Keys 0, 1 and 2 are
			// read directly just below, so those three children must exist.
			int tempID = int.Parse(childTransform.name.Substring(6 ,childTransform.name.Length-6));
			nameList.Add(tempID ,childTransform.Find("Label").GetComponent<UILabel>()) ;
			
			
		    UIEventListener listener = UIEventListener.Get(childTransform.gameObject);
			listener.onClick += OnClickBtn;
		}

        (nameList[0] as UILabel).text = Localization.Localize("NPCTalkShopWnd-JiaoTan");
        (nameList[1] as UILabel).text = Localization.Localize("NPCTalkShopWnd-shop");
        (nameList[2] as UILabel).text = Localization.Localize("NPCTalkShopWnd-backGame");

		InitUI(0);
	}
	
	private void InitUI(int index)
	{
		this.gameObject.SetActive(false);
		
		// Buttons with a key below index are shown, except one whose label holds the talk text;
		// all others are hidden. So InitUI(0) hides every button, and InitUI(3) shows buttons 1
		// and 2 while hiding button 0.
		for(int i=0;i<nameList.Count;i++){
			UILabel labelComp = (UILabel)nameList[i];
			if(i<index){
				if(labelComp.text == Localization.Localize("NPCTalkShopWnd-JiaoTan")){
				   labelComp.transform.parent.gameObject.SetActive(false);                    
				}else{
					labelComp.transform.parent.gameObject.SetActive(true);	
				}
			}else{
				labelComp.transform.parent.gameObject.SetActive(false);
			}
		}
	}
	
	private void OnClickBtn(GameObject go)
	{
        // These case labels rely on the children being named "Button0".."Button2", which matches
        // the name-parsing rule in InitAwake.
        switch (go.name)
	    {
	        case "Button0":
	            Main.shopMgr.TriggerTask(mNpcID);
	            this.gameObject.SetActive(false);
                FightUIInterface.StaticSetGameState(GameState.RUNNING);
	            FightUIInterface.SetItemLayerBoxActive(false);
	            break;
            case "Button1":
                FightUIInterface.StaticSetGameState(GameState.RUNNING);
                // Whichever Open method ran last has set this label's text, and that text decides
                // between the net shop and the regular shop.
                if ((nameList[1] as UILabel).text == Localization.Localize("NPCTalkShopWnd-netShop"))
                {
                    FightUIInterface.OpenNetShopInStatic();
                }
                else if ((nameList[1] as UILabel).text == Localization.Localize("NPCTalkShopWnd-shop"))
                {
                    FightUIInterface.OpenShopWnd();
                }
                this.gameObject.SetActive(false);
                FightUIInterface.SetItemLayerBoxActive(false);
                break;
            case "Button2":
                this.gameObject.SetActive(false);
                FightUIInterface.StaticSetGameState(GameState.RUNNING);
                FightUIInterface.SetItemLayerBoxActive(false);
                break;
	    }
	}

    /// <summary>
    /// 打开商店
    /// </summary>
    public void OpenShop(int npcID)
	{
        // InitUI deactivates the window first. It is reactivated below, after the labels are set.
        InitUI(3);
        mNpcID = npcID;
	    if (Main.shopMgr.HasTriggerTask(npcID))
	    {
            (nameList[0] as UILabel).transform.parent.gameObject.SetActive(true);
	        (nameList[0] as UILabel).text = Localization.Localize("NPCTalkShopWnd-JiaoTan");
	    }
        
        (nameList[1] as UILabel).text = Localization.Localize("NPCTalkShopWnd-shop");

        this.gameObject.SetActive(true);
	    AudioClip _clip = Main.assetMgr.queryConstAsset("tanchuerjikuang_S",ABdataType.Sound) as AudioClip;
		if (_clip != null)
			NGUITools.PlaySound(_clip, Main.audioMgr.getEffectVolume());
	    FightUIInterface.SetItemLayerBoxActive(true);
        // The grid is laid out again because the set of visible buttons has changed.
        mGrid.repositionNow = true;
	}

    /// <summary>
    /// Works the same as OpenShop, except that the second label is set to the net-shop text, which
    /// routes the shop button to the net shop.
    /// </summary>
    public void OpenNetShop(int npcID)
    {
        InitUI(3);
        mNpcID = npcID;
        if (Main.shopMgr.HasTriggerTask(npcID))
        {
            (nameList[0] as UILabel).transform.parent.gameObject.SetActive(true);
            (nameList[0] as UILabel).text = Localization.Localize("NPCTalkShopWnd-JiaoTan");
        }

        (nameList[1] as UILabel).text =  Localization.Localize("NPCTalkShopWnd-netShop");
        this.gameObject.SetActive(true);
        AudioClip _clip = Main.assetMgr.queryConstAsset("tanchuerjikuang_S", ABdataType.Sound) as AudioClip;
        if (_clip != null)
            NGUITools.PlaySound(_clip, Main.audioMgr.getEffectVolume());
        FightUIInterface.SetItemLayerBoxActive(true);
        mGrid.repositionNow = true;
    }
}
