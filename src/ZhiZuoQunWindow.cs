/*
 * Runs a scrolling credits window. Two text panels tween upward from y 0 to 3723. In normal mode,
 * Update starts the second panel once the first passes y 3500, and the first again once the second
 * does, so the panels keep alternating. Open in game-end mode starts only the first panel, runs it
 * more slowly with end music, and sets no alternation flags. When that tween finishes, GameOver
 * schedules the close five seconds later, and meanwhile Update holds the game state at Talking.
 * Close stops the alternation, zeroes both tweens and stops the music.
 */
using UnityEngine;

public class ZhiZuoQunWindow : MonoBehaviour
{
    private TweenPosition myTween;
    private TweenPosition myTween2;
    private bool isgameEnd = false;

    private bool isMoveOne = false;
    private bool isMoveTwo = false;

    private AudioSource audioData;
    public void InitAwake()
    {
        transform.localPosition = Vector3.zero;
        // Moves the anchor 384 units down before any tween runs.
        transform.Find("TweenAnchor").localPosition = new Vector3(0, -384, 0);
        myTween = transform.Find("TweenAnchor/MovePanel/TweenMoveUI0").GetComponent<TweenPosition>();
        myTween2 = transform.Find("TweenAnchor/MovePanel/TweenMoveUI2").GetComponent<TweenPosition>();
        myTween.eventReceiver = gameObject;
        myTween2.eventReceiver = gameObject;
        // Only the second panel's finish callback is fixed here. Open sets the first panel's
        // callback on every call.
        myTween2.callWhenFinished = "TwoMoveEnd";
        UILabel label0 = myTween.transform.Find("NameLabel0").GetComponent<UILabel>();
        // Removes every occurrence of the localized "zhizuoqun-del" text from each panel's first
        // name label, once at init.
        label0.text = DeleteZhiZuoRen(label0.text);
        UILabel label1 = myTween2.transform.Find("NameLabel0").GetComponent<UILabel>();
        label1.text = DeleteZhiZuoRen(label1.text);
    }

    private string DeleteZhiZuoRen(string mText)
    {
        return mText.Replace(Localization.Localize("zhizuoqun-del"), string.Empty);
    }

    public void Open(bool isGameEnd)
    {
        isgameEnd = isGameEnd;
        gameObject.SetActive(true);
        myTween.from = new Vector3(0, 0, 0);
        myTween.to = new Vector3(0, 3723, 0);
        // Sets the duration in seconds: 225 for the game end and 50 otherwise. At 50 s the 3723
        // units scroll at about 74 units per second.
        myTween.duration = isgameEnd ? 225 : 50;
        myTween.Play(true);
        // Reset after Play rewinds the tween, so it starts from "from" even when it ran before.
        myTween.Reset();
        // The callback is a method name looked up on the event receiver. In game-end mode,
        // finishing leads to GameOver instead of snapping the panel back.
        myTween.callWhenFinished = isGameEnd ? "GameOver" : "OneMoveEnd";

        if (!isGameEnd)
        {
            isMoveOne = true;
            isMoveTwo = false;
        }

        if (isGameEnd)
        {
            Object bgm = Main.assetMgr.queryConstAsset("yzhg0618", ABdataType.Sound);
            if (bgm != null)
            {
                // Plays the end music at the ambience volume, then calls Clear on the audio
                // manager.
                audioData = NGUITools.PlaySound(bgm as AudioClip, Main.audioMgr.getAmvienceVolume());
                Main.audioMgr.Clear();
            }
        }
    }

    private void OneMoveEnd(TweenPosition pos)
    {
        // Snaps the finished panel back to 0, ready for its next run.
        pos.transform.localPosition = Vector3.zero;
    }

    private void TwoMoveEnd(TweenPosition pos)
    {
        pos.transform.localPosition = Vector3.zero;
    }

    private void Update()
    {
        if (isgameEnd)
        {
            // Sets the Talking state again whenever something else changes it, for as long as
            // game-end credits are showing.
            if (Main.stateMgr.getCurrState() != GameStateManager.GameState.Talking)
            {
                Main.stateMgr.setCurrState(GameStateManager.GameState.Talking);
            }
        }

        // 如果已经超出移动到一定距离，则返回第一个文本 MovePanel/TweenMoveUI0
        if (isMoveOne)
        {
            // Because 3500 is below the 3723 end point, the other panel starts while this one is
            // still finishing its run.
            if (myTween.transform.localPosition.y >= 3500f)
            {
                myTween2.from = new Vector3(0, 0, 0);
                myTween2.to = new Vector3(0, 3723, 0);
                myTween2.duration = 50;
                myTween2.Play(true);
                myTween2.Reset();
                isMoveTwo = true;
                isMoveOne = false;
            }
        }

        // 如果已经超出移动到一定距离，则返回第二个文本 MovePanel/TweenMoveUI2
        if (isMoveTwo)
        {
            if (myTween2.transform.localPosition.y >= 3500f)
            {
                myTween.from = new Vector3(0, 0, 0);
                myTween.to = new Vector3(0, 3723, 0);
                myTween.duration = 50;
                myTween.Play(true);
                myTween.Reset();
                isMoveOne = true;
                isMoveTwo = false;
            }
        }
    }
    /// <summary>
    /// 关闭制作群窗口
    /// </summary>
    public void Close()
    {
        gameObject.SetActive(false);
        isMoveOne = false;
        isMoveTwo = false;
        // Zeroing both tweens' ranges means a stray replay before the next Open moves nothing.
        myTween.to = Vector3.zero;
        myTween.from = Vector3.zero;
        myTween2.to = Vector3.zero;
        myTween2.from = Vector3.zero;
        // Stops and drops the music only if it is still playing.
        if (audioData != null && audioData.isPlaying)
        {
            audioData.Stop();
            audioData = null;
        }
    }

    private void GameOver()
    {
        // Waits 5 seconds after the game-end scroll finishes before closing.
        Invoke("DelayTimeGameOver", 5);
    }

    private void DelayTimeGameOver()
    {
        // Cancels any other pending call, so the close runs only once.
        CancelInvoke("DelayTimeGameOver");
        if (audioData != null && audioData.isPlaying)
        {
            audioData.Stop();
            audioData = null;
        }
        // Hands the close to the fight UI interface, which ends the credits.
        FightUIInterface.uiInterface.CloseGameZhiZuoQun();
    }
}
