using UnityEngine;
using System.IO;
using Xunit;

[CollectionDefinition("Engine", DisableParallelization = true)]
public class EngineCollection { }

/// <summary>
/// The engine stand-in is static, so the tests run one at a time, each from Engine.Reset(), and
/// drive the example's own scene and commands.
/// </summary>
[Collection("Engine")]
public abstract class GameTest : System.IDisposable
{
	protected readonly StringWriter Log = new StringWriter();
	readonly TextWriter Console = System.Console.Out;

	protected GameTest()
	{
		System.Console.SetOut(Log);
		Engine.Reset();
	}

	public void Dispose() { System.Console.SetOut(Console); }

	/// <summary>Loads the scene over these saved prefs and runs its first frame.</summary>
	protected string Load(params (string Key, int Value)[] prefs)
	{
		foreach (var p in prefs) PlayerPrefs.SetInt(p.Key, p.Value);
		Program.Start();
		return Program.Screen();
	}

	protected static string Run(params string[] commands)
	{
		string screen = null;
		foreach (string c in commands) screen = Program.Run(c);
		return screen;
	}

	/// <summary>From the main menu through the mode (and level) to the game.</summary>
	protected static string Enter(string mode, string level = null)
	{
		Run("click Play", "click " + mode);
		if (level != null) Run("click " + level);
		return Run("wait 1", "click Start");
	}
}
