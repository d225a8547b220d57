// Stand-in for the effects toolkit's base behaviour and the trail and curve animation parts the game drives.
using UnityEngine;

public class NcEffectBehaviour : MonoBehaviour
{
	// Called when an effect's playback speed changes; parts that follow the speed override it.
	public virtual void OnUpdateEffectSpeed(float fSpeedRate, bool bRuntime) { }

	// Passes a new speed to every effect part under the object.
	public static void AdjustSpeedRuntime(GameObject target, float fSpeedRate)
	{
		if (target == null)
			return;
		foreach (NcEffectBehaviour effect in target.GetComponentsInChildren<NcEffectBehaviour>(true))
			effect.OnUpdateEffectSpeed(fSpeedRate, true);
	}
}

public class NcTrailTexture : NcEffectBehaviour
{
	bool m_bVisible = true;

	// Shows or hides the trail; answers whether that changed it.
	public bool SetTrailVesible(bool bVisible)
	{
		if (m_bVisible == bVisible)
			return false;
		m_bVisible = bVisible;
		return true;
	}
}

public class NcCurveAnimation : NcEffectBehaviour
{
	public float m_fElapsedTime;

	// Starts the curve animation again from its beginning.
	public void ResetAnimation() { m_fElapsedTime = 0f; }

	void Update() { m_fElapsedTime += Time.deltaTime; }
}
