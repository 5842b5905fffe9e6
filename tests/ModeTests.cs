/*
 * Covers the Zombie and Beach modes and the pieces around play: aiming and bullet time, the shop,
 * overlays that stop time, the back screen and outside links, player moves, shared sound sources
 * and small scene behaviours. As with the level facts, each starts from a reset engine, seeds
 * prefs through Load and steers the game with text commands. Fight spends a tenth of a second per
 * round for at most 300 rounds, so any goal it waits for must come within thirty game seconds.
 */
using UnityEngine;
using System.Linq;
using Xunit;

/// <summary>The modes, aiming, shop, overlays, links, moves, sound and scene pieces.</summary>
public class ModeTests : GameTest
{
	static PlayerManager P { get { return PlayerManager.Instance; } }

	[Fact]
	public void ZombieWaveEndsWithACountdownAndDeathOpensTheEndScreen()
	{
		Load();
		// Right after entry wave 1 shows its clock and an empty tally; its zombies appear one
		// second later.
		string s = Enter("Zombie");
		Assert.Contains("Wave 1 - Time: 00:01", s);
		Assert.Contains("Undead Slain: 0 - Score: 0", s);
		Run("wait 1");
		Assert.Equal(2, Alive().Length);
		// Both wave-1 kills score 100 each, then a three-second countdown in colour markup runs
		// before the next wave spawns.
		Fight(() => P.CurZombieWave == 2);
		s = Run("wait 0.1");
		Assert.Contains("Wave 2 - Time:", s);
		Assert.Contains("Undead Slain: 2 - Score: 200", s);
		Assert.Contains("Next wave starting in [dd6666]3[-]", s);
		Assert.Contains("Next wave starting in [dd6666]2[-]", Run("wait 1"));
		Assert.Contains("Next wave starting in [dd6666]1[-]", Run("wait 1"));
		Assert.DoesNotContain("Next wave", Run("wait 1"));
		Assert.NotEmpty(Alive());
		// Left alone for 60 seconds the zombies kill the player, opening the end screen and saving
		// 200 as the highscore.
		s = Run("wait 60");
		Assert.Contains("Screens: ZombieModeEnd", s);
		Assert.Contains("Score: 200\nKilled: 2", s);
		Assert.Equal(200, PlayerPrefs.GetInt("ZombieHighscore"));
	}

	[Fact]
	public void ZombieWavesKeepToTheirCapsAndEndAtTwiceTheWaveInKills()
	{
		Load();
		Enter("Zombie");
		for (int wave = 1; ; wave++)
		{
			Run("wait 1");
			// 2 x wave spawn, at most 3*(1+wave/4) and 15 alive
			Assert.Equal(Mathf.Min(2 * wave, Mathf.Min(3 * (1 + wave / 4), 15)), Alive().Length);
			if (wave == 16) break;
			int killed = P.TotalAIKilled;
			Fight(() => P.CurZombieWave > wave);
			Assert.Equal(wave + 1, P.CurZombieWave);
			// A wave takes 2 x wave kills even when fewer are alive at once, so the rest come in
			// as others fall; the three-second countdown is then waited out.
			Assert.Equal(2 * wave, P.TotalAIKilled - killed);
			Run("wait 3");
		}
	}

