/*
 * Fills an NGUI panel with the stats of the hero selected in a UIRoleHeadList. InitAwake runs once
 * and walks the child transforms. It caches progress bars, labels, the model view and the NeiGong
 * widgets by object name, and builds integer-keyed tables of attribute labels and tooltip data.
 * Open shows the panel and calls FlushAttributeActorData, which the head list also calls back by
 * name after a selection. That method redraws the model, calls Display to write every value from
 * the RoleStatus of UIRoleHeadList.currHeroID, and rebuilds the NeiGong effect. All other instance
 * methods use fields that only InitAwake fills, so it must run first.
 */
using UnityEngine;
using System.Collections;
using System;

public class AttributeWindow : MonoBehaviour
{

    /// <summary>
    /// Appends to the caller's string through ref: the given name, the base value, a coloured
    /// signed extra value when it is non-zero, then a newline, so repeated calls stack one line
    /// each. It reads values through GetBaseValue and GetExtraValue. Example: name "Str ", base 120
    /// and extra -15 append "Str 120[ff0000]-15[-]\n" in NGUI colour markup.
    /// </summary>
    static public void MakeAttributeText(ref string i_szAttributeText, string i_szAttributeName, AttributeType i_eType, RoleStatus i_roleStatus)
    {
        // Hashtable lookup by enum key. If the status has no entry for the type, the result is
        // null and the next line throws a NullReferenceException.
        Attribute oAttribute = (Attribute)i_roleStatus.htAttr[i_eType];
        int nBaseValue = oAttribute.GetBaseValue();
        int nExtraValue = oAttribute.GetExtraValue();
		i_szAttributeText += i_szAttributeName;
        i_szAttributeText += nBaseValue.ToString();
        if (nExtraValue != 0)
        {
            if (nExtraValue < 0)
            {
                // The minus sign is written inside the red tag, so the absolute value is printed
                // after it. An extra of -15 shows as red "-15". Math.Abs throws OverflowException
                // for int.MinValue.
                i_szAttributeText += "[ff0000]-" + System.Math.Abs(nExtraValue).ToString() + "[-]";
            }
            else
            {
                // Positive extras are written in green with an explicit plus, e.g. 8 becomes "+8".
                i_szAttributeText += "[00ff00]+" + nExtraValue.ToString() + "[-]";
            }
        }
        i_szAttributeText += "\n";
    }

    /// <summary>
    /// Builds the same value text as MakeAttributeText but with no name prefix, and returns a new
    /// string. It reads the nBaseValue and nExtraValue fields directly. Example: base 50 and extra
    /// 8 give "50[00ff00]+8[-]\n", while extra 0 gives just "50\n". Display assigns each result to
    /// one label.
    /// </summary>
    static public string CreateAttributeText(AttributeType i_eType, RoleStatus i_roleStatus)
    {
        string szAttributeText = string.Empty;
        Attribute oAttribute = (Attribute)i_roleStatus.htAttr[i_eType];
        int nBaseValue = oAttribute.nBaseValue;
        int nExtraValue = oAttribute.nExtraValue;

        szAttributeText += nBaseValue.ToString();
        if (nExtraValue != 0)
        {
            if (nExtraValue < 0)
            {
                szAttributeText += "[ff0000]-" + System.Math.Abs(nExtraValue).ToString() + "[-]";
            }
            else
            {
                szAttributeText += "[00ff00]+" + nExtraValue.ToString() + "[-]";
            }
        }
        szAttributeText += "\n";
        return szAttributeText;
    }

    // lable列表
    private Hashtable imgBtnList = new Hashtable();
    // 左边列表
    private Hashtable leftUIList = new Hashtable();
    // 右边列表
    private Hashtable rightUIList = new Hashtable();
    // 左边数据List
    private Hashtable leftBuffList = new Hashtable();
    // 右边数据List
    private Hashtable rightBuffList = new Hashtable();

    // 角色列表
    private UIRoleHeadList actorList;

