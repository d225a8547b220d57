/*
 * Fills an enemy status panel from a RoleStatus. InitAwake must run before Display. It caches the
 * child widgets, initializes the buff grid, anchors the name on the left and the level on the
 * right at fixed positions, and hides the head icon until data arrives. Display updates the bars,
 * text and icon, then the buff list.
 */
using UnityEngine;
/**
 * 攻击敌人后相应敌人的血蓝自动出现.
 */
public class UIEnemyInfo : MonoBehaviour 
{
    private CustomXueTiaoManage redObj;
    private CustomXueTiaoManage blueObj;
    private UILabel enemyName;
    private UILabel levelLa;

    private RoleStatus DataObj;
    private UIBuffManage buffObj;
    private UISprite enemyHeadSp;    //敌人的图标

    public void InitAwake()  {

        enemyName = transform.Find("EnemyName").GetComponent<UILabel>();
        enemyName.pivot = UIWidget.Pivot.Left;
		enemyName.transform.localPosition = new Vector3(-9.3f,30f,-52f);

        buffObj = transform.Find("BuffGrid").GetComponent<UIBuffManage>();
        buffObj.InitAwake();
        redObj = transform.Find("RedSlider").GetComponent<CustomXueTiaoManage>();
        blueObj = transform.Find("BlueSlider").GetComponent<CustomXueTiaoManage>();
        levelLa = transform.Find("LevelLabel").GetComponent<UILabel>();
        levelLa.pivot = UIWidget.Pivot.Right;
		levelLa.transform.localPosition = new Vector3(-17.8f,29f,-35f);

        enemyHeadSp = transform.Find("EnemyHead").GetComponent<UISprite>();
        enemyHeadSp.enabled = false;

    }
    public void Open() {
        this.gameObject.SetActive(true);
    }

    public void Close() {
        this.gameObject.SetActive(false);
    }

    public void Display(RoleStatus enemy)
    {
        FeedingParameter(enemy);
        // Buffs are passed on even when FeedingParameter has hidden the panel.
        buffObj.ShowBuffUIList(enemy.arrBuff);
    }

    private void FeedingParameter(RoleStatus enemy) {
        
        // An enemy at zero HP hides the panel and skips all widget updates.
        if (enemy.nHP == 0) {
            gameObject.SetActive(false);
            return;
        }
        if (redObj != null) {
            // Bars take a fraction; 30 HP out of 120 gives 0.25.
            redObj.PlayTween((float)enemy.nHP / (float)enemy.nMaxHP, null);
        }
        if (blueObj != null) {
            blueObj.PlayTween((float)enemy.nMP / (float)enemy.nMaxMP, null);
        }
        enemyName.text = enemy.szName;
        levelLa.text = "LV. " + enemy.nLevel.ToString();
        // The icon's sprite name is the enemy ID as text; ID 2001 looks up sprite "2001".
        enemyHeadSp.spriteName = enemy.nID + string.Empty;
        enemyHeadSp.enabled = true;
        enemyHeadSp.MakePixelPerfect();
    }
}