	[Fact]
	public void BeachHasItsOwnLevelsAndShipsCarryTheSoldiersToTheirSlots()
	{
		Load(("LevelsUnlocked", 3));
		// Beach keeps its own unlock count, so three Soldier unlocks still list only Level1 here.
		Assert.Contains("Buttons: Level1 Back", Run("click Play", "click Beach"));
		string s = Run("click Level1", "wait 1");
		Assert.Contains("Level 1 - Time: 03:00", s);
		Assert.Contains("Targets: 0 / 4", s);
		Run("wait 40");
		// After 40 seconds the ships hold two different slots, multiples of 20 from 0 to 480, and
		// every soldier stands on its ship's deck at height 1, one unit aside in x.
		float[] slots = P.ActiveShips.Select(ship => ship.transform.position.x).ToArray();
		Assert.Equal(2, slots.Distinct().Count());
		Assert.All(slots, x => Assert.True(x >= 0 && x < 500 && x % 20 == 0, "slot " + x));
		Assert.All(Alive(), e =>
		{
			Transform ship = e.transform.parent;
			Assert.Contains(ship.GetComponent<ShipHandler>(), P.ActiveShips);
			Assert.Equal(1f, Mathf.Abs(e.transform.position.x - ship.position.x), 3);
			Assert.Equal(1f, e.transform.position.y, 2);
		});
		// Alerted soldiers shoot from their decks, far out of their AttackRange.
		Shoot(Alive()[0].transform.position + Vector3.up * 1.8f);
		Assert.Contains("Health: 70%", Run("wait 3"));
		Fight(() => Alive().Length == 0);
		Assert.Contains("Screens: LevelComplete", Run("wait 2.1"));
		// A Beach win raises only BeachLevelsUnlocked, from 0 to 1; the Soldier count stays 3.
		Assert.Equal(1, PlayerPrefs.GetInt("BeachLevelsUnlocked"));
		Assert.Equal(3, PlayerPrefs.GetInt("LevelsUnlocked"));
		Assert.Contains("Buttons: Level1 Level2 Back", Run("click MainMenu", "click Play", "click Beach"));
	}

	[Fact]
	public void BeachBossLevelOpensTheBriefingAndUsesFixedSlotsAndItsTimeLimit()
	{
		Load();
		Enter("Beach", "Level1");
		Fight(() => Alive().Length == 0);
		// After a completed level the interstitial wait leads to the boss level's briefing.
		Assert.Contains("Screens: Pregame", Run("wait 2.1", "click NextLevel", "wait 1"));
		Assert.Equal(GameCameraManager.Instance.CutscenePoint.position, P.MainCamera.transform.position);
		Assert.Equal("MissionStartDrum", SetSFX.Instance.SelfSource.clip.name);
		// Worked: level index 1 gives 180 + 200 x 1 / 25 = 188 seconds, shown as 03:08.
		Assert.Contains("Level 2 - Time: 03:08", Run("click Start"));
		// Back in without an interstitial wanted: only the boss level stops at the briefing.
		Assert.Contains("Screens: Pregame", Run("click Pause", "click MainMenu", "click Play", "click Beach", "click Level2"));
		Run("click Start");
		Run("wait 40");
		// The boss level puts its two ships at the fixed slots 0 and 20.
		Assert.Equal(new[] { 0f, 20f }, P.ActiveShips.Select(ship => ship.transform.position.x));
	}

	[Fact]
	public void AimTogglesTheScopeAndBulletTimeFollowsAHeadshot()
	{
		Load();
		Run("click Options", "click BulletTime", "click CloseOptions");
		Enter("Soldier");
		Camera cam = P.MainCamera;
		Assert.Contains("[scope]", Run("click Aim"));
		// Aiming shows the scope and narrows the view from 60 to 20; a second click restores both.
		Assert.Equal(20f, cam.fieldOfView);
		Assert.DoesNotContain("[scope]", Run("click Aim"));
		Assert.Equal(60f, cam.fieldOfView);
		// A headshot on the enemy at x -4 drops timeScale to 0.01, hides the in-game screen and
		// sends the camera after the bullet; five seconds later time is normal, the kill counts
		// and the camera is back at the player.
		string s = Run("look -4 1.8 50", "click Fire", "wait 0.5");
		Assert.Equal(0.01f, Time.timeScale);
		Assert.DoesNotContain("Ingame", s);
		Assert.True(cam.transform.position.z > 2f, "camera follows the bullet");
		s = Run("wait 5");
		Assert.Equal(1f, Time.timeScale);
		Assert.Contains("Targets: 1 / 3", s);
		Assert.Equal(P.transform.position, cam.transform.position);
	}

