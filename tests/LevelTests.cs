/*
 * Plays the Soldier and Beach campaigns through text commands and checks the screen text, the
 * console log, saved PlayerPrefs and live scene objects: menus, level selection, loading, shot
 * scoring, completion with its unlocks and pay, and failure by timeout, death or bunker invasion.
 * Each fact starts from the reset engine GameTest sets up and calls Load before any command, since
 * Load seeds the prefs and runs the first frame.
 */
using UnityEngine;
using System.Linq;
using Xunit;

public class LevelTests : GameTest
{
	static GamemodeManager Game { get { return GamemodeManager.Instance; } }

	[Fact]
	public void TheGameOpensOnTheMainMenuWithItsBanner()
	{
		string screen = Load();
		Assert.StartsWith("Screens: MainMenu  [banner]", screen);
		Assert.Contains("Buttons: Play Shop Options MoreGames", screen);
		// Log holds all console output, because the GameTest constructor redirects Console.Out to
		// it.
		Assert.Contains("Analytics screen: Main Menu", Log.ToString());
	}

	[Fact]
	public void ModeSelectionOpensFromTheMenuAndGoesBack()
	{
		Load();
		Assert.Contains("Buttons: Soldier Zombie Beach Back", Run("click Play"));
		Assert.StartsWith("Screens: MainMenu", Run("click Back"));
	}

	[Fact]
	public void SoldierLevelSelectionShowsTheUnlockedLevelsOnly()
	{
		Load();
		Assert.StartsWith("Screens: Loading", Run("click Play", "click Soldier"));
		// Engine.Reset clears the static scene so a second Load can start over with LevelsUnlocked
		// at 2, which lists one level more than the count: Level1 to Level3.
		Engine.Reset();
		Load(("LevelsUnlocked", 2));
		string screen = Run("click Play", "click Soldier");
		Assert.Contains("Buttons: Level1 Level2 Level3 Back", screen);
	}

	[Fact]
	public void ALevelStartsThroughLoadingAndTheInterstitialWait()
	{
		Load();
		Assert.StartsWith("Screens: Loading", Run("click Play", "click Soldier"));
		// One second covers loading and the interstitial wait; level 1 then has three targets on
		// the line z = 50 and a two-minute clock.
		string screen = Run("wait 1");
		Assert.Contains("Health: 100%\n  Targets: 0 / 3\n  Level 1 - Time: 02:00", screen);
		Assert.Equal(new Vector3(0, 1.5f, 0), PlayerManager.Instance.transform.position);
		Assert.Equal(new[] { -12f, -4f, 4f }, Alive().Select(e => e.transform.position.x));
		Assert.True(Alive().All(e => e.transform.position.z == 50f));
	}

	[Fact]
	public void ShotsScoreDamageAndMarkTheirHits()
	{
		Load();
		Enter("Soldier");
		EnemyHandler[] enemies = Alive();
		// Aiming 1.8 above an enemy's root hits the head: the kill scores 100, leaves money at 150
		// and alerts the other two enemies.
		string screen = Shoot(enemies[0].transform.position + new Vector3(0, 1.8f, 0));
		Assert.Contains("Targets: 1 / 3", screen);
		Assert.Equal(100, PlayerManager.Instance.CurLevelScore);
		Assert.Equal(150, Game.CurrentMoney);
		Assert.True(enemies.Skip(1).All(e => e.CurrentState == EnemyHandler.AIState.Alerted));

		// At 0.8 above the root the shot is a body hit: health is left at 50, the score goes from
		// 100 to 150 and one blood spray turns on under the enemy.
		Shoot(enemies[1].transform.position + new Vector3(0, 0.8f, 0));
		Assert.Equal(50f, enemies[1].Health);
		Assert.Single(enemies[1].GetComponentsInChildren<Renderer>(true), r => r.name == "BloodSpray(Clone)" && r.gameObject.activeSelf);
		Assert.Equal(150, PlayerManager.Instance.CurLevelScore);

		// A shot into open ground leaves a bullet hole parented to the Ground object at height 0,
		// to one decimal place.
		Shoot(new Vector3(0, 0, 20));
		Transform hole = Object.FindObjectsOfType<Renderer>().Single(r => r.name == "BulletHole(Clone)").transform;
		Assert.Equal("Ground", hole.parent.name);
		Assert.Equal(0f, hole.position.y, 1);
	}

	[Fact]
	public void TheLastTargetDownCompletesAndUnlocksTheNextLevel()
	{
		Load();
		Enter("Soldier");
		// Right after the last kill the screen is still Ingame; completion follows two seconds
		// later and LevelsUnlocked goes from 0 to 1.
		Assert.StartsWith("Screens: Ingame", Fight(() => Alive().Length == 0));
		Assert.StartsWith("Screens: LevelComplete", Run("wait 2"));
		Assert.Equal(1, PlayerPrefs.GetInt("LevelsUnlocked"));
		Assert.Contains("Buttons: Level1 Level2 Back", Run("click MainMenu", "click Play", "click Soldier"));

		// Replaying an older level unlocks nothing more.
		Run("click Level1", "wait 1");
		Fight(() => Alive().Length == 0);
		Run("wait 2");
		Assert.Equal(1, PlayerPrefs.GetInt("LevelsUnlocked"));
	}

