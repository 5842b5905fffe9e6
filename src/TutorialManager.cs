/*
 * Singleton whose ResetTutorial shows the Tutorial object only in Soldier mode on level 0.
 */
using UnityEngine;

public class TutorialManager : MonoBehaviour
{
	public static TutorialManager Instance;

	public GameObject Tutorial;

	void Awake() {
		Instance = this;
	}

	public void ResetTutorial() {
		Tutorial.SetActive(GamemodeManager.Instance.CurrentMode == GamemodeManager.Modes.Soldier && GamemodeManager.Instance.CurrentLevel == 0);
	}
}