	[Fact]
	public void ShopSellsARifleForItsPriceAndSelectsOwnedOnes()
	{
		Load(("Money", 1000));
		Enter("Soldier");
		Assert.Contains("Money: 1000", Run("click Shop"));
		Assert.Equal(0f, Time.timeScale);
		// Rifle3 costs more than 1000, so the buy is refused with a log line and money is
		// unchanged.
		Run("click BuyRifle3");
		Assert.Contains("No Money", Log.ToString());
		Assert.Equal(1000, GamemodeManager.Instance.CurrentMoney);
		// Rifle2 costs exactly 1000: buying it leaves 0, swaps its buy button for a select button
		// and saves IsRifle1Buy, one index lower than the button name.
		string s = Run("click BuyRifle2");
		Assert.Contains("Money: 0", s);
		Assert.Contains("SelectRifle2", s);
		Assert.DoesNotContain("BuyRifle2", s);
		Assert.Equal(0, PlayerPrefs.GetInt("Money", -1));
		Assert.Equal(1, PlayerPrefs.GetInt("IsRifle1Buy"));
		Assert.Equal("5", RifleManager.Instance.RifleSprite.spriteName);
		Run("click CloseShop", "click Aim");
		Assert.Equal(1f, Time.timeScale);
		// The bought rifle shows sprite 5 and zooms to 17.5; selecting Rifle1 again gives sprite 1
		// and a zoom of 20.
		Assert.Equal(17.5f, P.MainCamera.fieldOfView);
		Run("click Shop", "click SelectRifle1", "click CloseShop", "click Aim");
		Assert.Equal("1", RifleManager.Instance.RifleSprite.spriteName);
		Assert.Equal(20f, P.MainCamera.fieldOfView);
	}

	[Fact]
	public void OverlaysStopTimeWhileOpen()
	{
		Load();
		Assert.Contains("Screens: MainMenu, Options", Run("click Options"));
		Assert.Equal(0f, Time.timeScale);
		Run("click CloseOptions");
		Assert.Equal(1f, Time.timeScale);
		Enter("Soldier");
		foreach (var (open, close, screen) in new[] { ("Pause", "Resume", "PauseScreen"), ("GamePause", "GameResume", "GamePauseScreen") })
		{
			string s = Run("click " + open);
			Assert.Contains("Ingame, " + screen, s);
			Assert.Equal(0f, Time.timeScale);
			// With timeScale at 0 the level clock text stays frozen for two seconds, and it moves
			// again once the overlay closes.
			string label = P.LevelNumberDisplay.text;
			Run("wait 2");
			Assert.Equal(label, P.LevelNumberDisplay.text);
			Assert.DoesNotContain(screen, Run("click " + close));
			Assert.Equal(1f, Time.timeScale);
			Run("wait 2");
			Assert.NotEqual(label, P.LevelNumberDisplay.text);
		}
	}

	[Fact]
	public void EscapeOpensTheBackScreen()
	{
		Load();
		// Escape opens the back screen over the menu, hiding the banner and logging the banner
		// resets; No brings the banner back.
		string s = Run("key Escape");
		Assert.Contains("Screens: MainMenu, Backscreen", s);
		Assert.DoesNotContain("[banner]", s);
		Assert.Contains("IAS: ResetMainBanners(-1)\nIAS: ResetBackscreenBanners", Log.ToString());
		Assert.Equal("Screens: MainMenu  [banner]", Run("click No").Split('\n')[0]);
		Run("key Escape", "click Rate");
		Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=com.example.snipergame", Log.ToString());
		Assert.Equal("The game has quit.", Run("key Escape", "click Yes"));
	}

	[Fact]
	public void LinksOpenMoreGamesTheShareAndTheRatePage()
	{
		Load(("LevelsUnlocked", 4));
		Run("click MoreGames");
		Assert.Contains("OpenURL: https://play.google.com/store/apps/developer?id=Example+Studio", Log.ToString());
		Enter("Zombie");
		Fight(() => P.TotalAIKilled == 1);
		// One zombie kill scores 100, and the share link from the end screen carries that score
		// and kill count URL-encoded.
		Assert.Contains("Screens: ZombieModeEnd", Run("wait 60", "click Share"));
		Assert.Contains("OpenURL: https://twitter.com/intent/tweet?text=I%20just%20got%20a%20score%20of%20100%20and%20killed%201%20undead", Log.ToString());
		Run("click MainMenu");
		Enter("Soldier", "Level5");
		Fight(() => Alive().Length == 0);
		Assert.Contains("Screens: LevelComplete, AskRate", Run("wait 2.1"));
		// RateYes closes the prompt, opens the store page and logs the answer as an analytics
		// event.
		Assert.DoesNotContain("AskRate", Run("click RateYes"));
		Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=com.example.snipergame", Log.ToString());
		Assert.Contains("Analytics event: AskRateResponse - Yes", Log.ToString());
	}

