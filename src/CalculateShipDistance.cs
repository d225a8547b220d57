/*
 * At Start, records the horizontal distance between the grandparent transform and this object, so
 * any height difference is ignored.
 */
using UnityEngine;

public class CalculateShipDistance : MonoBehaviour {

	// Use this for initialization
    public float Distance;

	void Start () {
        Transform ShipTransform = transform.parent.parent;
        Distance = Vector3.Distance(ShipTransform.position, new Vector3(transform.position.x, ShipTransform.position.y, transform.position.z));
	}
}