    /// <summary>
    /// Display feeds hp with nHP/nMaxHP, mp through SetLockMP with the whole status, and zy with
    /// nExp/nUpgradeExp.
    /// </summary>
    private UIProgressNum hp;
    private UIProgressNum mp;
    private UIProgressNum zy;
    // 修习技能说明
    private UILabel neigongMsgLa;

    // 角色模型
    private NGUIModelInfo modelInfo;
    // 角色姓名
    private UISprite roleNameSp;
    // 角色等级
    private UILabel roleLevelLa;

    /// <summary>
    /// Found and initialised in InitAwake, opened by OpenNeiGongWnd and closed by Close.
    /// </summary>
    private NewNeiGongWindow neigongWnd;
    // 内功数据
    private UINeiGongMessage currNGData;

    private Transform ngParent;
    private UILabel ngLa;
    /// <summary>
    /// Must run once before Open. GetComponentsInChildren&lt;Transform&gt; returns this transform
    /// and its active descendants only, so a child that is inactive at this point is never cached
    /// and its field stays null.
    /// </summary>
    public void InitAwake()
    {
        transform.localPosition = new Vector3(0.0f,0.0f,0.0f);
        currNGData = new UINeiGongMessage();
        Transform[] children = transform.GetComponentsInChildren<Transform>();

        foreach (Transform child in children)
        {
            if (child.name == "ActorList")
            {
                // The head list is initialised here before Open calls its Display.
                actorList = child.gameObject.GetComponent<UIRoleHeadList>();
                actorList.InitAwake();
                actorList.eventReceiver = this.gameObject;
                // The callback is stored as a method name string, so the compiler does not check
                // it. Renaming FlushAttributeActorData would break role switching without any
                // build error.
                actorList.callWhenFinished = "FlushAttributeActorData";
            }
            else if (child.name == "HP")
            {
                hp = child.GetComponent<UIProgressNum>();
            }
            else if (child.name == "MP")
            {
                mp = child.GetComponent<UIProgressNum>();
            }
            else if(child.name == "Class2Attribute")
            {
                neigongMsgLa = child.GetComponent<UILabel>();
                neigongMsgLa.text = string.Empty;
            }
            else if (child.name == "ZY")
            {
                zy = child.GetComponent<UIProgressNum>();
            }
            else if (child.name == "3DRoleModel") // 角色模型
            {
                modelInfo = child.GetComponent<NGUIModelInfo>();
            }
            else if (child.name == "FontRoleNameSprite")  //角色姓名
            {
                roleNameSp = child.GetComponent<UISprite>();
            }
            else if (child.name == "RoleLevelLabel")  // 角色等级
            {
                roleLevelLa = child.GetComponent<UILabel>();
                roleLevelLa.text = string.Empty;
            }
            else if (child.name == "AttributeUIList")
            {
                // Both attribute tables are keyed by the number at the end of each row's name.
                // Display's indexes 0 to 8 on the left and 0 to 11 on the right must exist as
                // rows.
                leftUIList = GetUILabelList(child);
            }
            else if (child.name == "RightAttributeUIList")
            {
                rightUIList = GetUILabelList(child);

                // Runs after GetUILabelList so the labels are already registered. Only the caption
                // sprites of these five named rows are replaced. Other rows keep the sprite set in
                // the scene.
                for (int i = 0; i < child.childCount; i++)
                {
                    Transform go = child.GetChild(i);
                    if (go.name == "Attribute11")
                    {
                        go.Find("FontSprite").GetComponent<UISprite>().spriteName = "t_sxnlfy";
                    }
                    else if (go.name == "Attribute04")
                    {
                        go.Find("FontSprite").GetComponent<UISprite>().spriteName = "shuzhi_text_yxgj";
                    }
                    else if (go.name == "Attribute05")
                    {
                        go.Find("FontSprite").GetComponent<UISprite>().spriteName = "shuzhi_text_gxgj";
                    }
                    else if (go.name == "Attribute06")
                    {
                        go.Find("FontSprite").GetComponent<UISprite>().spriteName = "shuzhi_text_dxgj";
                    }
                    else if (go.name == "Attribute07")
                    {
                        go.Find("FontSprite").GetComponent<UISprite>().spriteName = "t_sxnlgj";
                    }
                }
            }
            else if (child.name == "NeiGongButton") // 内功
            {
                // ngParent serves as the hover target for the NeiGong tip and as the parent under
                // which MaskShowNeiGong builds the effect.
                ngParent = child;
                UIEventListener listener = UIEventListener.Get(ngParent.gameObject);
                listener.onHover += OnHoverNG;
            }
			else if (child.name == "NeiGongWindow") // 内功
			{
				neigongWnd = child.GetComponent<NewNeiGongWindow>();
                // IninAwake is called here, once, while this window is initialised.
                neigongWnd.IninAwake();
			}
            else if (child.name == "NeiLabel") // 内功“修炼” label
            {
                ngLa = child.GetComponent<UILabel>();
                ngLa.text = string.Empty;
            } 
        }
        // Each title child's name, from the sixth character on, is parsed as its key. A name
        // shorter than five characters throws ArgumentOutOfRangeException, and a non-numeric
        // suffix throws FormatException. A repeated key makes Hashtable.Add throw
        // ArgumentException. SetGameTitleState reads keys 0 to Count-1, so the keys must run from
        // 0 without gaps.
        Transform titleTrans = transform.Find("PublicBG/UITitleAnchor/UITitle").GetComponent<Transform>();
        for (int i = 0; i < titleTrans.childCount; i++)
        {
            Transform child = titleTrans.GetChild(i);
            int Index = int.Parse(child.name.Substring(5, child.name.Length - 5));
            imgBtnList.Add(Index, child.Find("Image Button").GetComponent<UIImageButton>());
        }
        
    }

