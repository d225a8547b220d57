/*
 * Raises a door child when the controlled actor enters this trigger while team CheckTeamID is
 * dead, and lowers it again when that actor leaves. The trigger handlers only set request flags:
 * doorDown asks for opening and doorUp asks for closing. Update moves the door a step each frame.
 * doorOpenComplete decides which request may run, so the door only opens from closed and only
 * closes from fully open.
 */
using UnityEngine;

public class HandleAutoDoor : MonoBehaviour
{
    private Transform tr;
    private Transform door;
    private float doorStartPosY;
    private float doorEndPosY;

    private bool doorOpenComplete;
    private bool doorDown;
    private bool doorUp;

    public int CheckTeamID = 0;
    public int DisplayTeamID = 0;

    public float DoorUpSpeed = 1f;
    public float DoorDownSpeed = 2f;

    public AudioClip OpenDoorSound;

    void Start()
    {
        tr = transform;

        // The child "dg_damen_04" must exist; the open height is fixed at 6 units above its
        // starting local y.
        door = tr.FindChild("dg_damen_04");
        doorStartPosY = door.localPosition.y;
        doorEndPosY = doorStartPosY + 6;
    }

    void Update()
    {
        // Opening and closing cannot run together. A pending close starts in the same Update in
        // which opening completes.
        if (!doorOpenComplete && doorDown)
        {
            OpenDoor();
        }

        if (doorOpenComplete && doorUp)
        {
            CloseDoor();
        }
    }

    void OpenDoor()
    {
        if (door.localPosition.y < doorEndPosY)
        {
            // Moves DoorUpSpeed units per second along the door's own forward axis and stops on
            // the first frame its local y reaches the end value, so it can overshoot by one
            // frame's step.
            door.Translate(Vector3.forward * Time.deltaTime * DoorUpSpeed);
        }
        else if(door.localPosition.y >= doorEndPosY)
        {
            doorOpenComplete = true;
            doorDown = false;
        }
    }

    void CloseDoor()
    {
        if (door.localPosition.y > doorStartPosY)
        {
            door.Translate(Vector3.back * Time.deltaTime * DoorDownSpeed);
        }
        else if (door.localPosition.y <= doorStartPosY)
        {
            doorOpenComplete = false;
            doorUp = false;
        }
    }

    void OnTriggerEnter(Collider obj)
    {
        ActorComponent ac = obj.GetComponent<ActorComponent>();
        if (ac == null || ac.GetActor() == null)
        {
            return;
        }
        if (!ac.GetActor().IsBeControlled())
        {
            return;
        }
	// With CheckTeamID left at 0, the door never opens from this trigger.
	if (CheckTeamID != 0 && Main.actorMgr.IsTeamDead(CheckTeamID))
        {
            if (OpenDoorSound != null)
            {
                // Uses the AudioSource on this object; the sound plays even when the door is
                // already open.
                audio.PlayOneShot(OpenDoorSound);
            }
            // A close request left from an exit before the door was fully open is dropped.
            if (!doorOpenComplete)
            {
                doorUp = false;
            }
            doorDown = true;
        }
    }

    void OnTriggerExit(Collider obj)
    {
        ActorComponent ac = obj.GetComponent<ActorComponent>();
        if (ac == null)
        {
            return;
        }
        if (ac.GetActor() == null)
        {
            return;
        }
        if (!ac.GetActor().IsBeControlled())
        {
            return;
        }
        if (OpenDoorSound != null)
        {
            audio.PlayOneShot(OpenDoorSound);
        }
        // Closing is requested on every exit even if the door never opened. The flag then stays
        // set until the door has closed, or an entry opens it before it was fully open.
        doorUp = true;
    }
}
