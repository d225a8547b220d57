// The host's part: sets the data folder, builds what a scene would hold and runs frames under the engine stand-in.
using System;
using System.IO;
using UnityEngine;

static class Program
{
	static int Main(string[] args)
	{
		UnityHost.SetDataFolder(Path.Combine(RepoRoot(), "Assets"));
		if (args.Length > 0 && args[0] == "preview")
			return Preview();
		Console.WriteLine("usage: dotnet run --project example -- preview   (the character and skill preview)");
		return 0;
	}

	// The preview scene: DataManager and AssetsLoadData on one object (its loading and interface
	// prefabs are art: blank placeholders), the main camera and the birth point.
	static int Preview()
	{
		AssetsLoadData load = null;
		UnityHost.SetUp(() =>
		{
			GameObject holder = new GameObject("DataManager");
			load = holder.AddComponent<AssetsLoadData>();
			load.jiazaiui = (GameObject)Resources.Load("JiaZaiUI");
			load.jiemianUI = (GameObject)Resources.Load("JieMianUI");
			holder.AddComponent<DataManager>();
			new GameObject("Main Camera", typeof(Camera)).tag = "MainCamera";
			new GameObject("BirthPos");
		});
		for (int i = 0; i < 300 && load.jinengdataExcel == null; i++)
			UnityHost.RunFrame();
		if (load.jinengdataExcel == null)
		{
			Console.WriteLine("The preview's tables did not load.");
			return 1;
		}
		DataManager data = DataManager.datamanagerCs;
		Console.WriteLine("Characters and their skills:");
		foreach (string npc in data.GetNpcName())
			Console.WriteLine("  " + npc + ": " + string.Join(", ", data.GetNpcJiNengLst(npc)));
		return 0;
	}

	static string RepoRoot()
	{
		string dir = Directory.GetCurrentDirectory();
		while (dir != null && !File.Exists(Path.Combine(dir, "Game.csproj")))
			dir = Path.GetDirectoryName(dir);
		return dir ?? Directory.GetCurrentDirectory();
	}
}
