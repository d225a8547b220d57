using UnityEngine;
 
/// <summary>
/// Copies the target position plus height each frame, with no smoothing. target must be set.
/// </summary>
public class SmoothFollowTarget : MonoBehaviour {
 
    public Transform target;
    public float height = 1f;
 
    // Update is called once per frame
    void Update () {
        transform.position = new Vector3(target.position.x, target.position.y + height,target.position.z);
	}
 
}
