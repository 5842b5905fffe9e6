using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

/// <summary>
/// Unity's part: loads the scene, then reads one command a line from standard input and prints what
/// the screen shows after it.
///   click NAME   tap the visible button or toggle of that name
///   key KEY      press a key for one frame (Escape, UpArrow, DownArrow, LeftArrow, RightArrow)
///   look X Y Z   turn the camera to look at a point, as the player's drag does
///   wait SECONDS let that much real time run, 60 frames a second
/// </summary>
public static class Program
{
	public static void Main()
	{
		Engine.PrefsFile = System.IO.Path.Combine(System.AppContext.BaseDirectory, "PlayerPrefs.txt");
		Start();
		System.Console.WriteLine(Screen());
		string line;
		while (!Engine.QuitRequested && (line = System.Console.ReadLine()) != null)
		{
			if (line.Trim() == "") continue;
			System.Console.WriteLine("> " + line);
			System.Console.WriteLine(Run(line));
		}
	}

	public static void Start()
	{
		Scene.Build();
		Engine.LoadScene();
		Engine.RunFrame();
	}

	/// <summary>Runs one command and returns what the screen shows after it.</summary>
	public static string Run(string line)
	{
		string[] w = line.Trim().Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
		switch (w[0])
		{
			case "click":
				GameObject button = Buttons().FirstOrDefault(g => g.name == w[1]);
				if (button == null) return "no such button";
				button.SendMessage("OnClick");
				Engine.RunFrame();
				break;
			case "key":
				Engine.PressKey((KeyCode)System.Enum.Parse(typeof(KeyCode), w[1], true));
				Engine.RunFrame();
				break;
			case "look":
				PlayerManager.Instance.MainCamera.transform.LookAt(new Vector3(Number(w[1]), Number(w[2]), Number(w[3])));
				Engine.RunFrame();
				break;
			case "wait":
				for (int i = Mathf.RoundToInt(Number(w[1]) * 60); i > 0 && !Engine.QuitRequested; i--) Engine.RunFrame();
				break;
			default:
				return "commands: click NAME, key KEY, look X Y Z, wait SECONDS";
		}
		return Engine.QuitRequested ? "The game has quit." : Screen();
	}

	/// <summary>The visible buttons and toggles.</summary>
	static IEnumerable<GameObject> Buttons()
	{
		return Object.FindObjectsOfType<ButtonHandler>().Select(b => b.gameObject).Concat(Object.FindObjectsOfType<UIToggle>().Select(t => t.gameObject));
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	/// <summary>The open screens, visible labels and buttons, and the living enemies.</summary>
	public static string Screen()
	{
		var text = new StringBuilder();
		text.AppendLine("Screens: " + string.Join(", ", ScreenManager.Instance.ScreenObjects.Where(s => s.activeSelf).Select(s => s.name))
			+ (AdMob_Manager.Instance.BannerShown ? "  [banner]" : ""));
		foreach (UILabel label in Object.FindObjectsOfType<UILabel>()) text.AppendLine("  " + label.text);
		text.AppendLine("Buttons: " + string.Join(" ", Buttons().Select(g => g.GetComponent<UIToggle>() == null ? g.name : g.name + (g.GetComponent<UIToggle>().value ? "[on]" : "[off]"))));
		var enemies = Object.FindObjectsOfType<EnemyHandler>().Where(e => e.CurrentState != EnemyHandler.AIState.Dead).ToList();
		if (enemies.Count > 0)
			text.AppendLine("Enemies: " + string.Join(", ", enemies.Select(e => e.name.Replace("(Clone)", "") + " " + e.transform.position + (e.CurrentState == EnemyHandler.AIState.Alerted ? " alerted" : ""))));
		return text.ToString().TrimEnd();
	}
}
