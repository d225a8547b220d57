using UnityEngine;


/// <summary>
/// Mouse test harness: left pauses, right advances the simulation by 10 seconds, middle plays.
/// </summary>
public class ParticleTest : MonoBehaviour {

	ParticleSystem pts ;
	// Use this for initialization
	void Start ()
	{
		pts = GetComponent<ParticleSystem>();
		// Stopped on start so playback waits for a mouse click.
		pts.Stop();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(Input.GetMouseButtonDown(0)){
			pts.Pause();
			Debug.Log("lizibofang");
		}
		if(Input.GetMouseButtonDown(1)){
			pts.Simulate(10f);
			Debug.Log("lizibofang");
		}
		if(Input.GetMouseButtonDown(2)){
			pts.Play();
			Debug.Log("lizibofang");
		}
	}
}
