using UnityEngine;
using System.Collections.Generic;

//存档格子: one slot of the save grid and the save it shows
public class OneSaveDataAndUI
{
	public UIImageButton bgBtnImg;
	public GameObject mTransObj;
	public BoxCollider saveBox;
	public UILabel screneNameLa;
	public ArchiveShowData oneSaveData;
	public int saveIndex;
	public string screneName;
	public List<string> taskDatas;
}
