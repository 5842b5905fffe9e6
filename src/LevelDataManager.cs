/*
 * Holds each mode's level roots and returns every LevelDataHandler under the current level,
 * inactive ones included. Beach and Zombie use their own lists, and any other mode, None included,
 * uses the Soldier list. CurrentLevel must be a valid index into the chosen list.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelDataManager : MonoBehaviour
{
	public static LevelDataManager Instance;

	public List<Transform> SoldierLevels = new List<Transform>();
	public List<Transform> ZombieLevels = new List<Transform>();
	public List<Transform> BeachLevels = new List<Transform>();

	void Awake() {
		Instance = this;
	}

	public List<LevelDataHandler> GetCurrentLevelTransforms() {
		GamemodeManager.Modes Mode = GamemodeManager.Instance.CurrentMode;
		List<Transform> Levels = (Mode == GamemodeManager.Modes.Beach) ? BeachLevels : (Mode == GamemodeManager.Modes.Zombie) ? ZombieLevels : SoldierLevels;
		return new List<LevelDataHandler>(Levels[GamemodeManager.Instance.CurrentLevel].GetComponentsInChildren<LevelDataHandler>(true));
	}
}
