/*
 * Holds the session's mode and level and the player's progress. On wake it loads money, the two
 * unlock counts, the zombie high score and the rate-prompt flag from PlayerPrefs; in this class
 * only ShopUpdate writes back, and only the money. SetMode with Load switches which map zone root
 * is active: zone 1 for Soldier and Zombie, zone 2 for Beach.
 */
using UnityEngine;
using System.Collections.Generic;

public class GamemodeManager : MonoBehaviour
{
	public static GamemodeManager Instance;

	public enum Modes { None, Soldier, Zombie, Beach }

	public ResetManager MapZone1ResetManager;
	public ResetManager MapZone2ResetManager;
	public List<int> BossLevels = new List<int>();

	public Modes CurrentMode { get; private set; }
	public int CurrentLevel { get; private set; }
	public bool IsBossLevel { get; private set; }
	public int CurrentMoney { get; set; }
	public int SelectedWeapon { get; set; }
	public int TotalLevelsUnlocked { get; set; }
	public int TotalBeachLevelsUnlocked { get; set; }
	public int ZombieHighscore { get; set; }
	public bool HasBeenAskedRate { get; set; }
	public bool isInGame { get; set; }
	public string LastMissionFailedReason { get; set; }

	void Awake() {
		Instance = this;
		CurrentMoney = PlayerPrefs.GetInt("Money", 0);
		TotalLevelsUnlocked = PlayerPrefs.GetInt("LevelsUnlocked", 0);
		TotalBeachLevelsUnlocked = PlayerPrefs.GetInt("BeachLevelsUnlocked", 0);
		ZombieHighscore = PlayerPrefs.GetInt("ZombieHighscore", 0);
		HasBeenAskedRate = PlayerPrefs.GetInt("HasBeenAskedRate", 0) == 1;
	}

	public void SetMode(Modes Mode, bool Load) {
		CurrentMode = Mode;
		// With Load false or mode None, only CurrentMode changes and both zones stay as they were.
		if (Load && Mode != Modes.None) {
			MapZone1ResetManager.gameObject.SetActive(Mode != Modes.Beach);
			MapZone2ResetManager.gameObject.SetActive(Mode == Modes.Beach);
		}
	}

	public bool IsCurModeMapActive() {
		if (CurrentMode == Modes.None) {
			return false;
		}
		// Checks the whole hierarchy, so a zone root switched on under an inactive parent still
		// counts as inactive.
		return (CurrentMode == Modes.Beach ? MapZone2ResetManager : MapZone1ResetManager).gameObject.activeInHierarchy;
	}

	public void SetLevel(int Level) {
		CurrentLevel = Level;
	}

	public void ShopUpdate() {
		PlayerPrefs.SetInt("Money", CurrentMoney);
	}

	public void UpdateBossLevelState() {
		// With BossLevels {1}, Beach at level index 1 is a boss level, while Soldier at index 1 is
		// not.
		IsBossLevel = CurrentMode == Modes.Beach && BossLevels.Contains(CurrentLevel);
	}
}
