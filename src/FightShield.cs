/*
 * Inspector data that FightAreaShield reads: a barrier ID and its initial visibility.
 */
using UnityEngine;

public class FightShield : MonoBehaviour
{
	
	//记录ID
    public string ID;
	
	//打开或关闭
	public bool Open;
	
}
