/*
 * Stops the legacy animation and rewinds its "broken" clip to the start.
 */
using UnityEngine;

public class TestStone : MonoBehaviour {

	// Use this for initialization
	public TestStone(){
	}

	public void resetAni(){
		Debug.Log("resetAni");
		animation.Stop();
		animation["broken"].normalizedTime=0f;
	}
}