    // 得到左右列表
    private Hashtable GetUILabelList(Transform child)
    {
        // For each row under the given list, takes the number after the first nine characters of
        // the name as the key. For example, "Attribute11" gives 11. The row's AttributeLabel is
        // cleared and stored under that key and returned to the caller. The row's BGSprite is also
        // wired for hover and click tooltips.
        Hashtable dict = new Hashtable();
        for (int i = 0; i < child.childCount; i++)
        {
            Transform go = child.GetChild(i);
            int Index = int.Parse(go.name.Substring(9, go.name.Length - 9));
            UILabel goLa = go.Find("AttributeLabel").GetComponent<UILabel>();
            goLa.text = string.Empty;
            dict.Add(Index, goLa);

            UISprite goSP = go.Find("BGSprite").GetComponent<UISprite>();
            // NGUI delivers hover and click events only to objects with a collider, so the
            // background sprite needs one before the listener is attached.
            goSP.gameObject.AddComponent<BoxCollider>();
            UIEventListener listener = UIEventListener.Get(goSP.gameObject);

            UIBuffData buffData = new UIBuffData();
            // Only a parent named exactly "AttributeUIList" is treated as the left list. Any other
            // parent registers into the right-hand handlers and rightBuffList.
            if (child.name == "AttributeUIList")
            {
                 listener.onHover += OnHoverLeftAttribute;
                 listener.onClick += OnClickLeftAttribute;

                // Localization keys are built by appending the index, e.g.
                // "AttributeWindow-leftName3" and "AttributeWindow-leftTip3".
                buffData.buffName = Localization.Localize("AttributeWindow-leftName" + Index);
                buffData.buffMsg = Localization.Localize("AttributeWindow-leftTip" + Index);
                leftBuffList.Add(Index, buffData);
            }
            else
            {
                listener.onHover += OnHoverRightAttribute;
                listener.onClick += OnClickRightAttribute;
                
                buffData.buffName = Localization.Localize("AttributeWindow-rightName" + Index);
                buffData.buffMsg = Localization.Localize("AttributeWindow-rightTip" + Index);
                rightBuffList.Add(Index, buffData);
            }
        }
        return dict;
    }

