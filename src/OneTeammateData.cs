/*
 * Shows the teammate's status panel: an HP bar, a second bar, name, head, level, buffs and a
 * neigong icon. InitAwake sets up the buff row, scans all descendants by name to find each widget,
 * and hooks click and hover on the neigong icon. AddDataToList refreshes everything from a
 * RoleStatus and keeps that role for the click handler, which opens the neigong window for it.
 */
using UnityEngine;

/// <summary>
/// 队友管理（我们客户端游戏设计只有一个队友）
/// </summary>
public class OneTeammateData : MonoBehaviour
{
    // 红色变化
    CustomXueTiaoManage RedTween;
    // 蓝色变化
    CustomXueTiaoManage BlueTween;
    //获取队友名称
    UILabel DuiYouName;
    //队友头像
    UISprite DuiYouHead;

    //buff管理
    UIBuffManage buffObj;
    UINeiGongMessage ngMsgObj;

    Transform neigongTrans;
    int saveNeiGongID;

	private UILabel levelLa;
   

    public void InitAwake()
    {
        buffObj = transform.FindChild("BuffGrid").GetComponent<UIBuffManage>();
        buffObj.InitAwake();
        ngMsgObj = new UINeiGongMessage();

        // The list includes this object itself; if no descendant matches a name, that field stays
        // null.
        Transform[] trans = transform.GetComponentsInChildren<Transform>();
        foreach (Transform t in trans)
        {
            if (t.name == "RedSlider")
            {// 红色变化
                RedTween = t.GetComponent<CustomXueTiaoManage>();
            }
            else if (t.name == "BlueSlider")
            {// 蓝色变化
                BlueTween = t.GetComponent<CustomXueTiaoManage>();
            }
            else if (t.name == "TeammateName")
            {
                DuiYouName = t.GetComponent<UILabel>();
            }
            else if (t.name == "TeammateHead")
            {
                DuiYouHead = t.GetComponent<UISprite>();
            }
            else if (t.name == "NeiGongUI")
            {
                neigongTrans = t;
                UIEventListener uiEListener = UIEventListener.Get(neigongTrans.gameObject);
                uiEListener.onClick += OnClickOpenNeiGongWnd;
                uiEListener.onHover += OnHoverNeiGong;
            }
			else if (t.name == "LevelLabel")
            {
                levelLa = t.GetComponent<UILabel>();
                levelLa.transform.localPosition = new Vector3(-31.5f, -1.5f, -10.14f);
            }
        }
    }

    RoleStatus currRole;
    private void OnClickOpenNeiGongWnd(GameObject go)
    {
        NeiGongTipManage.OnHoverShowTip(false, null);
        // currRole is set only by AddDataToList, which must run before the first click.
        FightUIInterface.OtherOpenNeiGongWindow(currRole.nID);
    }
    private void OnHoverNeiGong(GameObject go, bool state)
    {
        NeiGongTipManage.OnHoverShowTip(state, this.ngMsgObj);
    }

    public void AddDataToList(RoleStatus onTeammate)
    {
        currRole = onTeammate;
        // HP fraction for the bar, e.g. 300 of 1200 gives 0.25; the float cast stops integer
        // division from turning it into 0.
        RedTween.PlayTween(onTeammate.nHP / (float)onTeammate.nMaxHP);
        BlueTween.SetBGSpriteLong(onTeammate, true);
        DuiYouName.text = onTeammate.szName;
        DuiYouHead.spriteName = onTeammate.nID + ".PNG";
        DuiYouHead.MakePixelPerfect();
        buffObj.ShowBuffUIList(onTeammate.arrBuff);
        NeiGong ng = Main.actorMgr.GetCurNeiGong(onTeammate.nID);

		levelLa.text = onTeammate.nLevel.ToString();
        // The effect is rebuilt only when the neigong id changes, and the previous effect object
        // is destroyed first so just one stays attached.
        if (ng != null && ng.neiGongInfo != null && saveNeiGongID != ng.neiGongInfo.nID)
        {
            saveNeiGongID = ng.neiGongInfo.nID;

            if (ngMsgObj.neigongEffectObj != null)
            {
                Destroy(ngMsgObj.neigongEffectObj);
            }

            FightUIInterface.ShowNeiGongEffect(neigongTrans, ngMsgObj, ng, 0.08f);
        }
    }
}
