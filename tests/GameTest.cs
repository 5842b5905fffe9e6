using UnityEngine;
using System.Globalization;
using System.IO;
using System.Linq;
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

	protected static EnemyHandler[] Alive()
	{
		return Object.FindObjectsOfType<EnemyHandler>().Where(e => e.CurrentState != EnemyHandler.AIState.Dead).ToArray();
	}

	protected static string Shoot(Vector3 target)
	{
		return Run(string.Format(CultureInfo.InvariantCulture, "look {0} {1} {2}", target.x, target.y, target.z), "click Fire", "wait 0.1");
	}

	/// <summary>Aims at the head of the first living enemy and fires, a tenth of a second a shot, until done.</summary>
	protected static string Fight(System.Func<bool> done)
	{
		string screen = null;
		for (int i = 0; i < 300 && !done(); i++)
			screen = Alive().Length > 0 ? Shoot(Alive()[0].transform.position + Vector3.up * 1.8f) : Run("wait 0.1");
		return screen;
	}

	/// <summary>From the main menu through the mode (and a level that is no boss level) to the game.</summary>
	protected static string Enter(string mode, string level = null)
	{
		Run("click Play", "click " + mode);
		if (level != null) Run("click " + level);
		return Run("wait 1");
	}
}
