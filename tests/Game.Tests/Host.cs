using System;
using System.IO;
using System.Reflection;
using UnityEngine;

// Each test starts from a new, empty world under the engine stand-in, with the repository's Assets/ as the data folder.
public abstract class HostTest : IDisposable
{
	protected readonly string saveFolder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

	protected HostTest()
	{
		UnityHost.Reset();
		UnityHost.SetDataFolder(Path.Combine(RepoRoot(), "Assets"));
		UnityHost.SetSaveFolder(saveFolder);
	}

	public virtual void Dispose()
	{
		UnityHost.Reset();
		if (Directory.Exists(saveFolder))
			Directory.Delete(saveFolder, true);
	}

	public static string RepoRoot()
	{
		foreach (AssemblyMetadataAttribute a in typeof(HostTest).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>())
			if (a.Key == "RepoRoot")
				return Path.GetFullPath(a.Value);
		throw new DirectoryNotFoundException("RepoRoot");
	}

	// Runs frames for the given game time.
	protected static void Run(float seconds)
	{
		UnityHost.RunFrames((int)Math.Ceiling(seconds / UnityHost.DefaultStep));
	}
}
