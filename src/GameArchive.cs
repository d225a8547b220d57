/*
 * Serializable contents of one save file: show data and archives of items, tasks, camera, scenes,
 * tutorial, treasure boxes, two level states, party and favorability.
 */
using System;
using System.Collections;
using System.Collections.Generic;

//一个存档文件的内容 (BinaryFormatter)
[Serializable]
public class GameArchive
{
	public ArchiveShowData showData;
	public ItemArchive items;
	public TaskArchive tasks;
	public CameraArchive camera;
	public List<OneSceneState> sceneStates;
	public XinShouArchive xinShou;
	//TreasureBoxManager.CreateArchive
	public ArrayList treasureBoxes;
	public WuXianChiData wuXianChi;
	public LuoYingZhenData luoYingZhen;
	/// <summary>
	/// Party and favorability start empty rather than null, so a new archive can be filled
	/// directly.
	/// </summary>
	public List<PartyArchive> party = new List<PartyArchive>();
	//FavorabilityType -> value
	public Hashtable favorability = new Hashtable();
}
