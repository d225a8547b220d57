/*
 * Plays a one-shot sprite effect that tweens position and scale, through static methods that use
 * the instance Awake registered. Awake caches the tweens and the child sprite, hides the object,
 * and sets the scale tween to call EffectEnd when it finishes, which hides the object again. Play
 * and SetSpriteImg show it. Awake must run before any static call, and a later instance overwrites
 * the statics.
 */
using UnityEngine;

public class NeiGongEffectSet : MonoBehaviour
{
    static TweenPosition tweenPos;
    static TweenScale tweenScale;
    static UISprite spImg;

    static NeiGongEffectSet effectSet;

    void Awake()
    {
        effectSet = this;
        tweenPos = transform.GetComponent<TweenPosition>();
        tweenScale = transform.GetComponent<TweenScale>();
        spImg = transform.Find("EffectSprite").GetComponent<UISprite>();
        effectSet.gameObject.SetActive(false);

        
        tweenScale.eventReceiver = effectSet.gameObject;
        tweenScale.callWhenFinished = "EffectEnd";

    }

    public static void SetSpriteImg(string imgName)
    {
        effectSet.gameObject.SetActive(true);
        spImg.spriteName = imgName;
    }
    public static void Play(Vector3 fromV, Vector3 toV, Vector3 from2V, Vector3 to2V)
    {
        effectSet.gameObject.SetActive(true);
        tweenPos.from = fromV;
        tweenPos.to = toV;
        tweenScale.from = from2V;
        tweenScale.to = to2V;
        // Each tween is played and then reset, so it restarts from its new from value even if it
        // was mid-run.
        tweenPos.Play(true);
        tweenPos.Reset();
        tweenScale.Play(true);
        tweenScale.Reset();
      
    }
    public void EffectEnd()
    {
        effectSet.gameObject.SetActive(false);
    }

}
