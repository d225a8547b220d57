/*
 * Moves this object and all its descendants to layer 20 when selected, and back to layer 13 when
 * deselected.
 */
using UnityEngine;


public class OutlineSelect : MonoBehaviour {

    void SetLayerRecursively(GameObject obj, int newLayer)
    {
        obj.layer = newLayer;
        foreach (Transform child in obj.transform)
        {
            SetLayerRecursively(child.gameObject, newLayer);
        }
    }

    public void doSelect() {
        SetLayerRecursively(gameObject, 20);
	}
	
	public void doDisselect() {
        SetLayerRecursively(gameObject, 13);
		}
}