	[Fact]
	public void PlayerChangesStanceJumpsTurnsMovesAndFalls()
	{
		Load();
		Enter("Soldier");
		Transform player = P.transform;
		foreach (var (button, eye) in new[] { ("Prone", 0.4f), ("Crouch", 1f), ("Stand", 1.5f) })
		{
			Run("click " + button);
			Assert.Equal(eye, player.position.y, 3);
		}
		// A jump lifts the eye above 2 within 0.2 seconds and lands back at 1.5 a second later.
		Run("click Jump", "wait 0.2");
		Assert.True(player.position.y > 2f, "jumped");
		Run("wait 1");
		Assert.Equal(1.5f, player.position.y, 3);
		Run("click Turn180");
		Assert.Equal(180f, P.MainCamera.transform.eulerAngles.y, 1);
		// The next position is a tower at x 10; within two seconds the player is down at 1.5 and
		// the fall costs 30% with a FallDamage sound.
		Run("click NextPos");
		Assert.Equal(10f, player.position.x);
		Assert.True(player.position.y > 11f, "on the tower");
		Assert.Contains("Health: 70%", Run("wait 2"));
		Assert.Equal(1.5f, player.position.y, 3);
		Assert.StartsWith("FallDamage", P.SelfAudioSource.clip.name);
		// Past x 600 lies outside the map: within three seconds the warning shows and the player
		// is put back at the start, and five seconds later the warning is gone.
		Run("click NextPos");
		Assert.Equal(600f, player.position.x);
		Assert.Contains("You somehow fell out of the map!", Run("wait 3"));
		Assert.Equal(new Vector3(0, 1.5f, 0), player.position);
		Assert.DoesNotContain("fell out of the map", Run("wait 5"));
	}

	[Fact]
	public void MainMenuFromALevelOrEndScreenSavesTheBeatenHighscoreAndLeavesTheLevel()
	{
		// One kill worth 100 beats the saved 50, so leaving through the pause menu saves 100 and
		// removes every enemy.
		Load(("ZombieHighscore", 50), ("LevelsUnlocked", 1));
		Enter("Zombie");
		Fight(() => P.TotalAIKilled == 1);
		Assert.Contains("Screens: MainMenu", Run("click Pause", "click MainMenu"));
		Assert.Equal(100, PlayerPrefs.GetInt("ZombieHighscore"));
		Assert.False(GamemodeManager.Instance.isInGame);
		Assert.Empty(Object.FindObjectsOfType<EnemyHandler>());
		Run("wait 2.1");
		Assert.Equal("MenuAmbience", SetSoundscapeSFX.Instance.SelfSource.clip.name);

		Enter("Soldier", "Level2");
		Transform crate = GameObject.Find("Crate").transform;
		crate.position = new Vector3(9, 9, 9); // no command moves the map: stands in for a moved piece
		// Eight idle seconds on Level2 let the bunker fail the level, so MainMenu is clicked from
		// the end screen, and leaving puts the moved crate back.
		Assert.Contains("Screens: MainMenu", Run("wait 8", "click MainMenu"));
		Assert.Equal(new Vector3(5, 0.5f, 20), crate.position);
	}

	[Fact]
	public void SoundsShareOneSourceAndTheSoundscapeFadesToEachMode()
	{
		Load(("LevelsUnlocked", 1));
		AudioSource sfx = SetSFX.Instance.SelfSource, scape = SetSoundscapeSFX.Instance.SelfSource;
		Run("click Play", "click Soldier", "click Level2", "wait 1.5");
		// Halfway through loading the soundscape is fading; a second later the shared SFX source
		// plays the bunker beeps with rising pitch.
		Assert.True(scape.volume < 1f, "fading");
		Run("wait 1");
		Assert.Equal("Beep", sfx.clip.name);
		float pitch = sfx.pitch;
		Run("wait 3");
		Assert.True(pitch > 1f && sfx.pitch > pitch, "beeps rise: " + pitch + ", " + sfx.pitch);
		// Each mode turns the soundscape back to menu ambience, then to that mode's ambience at
		// full volume, moved to the mode's spot.
		foreach (var (mode, level, at) in new[] { ("Soldier", "Level2", new Vector3(0, 0, 50)), ("Zombie", null, new Vector3(0, 0, -50)), ("Beach", "Level1", new Vector3(250, 0, 60)) })
		{
			Run("click Pause", "click MainMenu", "wait 2.1");
			Assert.Equal("MenuAmbience", scape.clip.name);
			Enter(mode, level);
			Run("wait 2.1");
			Assert.Equal(mode + "Ambience", scape.clip.name);
			Assert.Equal(1f, scape.volume);
			Assert.Equal(at, scape.transform.position);
		}
	}