    /// <summary>
    /// A click hides any shown attribute tip by passing false with no data.
    /// </summary>
    private void OnClickRightAttribute(GameObject go)
    {
        BuffTipManage.OnHoverShowTip(false, null);
    }

    private void OnHoverRightAttribute(GameObject go, bool state)
    {
        // The event object is the BGSprite, so its parent row name gives back the same
        // nine-character-prefix key that GetUILabelList stored. The lookup therefore finds the
        // matching tooltip data.
        string name = go.transform.parent.name;
        int Index = int.Parse(name.Substring(9, name.Length - 9));
        UIBuffData data = rightBuffList[Index] as UIBuffData;
        // state is true on hover enter, which shows the tip, and false on exit, which hides it.
        BuffTipManage.OnHoverShowTip(state, data);
    }

    private void OnClickLeftAttribute(GameObject go)
    {
        BuffTipManage.OnHoverShowTip(false, null);
    }

    private void OnHoverLeftAttribute(GameObject go, bool state)
    {
        string name = go.transform.parent.name;
        // Same key recovery as the right-hand handler, against leftBuffList.
        int Index = int.Parse(name.Substring(9, name.Length - 9));
        UIBuffData data = leftBuffList[Index] as UIBuffData;
        BuffTipManage.OnHoverShowTip(state, data);
    }

    /// <summary>
    /// 初始化界面时，选择去切换内功
    /// </summary>
    /// <param name="id">Index</param>
    public void OpenSelectedRoleNeiGong(int id)
    {
        // Passes the index straight to the head list, which handles the selection.
        actorList.OpenSelectedRole(id);
    }


    /// <summary>
    /// Only title entry 0 changes state. With flg true it is disabled and drawn with its pressed
    /// sprite; with false it is re-enabled with its normal sprite. Every entry is then made pixel
    /// perfect so its size matches its current sprite. A missing key gives null and throws at the
    /// first member access.
    /// </summary>
    private void SetGameTitleState(bool flg)
    {
        for (int i = 0; i < imgBtnList.Count; i++)
        {
            UIImageButton imgBtn = imgBtnList[i] as UIImageButton;
            if (i == 0)
            {
                if (flg)
                {
                    imgBtn.enabled = false;
                    imgBtn.target.spriteName = imgBtn.pressedSprite;
                }
                else
                {
                    imgBtn.enabled = true;
                    imgBtn.target.spriteName = imgBtn.normalSprite;
                }
            }
            imgBtn.target.MakePixelPerfect();
        }
    }
	
	public void OpenNeiGongWnd()
	{
		neigongWnd.Open();
        // Passing false hides the NeiGong hover tip that may still be shown from the button.
        NeiGongTipManage.OnHoverShowTip(false, currNGData);
	}

    /// <summary>
    /// The order matters: activate, mark the title, draw the head list, then refresh.
    /// FlushAttributeActorData calls Display(true), so the list is not drawn twice.
    /// </summary>
    public void Open()
    {
        gameObject.SetActive(true);
        SetGameTitleState(true);

        actorList.Display();
        FlushAttributeActorData();
    }

    public void OnChangeRole()
    {
        // Redraws only the 3D model for the current hero. Stats are not refreshed.
        modelInfo.ShowModelToUI(UIRoleHeadList.currHeroID);
    }

    public void Close()
    {
        // Resets the static selection index so the next Open starts from the first role. The model
        // is cleared and the NeiGong window closed along with the panel.
        UIRoleHeadList.chooseRoleIndex = 0;
        modelInfo.ClearModel();
        gameObject.SetActive(false);
        SetGameTitleState(false);
        neigongWnd.Close();
    }
    /// <summary>
    /// 关闭属性，然后再打开刷数值（技能那边）
    /// </summary>
    public void FlushUIData()
    {
        // Refreshes values only. The head list and the model are left as they are.
        Display(true);
    }

