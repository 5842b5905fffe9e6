/*
 * Builds every game object the game uses in code and fills each manager's public fields with the
 * objects it will drive; Program.Start calls Build before Engine.LoadScene. Small helpers make the
 * repeated pieces: Make places a named, optionally inactive object under a parent, Button attaches
 * a ButtonHandler with its action and parameters, Box adds a collider and sets layer and tag, and
 * Marker adds a LevelDataHandler point to a level. Build runs top to bottom: managers and sound
 * objects, one screen per ScreenManager.Screens name with its labels and buttons, prefabs under an
 * inactive holder, the player with camera and rifles, then two inactive map zones whose level
 * children hold the spawn markers.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Builds the game's scene as the editor would: managers, screens and their buttons, the player
/// with camera and rifles, the prefabs, both map zones with their levels and the scene pieces.
/// Clips and materials are blank placeholders.
/// </summary>
public static class Scene
{
	/// <summary>
	/// Layer indices. Ground, crate and ship colliders use layer 0, and enemy body and head
	/// colliders use layer 8. Below they appear as bit masks: 1 &lt;&lt; 0 is 1 for ground rays,
	/// and 1 &lt;&lt; 0 | 1 &lt;&lt; 8 is 257 for bullet rays.
	/// </summary>
	const int Default = 0, EnemyLayer = 8;

	/// <summary>
	/// Passing active false creates the object switched off, as the screens, map zones, prefab
	/// holder and hidden shop buttons are created. Its children are then inactive in the hierarchy.
	/// </summary>
	static GameObject Make(string name, Transform parent = null, Vector3 position = default, bool active = true)
	{
		var go = new GameObject(name);
		go.SetActive(active);
		if (parent != null) go.transform.parent = parent;
		// Set after parenting, so the position counts from the parent. Assigning a parent keeps
		// the world position, which would otherwise shift the local one.
		go.transform.localPosition = position;
		return go;
	}

	static T Add<T>(GameObject go) where T : Component, new() { return go.AddComponent<T>(); }

	static AudioClip Clip(string name) { return new AudioClip { name = name }; }

	static UILabel Label(Transform parent, string name, string text = "")
	{
		UILabel label = Add<UILabel>(Make(name, parent));
		label.text = text;
		return label;
	}

	/// <summary>
	/// Each optional argument goes straight into one ButtonHandler field. Here AdditionalParam
	/// carries the level index for LevelSelected buttons, ShopParam the price for BuyWeapon, and
	/// WeaponInt the rifle number for both shop actions.
	/// </summary>
	static GameObject Button(Transform parent, string name, ButtonHandler.ButtonAction action, GamemodeManager.Modes mode = GamemodeManager.Modes.None, int param = 0, int shopParam = 0, int weapon = 0, bool active = true)
	{
		GameObject go = Make(name, parent, default, active);
		ButtonHandler b = Add<ButtonHandler>(go);
		b.SelectedAction = action;
		b.SelectedMode = mode;
		b.AdditionalParam = param;
		b.ShopParam = shopParam;
		b.WeaponInt = weapon;
		return go;
	}

	/// <summary>
	/// Layer and tag are set on the whole object, not only on the collider. An object given two
	/// boxes keeps the layer and tag of the last call.
	/// </summary>
	static BoxCollider Box(GameObject go, Vector3 center, Vector3 size, int layer = Default, string tag = "Untagged")
	{
		BoxCollider box = Add<BoxCollider>(go);
		box.center = center;
		box.size = size;
		go.layer = layer;
		go.tag = tag;
		return box;
	}

	/// <summary>
	/// Every point gets a Renderer and a HideMesh. ParentShipID -1 means the point belongs to no
	/// ship; in the beach levels it is the ship index sh of the loop that built the ship marker.
	/// </summary>
	static LevelDataHandler Marker(Transform level, string name, Vector3 position, bool playerSpawn = false, bool shipSpawn = false, int parentShip = -1)
	{
		GameObject go = Make(name, level, position);
		Add<Renderer>(go);
		Add<HideMesh>(go);
		LevelDataHandler marker = Add<LevelDataHandler>(go);
		marker.IsPlayerSpawn = playerSpawn;
		marker.IsShipSpawn = shipSpawn;
		marker.ParentShipID = parentShip;
		return marker;
	}

	/// <summary>
	/// Body and head are separate child colliders on layer 8. Only the head carries the hit_head
	/// tag that GunManager.FireWeapon tests for bullet time. An AttackRange of 30 replaces
	/// EnemyHandler's default of 10, and the zombie prefab lowers it again to 2.
	/// </summary>
	static GameObject Enemy(Transform holder, string name, GameObject ragdoll, AudioClip attack)
	{
		GameObject go = Make(name, holder);
		EnemyHandler e = Add<EnemyHandler>(go);
		e.AttackRange = 30f;
		e.RagdollPrefab = ragdoll;
		e.AttackSFX = attack;
		Box(Make("Body", go.transform, new Vector3(0, 0.8f, 0)), Vector3.zero, new Vector3(0.6f, 1.6f, 0.4f), EnemyLayer);
		Box(Make("Head", go.transform, new Vector3(0, 1.8f, 0)), Vector3.zero, new Vector3(0.3f, 0.3f, 0.3f), EnemyLayer, "hit_head");
		return go;
	}

	/// <summary>
	/// The nine child parts are tagged parts and given renderers. Only the beach soldier gets
	/// RotateToGroundNormal, with its ray mask limited to layer 0, so it reacts to ground colliders
	/// and not to enemy colliders.
	/// </summary>
	static GameObject Soldier(Transform holder, string name, GameObject ragdoll, AudioClip attack, bool beach)
	{
		GameObject go = Enemy(holder, name, ragdoll, attack);
		Add<marine_parts>(go);
		foreach (string part in new[] { "head_01", "head_02", "body_01", "pants_01", "pants_02", "hand_01", "shoes_01", "ammo_01", "M16" })
		{
			GameObject p = Make(part, go.transform);
			p.tag = "parts";
			Add<Renderer>(p);
		}
		if (beach)
		{
			RotateToGroundNormal r = Add<RotateToGroundNormal>(go);
			r.RaycastHitLayers = 1 << Default;
			r.SelfEnemyHandler = go.GetComponent<EnemyHandler>();
		}
		return go;
	}

	public static void Build()
	{
		// Managers
		GameObject managers = Make("Managers");
		GamemodeManager gamemode = Add<GamemodeManager>(managers);
		ScreenManager screens = Add<ScreenManager>(managers);
		LevelDataManager levels = Add<LevelDataManager>(managers);
		LevelselectManager levelSelect = Add<LevelselectManager>(managers);
		RadarManager radar = Add<RadarManager>(managers);
		TutorialManager tutorial = Add<TutorialManager>(managers);
		GameCameraManager cameraManager = Add<GameCameraManager>(managers);
		Add<EnemyManager>(managers);
		ShopManager shop = Add<ShopManager>(managers);
		RifleManager rifles = Add<RifleManager>(managers);
		WarningBarManager warning = Add<WarningBarManager>(managers);
		BloodScreenManager blood = Add<BloodScreenManager>(managers);
		Add<ShipDestinationManager>(managers);
		Add<AdMob_Manager>(managers);
		IAS_Manager ias = Add<IAS_Manager>(managers);
		Add<GoogleAnalytics>(managers);
		Add<UpdateIAd>(managers).Manager = ias;
		// Boss levels are zero-based level indices. Through GamemodeManager.UpdateBossLevelState
		// only Beach mode at CurrentLevel 1 counts, which is the button named Level2.
		gamemode.BossLevels = new List<int> { 1 };

		GameObject sfx = Make("SFX");
		SetSFX setSfx = Add<SetSFX>(sfx);
		setSfx.SelfSource = Add<AudioSource>(sfx);
		setSfx.MissionStartDrum = Clip("MissionStartDrum");
		setSfx.Beep = Clip("Beep");

		GameObject soundscape = Make("Soundscape");
		SetSoundscapeSFX scape = Add<SetSoundscapeSFX>(soundscape);
		scape.SelfSource = Add<AudioSource>(soundscape);
		scape.MenuSFX = Clip("MenuAmbience");
		scape.SoldierModeSFX = Clip("SoldierAmbience");
		scape.ZombieModeSFX = Clip("ZombieAmbience");
		scape.BeachModeSFX = Clip("BeachAmbience");
		// The three sound points sit at z 50, z -50, and x 250 with z 60. The beach point's x
		// matches the centre of the beach collider in zone 2.
		scape.SoliderModeTransform = Make("SoldierSoundPoint", null, new Vector3(0, 0, 50)).transform;
		scape.ZombieModeTransform = Make("ZombieSoundPoint", null, new Vector3(0, 0, -50)).transform;
		scape.BeachModeTransform = Make("BeachSoundPoint", null, new Vector3(250, 0, 60)).transform;

		// Screens, in the order of ScreenManager.Screens
		Transform ui = Make("UI Root").transform;
		// Screens are added in enum order, so ScreenObjects[i] lines up with the i-th Screens
		// value. The dictionary lets the lines below reach a screen by its name.
		var s = new Dictionary<string, Transform>();
		foreach (string name in System.Enum.GetNames(typeof(ScreenManager.Screens)))
		{
			// Every screen starts inactive, so none shows until ScreenManager switches one on.
			GameObject screen = Make(name, ui, default, false);
			screens.ScreenObjects.Add(screen);
			s[name] = screen.transform;
		}
		blood.BloodScreen = Add<UISprite>(Make("BloodScreen", ui));
		// Alpha 0 keeps the blood overlay invisible until BloodScreenManager raises it.
		blood.BloodScreen.alpha = 0f;

		Label(s["MainMenu"], "Title", "Sniper Shooting 3D");
		Button(s["MainMenu"], "Play", ButtonHandler.ButtonAction.EnterModeSelection);
		Button(s["MainMenu"], "Shop", ButtonHandler.ButtonAction.ShopButton);
		Button(s["MainMenu"], "Options", ButtonHandler.ButtonAction.Options);
		Button(s["MainMenu"], "MoreGames", ButtonHandler.ButtonAction.MoreGames);

		Label(s["ModeSelection"], "Title", "Choose a mode");
		Button(s["ModeSelection"], "Soldier", ButtonHandler.ButtonAction.EnterLevelSelect, GamemodeManager.Modes.Soldier);
		Button(s["ModeSelection"], "Zombie", ButtonHandler.ButtonAction.EnterLevelSelect, GamemodeManager.Modes.Zombie, 0);
		Button(s["ModeSelection"], "Beach", ButtonHandler.ButtonAction.EnterLevelSelect, GamemodeManager.Modes.Beach);
		Button(s["ModeSelection"], "Back", ButtonHandler.ButtonAction.MainMenu);

		Label(s["LevelSelection"], "Title", "Select a level");
		// Thirty buttons whose AdditionalParam is the zero-based index while the name is
		// one-based: Level1 carries 0 and Level30 carries 29. LevelselectManager.UpdateScreen
		// shows or hides them by their position in this list.
		for (int i = 0; i < 30; i++)
			levelSelect.LevelButtons.Add(Button(s["LevelSelection"], "Level" + (i + 1), ButtonHandler.ButtonAction.LevelSelected, GamemodeManager.Modes.None, i));
		Button(s["LevelSelection"], "Back", ButtonHandler.ButtonAction.MainMenu);

		Label(s["Loading"], "Title", "Loading...");
		Label(s["Pregame"], "Title", "Briefing: take out every target before time runs out");
		Button(s["Pregame"], "Start", ButtonHandler.ButtonAction.ForceStartMission);

		Transform hud = s["Ingame"];
		Label(hud, "Title", "In game");
		// Each tuple pairs a button name with its action. None of these HUD buttons needs a mode
		// or parameter.
		foreach (var b in new[] { ("Fire", ButtonHandler.ButtonAction.FireWeapon), ("Aim", ButtonHandler.ButtonAction.AimWeapon), ("Prone", ButtonHandler.ButtonAction.SetProne), ("Crouch", ButtonHandler.ButtonAction.SetCrouch), ("Stand", ButtonHandler.ButtonAction.SetStand), ("Turn180", ButtonHandler.ButtonAction.Turn180), ("Jump", ButtonHandler.ButtonAction.Jump), ("NextPos", ButtonHandler.ButtonAction.SetNextPos), ("Shop", ButtonHandler.ButtonAction.ShopButton), ("Pause", ButtonHandler.ButtonAction.PauseMenu), ("GamePause", ButtonHandler.ButtonAction.GamePauseS) })
			Button(hud, b.Item1, b.Item2);
		// The countdown and warning bar start hidden. The countdown is handed to PlayerManager
		// below together with its NextWave label.
		GameObject countdown = Make("NewWaveCountdown", hud, default, false);
		GameObject warningBar = Make("WarningBar", hud, default, false);
		warning.WarningBarContainer = warningBar;
		warning.WarningBarInnerBG = Add<UISprite>(Make("InnerBG", warningBar.transform));
		warning.WarningBarTimeRem = Label(warningBar.transform, "TimeRemaining");
		radar.Radar = Label(hud, "Radar", "Radar").gameObject;
		tutorial.Tutorial = Label(hud, "Tutorial", "Tutorial: drag to look, tap Aim to zoom and Fire to shoot").gameObject;
		// The scope label starts inactive. GameCameraManager.SetAimMode switches it with aim mode.
		GameObject scope = Label(hud, "Scope", "[scope]").gameObject;
		scope.SetActive(false);
		cameraManager.ScopeOverlay = scope;
		rifles.RifleSprite = Add<UISprite>(Make("RifleSprite", hud));
		rifles.RifleSprite.spriteName = "1";

		Label(s["LevelComplete"], "Title", "Level complete!");
		Button(s["LevelComplete"], "NextLevel", ButtonHandler.ButtonAction.NextLevel);
		Button(s["LevelComplete"], "MainMenu", ButtonHandler.ButtonAction.MainMenu);
		Label(s["LevelFailed"], "Title", "Level failed");
		// The failure screen's script gets the Reason label on the same screen to write into.
		Add<UpdateFailureReason>(s["LevelFailed"].gameObject).SelfLabel = Label(s["LevelFailed"], "Reason");
		Button(s["LevelFailed"], "Retry", ButtonHandler.ButtonAction.RetryLevel);
		Button(s["LevelFailed"], "MainMenu", ButtonHandler.ButtonAction.MainMenu);
		Label(s["ZombieModeEnd"], "Title", "The undead got you");
		Add<SetZombieFinalScores>(s["ZombieModeEnd"].gameObject).SelfLabel = Label(s["ZombieModeEnd"], "Scores");
		Add<SetZombieHighscore>(Label(s["ZombieModeEnd"], "Highscore").gameObject);
		Button(s["ZombieModeEnd"], "Share", ButtonHandler.ButtonAction.TwitterShare);
		Button(s["ZombieModeEnd"], "MainMenu", ButtonHandler.ButtonAction.MainMenu);

		Label(s["Backscreen"], "Title", "Do you really want to quit?");
		Button(s["Backscreen"], "Yes", ButtonHandler.ButtonAction.BackscreenYes);
		Button(s["Backscreen"], "No", ButtonHandler.ButtonAction.BackscreenNo);
		Button(s["Backscreen"], "Rate", ButtonHandler.ButtonAction.BackscreenRate);
		Label(s["AskRate"], "Title", "Enjoying the game? Rate it!");
		Button(s["AskRate"], "RateYes", ButtonHandler.ButtonAction.AskRateYes);
		Button(s["AskRate"], "RateClose", ButtonHandler.ButtonAction.CloseAskRate);
		Label(s["Options"], "Title", "Options");
		GameObject bulletTime = Make("BulletTime", s["Options"]);
		UIToggle toggle = Add<UIToggle>(bulletTime);
		// Changing the toggle calls OptionChanged on the SetBulletTimeHandler of the same object,
		// reached by method name through the EventDelegate.
		toggle.onChange.Add(new EventDelegate(Add<SetBulletTimeHandler>(bulletTime), "OptionChanged"));
		Button(s["Options"], "CloseOptions", ButtonHandler.ButtonAction.Options);
		Label(s["PauseScreen"], "Title", "Paused");
		Button(s["PauseScreen"], "Resume", ButtonHandler.ButtonAction.PauseMenu);
		Button(s["PauseScreen"], "MainMenu", ButtonHandler.ButtonAction.MainMenu);
		Label(s["GamePauseScreen"], "Title", "Game paused");
		Button(s["GamePauseScreen"], "GameResume", ButtonHandler.ButtonAction.GamePauseS);

		Transform shopScreen = s["ShopScreen"];
		Label(shopScreen, "Title", "Shop");
		// Rifle 1 has only a select button, shown from the start. Rifles 2 to 5 each get a buy
		// button with the price in ShopParam and a select button that starts hidden. For example,
		// i = 2 gives BuyRifle4 with price 3000 and WeaponInt 4.
		Button(shopScreen, "SelectRifle1", ButtonHandler.ButtonAction.SelectWeapon, weapon: 1);
		var buy = new GameObject[4];
		var select = new GameObject[4];
		int[] prices = { 1000, 2000, 3000, 5000 };
		for (int i = 0; i < 4; i++)
		{
			buy[i] = Button(shopScreen, "BuyRifle" + (i + 2), ButtonHandler.ButtonAction.BuyWeapon, shopParam: prices[i], weapon: i + 2);
			select[i] = Button(shopScreen, "SelectRifle" + (i + 2), ButtonHandler.ButtonAction.SelectWeapon, weapon: i + 2, active: false);
		}
		// ShopManager's slots are offset by one from the rifle numbers: Button1 belongs to rifle 2
		// and Button4 to rifle 5.
		shop.Button1Buy = buy[0]; shop.Button1Select = select[0];
		shop.Button2Buy = buy[1]; shop.Button2Select = select[1];
		shop.Button3Buy = buy[2]; shop.Button3Select = select[2];
		shop.Button4Buy = buy[3]; shop.Button4Select = select[3];
		Button(shopScreen, "CloseShop", ButtonHandler.ButtonAction.ShopButton);

		// Prefabs, kept under an inactive holder
		Transform prefabs = Make("Prefabs", null, default, false).transform;
		GameObject ragdoll = Make("Ragdoll", prefabs);
		// Every dead enemy's ragdoll copy starts with this small upward and backward velocity.
		Add<RagdollForce>(ragdoll).startingVelocity = new Vector3(0, 0.5f, -1f);
		foreach (string part in new[] { "RagdollHead", "RagdollBody", "RagdollLegs" })
			Add<Rigidbody>(Make(part, ragdoll.transform));
		AudioClip shot = Clip("EnemyShot");
		// Both soldier kinds share one ragdoll and one shot clip, and differ only in the
		// ground-alignment component.
		GameObject soldier = Soldier(prefabs, "Soldier", ragdoll, shot, false);
		GameObject beachSoldier = Soldier(prefabs, "BeachSoldier", ragdoll, shot, true);
		GameObject zombie = Enemy(prefabs, "Zombie", ragdoll, Clip("ZombieBite"));
		EnemyHandler zombieHandler = zombie.GetComponent<EnemyHandler>();
		// The zombie starts alerted (see EnemyHandler.Start). It attacks in melee at 2 units, once
		// a second instead of the default every 2 seconds.
		zombieHandler.IsZombie = true;
		zombieHandler.AttackRange = 2f;
		zombieHandler.AttackInterval = 1f;
		SetRandomMatAwake zombieMat = Add<SetRandomMatAwake>(zombie);
		zombieMat.SelfZombieRenderer = Add<Renderer>(Make("ZombieMesh", zombie.transform));
		foreach (string mat in new[] { "ZombieSkin1", "ZombieSkin2", "ZombieSkin3" })
			zombieMat.ZombieMaterials.Add(new Material { name = mat });
		GameObject ship = Make("Ship", prefabs);
		ship.tag = "ShipBody";
		Add<ShipHandler>(ship);
		// The ship collider is 8 wide, 1 high and 20 long, resting on y 0. Box sets the ShipBody
		// tag again on the same object.
		Box(ship, new Vector3(0, 0.5f, 0), new Vector3(8, 1, 20), Default, "ShipBody");
		GameObject bullet = Make("Bullet", prefabs);
		Add<BulletHandler>(bullet);
		Add<Rigidbody>(bullet);
		// The hole and spray are only templates. GunManager.RecreatePools copies each PoolSize
		// times.
		GameObject hole = Make("BulletHole", prefabs), spray = Make("BloodSpray", prefabs);
		Add<Renderer>(hole);
		Add<Renderer>(spray);

		// The player, its camera and the five rifles
		GameObject player = Make("Player");
		PlayerManager pm = Add<PlayerManager>(player);
		PlayerMovementController movement = Add<PlayerMovementController>(player);
		pm.SelfAudioSource = Add<AudioSource>(player);
		pm.BulletWhistleSFX = Clip("BulletWhistle");
		pm.PlayerDamaged = Clip("PlayerDamaged");
		pm.FallDamage.Add(Clip("FallDamage1"));
		pm.FallDamage.Add(Clip("FallDamage2"));
		pm.HealthDisplay = Label(hud, "Health");
		pm.HealthProgress = Add<UIProgressBar>(Make("HealthBar", hud));
		pm.HealthColor = Add<UISprite>(Make("HealthColor", hud));
		pm.TargetsDisplay = Label(hud, "Targets");
		pm.LevelNumberDisplay = Label(hud, "LevelTime");
		pm.MoneyLabel = Label(shopScreen, "Money");
		// Thirty prefab slots: indices 0 to 2 hold the beach soldier and 3 to 29 the plain
		// soldier. So slot 2 gives BeachSoldier and slot 3 gives Soldier.
		pm.AIPrefab = new GameObject[30];
		for (int i = 0; i < 30; i++) pm.AIPrefab[i] = i < 3 ? beachSoldier : soldier;
		pm.AIZombiePrefab = zombie;
		pm.ShipPrefab = ship;
		pm.IngameUI = hud.gameObject;
		pm.NewWaveCountdown = countdown;
		pm.NextWaveLabel = Label(countdown.transform, "NextWave");
		// Mask 1 lets the movement controller treat only layer 0 colliders as ground.
		movement.GroundLayers = 1 << Default;

		GameObject cam = Make("Main Camera", player.transform);
		Camera camera = Add<Camera>(cam);
		// One camera is shared by PlayerManager, the movement controller and GameCameraManager.
		// Each rifle's GunManager also receives it below.
		pm.MainCamera = movement.MainCamera = cameraManager.MainCamera = camera;
		pm.DraggableCamera = Add<UIDraggableCamera>(cam);
		// Dragging the camera is off at start.
		pm.DraggableCamera.enabled = false;
		cameraManager.CutscenePoint = Make("CutscenePoint", null, new Vector3(0, 30, -40)).transform;
		// The cutscene point is at (0, 30, -40), high and behind, and is turned toward (0, 0, 50).
		// GameCameraManager.SetCutsceneCamera copies its position and rotation onto the camera.
		cameraManager.CutscenePoint.LookAt(new Vector3(0, 0, 50));
		var rifle = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			// Only Rifle1 starts active. Each rifle's GunManager claims GunManager.Instance in
			// Awake and again in UpdateGun, so the one last woken or updated answers calls through
			// Instance.
			rifle[i] = Make("Rifle" + (i + 1), cam.transform, default, i == 0);
			GunManager gun = Add<GunManager>(rifle[i]);
			// The bullet ray mask includes ground and enemies: 1 | 256 = 257.
			gun.BulletHitLayers = 1 << Default | 1 << EnemyLayer;
			gun.GunModel = Make("GunModel", rifle[i].transform);
			gun.BulletPrefab = bullet;
			gun.BulletHolePrefab = hole;
			gun.BloodSprayPrefab = spray;
			gun.FireSFX = Clip("Rifle" + (i + 1) + "Shot");
			gun.MainCamera = camera;
		}
		rifles.Rifle1 = rifle[0]; rifles.Rifle2 = rifle[1]; rifles.Rifle3 = rifle[2]; rifles.Rifle4 = rifle[3]; rifles.Rifle5 = rifle[4];

		// Map zone 1: the Soldier levels and the Zombie map
		GameObject zone1 = Make("MapZone1", null, default, false);
		// The ResetManager sits on the zone root because SetMode switches the zone through this
		// component's gameObject.
		gamemode.MapZone1ResetManager = Add<ResetManager>(zone1);
		// Centre y -0.5 with height 1 puts the ground's top face at y 0, spanning 1000 by 1000.
		Box(Make("Ground", zone1.transform), new Vector3(0, -0.5f, 0), new Vector3(1000, 1, 1000));
		Add<Renderer>(Make("Crate", zone1.transform, new Vector3(5, 0.5f, 20)));
		for (int l = 0; l < 30; l++)
		{
			Transform level = Make("SoldierLevel" + (l + 1), zone1.transform).transform;
			levels.SoldierLevels.Add(level);
			// Three player spawn points per soldier level: a tower at height 10, a far edge at x
			// 600, and the origin.
			Marker(level, "Tower", new Vector3(10, 10, 0), true);
			Marker(level, "Edge", new Vector3(600, 0, 0), true);
			Marker(level, "PlayerSpawn", Vector3.zero, true);
			// Integer division adds one enemy every ten levels: levels 1 to 10 get 3, 11 to 20 get
			// 4, and 21 to 30 get 5. The markers are spaced 8 apart from x -12, so three enemies
			// stand at x -12, -4 and 4 on z 50.
			for (int e = 0; e < 3 + l / 10; e++)
				Marker(level, "Enemy" + (e + 1), new Vector3(-12 + 8 * e, 0, 50));
			// From level 2 on, one soldier waits in the trench close to the bunker.
			if (l > 0) Marker(level, "Trench", new Vector3(2, 0, 18));
		}
		Transform zombieMap = Make("ZombieMap", zone1.transform).transform;
		// Zombie mode has a single level root. LevelDataManager indexes it by CurrentLevel, so
		// only level index 0 exists for that mode.
		levels.ZombieLevels.Add(zombieMap);
		Marker(zombieMap, "PlayerSpawn", Vector3.zero, true);
		// Four zombie spawns stand 30 units from the player spawn, one on each axis direction.
		foreach (Vector3 p in new[] { new Vector3(0, 0, 30), new Vector3(30, 0, 0), new Vector3(0, 0, -30), new Vector3(-30, 0, 0) })
			Marker(zombieMap, "ZombieSpawn", p);

		// Map zone 2: the Beach levels, ships with soldiers aboard
		GameObject zone2 = Make("MapZone2", null, default, false);
		gamemode.MapZone2ResetManager = Add<ResetManager>(zone2);
		// The beach collider is centred at x 250, spanning x -100 to 600 and z -50 to 50, with its
		// top at y 0.
		Box(Make("Beach", zone2.transform), new Vector3(250, -0.5f, 0), new Vector3(700, 1, 100));
		for (int l = 0; l < 30; l++)
		{
			Transform level = Make("BeachLevel" + (l + 1), zone2.transform).transform;
			levels.BeachLevels.Add(level);
			Marker(level, "PlayerSpawn", new Vector3(250, 0, 0), true);
			for (int sh = 0; sh < 2; sh++)
			{
				// Two ships per beach level, at x 100 and x 400 with z 120. Each carries two
				// soldiers placed 1 up and offset ±1 in x and ±2 in z, marked with ParentShipID sh
				// so they belong to ship sh.
				var at = new Vector3(100 + 300 * sh, 0, 120);
				Marker(level, "Ship" + (sh + 1), at, false, true);
				Marker(level, "Soldier", at + new Vector3(-1, 1, 2), false, false, sh);
				Marker(level, "Soldier", at + new Vector3(1, 1, -2), false, false, sh);
			}
		}

		// Scene pieces
		Add<SkySpin>(Make("Sky"));
		GameObject alert = Make("AlertMarker", null, new Vector3(0, 5, 40));
		Add<Rigidbody>(alert);
		Add<AnimatedAlert>(alert);
		Add<SimpleController>(Make("TestCube", null, new Vector3(0, 0.5f, 10)));
	}
}
