/*
 * Shows level buttons up to the unlock count of the current mode, using the beach count in Beach
 * mode and the shared count otherwise. With Unlocked 0 only Level1 shows, and with 4 the first
 * five show.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelselectManager : MonoBehaviour
{
	public static LevelselectManager Instance;

	public List<GameObject> LevelButtons = new List<GameObject>();

	void Awake() {
		Instance = this;
	}

	public void UpdateScreen() {
		int Unlocked = (GamemodeManager.Instance.CurrentMode == GamemodeManager.Modes.Beach) ? GamemodeManager.Instance.TotalBeachLevelsUnlocked : GamemodeManager.Instance.TotalLevelsUnlocked;
		for (int i = 0; i < LevelButtons.Count; i++) {
			LevelButtons[i].SetActive(i <= Unlocked);
		}
	}
}