    /// <summary>
    /// 每次切换角色都要刷数据
    /// </summary>
    public void FlushAttributeActorData()
    {
        // Model first, then values, then the NeiGong effect, all keyed by the same static
        // currHeroID.
        modelInfo.ShowModelToUI(UIRoleHeadList.currHeroID);
        Display(true);
        MaskShowNeiGong();
    }

    /// <summary>
    /// 说明面板设立当前内功说明
    /// </summary>
    /// <param name="neiGong"></param>
    public void SetCurrentNeiGongMsg(UINeiGongMessage neiGong)
    {
        // The name is shown in cyan. The description is the text after the last '$' in
        // neigongTips, shown in orange on the next line. Tips without '$' are shown whole. A null
        // neigongTips throws at IndexOf.
        string str = "[00ffff]" + neiGong.neigongName + "[-]";
        string desc = neiGong.neigongTips;
        if (neiGong.neigongTips.IndexOf("$") != -1)
        {
            string str1 = neiGong.neigongTips.Substring(0, neiGong.neigongTips.LastIndexOf("$"));
            // Example: tips "a$b$c" give desc "c", the characters after the last '$'.
            desc = neiGong.neigongTips.Substring(neiGong.neigongTips.LastIndexOf("$") + 1, neiGong.neigongTips.Length - (neiGong.neigongTips.LastIndexOf("$") + 1));
            while (str1.IndexOf("$") != -1)
            {
                str1 = str1.Replace("$", "\n");
            }
        }
        neigongMsgLa.text = str + "\n[ff9900]" + desc + "[-]";
    }

    private void OnHoverNG(GameObject go, bool state)
    {
        NeiGongTipManage.OnHoverShowTip(state, currNGData);
    }
    /// <summary>
    /// 刷新内功头像和数据
    /// </summary>
    public void MaskShowNeiGong()
    {
        // Any effect object from a previous call is destroyed before a new one is made. Without
        // this, every role switch would stack another effect under ngParent. A null result from
        // GetCurNeiGong throws when the label is set.
        NeiGong m_neiGong = Main.actorMgr.GetCurNeiGong(UIRoleHeadList.currHeroID);
        if (currNGData != null && currNGData.neigongEffectObj != null)
        {
            Destroy(currNGData.neigongEffectObj);
        }
        // The same currNGData instance is reused and handed to the builder, which is what lets the
        // next call find and destroy its effect object.
        FightUIInterface.ShowNeiGongEffect(ngParent, currNGData, m_neiGong, 0.2f);
        ngLa.text = m_neiGong.neiGongInfo.szName;
    }

    public void CustomMakeNeiGongEffect(Transform mParent, UINeiGongMessage ngMsgObj, NeiGong ngData, float startSize = 0.14f)
    {
        // The same effect builder as MaskShowNeiGong, but for any parent and message object, with
        // a default size of 0.14f instead of 0.2f.
        FightUIInterface.ShowNeiGongEffect(mParent, ngMsgObj, ngData, startSize);
    }

