/*
 * Zeroes its local position on wake, and its click handler passes the "Main_man" object and a
 * fixed message to MakeWndPrefab.
 */
using UnityEngine;

public class CreateNPCTalkWndManage : MonoBehaviour
{
	void Awake()
	{
		transform.localPosition = new Vector3(0 ,0 ,0) ;
	}
	
	void Start()
	{
	
	}
	
	void Update()
	{
	
	}
		
	
	public void OnClickMakeWnd()
	{
		MakeWndPrefab(GameObject.Find("Main_man") ,"sdfsdf") ;
	}
	
	public void MakeWndPrefab(GameObject obj ,string msg)
	{
	}	
}
