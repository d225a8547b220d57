using UnityEngine;

public class HandleNpcInit : MonoBehaviour
{
    public int teamID = 300;
    void OnTriggerEnter(Collider obj)
    {
        ActorComponent ac = obj.GetComponent<ActorComponent>();
        if (ac == null || ac.GetActor() == null)
        {
            return;
        }
        // The team is shown each time the controlled actor enters.
        if (!ac.GetActor().IsBeControlled())
        {
            return;
        }
        Main.actorMgr.DisplayTeam(teamID);
    }
}