	[Fact]
	public void ScenePiecesDoTheirPart()
	{
		Load();
		// Find returns only objects that are active at the call, and these are fetched at load,
		// before play.
		Transform sky = GameObject.Find("Sky").transform, alert = GameObject.Find("AlertMarker").transform, cube = GameObject.Find("TestCube").transform;
		Enter("Soldier");
		Assert.All(Object.FindObjectsOfType<LevelDataHandler>(), m => Assert.True(m.GetComponent<Renderer>() == null && m.GetComponent<HideMesh>() == null, m.name));
		Run("wait 1");
		Assert.Equal(0.3f * Time.time, sky.localEulerAngles.y, 0.001f);
		// The alert marker faces -z and bobs: below 4 here, above 5 two seconds later.
		Assert.True(alert.position.y < 4f, "bobs down");
		Assert.Equal(-1f, alert.forward.z, 3);
		Run("wait 2");
		Assert.True(alert.position.y > 5f, "bobs up");
		Run("key UpArrow", "key RightArrow");
		// Each arrow key moves the test cube 0.05 along its axis, here from (0, 0.5, 10).
		Assert.Equal(new Vector3(0.05f, 0.5f, 10.05f), cube.position);
		Fight(() => P.TotalAIKilled == 1);
		// The one ragdoll from the first kill gives every body under it the velocity (0, 0.5, -1).
		Assert.All(Object.FindObjectsOfType<RagdollForce>().Single().GetComponentsInChildren<Rigidbody>(), r => Assert.Equal(new Vector3(0, 0.5f, -1), r.velocity));
		Run("click Pause", "click MainMenu");
		Enter("Zombie");
		Run("wait 1");
		Assert.All(Object.FindObjectsOfType<SetRandomMatAwake>(), z => Assert.Matches("^ZombieSkin[123]$", z.SelfZombieRenderer.material.name));
		Run("click Pause", "click MainMenu");
		Enter("Beach", "Level1");
		Transform soldier = Alive()[0].transform;
		soldier.position += new Vector3(0, 2, 0); // lifted off the deck, as no command can
		Run("wait 4");
		// Lifted two units, the soldier settles back on the deck at height 1 within four seconds
		// and reads ship body beneath it.
		Assert.Equal(1f, soldier.position.y, 1);
		Assert.Equal(RotateToGroundNormal.TagsUnderAI.ShipBody, soldier.GetComponent<RotateToGroundNormal>().CurTagUnderAI);
		// The parts are found by name in the whole scene, so the first soldier shows the chosen ones.
		string[] chosen = { "head_01", "body_01", "pants_02", "hand_01", "shoes_01", "ammo_01", "M16" };
		Renderer[] parts = Alive()[0].GetComponentsInChildren<Renderer>();
		Assert.Equal(chosen, parts.Where(r => r.enabled).Select(r => r.name));
		Assert.Equal("head1_4", parts[0].material.name);
	}

	[Fact]
	public void RadarHidesOnLevelIndex11AndTheTutorialShowsOnTheFirstSoldierLevel()
	{
		Load(("LevelsUnlocked", 12));
		// Twelve unlocks open Level13; of these runs only level index 11, Level12, hides the
		// radar, and only Soldier Level1 shows the tutorial.
		foreach (var (mode, level, radar, tutorial) in new[] { ("Soldier", "Level12", false, false), ("Soldier", "Level13", true, false), ("Soldier", "Level1", true, true), ("Zombie", null, true, false) })
		{
			Enter(mode, level);
			string s = Run("wait 0.1");
			Assert.Equal(radar, s.Contains("  Radar"));
			Assert.Equal(tutorial, s.Contains("Tutorial:"));
			Run("click Pause", "click MainMenu");
		}
	}
}
