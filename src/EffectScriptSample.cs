/*
 * Empty NcEffectBehaviour subclass that declares the Awake, Start, Update, FixedUpdate, LateUpdate
 * and OnDrawGizmos callbacks with no bodies, so it adds no behaviour of its own.
 */
using UnityEngine;

public class EffectScriptSample : NcEffectBehaviour
{
	//---------------------------------------------------
	void Awake()
	{
	}

	//---------------------------------------------------
	void Start()
	{
	}

	//---------------------------------------------------
	void Update()
	{
	}

	//---------------------------------------------------
	void FixedUpdate()
	{
	}

	//---------------------------------------------------
	public void LateUpdate()
	{
	}

	//---------------------------------------------------
	void OnDrawGizmos()
	{
	}


}
