/*
 * Switches the single game camera between normal and scoped view and places it for the
 * mission-start cutscene. In aim mode the field of view is Range × AimFieldOfViewPerRange, 4 × 5 =
 * 20 degrees by default, against 60 normally.
 */
using UnityEngine;

public class GameCameraManager : MonoBehaviour
{
	public static GameCameraManager Instance;

	public Camera MainCamera;
	public GameObject ScopeOverlay;
	public Transform CutscenePoint;
	public float NormalFieldOfView = 60f;
	public float AimFieldOfViewPerRange = 5f;
	public float Range = 4f;

	public bool AimMode { get; private set; }
	public bool BulletTimeOnHeadshot { get; set; }

	void Awake() {
		Instance = this;
	}

	public void SetAimMode(bool On) {
		AimMode = On;
		ScopeOverlay.SetActive(On);
		UpdateAimZoom();
	}

	public void ToggleAimMode() {
		SetAimMode(!AimMode);
		// Only the toggle hides or shows the gun model. SetAimMode, ResetAim and ResetCamera leave
		// it as it is.
		GunManager.Instance.HideGunModel(AimMode);
	}

	public void ResetAim() {
		SetAimMode(false);
	}

	public void UpdateAimZoom() {
		MainCamera.fieldOfView = AimMode ? Range * AimFieldOfViewPerRange : NormalFieldOfView;
	}

	public void SetCutsceneCamera() {
		MainCamera.transform.position = CutscenePoint.position;
		MainCamera.transform.rotation = CutscenePoint.rotation;
		SetSFX.Instance.PlaySFX(SetSFX.AudioClips.MissionStartDrum);
	}

	public void ResetCamera() {
		SetAimMode(false);
		MainCamera.transform.rotation = Quaternion.identity;
	}
}
