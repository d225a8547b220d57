/*
 * Shows head buttons for the party and tracks which member is selected. InitAwake must run first:
 * it indexes child slots by the number after a 5-character name prefix, finds each slot's head
 * button and hides every slot. Display then fills the slot sprites from the main character and
 * companions reported by Main.actorMgr. Selection goes through OnSelectedActor, which marks one
 * head as pressed, updates the static currHeroID and chooseRoleIndex shared by all instances, and
 * notifies eventReceiver.
 */
using System;
using System.Collections;
using UnityEngine;

public class UIRoleHeadList : MonoBehaviour
{
    [HideInInspector]
    public GameObject saveCloseObj;
    [HideInInspector]
    public bool isSaveOpen = false;
    [HideInInspector]
    public bool isWuGongWnd = false;
    public static int currHeroID = 0;
    public static int chooseRoleIndex = -1;
    public GameObject eventReceiver;
    public string callWhenFinished;

    private UIActorRole currRole;
    private Hashtable arrActorList = new Hashtable();
    private ArrayList nameList = new ArrayList();
    /// <summary>
    /// Parallel to nameList: the name added at position i maps to the sprite prefix at position i,
    /// so the order in AddNameList must match this array.
    /// </summary>
    private string[] imgRoleNames = new string[] { "10100", "101001", "10400", 
                                                   "10200", "10500", "10300" };

    public void InitAwake()
    {
        AddNameList();

        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);

            UIActorRole actorRole = new UIActorRole();
            actorRole.obj = child.gameObject;
            UIImageButton[] imgBtns = child.GetComponentsInChildren<UIImageButton>();
            foreach (var tm in imgBtns)
            {
                // The head is the image button whose target sprite is named "RoleHeadSprite"; a
                // slot without one leaves iconHead null.
                if (tm.target.name == "RoleHeadSprite")
                {
                    actorRole.iconHead = tm;
                }
            }

