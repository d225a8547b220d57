/*
 * Component linking its effect object to another GameObject: Create adds it and sets the link, and
 * runtime speed changes are passed to the linked object.
 */
using UnityEngine;


public class NcDetachObject : NcEffectBehaviour
{
	public GameObject m_LinkGameObject;

	public static NcDetachObject Create(GameObject parentObj, GameObject linkObject)
	{
		NcDetachObject pComponent = parentObj.AddComponent<NcDetachObject>();
		pComponent.m_LinkGameObject = linkObject;
		return pComponent;
	}

	public override void OnUpdateEffectSpeed(float fSpeedRate, bool bRuntime)
	{
		if (bRuntime) {
			AdjustSpeedRuntime(m_LinkGameObject, fSpeedRate);
		}
	}

}
