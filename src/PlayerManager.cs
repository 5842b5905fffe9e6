/*
 * Runs the player's side of a level: health, score, money, kill counts, countdown timers, enemy
 * and ship spawning, zombie waves, and a slow-motion camera that follows a fired bullet.
 * PlayerEnterLevel resets every counter, then UpdateSpawnPositions places the player and spawns
 * enemies or ships for the current mode. After that, Update advances the level clock each frame
 * and, in Zombie mode, drives the waves. Kills and damage come in through AIKilled and
 * PlayerTakeDamage, which refresh the labels and can switch to the complete, failed or zombie-end
 * screen. EnterFollowBulletMode and ExitFollowBulletMode swap the camera between the player and a
 * bullet, and LateUpdate places it while a bullet is followed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayerManager : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so other scripts can reach the last-awoken PlayerManager without holding a
	/// reference.
	/// </summary>
	public static PlayerManager Instance;

	public AudioSource SelfAudioSource;
	public AudioClip BulletWhistleSFX;
	BulletHandler FollowingBullet;

	public UILabel HealthDisplay;
	public UIProgressBar HealthProgress;
	public UISprite HealthColor;
	public UILabel TargetsDisplay;
	/// <summary>
	/// Kills since the current zombie wave began; Update compares it with twice the wave number to
	/// end the wave.
	/// </summary>
	int TotalKilledCurWave;
	public UILabel LevelNumberDisplay;
	public UILabel MoneyLabel;

	public AudioClip PlayerDamaged;
	public List<AudioClip> FallDamage = new List<AudioClip>();

	public GameObject[] AIPrefab;
	public GameObject AIZombiePrefab;
	public GameObject ShipPrefab;

	public UIDraggableCamera DraggableCamera;

	public GameObject IngameUI;

	public Vector3 PlayerPosition { get; set; }
	public bool IsFollowingBullet { get; private set; }

	public Camera MainCamera;

	/// <summary>
	/// Seconds left to show the fell-out-of-map message; Update counts it down and hides the shared
	/// countdown panel at zero.
	/// </summary>
	float MapFallMessageTimer = 0;

	/// <summary>
	/// Set as soon as the win is detected, so that running out of time or dying during the
	/// two-second delay before the complete screen does not also fail the level.
	/// </summary>
	bool LevelMarkedAsCompleted = false;

	public Vector3 LevelStartPosition { get; private set;}
	public Quaternion LevelStartRotation { get; private set;}

	public float PlayerHealth { get; private set; }

	public float TotalAITargets { get; private set; }
	public int TotalAIKilled { get; private set; }

	public int CurZombieWave { get; private set;}

	float TotalTimeInLevel = 0;

	/// <summary>
	/// Round-robin index into the current level's spawn transforms, used by SpawnNextPos in Zombie
	/// mode.
	/// </summary>
	int CurSpawnID;
	int TotalSpawnedCurWave;
	public GameObject NewWaveCountdown;
	public UILabel NextWaveLabel;
	/// <summary>
	/// Gates zombie spawning in Update; it is false between clearing a wave and the end of the
	/// three-second countdown.
	/// </summary>
	bool WaveReady = false;

	public bool HasHintedCloseSoldiers { get; set;}
	public float TimeSinceCloseSoldiers { get; set;}
	
	void Awake() {
		Instance = this;
	}

	public int CurLevelScore { get; private set; }

	public void AddScore(int ScoreInc){
		CurLevelScore += ScoreInc;
	}

	public void MoneyLabelUpdate () {
		MoneyLabel.text = "Money: " + GamemodeManager.Instance.CurrentMoney;
	}

	/// <summary>
	/// Level reward: a base of 200, plus 100 if health is at least 0.95, plus 100 if at least 30
	/// seconds passed, so 200 to 400. The new total is saved to PlayerPrefs under "Money".
	/// </summary>
	public void LevelMoney () {
		GamemodeManager.Instance.CurrentMoney += 200;
		if (PlayerHealth >= 0.95f) {
			GamemodeManager.Instance.CurrentMoney += 100;
		}
		if (TotalTimeInLevel >= 30f) {
			GamemodeManager.Instance.CurrentMoney += 100;
		}
		PlayerPrefs.SetInt("Money", GamemodeManager.Instance.CurrentMoney);
		MoneyLabelUpdate();
	}

	/// <summary>
	/// Resets the map zone objects for the current mode and disables the in-level camera and state.
	/// Soldier and Zombie share the zone 1 reset manager, and Beach uses zone 2.
	/// </summary>
	public void PlayerExitLevel() {
		if (GamemodeManager.Instance.CurrentMode == GamemodeManager.Modes.Soldier || GamemodeManager.Instance.CurrentMode == GamemodeManager.Modes.Zombie) { 
			if ( GamemodeManager.Instance.MapZone1ResetManager != null) {
				GamemodeManager.Instance.MapZone1ResetManager.ResetObjects();
			}
		}
		else if (GamemodeManager.Instance.CurrentMode == GamemodeManager.Modes.Beach) {
			if ( GamemodeManager.Instance.MapZone2ResetManager != null) {
				GamemodeManager.Instance.MapZone2ResetManager.ResetObjects();
			}
		}
		DraggableCamera.enabled = false;
		SetSoundscapeSFX.Instance.UpdateSFXSoundscape();
		GamemodeManager.Instance.isInGame = false;
		BloodScreenManager.Instance.ClearScreen();
		EnemyManager.Instance.ClearEnemies();
		GameCameraManager.Instance.SetAimMode(false);
	}

	/// <summary>
	/// isInGame stays false while the level is rebuilt and turns true only at the end, so Update
	/// does no timing or spawning against half-reset state.
	/// </summary>
	public void PlayerEnterLevel() {
		GunManager.Instance.RecreatePools();
		GameCameraManager.Instance.ResetCamera();
		GamemodeManager.Instance.isInGame = false;
		CurLevelScore = 0;
		
		// These are zeroed before UpdateSpawnPositions, because it adds one to TotalAITargets for
		// each enemy it spawns.
		TotalAIKilled = 0;
		TotalAITargets = 0;
		TotalKilledCurWave = 0;

		BloodScreenManager.Instance.ClearScreen();
		EnemyManager.Instance.ClearEnemies();
		GameCameraManager.Instance.SetAimMode(false);

		// The radar is off only when CurrentLevel is 11.
		RadarManager.Instance.SetRadarState(GamemodeManager.Instance.CurrentLevel != 11);

		TutorialManager.Instance.ResetTutorial();

		UpdateSpawnPositions();
		PlayerHealth = 1f;
		
		CurZombieWave = 1;
		TotalSpawnedCurWave = 0;
		TotalTimeInLevel = 0;

		HasHintedCloseSoldiers = false;
		TimeSinceCloseSoldiers = 0;

		LevelMarkedAsCompleted = false;
		
		WaveReady = true;

		UpdateHealthDisplay();
		UpdateLevelDisplay();
		UpdateAIKilledDisplay();
		
		DraggableCamera.enabled = true;
		SetSoundscapeSFX.Instance.UpdateSFXSoundscape();
		GamemodeManager.Instance.isInGame = true;
	}

	/// <summary>
	/// Shows the message on the panel the wave countdown also uses and sends the player back to the
	/// stored spawn pose. The analytics event reports the level as CurrentLevel+1.
	/// </summary>
	public void ResetPlayerPosition() {
		Instance.NewWaveCountdown.SetActive(true);
		Instance.NextWaveLabel.text = "You somehow fell out of the map! We've reset you back spawn and logged this event";
		MapFallMessageTimer = 5f;

		transform.position = LevelStartPosition;
		transform.rotation = LevelStartRotation;
		PlayerPosition = transform.position;
		if(GamemodeManager.Instance.CurrentMode == GamemodeManager.Modes.Beach)
			GoogleAnalytics.Instance.LogEvent("Fell out of map", "BeachMode Level: " + (GamemodeManager.Instance.CurrentLevel+1), string.Empty,0);
		else
			GoogleAnalytics.Instance.LogEvent("Fell out of map", "OtherMode Level: " + (GamemodeManager.Instance.CurrentLevel+1),string.Empty, 0);
	}

	/// <summary>
	/// Each kill adds 50 money. Refreshing the kill display can also finish a Soldier or Beach
	/// level.
	/// </summary>
	public void AIKilled() {
		TotalAIKilled++;
		TotalKilledCurWave++;
		GamemodeManager.Instance.CurrentMoney += 50;
		MoneyLabelUpdate();
		UpdateAIKilledDisplay();
	}

	/// <summary>
	/// Health runs from 1 down and may go below 0. Fall damage picks a random FallDamage clip, so
	/// that list must not be empty. Damage sounds pass WaitForFinish so lighter effects cannot cut
	/// them off.
	/// </summary>
	public void PlayerTakeDamage(float Amount, bool IsFallDamage = false) {
		PlayerHealth -= Amount;
		UpdateHealthDisplay();
		PlaySFX( (IsFallDamage) ? FallDamage[Random.Range(0, FallDamage.Count)] : PlayerDamaged, true);
		BloodScreenManager.Instance.BloodScreenHit();
	}

	/// <summary>
	/// In Soldier and Beach modes, reaching the target count starts the delayed win. Zombie mode
	/// shows kills and score but has no win condition here.
	/// </summary>
	public void UpdateAIKilledDisplay() {
		
		switch (GamemodeManager.Instance.CurrentMode) {
		case GamemodeManager.Modes.Soldier:
			TargetsDisplay.text = "Targets: " + TotalAIKilled + " / " + TotalAITargets;
			if (TotalAIKilled >= TotalAITargets) {
				StartCoroutine(DelayedLevelComplete());
			}
			break;

		case GamemodeManager.Modes.Zombie:
			TargetsDisplay.text = "Undead Slain: " + TotalAIKilled + " - Score: " + CurLevelScore;
			break;
		
		case GamemodeManager.Modes.Beach:
			TargetsDisplay.text = "Targets: " + TotalAIKilled + " / " + TotalAITargets;
			if (TotalAIKilled >= TotalAITargets) {
				StartCoroutine(DelayedLevelComplete());
			}
			break;
		}
	}

	IEnumerator DelayedLevelComplete() {
		LevelMarkedAsCompleted = true;
		yield return new WaitForSeconds(2f);
		ScreenManager.Instance.SetScreen(ScreenManager.Screens.LevelComplete);
	}

	/// <summary>
	/// Draws the level clock and fails the level when a countdown passes zero. Beach counts down
	/// from 180 + 200*(CurrentLevel/25) seconds, Soldier from 120, and Zombie counts up.
	/// </summary>
	public void UpdateLevelDisplay() {

		string SecondsText = "0";
		string MinutesText = "0";
		
		switch (GamemodeManager.Instance.CurrentMode) {
		case GamemodeManager.Modes.Beach:
			// Example: CurrentLevel 5 gives 180 + 40 = 220 s. After 10.4 s, 209.6 rounds up to
			// 210, so the seconds are 210 % 60 = 30 and the minutes are 210/60 = 3 by integer
			// division, shown as "03:30".
			int PlayTimeInSeconds2 = Mathf.CeilToInt(180 + 200*(GamemodeManager.Instance.CurrentLevel/25f) - TotalTimeInLevel) % 60;
			int PlayTimeInMinutes2 = Mathf.FloorToInt(Mathf.CeilToInt(180 + 200*(GamemodeManager.Instance.CurrentLevel/25f) - TotalTimeInLevel)/60);
		
			// Once the time is used up, the remainder can be zero or negative, and any value that
			// is not positive is shown as "00".
			SecondsText = (PlayTimeInSeconds2 > 0) ? PlayTimeInSeconds2.ToString() : "00";
			MinutesText = (PlayTimeInMinutes2 > 0) ? PlayTimeInMinutes2.ToString() : "00";
			
			if (SecondsText.Length == 1) {
				SecondsText = "0" + SecondsText;
			}
			if (MinutesText.Length == 1) {
				MinutesText = "0" + MinutesText;
			}
			
			LevelNumberDisplay.text = "Level " + (GamemodeManager.Instance.CurrentLevel + 1).ToString() + " - Time: " + MinutesText + ":" + SecondsText;

			// The raw float is tested, not the rounded value, so failure comes only after the time
			// is actually exceeded.
			if (180 + 200*(GamemodeManager.Instance.CurrentLevel/25f) - TotalTimeInLevel < 0 && !LevelMarkedAsCompleted) {
				GamemodeManager.Instance.LastMissionFailedReason = "You ran out of time!";
				ScreenManager.Instance.SetScreen(ScreenManager.Screens.LevelFailed);

			}

			break;
		case GamemodeManager.Modes.Soldier:
			int PlayTimeInSeconds = Mathf.CeilToInt(120 - TotalTimeInLevel) % 60;
			int PlayTimeInMinutes = Mathf.FloorToInt(Mathf.CeilToInt(120 - TotalTimeInLevel)/60);
			
			SecondsText = (PlayTimeInSeconds > 0) ? PlayTimeInSeconds.ToString() : "00";
			MinutesText = (PlayTimeInMinutes > 0) ? PlayTimeInMinutes.ToString() : "00";
			
			if (SecondsText.Length == 1) {
				SecondsText = "0" + SecondsText;
			}
			if (MinutesText.Length == 1) {
				MinutesText = "0" + MinutesText;
			}

			LevelNumberDisplay.text = "Level " + (GamemodeManager.Instance.CurrentLevel + 1).ToString() + " - Time: " + MinutesText + ":" + SecondsText;

			if (120 - TotalTimeInLevel < 0 && !LevelMarkedAsCompleted) {
				GamemodeManager.Instance.LastMissionFailedReason = "You ran out of time!";
				ScreenManager.Instance.SetScreen(ScreenManager.Screens.LevelFailed);

			}

			break;
		case GamemodeManager.Modes.Zombie:
			SecondsText = (Mathf.CeilToInt(TotalTimeInLevel) % 60).ToString();
			MinutesText = (Mathf.FloorToInt(Mathf.CeilToInt(TotalTimeInLevel)/60)).ToString();
			
			if (SecondsText.Length == 1) {
				SecondsText = "0" + SecondsText;
			}
			if (MinutesText.Length == 1) {
				MinutesText = "0" + MinutesText;
			}

			LevelNumberDisplay.text = "Wave " + CurZombieWave + " - Time: " + MinutesText + ":" + SecondsText;
			break;
		
		}

	}

	public void UpdateHealthDisplay() {
		Debug.Log(PlayerHealth);
		// Ceiling rounding means, for example, that 0.345 shows as 35% and any health above 0
		// shows at least 1%.
		HealthDisplay.text = "Health: " + (Mathf.CeilToInt(PlayerHealth * 100)).ToString() + "%";
		HealthProgress.value = PlayerHealth;
		// The bar is green from 0.7 up, yellow from 0.4 up, and red below 0.4.
		if (PlayerHealth >= 0.7f) {
			HealthColor.color = Color.green;
		}
		else if (PlayerHealth >= 0.4f) {
			HealthColor.color = Color.yellow;
		}
		else {
			HealthColor.color = Color.red;
		}
		
		// Death ends Soldier and Beach levels as failures, but Zombie mode goes to its own end
		// screen.
		if (PlayerHealth <= 0 && !LevelMarkedAsCompleted) {
			GamemodeManager.Instance.LastMissionFailedReason = "You died!";
			switch (GamemodeManager.Instance.CurrentMode) {
				case GamemodeManager.Modes.Soldier:
					ScreenManager.Instance.SetScreen(ScreenManager.Screens.LevelFailed);
					break;
				case GamemodeManager.Modes.Zombie:
					ScreenManager.Instance.SetScreen(ScreenManager.Screens.ZombieModeEnd);
					break;
				case GamemodeManager.Modes.Beach:
					ScreenManager.Instance.SetScreen(ScreenManager.Screens.LevelFailed);
					break;
			}
		}
	}

	public List<ShipHandler> ActiveShips { get; private set; }
	/// <summary>
	/// Destroys the ships from the previous level, then walks the level's spawn transforms once. In
	/// every mode, the player-spawn entry sets the start pose 1.5 units along the transform's up
	/// axis and passes it to the movement controller.
	/// </summary>
	public void UpdateSpawnPositions() {
		if (ActiveShips == null) {
			ActiveShips = new List<ShipHandler>();
		}
		if (ActiveShips.Count > 0) {
			for (int i = 0; i < ActiveShips.Count; i++) {
				Destroy( ActiveShips[i].gameObject );
			}
		}
		ActiveShips.Clear();

		ShipDestinationManager.Instance.RandomizeXCoords();

		LevelDataHandler LDH;

		switch (GamemodeManager.Instance.CurrentMode) {
			case GamemodeManager.Modes.Soldier:
				for(int i = 0; i < LevelDataManager.Instance.GetCurrentLevelTransforms().Count; i++) {

					LDH = LevelDataManager.Instance.GetCurrentLevelTransforms()[i];
					if (!LDH.IsPlayerSpawn) {
					if (GamemodeManager.Instance.CurrentLevel <= 10)
					{
						// Random.Range with ints excludes the upper bound, so levels up to 10 use
						// prefabs 0 to 9, levels up to 20 use 10 to 19, and later levels use 20 to
						// 29. AIPrefab therefore needs 30 entries.
						int ChosenIndex = Random.Range(0, 10);
						var TempAI = Instantiate(AIPrefab[ChosenIndex],LDH.transform.position, LDH.transform.rotation) as GameObject;
						EnemyManager.Instance.SpawnEnemies(TempAI);
						TotalAITargets++;
					}else
					if (GamemodeManager.Instance.CurrentLevel <= 20)
					{
						int ChosenIndex = Random.Range(10, 20);
						var TempAI = Instantiate(AIPrefab[ChosenIndex], LDH.transform.position, LDH.transform.rotation) as GameObject;
						EnemyManager.Instance.SpawnEnemies(TempAI);
						
						
						Debug.Log("KOD GOVNO");
						TotalAITargets++;
					}else
					if (GamemodeManager.Instance.CurrentLevel >= 20)
					{
						int ChosenIndex = Random.Range(20, 30);
						var TempAI = Instantiate(AIPrefab[ChosenIndex],LDH.transform.position, LDH.transform.rotation) as GameObject;


						Debug.Log("OLOLOO");
						Debug.Log(GamemodeManager.Instance.CurrentLevel);
						EnemyManager.Instance.SpawnEnemies(TempAI);
						TotalAITargets++;
					}
					}
					else {
						PlayerPosition = LDH.transform.position + LDH.transform.up*1.5f;
						LevelStartPosition = PlayerPosition;
						LevelStartRotation = LDH.transform.rotation;
						PlayerMovementController.Instance.SetSpawn(LevelStartPosition, LevelStartRotation);
					}
				}
			
				break;

			
			// Only the player spawn is used here. Zombies are created later, one at a time, by
			// SpawnNextPos.
			case GamemodeManager.Modes.Zombie: {
				for(int i = 0; i < LevelDataManager.Instance.GetCurrentLevelTransforms().Count; i++) {
					LDH = LevelDataManager.Instance.GetCurrentLevelTransforms()[i];
					if (!LDH.IsPlayerSpawn) {


					}
					else {
						PlayerPosition = LDH.transform.position + LDH.transform.up*1.5f;
						LevelStartPosition = PlayerPosition;
						LevelStartRotation = LDH.transform.rotation;
						PlayerMovementController.Instance.SetSpawn(LevelStartPosition, LevelStartRotation);
					}
				}
				break;
			}

			case GamemodeManager.Modes.Beach:
				for(int i = 0; i < LevelDataManager.Instance.GetCurrentLevelTransforms().Count; i++) {
					
					LDH = LevelDataManager.Instance.GetCurrentLevelTransforms()[i];
					if (LDH.IsPlayerSpawn) {
						PlayerPosition = LDH.transform.position + LDH.transform.up*1.5f;
						LevelStartPosition = PlayerPosition;
						LevelStartRotation = LDH.transform.rotation;
						PlayerMovementController.Instance.SetSpawn(LevelStartPosition, LevelStartRotation);
					}
					else {
						if (LDH.IsShipSpawn) {
							var tempShip = Instantiate(ShipPrefab, LDH.transform.position, LDH.transform.rotation) as GameObject;
							ShipHandler sh = tempShip.GetComponent<ShipHandler>();
							// A ship's ID equals its index in ActiveShips. A soldier can be
							// attached to a ship only if that ship's transform comes earlier in
							// the list; otherwise the soldier is logged and spawned without a
							// ship.
							sh.ShipID = ActiveShips.Count;
							ActiveShips.Add(sh);
							continue;
						}

						// Beach soldiers always use prefabs 0 to 2.
						int ChosenIndex = Random.Range(0,3);
						var TempAI = Instantiate(AIPrefab[ChosenIndex],LDH.transform.position, LDH.transform.rotation) as GameObject;
						if (LDH.ParentShipID >= 0) {
							if (ActiveShips.Count > LDH.ParentShipID) {
								TempAI.transform.parent = ActiveShips[LDH.ParentShipID].transform;
								EnemyManager.Instance.SpawnEnemies(TempAI, ActiveShips[LDH.ParentShipID]);
							}
							else {
								Debug.Log("Invalid ship ID! Cannot assign ship parent! (Tried to use: " + LDH.ParentShipID + " when there was only " + ActiveShips.Count + " ships!");
								EnemyManager.Instance.SpawnEnemies(TempAI);
							}
						}
						else {
							EnemyManager.Instance.SpawnEnemies(TempAI);
						}
						TotalAITargets++;
					}
				}

	
				break;

		}
	}

	/// <summary>
	/// Takes the next transform in round-robin order, wrapping to 0 at the end. A player-spawn
	/// entry is skipped by recursing to the following one, so the level needs at least one
	/// non-player spawn.
	/// </summary>
	void SpawnNextPos() {
		LevelDataHandler LDH = LevelDataManager.Instance.GetCurrentLevelTransforms()[CurSpawnID];
		CurSpawnID++;
		if (CurSpawnID >= LevelDataManager.Instance.GetCurrentLevelTransforms().Count) {
			CurSpawnID = 0;
		}

		if(LDH.IsPlayerSpawn) {
			SpawnNextPos();
			return;
		}

		var TempAI = Instantiate(AIZombiePrefab, LDH.transform.position, LDH.transform.rotation) as GameObject;
		EnemyManager.Instance.SpawnEnemies(TempAI);

		TotalSpawnedCurWave++;
		TotalAITargets++;
	}

	/// <summary>
	/// Shows a three-step countdown one second apart, then resets the per-wave counters and clears
	/// enemies. It sets WaveReady again, which lets Update resume spawning.
	/// </summary>
	IEnumerator DelayedNextWave() {
		NewWaveCountdown.SetActive(true);
		NextWaveLabel.text = "Next wave starting in [dd6666]3[-]" ;
		yield return new WaitForSeconds(1f);
		NextWaveLabel.text = "Next wave starting in [dd6666]2[-]" ;
		yield return new WaitForSeconds(1f);
		NextWaveLabel.text = "Next wave starting in [dd6666]1[-]" ;
		yield return new WaitForSeconds(1f);
		GunManager.Instance.RecreatePools();
		WaveReady = true;
		TotalSpawnedCurWave = 0;
		TotalKilledCurWave = 0;
		EnemyManager.Instance.ClearEnemies();
		UpdateLevelDisplay();
		NewWaveCountdown.SetActive(false);
	}

	/// <summary>
	/// Does nothing outside a level. While no bullet is followed, the main camera sits at the
	/// player's position.
	/// </summary>
	void Update() {
		if (!GamemodeManager.Instance.isInGame) { return; }
		
		if (MapFallMessageTimer > 0) {
			MapFallMessageTimer -= Time.deltaTime;
			if (MapFallMessageTimer <= 0) {
				Instance.NewWaveCountdown.SetActive(false);
			}
		}
		if (!IsFollowingBullet) {
			MainCamera.transform.position = transform.position;
		}
		
		TotalTimeInLevel += Time.deltaTime;
		UpdateLevelDisplay();
		
		if (GamemodeManager.Instance.CurrentMode == GamemodeManager.Modes.Zombie) {
			// Wave N ends after 2N kills in that wave. CurZombieWave is raised at once, so the
			// check waits for 2(N+1) kills and does not fire again during the countdown.
			if (TotalKilledCurWave >= CurZombieWave*2) {
				WaveReady = false;
				CurZombieWave++;
				StartCoroutine(DelayedNextWave());
			}
			
			// A wave spawns 2N zombies in total, with at most 3*(1 + N/4) alive at once (integer
			// division) and never 15 or more. For example, wave 1 allows 3 alive and wave 5 allows
			// 6.
			if (WaveReady && TotalSpawnedCurWave < CurZombieWave*2 && EnemyManager.Instance.TotalAliveEnemies < 3*(1 + CurZombieWave/4) && EnemyManager.Instance.TotalAliveEnemies < 15) {
				SpawnNextPos();
			}

		}
		
		

	}

	/// <summary>
	/// Runs after Update, so the bullet camera overrides the player-follow position. The camera
	/// sits 0.027 behind and 0.008 above the bullet and looks 0.03 ahead of it. Once the bullet has
	/// left its start position, time slows further, from 0.1 to 0.01.
	/// </summary>
	void LateUpdate() {
		if (IsFollowingBullet) {
			if (FollowingBullet.transform.position != BulletFollowLastPos) {
				Time.timeScale = 0.01f;
			}
			MainCamera.transform.position = FollowingBullet.transform.position + -FollowingBullet.transform.forward*0.027f + FollowingBullet.transform.up*0.008f;
			MainCamera.transform.LookAt(FollowingBullet.transform.position + FollowingBullet.transform.forward*0.03f);
		}
	}

	bool LastWaitForFinish;
	/// <summary>
	/// A clip started with WaitForFinish cannot be interrupted by a clip without it while still
	/// playing. A clip with WaitForFinish always takes over the source.
	/// </summary>
	public void PlaySFX(AudioClip Clip, bool WaitForFinish = false) {
		if (LastWaitForFinish && !WaitForFinish && SelfAudioSource.isPlaying) {
			return;
		}
		LastWaitForFinish = WaitForFinish;
		SelfAudioSource.clip = Clip;
		SelfAudioSource.Play();
	}

	public IEnumerator PlaySFXDelay(AudioClip Clip, float Delay) {
		yield return new WaitForSeconds(Delay);
		PlaySFX(Clip, false);
	}

	public IEnumerator TakeDamageDelay(float Damage, float Delay) {
		yield return new WaitForSeconds(Delay);
		PlayerTakeDamage(Damage);
	}

	bool AimModeBeforeBulletFollow;
	Quaternion RotationBeforeBulletFollow = Quaternion.identity;

	Vector3 BulletFollowLastPos;

	/// <summary>
	/// Stores the aim mode and camera rotation so that ExitFollowBulletMode can restore them. It
	/// also shortens the near clip plane so the close bullet stays visible and hides the gun and
	/// in-game UI.
	/// </summary>
	public void EnterFollowBulletMode(BulletHandler BulletToFollow) {

		AimModeBeforeBulletFollow = GameCameraManager.Instance.AimMode;
		RotationBeforeBulletFollow = MainCamera.transform.rotation;
		GameCameraManager.Instance.SetAimMode(false);
		MainCamera.nearClipPlane = 0.01f;
		GunManager.Instance.HideGunModel(true);
		IsFollowingBullet = true;
		FollowingBullet = BulletToFollow;
		BulletFollowLastPos = BulletToFollow.transform.position;
		
		Time.timeScale = 0.1f;

		if (IngameUI != null) {
			IngameUI.SetActive(false);
		}

	}

	/// <summary>
	/// Does nothing unless a bullet is being followed. It restores the time scale, clip plane, aim
	/// mode and UI, and puts the camera back at its parent's origin with the saved rotation.
	/// </summary>
	public void ExitFollowBulletMode() {
		if (IsFollowingBullet) {
			IsFollowingBullet = false;
			FollowingBullet = null;
			Time.timeScale = 1f;
			MainCamera.nearClipPlane = 0.5f;
			GunManager.Instance.HideGunModel(AimModeBeforeBulletFollow);
			GameCameraManager.Instance.SetAimMode(AimModeBeforeBulletFollow);
			if (IngameUI != null) {
				IngameUI.SetActive(true);
			}
			MainCamera.transform.localPosition = Vector3.zero;
			MainCamera.transform.rotation = RotationBeforeBulletFollow;
			StartCoroutine(SetPosRotAgain());
		}
	}

	/// <summary>
	/// Applies the same position and rotation again at the end of the frame, so any camera change
	/// made later in that frame is overwritten.
	/// </summary>
	IEnumerator SetPosRotAgain() {
		
		yield return new WaitForEndOfFrame();
		MainCamera.transform.localPosition = Vector3.zero;
		MainCamera.transform.rotation = RotationBeforeBulletFollow;
	}
}