            // Slot numbers must run contiguously from 0, because later loops read keys 0 to
            // Count-1.
            int index = int.Parse(child.name.Substring(5, child.name.Length - 5));
            arrActorList.Add(index, actorRole);
        }

        ShowRoleVisible(0);
    }

    private void AddNameList()
    {
        nameList.Add(Localization.Localize("UIActorList-NanGongLi"));
        nameList.Add(Localization.Localize("UIActorList-YeLvLi"));
        nameList.Add(Localization.Localize("UIActorList-YeLvQing"));
        nameList.Add(Localization.Localize("UIActorList-ZhaoHeXian"));
        nameList.Add(Localization.Localize("UIActorList-WenSiJiu"));
        nameList.Add(Localization.Localize("UIActorList-YangBuFan"));
    }

    public void OpenSelectedRole(int id)
    {
        // Only a slot whose nID matches is selected; with no match nothing changes.
        for (int i = 0; i < arrActorList.Count; i++)
        {
            UIActorRole role = (UIActorRole)arrActorList[i];
            if (role.nID == id)
            {
                OnSelectedActor(role.obj);
                break;
            }
        }
    }

    public void OnSelectedActor(GameObject go)
    {
        // saveCloseObj is set even when the early return below is taken.
        saveCloseObj = isWuGongWnd ? go : null;
        if (currRole != null)
        {
            // Clicking the already selected slot does nothing unless isSaveOpen is set. That flag
            // forces a full reselect and resend, and is cleared afterwards.
            if (currRole.obj.name == go.name && !isSaveOpen)
            {
                return;
            }
            SetObjectState(currRole, false);
        }
        isSaveOpen = false;
        // The slot parsed from the name becomes the shared selection index.
        chooseRoleIndex = int.Parse(go.name.Substring(5, go.name.Length - 5));
        UIActorRole role = (UIActorRole)arrActorList[chooseRoleIndex];
        currRole = role;
        SetObjectState(currRole, true);
        currHeroID = role.nID;

        if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
        {
            // The receiver's method gets this list as its argument, and a missing method is
            // ignored.
            eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Returns true only while a slot chosen in the isWuGongWnd mode is still active.
    /// </summary>
    public bool isRoleInTroops()
    {
        if (saveCloseObj != null && saveCloseObj.activeSelf)
            return true;

        return false;
    }

    /// <summary>
    /// An unknown name yields an empty prefix, so the sprite names become just "_0.PNG" and so on.
    /// </summary>
    private string GetSpriteName(string name)
    {
        if (nameList.Count <= 0)
        {
            return string.Empty;
        }

        string str = string.Empty;
        for (int i = 0; i < nameList.Count; i++)
        {
            if ((string)nameList[i] == name)
            {
                str = imgRoleNames[i];
                break;
            }
        }
        return str;
    }

    public void Display()
    {
        if (nameList.Count <= 0)
        {
            AddNameList();
        }
        if (currRole != null)
        {
            SetObjectState(currRole, false);
        }
        currRole = null;

        RoleStatus major = Main.actorMgr.GetMajorStatus();
        ArrayList minor = Main.actorMgr.GetMinorStatus();
        // Slots 0 to minor.Count stay visible, so there must be at least minor.Count + 1 slots for
        // the lookups below.
        ShowRoleVisible(minor.Count + 1);

        // The main character is written into slot 0; companions fill slots 1..n.
        UIActorRole majorRole = (UIActorRole)arrActorList[0];
        // Suffix _0 is the normal sprite, _1 the hover sprite and _2 the pressed sprite.
        majorRole.iconHead.hoverSprite = GetSpriteName(major.szName) + "_1.PNG";
        majorRole.iconHead.normalSprite = GetSpriteName(major.szName) + "_0.PNG";
        majorRole.iconHead.pressedSprite = GetSpriteName(major.szName) + "_2.PNG";
        majorRole.iconHead.target.spriteName = majorRole.iconHead.normalSprite;
        majorRole.iconHead.target.MakePixelPerfect();
        majorRole.roleStatus = major;
        majorRole.nID = major.nID;
        currHeroID = major.nID;
        majorRole.roleNmae = major.szName;

        for (int i = 0; i < minor.Count; i++)
        {
            RoleStatus si = (RoleStatus)minor[i];
            UIActorRole ai = (UIActorRole)arrActorList[i + 1];
            ai.iconHead.hoverSprite = GetSpriteName(si.szName) + "_1.PNG";
            ai.iconHead.normalSprite = GetSpriteName(si.szName) + "_0.PNG";
            ai.iconHead.pressedSprite = GetSpriteName(si.szName) + "_2.PNG";
            ai.iconHead.target.spriteName = ai.iconHead.normalSprite;
            ai.iconHead.target.MakePixelPerfect();
            ai.roleStatus = si;
            ai.nID = si.nID;
            ai.roleNmae = si.szName;
        }

        // If a slot was kept from the isWuGongWnd mode, Display leaves nothing selected; otherwise
        // the main character is selected.
        if (saveCloseObj == null)
        {
            OnSelectedActor(majorRole.obj);
        }
    }

    private void SetObjectState(UIActorRole roleObj, bool isShow)
    {
        if (isShow)
        {
            roleObj.iconHead.target.spriteName = roleObj.iconHead.pressedSprite;
        }
        else
        {
            roleObj.iconHead.target.spriteName = roleObj.iconHead.normalSprite;
        }
        // Disabling the selected button stops hover and press from replacing its pressed sprite.
        // MakePixelPerfect resizes the sprite to its source size.
        roleObj.iconHead.enabled = !isShow;
        roleObj.iconHead.target.MakePixelPerfect();
    }

    /// <summary>
    /// The first i_nNum slots are shown and the rest hidden. Every slot goes back to its normal,
    /// clickable state, which also clears the selected look.
    /// </summary>
    private void ShowRoleVisible(int i_nNum)
    {
        for (int i = 0; i < arrActorList.Count; i++)
        {
            UIActorRole role = (UIActorRole)arrActorList[i];
            if (i < i_nNum)
            {
                role.obj.SetActive(true);
            }
            else
            {
                role.obj.SetActive(false);
            }
            role.iconHead.enabled = true;
            role.iconHead.target.spriteName = role.iconHead.normalSprite;
        }
    }
}
