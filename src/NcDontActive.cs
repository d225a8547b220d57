/*
 * Destroys its own GameObject in Awake, as soon as it wakes.
 */
using UnityEngine;


public class NcDontActive : NcEffectBehaviour
{
	void Awake()
	{
		Destroy(gameObject);
	}

	void OnEnable()
	{
	}

}
