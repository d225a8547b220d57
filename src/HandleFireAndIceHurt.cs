/*
 * Applies buff BuffID to an actor hit by this object's particles, but only when that actor is the
 * controlled one. The ac field keeps the last component hit and is overwritten on each collision.
 */
using UnityEngine;

public class HandleFireAndIceHurt : MonoBehaviour
{
    public enum type
    {
        Fire,
        Ice,
        Gas
    }
    public type HurtType = type.Ice;
    public int BuffID;
    private ActorComponent ac;


    void OnParticleCollision(GameObject obj)
    {
        ac = obj.GetComponent<ActorComponent>();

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

        ac.GetActor().buffCtrl.AddBuff(BuffID, ac.GetActor(), 100, true);
    }
}
