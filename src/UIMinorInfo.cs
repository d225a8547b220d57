/*
 * Shows the teammate panels: each child holds one teammate's display, and Display fills one panel
 * per minor role status in list order and hides the rest.
 */
using System.Collections;
using UnityEngine;

public class UIMinorInfo : MonoBehaviour 
{
	private Hashtable teammateList = new Hashtable();
	
	public void InitAwake()
	{
		for(int i = 0; i < transform.childCount; i++) {
			Transform child = transform.GetChild(i);
			// The key is the name's last character, so a name ending in 2 gets key 2; lookups go
			// by index, so keys must run 0 to Count-1.
			int key = int.Parse(child.name.Substring(child.name.Length - 1,child.name.Length - (child.name.Length - 1)));
			OneTeammateData oneTeammate = child.GetComponent<OneTeammateData>();
			oneTeammate.InitAwake();
			teammateList.Add(key,oneTeammate);
		}
		// All panels start hidden.
		this.ClearData(0);
	}

	public void Display()
	{
		ArrayList list = Main.actorMgr.GetMinorStatus();
		if(list == null) {
			return;
		}
		ClearData(list.Count);
		for (int i = 0; i < list.Count; i++) {
			RoleStatus role = list[i] as RoleStatus;
			OneTeammateData oneData = (OneTeammateData)teammateList[i];
			oneData.AddDataToList(role);
		}
	}

	private void ClearData(int index)
	{
		for(int i = 0; i < teammateList.Count; i++) {
			OneTeammateData oneData = (OneTeammateData)teammateList[i];
			if(i < index) {
				oneData.gameObject.SetActive(true);
			}
			else {			
				oneData.gameObject.SetActive(false);
			}
		}
	}
}
