/*
 * Tests for the character and skill preview. Open builds the preview scene: one holder carrying
 * AssetsLoadData and DataManager, a main camera and a birth point. It runs the host for a second
 * and takes the DataManager instance from its static field. The tests then read the loaded
 * character and skill tables, spawn roles at the birth point, play skills and check the effects
 * left under the role, and feed in tables built in memory through the Excel data objects.
 */
using System.Data;
using System.Linq;
using UnityEngine;
using Xunit;

// The character and skill preview: AssetsLoadData loads the tables and bundles into DataManager, which spawns and plays skills.
public class PreviewTests : HostTest
{
	/// <summary>
	/// Only set by Open, so every test calls Open before using it.
	/// </summary>
	DataManager dm;
	/// <summary>
	/// Spawned roles and the first skill effect are compared against this point's position (2, 0,
	/// 5) and 90° yaw.
	/// </summary>
	GameObject birth;

	// The preview scene as the host builds it, run until every bundle is in.
	void Open()
	{
		UnityHost.SetUp(() =>
		{
			GameObject holder = new GameObject("DataManager");
			AssetsLoadData load = holder.AddComponent<AssetsLoadData>();
			load.jiazaiui = (GameObject)Resources.Load("JiaZaiUI");
			load.jiemianUI = (GameObject)Resources.Load("JieMianUI");
			holder.AddComponent<DataManager>();
			new GameObject("Main Camera", typeof(Camera)).tag = "MainCamera";
			birth = new GameObject("BirthPos");
			birth.transform.position = new Vector3(2f, 0f, 5f);
			birth.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
		});
		// One second of frames is what the tests allow for the bundles to load; any load error
		// fails here.
		Run(1f);
		dm = DataManager.datamanagerCs;
		Assert.Empty(UnityHost.Errors);
	}

	static string[] Children(Transform t)
	{
		// Names come back in sibling order, so assertions on them also check the order.
		return Enumerable.Range(0, t.childCount).Select(i => t.GetChild(i).name).ToArray();
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	[Fact]
	public void ListsTheCharacters()
	{
		Open();
		Assert.Equal(new[] { "A001", "A002", "A003" }, dm.GetNpcName());
	}

	[Fact]
	public void ListsACharactersSkills()
	{
		Open();
		Assert.Equal(new[] { "gongji01", "jineng02" }, dm.GetNpcJiNengLst("A002"));
		Assert.Null(dm.GetNpcJiNengLst("B001"));
	}

	[Fact]
	public void SpawnsOneCharacterAtTheBirthPoint()
	{
		Open();
		// Spawning a second role replaces the first; the 0.1 s run lets Unity finish destroying
		// A001's clone before it is checked.
		Assert.True(dm.borthRole("A001"));
		GameObject first = GameObject.Find("A001(Clone)");
		Assert.True(dm.borthRole("A003"));
		Run(0.1f);
		// This uses Unity's overloaded equality, which reports a destroyed object as null; a plain
		// reference null check would not.
		Assert.True(first == null);
		Transform role = GameObject.Find("A003(Clone)").transform;
		Assert.True(role.position == birth.transform.position);
		Assert.True(role.rotation.Equals(birth.transform.rotation));
		// B001 has no bundle: the call returns false and logs the error asserted below.
		Assert.False(dm.borthRole("B001"));
		Assert.Contains("Error: Not Have B001.ABdata", UnityHost.Errors);
	}

	[Fact]
	public void PlaysASkillWithItsEffects()
	{
		Open();
		dm.borthRole("A002");
		dm.GetNpcJiNengLst("A002");
		Transform role = GameObject.Find("A002(Clone)").transform;
		// The clip is stretched to 1 s so it is still playing at the 0.1 s check.
		role.Find("A002").animation["jineng02"].length = 1f;
		dm.PlayAnimation("jineng02");
		Run(0.1f);
		Assert.True(role.Find("A002").animation.IsPlaying("jineng02"));
		Assert.Equal(new[] { "A002", "daoqi01(Clone)", "baozha01(Clone)" }, Children(role));
		Assert.True(role.GetChild(1).position == birth.transform.position);
		// the next skill clears the effects of the last one; the plain attack has none
		dm.PlayAnimation("gongji01");
		Run(0.1f);
		Assert.Equal(new[] { "A002" }, Children(role));
	}

	[Fact]
	public void HidesTheTrailsOnceTheClickedSkillHasEnded()
	{
		Open();
		// The model is built by hand: only the two named trail children are meant to stay visible
		// while the skill plays; "other" is the control.
		GameObject model = new GameObject("A001", typeof(Animation));
		TrailRenderer trail = Child(model, "daoguang").AddComponent<TrailRenderer>();
		trail.time = 0.5f;
		NcTrailTexture blade = Child(model, "jianguang").AddComponent<NcTrailTexture>();
		Child(model, "other").AddComponent<TrailRenderer>();
		dm.GetNpcJiNengLst("A001");
		model.animation["jineng01"].length = 2f;
		dm.PlayAnimationClick(model, "jineng01");
		// One second into the 2 s clip, so the skill is still active.
		Run(1f);
		Assert.True(trail.enabled);
		Assert.False(model.transform.Find("other").renderer.enabled);
		Assert.True(dm.aniState);
		model.animation.Stop();
		// After the stop, the trail stays on at 0.3 s and is off by 0.8 s. These checks bracket
		// the trail's own 0.5 s time.
		Run(0.3f);
		Assert.True(trail.enabled);
		Run(0.5f);
		Assert.False(trail.enabled);
		Assert.False(blade.SetTrailVesible(false));
		Assert.False(dm.aniState);
	}

	[Fact]
	public void FillsTheTablesFromADataTable()
	{
		Open();
		DataTable npcs = new DataTable();
		foreach (string c in new[] { "id", "name", "resourceName", "jiNengIds" })
			npcs.Columns.Add(c);
		// "4-5-" lists skills 4 and 5. The trailing dash adds no skill, as the two-item result
		// below shows.
		npcs.Rows.Add("10400", "YeLvQing", "A004", "4-5-");
		DataTable skills = new DataTable();
		foreach (string c in new[] { "id", "name", "animationName", "texiaoName", "gugeTexiaoNames" })
			skills.Columns.Add(c, typeof(object));
		// The id is a double in an object column. The skill-table fill must accept a non-string
		// id.
		skills.Rows.Add(5.0, "腿法", "jineng04", "zhangfeng01", "");
		NPCExcelData npcData = (NPCExcelData)ScriptableObject.CreateInstance(typeof(NPCExcelData));
		npcData.SetData(npcs);
		JiNengExcelData skillData = (JiNengExcelData)ScriptableObject.CreateInstance(typeof(JiNengExcelData));
		skillData.SetData(skills);
		// The string "10400" comes back as an int id.
		Assert.Equal(10400, npcData.allNpcData[0].id);
		dm.initNpcExcel(npcData.allNpcData);
		dm.initJiNengExcel(skillData.allJiNengData);
		Assert.Equal(new[] { "A001", "A002", "A003", "A004" }, dm.GetNpcName());
		// Skill 4 resolves to jineng03 from the tables already loaded; skill 5 is the row added
		// here.
		Assert.Equal(new[] { "jineng03", "jineng04" }, dm.GetNpcJiNengLst("A004"));
	}
}