    private string GetRoleName(string name)
    {
		string strName = string.Empty;
		// Compares the status name with six localized names and returns the matching sprite name.
		// A name that matches none of them returns an empty string, which is then set as the
		// sprite name.
		if(name == Localization.Localize("UIActorList-NanGongLi"))
		{
			strName = "10100_0";
		}
		else if( name == Localization.Localize("UIActorList-YeLvLi"))
		{
			
			strName = "10100_1";
		}
		else if(name ==Localization.Localize("UIActorList-YeLvQing"))
		{
			
			strName = "10400";
		}
		else if(name == Localization.Localize("UIActorList-ZhaoHeXian"))
		{
			
			strName = "10200";
		}
		else if(name == Localization.Localize("UIActorList-WenSiJiu"))
		{
			strName = "10500";
		}
		else if(name == Localization.Localize("UIActorList-YangBuFan"))
		{
			strName = "10300";
		}
		return strName;
    }
    /// <summary>
    /// With isFlush false the head list is also redrawn. The flush callers pass true because the
    /// list is already up to date. A missing table key makes the "as UILabel" cast yield null, and
    /// setting text on it throws.
    /// </summary>
    public void Display(bool isFlush = false) 
    {
        if (!isFlush)
        {
            actorList.Display();
        }

        RoleStatus currMajor = Main.actorMgr.GetMajorMinorStatus(UIRoleHeadList.currHeroID);

        // 显示血量条
        hp.SetValue(currMajor.nHP, currMajor.nMaxHP);
        // 显示法力值
        mp.SetLockMP(currMajor);
        // 显示经验
        zy.SetValue(currMajor.nExp, currMajor.nUpgradeExp);
		
		// Example: level 12 shows as "lv12".
		roleLevelLa.text = "lv"+currMajor.nLevel;
        // MakePixelPerfect resizes the sprite to the new name image, which can differ in size
        // between roles.
        roleNameSp.spriteName = GetRoleName(currMajor.szName);
        roleNameSp.MakePixelPerfect();

        #region 初始化左边显示属性
        (leftUIList[0] as UILabel).text = CreateAttributeText(AttributeType.TiZhi, currMajor);
        (leftUIList[1] as UILabel).text = CreateAttributeText(AttributeType.LiDao, currMajor);
        (leftUIList[2] as UILabel).text = CreateAttributeText(AttributeType.GenGu, currMajor);
        (leftUIList[3] as UILabel).text = CreateAttributeText(AttributeType.ShenFa, currMajor);
        (leftUIList[4] as UILabel).text = CreateAttributeText(AttributeType.YuanQi, currMajor);
        (leftUIList[5] as UILabel).text = CreateAttributeText(AttributeType.WuLiGongJi, currMajor);
        (leftUIList[6] as UILabel).text = CreateAttributeText(AttributeType.WuLiFangYu, currMajor);
        (leftUIList[7] as UILabel).text = CreateAttributeText(AttributeType.HuiXin, currMajor);
        (leftUIList[8] as UILabel).text = CreateAttributeText(AttributeType.BiSha, currMajor);
        #endregion
        #region 初始化右边显示属性
        (rightUIList[0] as UILabel).text = CreateAttributeText(AttributeType.ZuiDaYiDongSuDu, currMajor);
        (rightUIList[1] as UILabel).text = CreateAttributeText(AttributeType.ShanBi, currMajor);
        (rightUIList[2] as UILabel).text = CreateAttributeText(AttributeType.JianShang, currMajor);
        (rightUIList[3] as UILabel).text = CreateAttributeText(AttributeType.QiangGong, currMajor);

        (rightUIList[4] as UILabel).text = CreateAttributeText(AttributeType.YinXingNeiGongShangHai, currMajor);
        (rightUIList[5] as UILabel).text = CreateAttributeText(AttributeType.YangXingNeiGongShangHai, currMajor);
        (rightUIList[6] as UILabel).text = CreateAttributeText(AttributeType.DuXingNeiGongShangHai, currMajor);
        (rightUIList[7] as UILabel).text = CreateAttributeText(AttributeType.HunYuanNeiGongShangHai, currMajor);

        (rightUIList[8] as UILabel).text = CreateAttributeText(AttributeType.YinXingNeiGongFangYu, currMajor);
        (rightUIList[9] as UILabel).text = CreateAttributeText(AttributeType.YangXingNeiGongFangYu, currMajor);
        (rightUIList[10] as UILabel).text = CreateAttributeText(AttributeType.DuXingNeiGongFangYu, currMajor);
        (rightUIList[11] as UILabel).text = CreateAttributeText(AttributeType.HunYuanNeiGongFangYu, currMajor);
        #endregion
    }
}
