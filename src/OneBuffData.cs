/*
 * Fills one slot of a buff row. InitAwake creates the slot's UIBuffData and finds its sprite.
 * AddDataToUI copies the name, tips, icon and duration for the buff's id from the buff table, and
 * hides the slot when the icon is empty. OnHover records the hover state in isShowTip, which
 * UIBuffManage reads so it can close an open tip when it hides the slot.
 */
using UnityEngine;

public class OneBuffData : MonoBehaviour
{
    private UIBuffData buffData;//buff数据类
    
    public void InitAwake()
    {
        buffData = new UIBuffData();
        buffData.buffSp = transform.FindChild("BuffImage").GetComponent<UISprite>();
    }

    public void AddDataToUI(BuffStatus buff)
    {
        BuffInfo info = Main.dataMgr.buffData.GetBuffInfo(buff.nBuffID);
        buffData.buffID = buff.nBuffID;
        buffData.buffIcon = info.szIcon;
        buffData.buffMsg = info.szTips;
        buffData.buffName = info.szName;
        buffData.buffTime = info.fTime;
        buffData.buffSp.spriteName = BagItemManage.CheckAtlasIcon(info.szIcon, "1153");

		if(info.szIcon == string.Empty)
		{
			this.gameObject.SetActive(false);
		}
		else
		{
			this.gameObject.SetActive(true);
		}
    }

    private void OnHover(bool flg)
    {
        buffData.isShowTip = flg;
        BuffTipManage.OnHoverShowTip(flg, buffData);
    }

    public UIBuffData GetBuffData()
    {
        return buffData;
    }
}
