/*
 * Play(index) spawns a copy of the indexed effect prefab as a child at zero local offset, unit
 * scale and this object's layer.
 */
using UnityEngine;

public class NGUIEffectManage : MonoBehaviour 
{
    public GameObject[] selectedEffects;

    public void Play(int index)
    {
        GameObject effect = (GameObject)GameObject.Instantiate(selectedEffects[index]);
        effect.transform.parent = transform;
        effect.transform.localPosition = Vector3.zero;
        effect.transform.localScale = Vector3.one;
        effect.layer = transform.gameObject.layer;
    }
}
