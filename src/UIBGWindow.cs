/*
 * Shows a full-screen background whose collider catches clicks behind a window, with a sprite that
 * can be shown or hidden.
 */
using UnityEngine;

/// <summary>
/// 透明链接背景
/// </summary>
public class UIBGWindow : MonoBehaviour
{
    private BoxCollider mybox; //透明碰撞盒
    private UISprite bgSp;

    public static bool isNotCloseBG = false;
    private Vector2 spWH;

    /// <summary>
    /// 初始化
    /// </summary>
    public void InitAwake()
    {
        mybox = transform.Find("Sprite").GetComponent<BoxCollider>();
        bgSp = mybox.GetComponent<UISprite>();
        spWH = new Vector2(Screen.width, Screen.height);
    }
    /// <summary>
    /// 打开
    /// </summary>
    public void Open(bool isShowBG = true)
    {
        bgSp.enabled = isShowBG;
        gameObject.SetActive(true);
        mybox.size = new Vector3(Screen.width, Screen.height, 0);
        // Makes the sprite 10 units larger than the screen each way, so a 1280x720 screen gives
        // 1290x730.
        bgSp.transform.localScale = new Vector3(Screen.width + 10, Screen.height + 10, 1);
    }

    private void Update()
    {
        // spWH is only set in InitAwake, so once the screen size differs from that value the
        // sprite is rescaled every frame. The collider is only resized in Open.
        if (spWH.x != Screen.width || spWH.y != Screen.height)
        {
            bgSp.transform.localScale = new Vector3(Screen.width + 10, Screen.height + 10, 1);
        }
    }
    /// <summary>
    /// 关闭
    /// </summary>
    public void Close()
    {
        gameObject.SetActive(false);
        bgSp.enabled = true;
    }
}
