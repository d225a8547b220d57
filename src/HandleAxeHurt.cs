/*
 * Kills the controlled actor whose collider enters this trigger, but only while canHurt is true;
 * HandleAxe clears and restores that flag as the blade moves.
 */
using UnityEngine;

public class HandleAxeHurt : MonoBehaviour
{
    public bool canHurt = true;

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

        if (canHurt)
        {
            ac.GetActor().Dead();
        }

    }
}
