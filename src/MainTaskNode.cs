/*
 * Holds one task step as a flat record of settings for every kind of step, with no logic of its
 * own. Strings and lists start empty rather than null, numbers start at zero and flags at false,
 * so a field that a step leaves unset can be read without a null check.
 */
using System.Collections.Generic;
using UnityEngine;

// 任务节点: one step of a task part; nodeType picks the Task that runs it, nextid joins successors with '-'
[System.Serializable]
public class MainTaskNode
{
	public string id = string.Empty;
	public TaskNodeType nodeType;
	public string nextid = string.Empty;
	public string firstid = string.Empty;
	public string secondid = string.Empty;
	public string npcid = string.Empty;
	public string npcid1 = string.Empty;
	public string npcid2 = string.Empty;
	public string npcids = string.Empty;
	public string npcids2 = string.Empty;
	public string troopid = string.Empty;
	public string goodsid = string.Empty;
	/// <summary>
	/// The count is stored as text like the ids, so a reader has to parse it.
	/// </summary>
	public string goodsnum = string.Empty;
	public string allNodeStr = string.Empty;
	public string allNodeStr2 = string.Empty;
	public string allNodeStr3 = string.Empty;
	public string ani = string.Empty;
	public string cameraAni = string.Empty;
	public string soundId = string.Empty;
	public int Exp;
	public int WeatherID;
	public int allNodeint;
	public int shakeAngle;
	/// <summary>
	/// No unit or range checks are made on these floats here; each stays 0 unless the node sets it.
	/// </summary>
	public float times;
	public float darktimes;
	public float Inbackspeed;
	public float OutBackspeed;
	public float addbackspeed;
	public float subbackspeed;
	public float radius;
	public float focalSize;
	public float aperture;
	public float maxBlurDis;
	public float blurDegree;
	public float minBlur;
	public float maxBlur;
	public float speed;
	public float allNodeFloat;
	public bool screenAph;
	public bool allBool;
	/// <summary>
	/// Defaults to the zero vector when unset.
	/// </summary>
	public Vector3 npcendpos;
	public List<NpcInit> NpcInitList = new List<NpcInit>();
	public List<NpcMove> NpcMoveList = new List<NpcMove>();
	public List<FriendsValue> Favorability = new List<FriendsValue>();
	public List<TalkOpention> optionsList = new List<TalkOpention>();
	public List<string> npcFdValues = new List<string>();
	public List<OneDuihua> talkList = new List<OneDuihua>();
	public List<string> sceneNameLst = new List<string>();
	//Fight节点: the end conditions the part waits for
	public List<FightCondition> conditions = new List<FightCondition>();
	/// <summary>
	/// These enums default to their member with value 0 when a node leaves them unset.
	/// </summary>
	public SceneName scenename;
	public SceneModel scenemodel;
	public SwitchType switchoc;
	public CameraEffect camEffect;
	public TalkWordType talkType;
	public TalkOptionAddType addFdtype;
	public SetGoodsType goodstype;
	public MusicCtrTask musicCTtype;
	public ActorMoveType moveAni;
	public TeamFlag zdgroup;
}
