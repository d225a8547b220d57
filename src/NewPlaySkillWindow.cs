/*
 * Shows a skill's tip and icon next to a movie panel. InitAwake must run before the other methods:
 * it caches the children, adds a background sprite over the movie area, and resets the UI. Display
 * plays the movie for playID unless the skill's state matches a localized text, in which case it
 * shows the background instead.
 */
using UnityEngine;

public class NewPlaySkillWindow : MonoBehaviour
{
    private UILabel zsTipLa;
    private UISprite zsIconSp;
    private WuGongMovieControlWindow wgMovie;
    private GameObject movieBG;
    public void InitAwake()
    {
        zsTipLa = transform.Find("SkillTips").GetComponent<UILabel>();
        zsIconSp = transform.Find("SkillIconUI/SkillIcon").GetComponent<UISprite>();
        wgMovie = transform.Find("WuGongMovieUI").GetComponent<WuGongMovieControlWindow>();
        // The new sprite uses the same atlas as the existing BGSprite child.
        UISprite spMovieBG = NGUITools.AddSprite(gameObject, transform.Find("BGSprite").GetComponent<UISprite>().atlas, "bg99");
        spMovieBG.depth = 1;
        movieBG = spMovieBG.gameObject;
        movieBG.name = "MovieBGSprite";
        movieBG.layer = gameObject.layer;
        movieBG.transform.localPosition = new Vector3(-100.8f, -192f, -15f);
        movieBG.transform.localEulerAngles = Vector3.zero;
        movieBG.transform.localScale = new Vector3(324f, 190f, 1f);
        wgMovie.InitAwake();
        InitUI();
    }
    private void InitUI()
    {
        zsTipLa.text = string.Empty;
        zsIconSp.enabled = false;
        movieBG.SetActive(true);
    }
    public void Display(SkillUIData zsData, int playID)
    {
        zsTipLa.text = zsData.zsTip;
        zsIconSp.spriteName = zsData.zsIcon;
        zsIconSp.enabled = true;
        // A playID of -1 only refreshes the tip and icon; it does not open the window or touch the
        // movie.
        if (playID == -1)
        {
            return;
        }
        Open();
        // This compares against localized text, so zsState has to come from the same localization
        // to match.
        if (zsData.zsState == Localization.Localize("NewZhaoShiUI-BuNengXue"))
        {
            wgMovie.Close();
            movieBG.SetActive(true);
            return;
        }
        wgMovie.Display(playID);
        movieBG.SetActive(false);
    }
    public void Open()
    {
        gameObject.SetActive(true);
    }
    public void StopAndHideMovie()
    {
        wgMovie.Close();
        InitUI();
    }
    public void Close()
    {
        wgMovie.Close();
        gameObject.SetActive(false);
        InitUI();
    }
}
