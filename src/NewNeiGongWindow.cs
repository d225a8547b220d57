/*
 * Shows a hero's neigong list as a panel of slots, plus a centre slot for the active one.
 * IninAwake must run first: it caches children, builds ngList from the slot children, hooks hover,
 * click and press handlers, and hides the panel. Open fills the slots through Display and then
 * shows the panel. Close destroys every effect and hides it again. Clicking a slot asks the actor
 * manager to switch the current neigong, and the centre effect is redrawn only if it agrees.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NewNeiGongWindow : MonoBehaviour
{
    /// <summary>
    /// Maps a slot index to that slot's data. Display and ClearEffects look keys up as 0..n-1, so
    /// slot indices must run from 0 with no gaps; a missing key gives null, and reading its fields
    /// throws.
    /// </summary>
    private Hashtable ngList = new Hashtable();
    private BoxCollider boxCo;
    private UINeiGongMessage currNgData;
    private Transform bigEffectMTrans;
    /// <summary>
    /// Set by a press on a filled slot; the next hover event clears it and skips the hover sound.
    /// </summary>
    private bool isPress;
    private GameObject ngChildObj;
    private UISprite bgSp;
    public void IninAwake()
    {
        boxCo = transform.Find("NeiGongChilds/Sprite").GetComponent<BoxCollider>();
        bgSp = transform.Find("NeiGongChilds/BGSprite").GetComponent<UISprite>();
        bigEffectMTrans = transform.Find("NeiGongChilds/SelectedNeiGongChild");
        // Data for the centre slot; hovering SelectedNeiGongChild reads this object rather than an
        // ngList entry.
        currNgData = new UINeiGongMessage();

        UIEventListener listener = UIEventListener.Get(bigEffectMTrans.gameObject);
        listener.onHover += OnHoverNeiGong;

        Transform parent = transform.Find("NeiGongChilds/NeiGongList");
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            // The index is whatever follows the first 12 characters of the name; a name of 14
            // characters ending in "03" gives 3. A name of 12 characters or fewer, or a
            // non-numeric tail, makes Substring or int.Parse throw.
            int tIndex = int.Parse(child.name.Substring(12, child.name.Length - 12));

            UINeiGongMessage ngData = new UINeiGongMessage();
            ngData.mParent = child;

            // Hashtable.Add throws on a repeated index, so no two slots may parse to the same
            // number.
            ngList.Add(tIndex, ngData);

            UIEventListener cListener = UIEventListener.Get(child.gameObject);
            cListener.onHover += OnHoverNeiGong;
            cListener.onClick += OnClickNeiGong;
            cListener.onPress += OnPressNeiGong;
        }
        ngChildObj = transform.Find("NeiGongChilds").gameObject;
        ngChildObj.SetActive(false);
    }
    private void OnPressNeiGong(GameObject go, bool state)
    {
        int tIndex = int.Parse(go.name.Substring(12, go.name.Length - 12));
        UINeiGongMessage ngData = (UINeiGongMessage)ngList[tIndex];
        // ClearEffects nulls every slot's effect object on Close, so a press on a slot without one
        // is ignored.
        if (ngData.neigongEffectObj == null)
        {
            return;
        }
        isPress = true;
    }
    private void OnClickNeiGong(GameObject go)
    {
        int tIndex = int.Parse(go.name.Substring(12, go.name.Length - 12));
        UINeiGongMessage ngData = (UINeiGongMessage)ngList[tIndex];
        if (ngData.neigongEffectObj == null)
        {
            return;
        }
        // The centre effect, the refresh and the switch sound only run once the actor manager
        // accepts the change.
        bool ok=Main.actorMgr.SetCurNeiGong(UIRoleHeadList.currHeroID, ngData.neigongID);
        if (ok)
        {
            ChangeCenterEffect(ngData);
            FightUIInterface.FlushAttNeiGongMsg();
            UnityEngine.Object objSe = Main.assetMgr.queryConstAsset("qiehuanjneigong_S", ABdataType.Sound);
            if (objSe != null)
            {
                NGUITools.PlaySound((AudioClip)objSe, Main.audioMgr.getEffectVolume());
            }
        }
    }
    private void ChangeCenterEffect(UINeiGongMessage ngData)
    {
        // The old centre effect is destroyed before the new one is shown, so repeated clicks do
        // not stack effects.
        if (currNgData.neigongEffectObj != null)
        {
            Destroy(currNgData.neigongEffectObj);
        }
        FightUIInterface.ShowNeiGongEffect(bigEffectMTrans, currNgData, ngData.nGSourceData, 0.24f);
    }
    private void OnHoverNeiGong(GameObject go, bool state)
    {
        UINeiGongMessage ngData = null;
        // The centre slot's name has no numeric tail, so it is matched by name before any parsing.
        if (go.name == "SelectedNeiGongChild")
        {
            ngData = currNgData;
        }
        else
        {
            int tIndex = int.Parse(go.name.Substring(12, go.name.Length - 12));
            ngData = (UINeiGongMessage)ngList[tIndex];
        }
        if (ngData.neigongEffectObj == null)
        {
            return;
        }
        // The tip is updated on both hover enter and hover leave, before the press check can
        // return.
        NeiGongTipManage.OnHoverShowTip(state, ngData);
        // The hover sound plays only on enter, and not on the hover that follows a press; that
        // hover also resets isPress.
        if (!state||isPress)
        {
            isPress = false;
            return;
        }
        UnityEngine.Object objSe = Main.assetMgr.queryConstAsset("shubiaoxiangying_S", ABdataType.Sound);
        if (objSe != null)
        {
            NGUITools.PlaySound((AudioClip)objSe, Main.audioMgr.getEffectVolume());
        }
    }
    public void Display()
    {
        // Both are sized from the screen. On a 1920x1080 screen the collider is 1970x1130 and the
        // background is 2570x1730.
        boxCo.size =new Vector3(Screen.width+50,Screen.height+50,0);
        bgSp.transform.localScale =new Vector3(Screen.width+650,Screen.height+650,1);


        ArrayList neiGonglist = Main.actorMgr.GetNeiGong(UIRoleHeadList.currHeroID);
        NeiGong currNg = Main.actorMgr.GetCurNeiGong(UIRoleHeadList.currHeroID);

        // Slot i shows the hero's i-th neigong, so a hero with more neigongs than slots hits a
        // null ngList entry and throws.
        for (int i = 0; i < neiGonglist.Count; i++)
        {
            NeiGong ng = (NeiGong)neiGonglist[i];

            UINeiGongMessage ngData = (UINeiGongMessage)ngList[i];
            FightUIInterface.ShowNeiGongEffect(ngData.mParent, ngData, ng,0.14f);

            if (currNg.neiGongInfo.nID == ng.neiGongInfo.nID)
            {
                // The centre effect waits until the end of the frame. Open calls Display before it
                // activates the panel, so by then activeSelf is true; if Close ran in the
                // meantime, no centre effect is made.
                StartCoroutine(DelayMakeNeiGong(ngData));
            }            
        }
    }
    private IEnumerator DelayMakeNeiGong(UINeiGongMessage ngdata)
    {
        yield return new WaitForEndOfFrame();
        if (ngChildObj.activeSelf)
        {
            ChangeCenterEffect(ngdata);
        }        
    }
    /// <summary>
    /// Copies a neigong's display fields into the centre slot's data; nGSourceData and the effect
    /// objects are left untouched.
    /// </summary>
    public void AddDataToList(NeiGong neigong)
    {
        currNgData.neigongName = neigong.neiGongInfo.szName;
        currNgData.neigongLevel = neigong.nLevel;
        currNgData.buffList = neigong.neiGongInfo.buffList;
        currNgData.neigongIcon = neigong.neiGongInfo.szIcon;
        currNgData.neigongType = neigong.neiGongInfo.eType;
        currNgData.neigongID = neigong.neiGongInfo.nID;
        currNgData.neigongParticle = neigong.neiGongInfo.szParticle;
        currNgData.neigongTips = neigong.neiGongInfo.szTips;
    }
    public void Open()
    {
        Display();
        ngChildObj.SetActive(true);
    }
    public void Close()
    {
        ClearEffects();
        ngChildObj.SetActive(false);
    }
    private void ClearEffects()
    {
        // Reads keys 0..Count-1, which relies on the same consecutive numbering as Display.
        for (int i = 0; i < ngList.Count; i++)
        {
            UINeiGongMessage ngData = (UINeiGongMessage)ngList[i];
            if (ngData.neigongEffectObj != null)
            {
                Destroy(ngData.neigongEffectObj);
                ngData.neigongEffectObj = null;
            }           
        }
        if (currNgData.neigongEffectObj != null)
        {
            Destroy(currNgData.neigongEffectObj);
            currNgData.neigongEffectObj = null;
        }
    }

}

/// <summary>
/// Per-slot data: mParent is the slot's transform, and neigongEffectObj is the live effect that
/// ClearEffects destroys and nulls.
/// </summary>
public class UINeiGongMessage
{
    public int neiGongPos;
    public string neigongTips;
    public int neigongID;
    public string neigongName;
    public GameObject neigongEffect;
    public int neigongLevel;
    public NeiGongType neigongType;
    public string neigongParticle;
    public string neigongIcon;
    public List<int> buffList;
    public GameObject neigongEffectObj;
    public Transform mParent;
    public ParticleSystem effectSystem;
    public NeiGong nGSourceData;
}
