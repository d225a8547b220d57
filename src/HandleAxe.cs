/*
 * Drops a blade child when the controlled actor enters this trigger and raises it when that actor
 * leaves. Movement runs in FixedUpdate from the axeDown and axeUp request flags. downComplete
 * records that a full fall has finished. The HandleAxeHurt on the blade loses canHurt when the
 * blade reaches the bottom and gets it back when the blade is back up, so it can kill from the top
 * and while falling.
 */
using UnityEngine;

public class HandleAxe : MonoBehaviour
{
    private Transform tr;
    private Transform axe;

    private bool downComplete;
    private bool axeDown;
    private bool axeUp;

    private float axeStartPosY;
    private float axeEndPosY;

    private HandleAxeHurt axHurt;

    public float AxeDownSpeed = 50f;
    public float AxeUpSpeed = 10f;

    public AudioClip AxeHurtSound;
    void Start()
    {
        tr = transform;

        axe = tr.FindChild("dg_zhadao");
        axeStartPosY = axe.localPosition.y;
        // The fall spans 8.8 units below the starting local y of "dg_zhadao".
        axeEndPosY = axeStartPosY - 8.8f;
        axHurt = axe.GetComponent<HandleAxeHurt>();

    }

    void FixedUpdate()
    {
        if (axeDown)
        {
            DownAxe();
        }

        if (axeUp)
        {
            UpAxe();
        }
    }

    void DownAxe()
    {
        if (axe.localPosition.y >= axeEndPosY && !downComplete)
        {
            // Inside FixedUpdate, Time.deltaTime is the fixed step. At 0.02 s and speed 50 the
            // blade moves 1 unit per step, so it falls about 9 steps.
            axe.Translate(Vector3.back * Time.deltaTime * AxeDownSpeed);
        }
        else
        {
            downComplete = true;
            axeDown = false;
            axHurt.canHurt = false;
        }
    }

    void UpAxe()
    {
        // Rising needs a finished fall. An exit before that clears the request at once and sets
        // canHurt back to true while the blade keeps falling.
        if (axe.localPosition.y <= axeStartPosY && downComplete)
        {
            axe.Translate(Vector3.forward * Time.deltaTime * AxeUpSpeed);
        }
        else
        {
            downComplete = false;
            axeUp = false;
            axHurt.canHurt = true;
        }
    }

    void OnTriggerEnter(Collider obj)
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

        if (AxeHurtSound != null)
        {
            audio.PlayOneShot(AxeHurtSound);
        }
        axeDown = true;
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

        axeUp = true;
    }
}