	[Fact]
	public void TheRatePromptShowsOnceFromTheFifthLevel()
	{
		// Four unlocks open Level5; its completion asks for a rating once and saves
		// HasBeenAskedRate, so the next completion shows the banner instead.
		Load(("LevelsUnlocked", 4));
		Enter("Soldier", "Level5");
		Fight(() => Alive().Length == 0);
		Assert.StartsWith("Screens: LevelComplete, AskRate", Run("wait 2"));
		Assert.Equal(1, PlayerPrefs.GetInt("HasBeenAskedRate"));
		Run("click RateClose", "click NextLevel", "wait 1");
		Fight(() => Alive().Length == 0);
		Assert.StartsWith("Screens: LevelComplete  [banner]", Run("wait 2"));
	}

	[Fact]
	public void NextLevelPaysForTheLevelAndRetryReplaysIt()
	{
		Load();
		Enter("Soldier");
		Run("wait 30");
		Fight(() => Alive().Length == 0);
		Run("wait 2");
		int before = Game.CurrentMoney;
		// NextLevel credits 400 and saves the new total under Money before level 2 loads.
		Run("click NextLevel");
		Assert.Equal(before + 400, Game.CurrentMoney);
		Assert.Equal(Game.CurrentMoney, PlayerPrefs.GetInt("Money"));
		Assert.Contains("Level 2 - Time: 02:00", Run("wait 1"));

		Run("wait 8");
		Assert.Contains("Level 2 - Time: 02:00", Run("click Retry", "wait 1"));
	}

	[Fact]
	public void LevelMoneyPaysTheHealthAndTimeBonusesOnlyWhenEarned()
	{
		Load();
		Enter("Soldier");
		Fight(() => Alive().Length == 0);
		Run("wait 2");
		int before = Game.CurrentMoney;
		// LevelMoney is called directly to read its pay: 300 after a quick win at full health, 100
		// less once 0.06 of health is lost.
		PlayerManager.Instance.LevelMoney();
		Assert.Equal(before + 300, Game.CurrentMoney);

		PlayerManager.Instance.PlayerTakeDamage(0.06f);
		before = Game.CurrentMoney;
		PlayerManager.Instance.LevelMoney();
		Assert.Equal(before + 200, Game.CurrentMoney);
	}

	[Fact]
	public void ALevelFailsWhenItsTimeRunsOut()
	{
		Load(("BeachLevelsUnlocked", 5));
		Enter("Soldier");
		// Enter already waited one second, so 119 more leave one second on the clock and 1.1 more
		// run it out.
		Assert.Contains("Level 1 - Time: 00:01", Run("wait 119"));
		string screen = Run("wait 1.1");
		Assert.StartsWith("Screens: LevelFailed", screen);
		Assert.Contains("You ran out of time!", screen);

		// Beach: 180 + 200 x level / 25 seconds, 220 on level index 5.
		Run("click MainMenu");
		Assert.Contains("Level 6 - Time: 03:40", Enter("Beach", "Level6"));
		Assert.Contains("Level 6 - Time: 00:01", Run("wait 219"));
		Assert.Contains("You ran out of time!", Run("wait 1.1"));
	}

	[Fact]
	public void AlertedSoldiersWalkInAndShootThePlayerDead()
	{
		Load();
		Enter("Soldier");
		// A shot at z 45 falls short of the enemies at z 50 but alerts them; within ten seconds
		// they walk to z 30 or nearer and bring the player to 70%, with a yellow bar.
		Shoot(new Vector3(0, 0, 45));
		Assert.Contains("Health: 70%", Run("wait 10"));
		Assert.True(Alive().All(e => e.transform.position.z < 30.1f));
		Assert.Equal(Color.yellow, PlayerManager.Instance.HealthColor.color);
		Assert.Equal(PlayerManager.Instance.PlayerHealth, PlayerManager.Instance.HealthProgress.value);
		Assert.True(BloodScreenManager.Instance.BloodScreen.alpha > 0f);
		Assert.Equal("PlayerDamaged", PlayerManager.Instance.SelfAudioSource.clip.name);

		Run("wait 3");
		Assert.Equal(Color.red, PlayerManager.Instance.HealthColor.color);
		string screen = Run("wait 8");
		Assert.StartsWith("Screens: LevelFailed", screen);
		Assert.Contains("You died!", screen);
	}

	[Fact]
	public void ASoldierAtTheBunkerRunsTheWarningBarUntilKilled()
	{
		Load(("LevelsUnlocked", 1));
		Enter("Soldier", "Level2");
		GameObject bar = WarningBarManager.Instance.WarningBarContainer;
		Assert.True(bar.activeSelf);
		Run("wait 2.6");
		Assert.Equal("Beep", SetSFX.Instance.SelfSource.clip.name);
		float pitch = SetSFX.Instance.SelfSource.pitch;
		Run("wait 1");
		Assert.True(SetSFX.Instance.SelfSource.pitch > pitch);
		Assert.Contains("Time until failure: 3", Program.Screen());

		// The bunker soldier is the only living enemy nearer than z 20; killing it hides the
		// warning bar.
		EnemyHandler trench = Alive().Single(e => e.transform.position.z < 20f);
		Shoot(trench.transform.position + Vector3.up * 1.8f);
		Assert.False(bar.activeSelf);

		Run("click Pause", "click MainMenu");
		Enter("Soldier", "Level2");
		// Left alone, the bunker countdown ends the level a little over seven seconds after Enter
		// returns.
		string screen = Run("wait 7.1");
		Assert.StartsWith("Screens: LevelFailed", screen);
		Assert.Contains("Soldiers invaded the bunker!", screen);
	}
}
