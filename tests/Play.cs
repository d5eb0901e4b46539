// Test helper: a fresh start of the game (as a new process would have) with its own PlayerPrefs file,
// driven through the host's commands as a player types them.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Play
{
	public readonly string prefs;
	public string last = "";

	public Play(string prefs_file = null)
	{
		prefs = prefs_file ?? Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
		Engine.Reset();
		// A new process: the game's static state starts over from its initial values.
		foreach (Type t in typeof(StaticData).Assembly.GetTypes())
		{
			if (t.ContainsGenericParameters)
				continue;
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (!f.IsLiteral && !f.IsInitOnly)
					f.SetValue(null, null);
			// Reflection's Invoke does not run a type initializer again; a call to it from IL does.
			if (t.TypeInitializer != null)
			{
				var rerun = new System.Reflection.Emit.DynamicMethod("rerun", null, Type.EmptyTypes, t.Module, true);
				var il = rerun.GetILGenerator();
				il.Emit(System.Reflection.Emit.OpCodes.Call, t.TypeInitializer);
				il.Emit(System.Reflection.Emit.OpCodes.Ret);
				((Action)rerun.CreateDelegate(typeof(Action)))();
			}
		}
		UnityEngine.SocialPlatforms.Local.achievements.Clear();
		UnityEngine.SocialPlatforms.Local.signed_in = false;
		PlayerPrefs.FilePath = prefs;
		last = HostApp.Boot();
	}

	/// <summary>Runs the commands in order; returns (and keeps in last) what they printed.</summary>
	public string Do(params string[] commands)
	{
		last = "";
		foreach (string c in commands)
			last += HostApp.Run(c);
		return last;
	}

	public string Screen()
	{
		return Do("screen");
	}

	/// <summary>From the menu into island n, with the daily bonus window closed.</summary>
	public Play Island(int n = 1)
	{
		Do("press Play", "press Island " + n, "wait 3", "press Close Bonus");
		return this;
	}

	/// <summary>Quits as the application does, then starts again on the same PlayerPrefs file.</summary>
	public Play Restart()
	{
		Do("quit");
		return new Play(prefs);
	}
}
