/*
 * Base for task nodes: Exec starts a node, Update has an empty default, and Finish advances the
 * task manager from curid to nextid.
 */
using UnityEngine;

public class Task 
{
    protected MainTaskNode taskNode;
	public virtual void Exec(MainTaskNode taskNode)
	{
		
	}
	
	public virtual void Update()
	{
		
	}
	
    public virtual void Finish(string curid, string nextid)
    {
        Main.taskMgr.GoNext(curid,nextid);
    }
}
