/*
 * Spawns every member of a configured team around a centre point at random positions. One lazily
 * created instance keeps the list of positions already handed out, so members of one team stay at
 * least minHavaDistance apart. BorthTeam empties that list after each team, so separate teams do
 * not avoid each other's positions. RandomPos looks up the major actor's transform on first use
 * and keeps it cached.
 */
using UnityEngine;  
using System.Collections.Generic;
/// <summary>
/// 敌人队伍出生点
/// </summary>
public class EnemyTeamBorth
{
    private static EnemyTeamBorth instance = null;
    public static EnemyTeamBorth GetInstance()
    {
        if (instance == null)
        {
            instance = new EnemyTeamBorth();
        }
        return instance;
    }

    private Transform zhuJiao;
    private List<Vector3> haveUsePosLst = new List<Vector3>();
    //扩散的半径
    public void BorthTeam(int id, Vector3 yuandian, float minRadius, float maxRadius, float majordistance, float minHavaDistance)
    {
        FightTeamInfo teamInfo = Main.dataMgr.teamData.GetTeamInfo(id);

        // A boss ID of 0 means the team has no boss; otherwise the boss is placed first.
        if (teamInfo.nBossID != 0)
        {
            Main.actorMgr.CreateActor(RandomPos(yuandian, minRadius, maxRadius, majordistance, minHavaDistance), teamInfo.nBossID, 1, 0, string.Empty);
        }

        foreach (TeamNPC teamNPC in teamInfo.allTeamNPCs)
        {
            // Each TeamNPC entry spawns nCount copies of the same NPC ID.
            for (int i = 0, l = teamNPC.nCount; i < l; i++)
            {
                Main.actorMgr.CreateActor(RandomPos(yuandian, minRadius, maxRadius, majordistance, minHavaDistance), teamNPC.nNPCID, 1, 0, string.Empty);
            }
        }

        Clear();
    }

    public Vector3 RandomPos(Vector3 yuandian, float minRadius, float maxRadius, float majordistance, float minHavaDistance)
    {
        if (zhuJiao == null)
        {
            // The transform is cached once and reused by later calls, even if the major actor
            // changes.
            zhuJiao = Main.actorMgr.GetMajor().moveCtrl.GetTransform();
        }
        Vector3 pos = Vector3.zero;
        var count = 0;
        while (true)
        {
            count++;
            // x and z are drawn independently from a square, so a sample can lie up to
            // maxRadius·√2 from the centre (10 gives about 14.1); only minRadius is checked
            // against it.
            pos = yuandian + new Vector3(Random.Range(-maxRadius, maxRadius), 0, Random.Range(-maxRadius, maxRadius));
            // The 101st sample is returned without any distance check and is still recorded as
            // used.
            if (count > 100)
            {
                Debug.Log("ChaoGuoJiSuan 100");
                break;
            }
            var majorDis = Vector3.Distance(pos, zhuJiao.position);

            if (majorDis < majordistance) //与主角的距离小于某个值继续寻找
            {
                continue;
            }

            var dis = Vector3.Distance(pos, yuandian);

            if (dis < minRadius)
            {
                continue;
            }
            // With no used positions yet, a sample only has to pass the two distance checks.
            if (haveUsePosLst.Count > 0)
            {
                var getOut = false;
                foreach (var pl in haveUsePosLst)
                {
                    var usedDis = Vector3.Distance(pl, pos);
                    if (usedDis < minHavaDistance) //与已用位置的距离
                    {
                        getOut = true;
                        break;
                    }
                }
                if (getOut == false)
                {
                    break;
                }
            }
            else
            {
                break;
            }
        }
        haveUsePosLst.Add(pos);
        return pos;
    }

    public void Clear()
    {
        haveUsePosLst.Clear();
    }
}
