using UnityEngine;

public class MouseDragModelRotation : MonoBehaviour 
{
	// Drag the object on top of this collider to rotate it
	// If not set, defaults to the current transform
	public Transform target;
    public Transform target2;
	
	Transform mTrans;
	
	// Speed of the tweening animation
	public float speed = 1f;

	void Start ()
    {
        mTrans = transform;
	}

    /// <summary>
    /// Pre-multiplying turns about the parent's Y axis. With speed 1, a 10-pixel drag to the right
    /// turns by -5 degrees.
    /// </summary>
    void OnDrag(Vector2 delta)
    {
        // Clearing the notification keeps a drag release from also counting as a click.
        UICamera.currentTouch.clickNotification = UICamera.ClickNotification.None;
        if (target != null)
        {
            // target2 must be set whenever target is; it turns by the same angle.
            target.localRotation = Quaternion.Euler(0f, -0.5f * delta.x * speed, 0f) * target.localRotation;
            target2.localRotation = Quaternion.Euler(0f, -0.5f * delta.x * speed, 0f) * target2.localRotation;
        }
        else
        {
            mTrans.localRotation = Quaternion.Euler(0f, -0.5f * delta.x * speed, 0f) * mTrans.localRotation;
        }
    }
}
