using UnityEngine;
using System.Collections;

// 角色状态 shown by the HUD; one instance per actor, refreshed in place (the HP bars compare them by reference)
public class RoleStatus
{
	public int nID;
	public string szName = string.Empty;
	public int nLevel;
	public int nHP;
	public int nMaxHP = 1;
	public int nMP;
	public int nMaxMP = 1;
	public int nLockMP;
	public int nHPRecover;
	public int nMPRecover;
	public int nExp;
	public int nUpgradeExp;
	//BuffStatus list
	public ArrayList arrBuff = new ArrayList();
	//AttributeType -> Attribute
	public Hashtable htAttr = new Hashtable();
	public GameObject obj;
	public bool bDisplayHP;
	public bool bDisplayName;
	public string szDisplayWeapon = string.Empty;
}
