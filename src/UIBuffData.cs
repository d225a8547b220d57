/// <summary>
/// Display data of one buff icon: id, sprite, icon, time, name and text.
/// </summary>
public class UIBuffData
{
    public int buffID;//编号
    public UISprite buffSp;
    public string buffIcon;
    
    public float buffTime;
    public string buffName;
    public string buffMsg;

    public bool isShowTip = false;//是否显示提示信息
}
