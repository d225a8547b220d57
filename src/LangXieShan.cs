using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 狼邪山传送阵: a portal sends the hero to one of its birth points, picked at random, so the
/// maze has to be walked by trial.
/// </summary>
public class LangXieShan
{
	public void StartChuanSong(string name, List<Transform> birthPos)
	{
		if (birthPos == null || birthPos.Count == 0)
		{
			Debug.LogError("ChuanSong has no BirthPos:" + name);
			return;
		}
		Transform pos = birthPos[Random.Range(0, birthPos.Count)];
		Main.actorMgr.GetMajor().moveCtrl.SetPosition(pos.position);
	}
}
