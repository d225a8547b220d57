/*
 * Moves the fill of the Foreground sprite toward a target, and while that tween runs makes the
 * Yellowground sprite copy the fill every frame. The CustomOneToZeroTween is added on first use
 * and reused after that. isPlay rejects new targets until the tween's finish callback TweenOver
 * clears it, so calls made during a tween are dropped.
 */
using UnityEngine;

public class ThreeLayerXueTiaoControl : MonoBehaviour
{
    UISprite bground;
    UISprite sp;

    bool isPlay;
    CustomOneToZeroTween tween;

    void Awake()
    {
        sp = transform.Find("Foreground").GetComponent<UISprite>();
        bground = transform.Find("Yellowground").GetComponent<UISprite>();

    }

    void Update()
    {
        if(isPlay)
        {
            // Copying only while the tween runs keeps both layers equal at the end of an increase.
            bground.fillAmount = sp.fillAmount;
        }
    }

    public void StartChange()
    {
        // Picks a random target between 0.01 and 1.
        float num = Random.Range(0.01f, 1.0f);
        PlayTween(num);
    }

    public void PlayTween(float mValue)
    {
        if(isPlay)
        {
            return;
        }
        // An increase animates the foreground up to mValue; a decrease or equal value sets both
        // layers at once.
        if(sp.fillAmount<mValue)
        {
            if(tween == null)
            {
                tween = sp.gameObject.AddComponent<CustomOneToZeroTween>();
            }
            tween.from = sp.fillAmount;
            tween.to = mValue;
            tween.uiSpObj = sp;          //*必须要在 play之前
            tween.Play(true);
            // Reset restarts the tween from the current fill just set as from.
            tween.Reset();
            isPlay = true;
            tween.eventReceiver = gameObject;
            // TweenOver is reached by name through the tween's finish callback.
            tween.callWhenFinished = "TweenOver";
        }
        else
        {
            bground.fillAmount = sp.fillAmount = mValue;
        }
    }

    void TweenOver()
    {
        isPlay = false;
    }
}
