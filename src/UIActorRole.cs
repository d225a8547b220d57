/*
 * Data holder tying one UI object and head button to a role.
 */
using UnityEngine;

public class UIActorRole
{
	public GameObject obj;
	public RoleStatus roleStatus;
	public UIImageButton iconHead;
	public int nID;
	public string roleNmae;
}
