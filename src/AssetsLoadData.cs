/*
 * Loads the game's data tables and prefabs from asset bundles under the MusicUse/Data folder when
 * the scene starts, and hands them to DataManager. Start runs as a coroutine: it shows a loading
 * prefab, clears the bundle cache, and loads the NPC table and then the skill table. If an
 * interface prefab is assigned, it next loads every role bundle. It then loads every effect
 * bundle, creates the interface and destroys the loading object. Each bundle is unloaded with
 * false right after its main asset is taken, so that asset stays usable.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Collections.Generic;

public class AssetsLoadData : MonoBehaviour {
	[HideInInspector]
	public  NPCExcelData npcdataExcel;
	[HideInInspector]
	public  JiNengExcelData jinengdataExcel;
    public GameObject jiemianUI;
	public GameObject jiazaiui;
	private GameObject cloneJiaZai;

	/// <summary>
	/// Each yield waits for one WWW request to finish before the next step, so bundles load one
	/// after another.
	/// </summary>
	IEnumerator Start () {
        
        Debug.Log("11111111111111");
        cloneJiaZai =(GameObject)Instantiate(jiazaiui);
        string folderPath = Application.dataPath + "/MusicUse/Data";
																						
		string Path = "file://"+Application.dataPath+"/MusicUse/Data";
		// Clearing the cache first makes LoadFromCacheOrDownload read the files on disk rather
		// than a copy cached earlier under the same version number.
		Caching.CleanCache();

		WWW npcbiao = WWW.LoadFromCacheOrDownload(Path+"/Excel/Npc.assetbundle",1);
		yield return npcbiao;		
		npcdataExcel = npcbiao.assetBundle.mainAsset as NPCExcelData;
		npcbiao.assetBundle.Unload(false);
		DataManager.datamanagerCs.initNpcExcel(npcdataExcel.allNpcData);

        WWW jinengbiao = WWW.LoadFromCacheOrDownload(Path + "/Excel/JiNeng.assetbundle", 1);
        yield return jinengbiao;
        jinengdataExcel = jinengbiao.assetBundle.mainAsset as JiNengExcelData;
        jinengbiao.assetBundle.Unload(false);
        DataManager.datamanagerCs.initJiNengExcel(jinengdataExcel.allJiNengData);

        // Roles are loaded and initRoles is called only when an interface prefab is set.
        if (jiemianUI != null)
        {
            string rolePath = folderPath + "/RoleResource";
            System.IO.DirectoryInfo rolesFiles = new System.IO.DirectoryInfo(rolePath);
            FileInfo[] roles = rolesFiles.GetFiles();

            List<GameObject> RolesList = new List<GameObject>();
            foreach (FileInfo role in roles)
            {
                // The last dot-separated part is the extension, so "hero.ABdata" matches while
                // "hero.ABdata.meta" does not; a name without a dot is compared whole.
                string[] rolename = role.Name.Split(new char[]{'.'});
                if (rolename[rolename.Length - 1] == "ABdata")
                {
                    WWW roledata = WWW.LoadFromCacheOrDownload(Path + "/RoleResource/" + role.Name, 1);
                    yield return roledata;
                    GameObject dt = (GameObject)roledata.assetBundle.mainAsset;
                    roledata.assetBundle.Unload(false);
                    RolesList.Add(dt);
                }

            }
            DataManager.datamanagerCs.initRoles(RolesList);
        }
        string txPath = folderPath + "/TeXiaoResource";
        System.IO.DirectoryInfo txFiles = new System.IO.DirectoryInfo(txPath);
        FileInfo[] txs = txFiles.GetFiles();

        List<GameObject> txList = new List<GameObject>();
        foreach (FileInfo tx in txs)
        {
            string[] txname = tx.Name.Split(new char[]{'.'});
            if (txname[txname.Length - 1] == "ABdata")
            {
                WWW txdata = WWW.LoadFromCacheOrDownload(Path + "/TeXiaoResource/" + tx.Name, 3);
                yield return txdata;
                GameObject dt = (GameObject)txdata.assetBundle.mainAsset;
                txdata.assetBundle.Unload(false);
                txList.Add(dt);
            }

        }
        DataManager.datamanagerCs.initTexiao(txList);

        if (jiemianUI != null)
        {
            
            Instantiate(jiemianUI);
        }
        // The loading object is removed only after every bundle above has loaded.
        Destroy(cloneJiaZai);
	}

}
