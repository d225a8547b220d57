/*
 * Holds the NPC, skill, role-prefab and effect tables and drives a preview in which one NPC prefab
 * is spawned at a marker and its skill animations play with matching effects and trails. The init
 * methods fill the lookup tables first. GetNpcJiNengLst must then be called for an NPC so its
 * skills are known to playAni, and borthRole must succeed before PlayAnimation. Update hides the
 * queued trails once the animation stops, and the static fields let other scripts reach the
 * loader, this instance and the camera script.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DataManager : MonoBehaviour {

	public static AssetsLoadData loadDataCs; 
	public static DataManager datamanagerCs;
	public static CameraFr cameraCs;
	private GameObject birthPos;
	private GameObject CloneRole;
	private GameObject curNpc;
	private string curName;
	private List<string> ResourceNpcNameLst = new List<string>();

	public bool aniState = false;
	private Hashtable npcJiNengHs = new Hashtable();
	private Hashtable jinengIdDataHs = new Hashtable();

	private Hashtable nameRoleObjHs = new Hashtable();
	private Hashtable nameTeXiaoObjHs = new Hashtable();
		
	/// <summary>
	/// Skill data keyed by animation name for the NPC last passed to GetNpcJiNengLst; playAni looks
	/// skills up here.
	/// </summary>
	private Hashtable CurJinengNamedata = new Hashtable();

	private List<GameObject> TeXiaoCloneLst = new List<GameObject>();
	private List<NcTrailTexture> nctailLst = new List<NcTrailTexture>();
	private List<TrailRenderer> trailRenderLst = new List<TrailRenderer>();

	/// <summary>
	/// True only until the first role is spawned; borthRole passes it to the camera script and then
	/// clears it.
	/// </summary>
	private bool qian = true;
	/// <summary>
	/// Longest time among the TrailRenderers enabled by the last skill; Update counts it down after
	/// the animation stops.
	/// </summary>
	public float  trailtime;

	// Use this for initialization
	void Awake ()
	{
		loadDataCs = transform.GetComponent<AssetsLoadData>();
		datamanagerCs = this;
		GameObject cameraTar = Camera.main == null ? null : Camera.main.gameObject;
		// Without a main camera it returns before cameraCs is set, so no CameraFr is attached.
		if(cameraTar == null){
			Debug.LogWarning("Not Have MainCamera !! ");
			return ;
		}
		
		cameraTar.AddComponent<CameraFr>();
		cameraCs = cameraTar.GetComponent<CameraFr>();
	}
	
	void Start ()
	{
		birthPos = GameObject.Find("BirthPos");
	}

	/// <summary>
	/// Adds each NPC's resource name to the list and its skill id string to the table;
	/// Hashtable.Add throws if a resource name repeats.
	/// </summary>
	public void initNpcExcel (List<NpcData> npcdataList)
	{
		foreach(NpcData npcdata in npcdataList){
			ResourceNpcNameLst.Add(npcdata.resourceName);
			npcJiNengHs.Add(npcdata.resourceName,npcdata.jiNengIds);
		}
	}
	public void initJiNengExcel (List<JiNengData> jinengdataList)
	{
		foreach(JiNengData jiNengdata in jinengdataList){
			jinengIdDataHs.Add(jiNengdata.id,jiNengdata);
		}
	}
	public void initRoles (List<GameObject> rolesList)
	{
		foreach(GameObject role in rolesList){
			nameRoleObjHs.Add(role.name,role);
		}
	}
	public void initTexiao (List<GameObject> texiaoList)
	{
		foreach(GameObject texiao in texiaoList){
			nameTeXiaoObjHs.Add(texiao.name,texiao);
		}
	}
	public List<string> GetNpcName ()
	{
		return ResourceNpcNameLst;
	}
	
	public List<string> GetNpcJiNengLst (string npcname)
	{
		// Clears the previous NPC's skills first, so playAni finds only this NPC's skills.
		CurJinengNamedata.Clear();
		List<string> JinengLst = new List<string>();
		string jinengIds = (string)npcJiNengHs[npcname];
		if(jinengIds==null){
			return null;
		}

		// For example "101-102-" splits into "101", "102" and an empty piece that is skipped; each
		// id must parse as an int, and animation names must be unique because Hashtable.Add
		// rejects repeats.
		string[] jinengId = jinengIds.Split(new char[1]{'-'});
		foreach(string id in jinengId){
			if(id!=string.Empty){
				JiNengData data = (JiNengData)jinengIdDataHs[int.Parse(id)];
				JinengLst.Add(data.animationName);
				CurJinengNamedata.Add(data.animationName,data);
			}
		}
		return JinengLst;
	}
	
	private GameObject GetRoleObj (string npcName)
	{
		if(!nameRoleObjHs.ContainsKey(npcName)){
			Debug.LogError("Not Have "+npcName+".ABdata");
			return null;
		}
		return (GameObject)nameRoleObjHs[npcName];
	}
	
	/// <summary>
	/// Destroys the previous clone first, so at most one role exists at a time; an unknown name
	/// returns false and leaves no clone.
	/// </summary>
	public bool borthRole (string name)
	{
		if(CloneRole!=null){
			Destroy(CloneRole);
		}
		GameObject roleObj = GetRoleObj(name);
		if(roleObj!=null){
			curName = roleObj.name;
			CloneRole = (GameObject)Instantiate(roleObj,birthPos.transform.position,birthPos.transform.rotation);
			cameraCs.SetCameraTarget(CloneRole.transform ,qian ,true);
			qian = false;
			return true;
		}else {
			return false;
		}
	}

	public void PlayAnimation (string Name)
	{
		// The animation plays on the clone's child named after the prefab, so borthRole must have
		// succeeded first.
		curNpc = CloneRole.transform.Find(curName).gameObject;
		playAni(curNpc,Name);
	}

	public void PlayAnimationClick (GameObject tsf ,string aniName)
	{
		curNpc = tsf;
		playAni(tsf,aniName);
	}

	private void playAni(GameObject cnpc ,string ani)
	{
		// Null for a name not in CurJinengNamedata: the animation still plays and old effects are
		// cleared, but nothing new starts.
		JiNengData jiNengdata = (JiNengData)CurJinengNamedata[ani];
		cnpc.animation.Play(ani);
		aniState = true;
		if(TeXiaoCloneLst.Count>0){
			foreach(GameObject go in TeXiaoCloneLst){
				Destroy(go);
			}
			TeXiaoCloneLst.Clear();
		}

		if(jiNengdata==null){
			return ;
		}
		string[]  TexiaoNameArr = jiNengdata.texiaoName.Split(new char[1]{'-'});
		foreach(string names in TexiaoNameArr){
			if(names!=string.Empty){
				GameObject tex =  (GameObject)nameTeXiaoObjHs[names];
				if(tex == null){
					Debug.LogWarning("Not Have "+jiNengdata.texiaoName+".ABdata");
					continue;
				}
				GameObject ParticleClone = (GameObject)Instantiate(tex,cnpc.transform.position,cnpc.transform.rotation);
				ParticleClone.transform.parent = cnpc.transform.parent;
				TeXiaoCloneLst.Add(ParticleClone);
			}
		}

		string[] gugename = jiNengdata.gugeTexiaoNames.Split(new char[1]{'-'});
		trailtime = 0;
		// Hides every trail under the NPC, then for each child named in gugeTexiaoNames starts one
		// effect, checked in this order: particle system, curve animation, trail texture, trail
		// renderer.
		foreach(Transform tsf in cnpc.GetComponentsInChildren<Transform>()){
			NcTrailTexture nctrail= tsf.GetComponent<NcTrailTexture>();
			if(nctrail!=null){
				nctrail.SetTrailVesible(false);
			}
			TrailRenderer trail = tsf.GetComponent<TrailRenderer> ();
			if(trail!=null){
				trail.renderer.enabled = false;
			}

			foreach(string name in gugename){
				if(name==tsf.name){
					ParticleSystem parsys = tsf.GetComponent<ParticleSystem>();
					if(parsys!=null){
						parsys.Play();
					}else{
						NcCurveAnimation nccurve = tsf.GetComponent<NcCurveAnimation>();
						if(nccurve!=null){
							nccurve.ResetAnimation();

							// GetComponentInChildren returns tsf's own Transform, so this loop
							// walks tsf's direct children.
							foreach(Transform tsff in tsf.GetComponentInChildren<Transform>()){
								NcCurveAnimation curve = tsff.GetComponent<NcCurveAnimation>();
								if(curve!=null){
									curve.ResetAnimation();
								}
							}
						}else if(nctrail!=null){
							nctailLst.Add(nctrail);
							nctrail.SetTrailVesible(true);
						}else if(trail!=null){
							// Keeps the longest trail time; trails of 0.5 and 1.2 seconds give
							// 1.2.
							if(trailtime <trail.time){
								trailtime = trail.time;
							}
							trailRenderLst.Add(trail);
							trail.renderer.enabled = true;
						}
						
					}
				}	
			}
		}
	}

	public void Update ()
	{
		if(curNpc==null){
			return;
		}
		// Runs only after the animation stops, removing at most one TrailRenderer and one
		// NcTrailTexture per frame, since modifying a list during foreach means the loop must exit
		// right away. aniState is reset once both lists are empty.
		if(aniState &&!curNpc.animation.isPlaying){
			trailtime -= Time.deltaTime;
			if(trailtime <= 0){
				foreach(TrailRenderer trail in trailRenderLst){
					trail.renderer.enabled = false;
					trailRenderLst.Remove(trail);
					break;
				}
			}
			foreach(NcTrailTexture nctrail in nctailLst){
				// A trail texture leaves the list only once SetTrailVesible(false) returns true;
				// returning here skips the aniState check for this frame.
				if(nctrail.SetTrailVesible(false)){
					nctailLst.Remove(nctrail);
					return;
				}
			}
			if(nctailLst.Count==0 && trailRenderLst.Count==0){
				aniState = false;
			}		
		}
	}
}
