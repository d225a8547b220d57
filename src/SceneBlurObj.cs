/*
 * On Awake, registers its transform with the blur manager under objid.
 */
using UnityEngine;

public class SceneBlurObj : MonoBehaviour
{
	
	public int objid;

	void Awake()
	{
		Main.blurManager.RegistBlurObj (objid, gameObject.transform);
	}
}
