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
		NewProcess();
	}

	// The game as a new process finds it: an empty world and fresh statics, the same data and save folders.
	protected void NewProcess()
	{
		UnityHost.Reset();
		FreshStatics();
		UnityHost.SetDataFolder(Path.Combine(RepoRoot(), "Assets"));
		UnityHost.SetSaveFolder(saveFolder);
	}

	public virtual void Dispose()
	{
		UnityHost.Reset();
		if (Directory.Exists(saveFolder))
			Directory.Delete(saveFolder, true);
	}

	// The game's static state as a new process has it: every static field of the game's classes back to its
	// default, then the static initialisers run again.
	static void FreshStatics()
	{
		// first every class as a running game has it (touching a field below would run its initialiser too early)
		System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Main).TypeHandle);
		foreach (Type t in typeof(Main).Assembly.GetTypes())
			if (!t.ContainsGenericParameters)
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(t.TypeHandle);
		foreach (Type t in typeof(Main).Assembly.GetTypes())
		{
			if (t.ContainsGenericParameters)
				continue;
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (!f.IsLiteral && !f.IsInitOnly)
					f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
		}
		// Main's first: the others' initialisers use its managers
		RunInitialiser(typeof(Main));
		foreach (Type t in typeof(Main).Assembly.GetTypes())
			if (t != typeof(Main) && !t.ContainsGenericParameters && t.TypeInitializer != null)
				RunInitialiser(t);
	}

	// Calls a type's initialiser code again (ConstructorInfo.Invoke runs it only once per process on .NET)
	static void RunInitialiser(Type t)
	{
		System.Reflection.Emit.DynamicMethod m = new System.Reflection.Emit.DynamicMethod("cctor", typeof(void), Type.EmptyTypes, typeof(HostTest).Module, true);
		System.Reflection.Emit.ILGenerator il = m.GetILGenerator();
		il.Emit(System.Reflection.Emit.OpCodes.Ldc_I8, (long)t.TypeInitializer.MethodHandle.GetFunctionPointer());
		il.Emit(System.Reflection.Emit.OpCodes.Conv_I);
		il.EmitCalli(System.Reflection.Emit.OpCodes.Calli, CallingConventions.Standard, typeof(void), Type.EmptyTypes, null);
		il.Emit(System.Reflection.Emit.OpCodes.Ret);
		((Action)m.CreateDelegate(typeof(Action)))();
	}

	// The game started as the host starts it, up to its main menu.
	protected static void BootToMenu() { Program.BootToMenu(); }

	public static string RepoRoot()
	{
		foreach (AssemblyMetadataAttribute a in typeof(HostTest).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>())
			if (a.Key == "RepoRoot")
				return Path.GetFullPath(a.Value);
		throw new DirectoryNotFoundException("RepoRoot");
	}

	// Whether the actor's status (as the HUD reads it) lists the buff.
	protected static bool HasBuff(Actor actor, int buffID)
	{
		foreach (BuffStatus buff in actor.GetRoleStatus().arrBuff)
			if (buff.nBuffID == buffID)
				return true;
		return false;
	}

	// A key pressed for a frame and released.
	protected static void Press(KeyCode key)
	{
		UnityHost.SetKey(key, true);
		UnityHost.RunFrame();
		UnityHost.SetKey(key, false);
		UnityHost.RunFrame();
	}

	// Runs frames for the given game time.
	protected static void Run(float seconds)
	{
		UnityHost.RunFrames((int)Math.Ceiling(seconds / UnityHost.DefaultStep));
	}
}
