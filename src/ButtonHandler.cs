/*
 * Turns UI button clicks into game actions. OnClick passes the inspector-set action, mode and
 * parameter to RunEvent, whose switch drives the shared manager singletons to change screens,
 * overlays, modes, levels, weapons and purchases. Several actions call RunEvent again with
 * LevelSelected, so they reuse one level-start sequence. Bought rifles and the zombie highscore
 * are written to PlayerPrefs.
 */
using UnityEngine;

public class ButtonHandler : MonoBehaviour {
	public enum ButtonAction {
		MainMenu,
		EnterLevelSelect,
		MoreGames,
		LevelSelected,
		FireWeapon,
		AimWeapon,
		NextLevel,
		RetryLevel,
		BackscreenNo,
		BackscreenYes,
		BackscreenRate,
		Options,
		TwitterShare,
		AskRateYes,
		CloseAskRate,
		AimZoomIn,
		AimZoonOut,
		EnterModeSelection,
		SetProne,
		SetCrouch,
		SetStand,
		Turn180,
		Jump,
		SetNextPos,
		ForceStartMission,
		ShopButton,
		BuyWeapon,
		SelectWeapon,
		PauseMenu,
		GamePauseS
	}
	
	/// <summary>
	/// SelectedMode matters only for EnterLevelSelect, because LevelSelected reads the current mode
	/// instead of its argument.
	/// </summary>
	public ButtonAction SelectedAction;
	public GamemodeManager.Modes SelectedMode;
	
	/// <summary>
	/// Level index handed to RunEvent; ShopParam is the price and WeaponInt the rifle number for
	/// BuyWeapon and SelectWeapon.
	/// </summary>
	public int AdditionalParam;
	public int ShopParam;
	public int WeaponInt;
	
	private bool ispressed = false;

	void OnClick() {
		RunEvent(SelectedAction, SelectedMode, AdditionalParam);
	}
	
	void RunEvent(ButtonAction inSelectedAction, GamemodeManager.Modes inSelectedMode, int inAdditionalParam)
	{
		// AimZoomIn and AimZoonOut have no case here, so clicking them does nothing.
		switch(inSelectedAction)
		{
		case ButtonAction.MainMenu:
			
			if(GamemodeManager.Instance.CurrentMode == GamemodeManager.Modes.Zombie)
			{
				// The zombie score is saved only when it is strictly higher, both in memory and in
				// PlayerPrefs.
				if(PlayerManager.Instance.CurLevelScore > GamemodeManager.Instance.ZombieHighscore)
				{
					GamemodeManager.Instance.ZombieHighscore = PlayerManager.Instance.CurLevelScore;
					PlayerPrefs.SetInt("ZombieHighscore", PlayerManager.Instance.CurLevelScore);
				}
				
			}
			
			GamemodeManager.Instance.SetMode(GamemodeManager.Modes.None, false);		
			GunManager.Instance.HideGunModel(true);
			
			ScreenManager.Instance.SetOverlay(ScreenManager.Screens.PauseScreen, false, false);
			ScreenManager.Instance.SetScreen(ScreenManager.Screens.MainMenu);
			PlayerManager.Instance.PlayerExitLevel();
			
			break;
		case ButtonAction.EnterLevelSelect:
			GunManager.Instance.HideGunModel(true);
			
			GameCameraManager.Instance.ResetAim();
			GamemodeManager.Instance.SetMode(inSelectedMode, false);	
			IAS_Manager.Instance.ResetMainBanners(-1);
			
			
			
			switch(inSelectedMode)
			{
			case GamemodeManager.Modes.Soldier:
				// With no levels unlocked, the selection screen is skipped and level 0 starts
				// directly.
				if(GamemodeManager.Instance.TotalLevelsUnlocked <= 0)
				{
					RunEvent(ButtonHandler.ButtonAction.LevelSelected, GamemodeManager.Instance.CurrentMode, 0);
				}
				else
				{
					ScreenManager.Instance.SetScreen(ScreenManager.Screens.LevelSelection);
					LevelselectManager.Instance.UpdateScreen();
				}
				
				break;
			case GamemodeManager.Modes.Zombie:
				// Zombie mode has no level screen; the button's AdditionalParam is used as the
				// level.
				RunEvent(ButtonHandler.ButtonAction.LevelSelected, inSelectedMode, inAdditionalParam);
				
				break;
			case GamemodeManager.Modes.Beach:
				ScreenManager.Instance.SetScreen(ScreenManager.Screens.LevelSelection);
				LevelselectManager.Instance.UpdateScreen();
				
				break;
			}
			
			break;
		case ButtonAction.MoreGames:
			Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
			break;
		case ButtonAction.LevelSelected:
			// Shared start sequence used by NextLevel, RetryLevel and the mode cases above; it
			// always starts in CurrentMode and ignores its mode argument.
			IAS_Manager.Instance.ResetBackscreenBanners();
			IAS_Manager.Instance.ResetMainBanners(-1);
			
			GunManager.Instance.HideGunModel(false);
			GamemodeManager.Instance.SetLevel(inAdditionalParam);
			
			GamemodeManager.Instance.SetMode(GamemodeManager.Instance.CurrentMode, true);		
			
			ScreenManager.Instance.SetScreen(ScreenManager.Screens.Loading);
			
			break;
		case ButtonAction.FireWeapon:
			
			GunManager.Instance.FireWeapon();
			
			break;
		case ButtonAction.AimWeapon:
			
			GameCameraManager.Instance.ToggleAimMode();
			
			break;
		case ButtonAction.NextLevel:
			// Levels run from 0 to 29: from level 28 this starts 29, and from 29 it opens the
			// store page instead.
			if(GamemodeManager.Instance.CurrentLevel + 1 < 30)
			{
				RunEvent(ButtonAction.LevelSelected, GamemodeManager.Instance.CurrentMode, GamemodeManager.Instance.CurrentLevel + 1);
				
				PlayerManager.Instance.LevelMoney();
				
				
				IAS_Manager.Instance.ResetMainBanners(-1);
				IAS_Manager.Instance.ResetBackscreenBanners();
				
				GameCameraManager.Instance.ResetAim();
				
				
			}
			else
			{
				Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
			}
			
			break;
		case ButtonAction.RetryLevel:
			RunEvent(ButtonAction.LevelSelected, GamemodeManager.Instance.CurrentMode, GamemodeManager.Instance.CurrentLevel);
			GameCameraManager.Instance.ResetAim();
			break;
		case ButtonAction.BackscreenNo:
			ScreenManager.Instance.SetOverlay(ScreenManager.Screens.Backscreen, false, false);
			
			IAS_Manager.Instance.ResetBackscreenBanners();
			IAS_Manager.Instance.ResetMainBanners(-1);
			break;
		case ButtonAction.BackscreenYes:
			// In the editor Quit is ignored, so the banner resets still run there.
			Application.Quit();
			
			IAS_Manager.Instance.ResetBackscreenBanners();
			IAS_Manager.Instance.ResetMainBanners(-1);
			break;
		case ButtonAction.BackscreenRate:
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.snipergame");
			ScreenManager.Instance.SetOverlay(ScreenManager.Screens.Backscreen, false, false);
			break;
		case ButtonAction.Options:
			ScreenManager.Instance.SetOverlay(ScreenManager.Screens.Options, true, true);
			break;
		case ButtonAction.ShopButton:
			PlayerManager.Instance.MoneyLabelUpdate();
			ScreenManager.Instance.SetOverlay(ScreenManager.Screens.ShopScreen, true, true);
			break;
		case ButtonAction.TwitterShare:
			// The score and kill count are inserted into a URL-encoded share message.
			Application.OpenURL("https://twitter.com/intent/tweet?text=I%20just%20got%20a%20score%20of%20" + PlayerManager.Instance.CurLevelScore + "%20and%20killed%20" + PlayerManager.Instance.TotalAIKilled + "%20undead%20in%20Sniper%20Shooting%203D!&url=https://play.google.com/store/apps/details?id=com.example.shootinggame");
			break;
		case ButtonAction.AskRateYes:
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.snipergame");
			ScreenManager.Instance.SetOverlay(ScreenManager.Screens.AskRate, false, false);
			// Logs the answer with an empty label and a value of 0.
			GoogleAnalytics.Instance.LogEvent("AskRateResponse", "Yes", string.Empty, 0);
			break;
		case ButtonAction.CloseAskRate:
			ScreenManager.Instance.SetOverlay(ScreenManager.Screens.AskRate, false, false);
			GoogleAnalytics.Instance.LogEvent("AskRateResponse", "No", string.Empty, 0);
			IAS_Manager.Instance.ResetMainBanners(-1);
			IAS_Manager.Instance.ResetBackscreenBanners();
			break;
		case ButtonAction.PauseMenu:
			ScreenManager.Instance.SetOverlay(ScreenManager.Screens.PauseScreen, true, true);
			break;
		case ButtonAction.GamePauseS:
			ScreenManager.Instance.SetOverlay(ScreenManager.Screens.GamePauseScreen, true, true);
			break;
		case ButtonAction.EnterModeSelection:			
			ScreenManager.Instance.SetScreen(ScreenManager.Screens.ModeSelection);
			
			IAS_Manager.Instance.ResetMainBanners(-1);
			
			break;
		case ButtonAction.SetProne:
			PlayerMovementController.Instance.SetProne();
			break;
		case ButtonAction.SetCrouch:
			PlayerMovementController.Instance.SetCrouch();
			break;
		case ButtonAction.SetStand:
			PlayerMovementController.Instance.SetStand();
			break;
		case ButtonAction.Turn180:
			PlayerManager.Instance.DraggableCamera.Turn180();
			break;
		case ButtonAction.Jump:
			PlayerMovementController.Instance.DoJump();
			break;
		case ButtonAction.SetNextPos:
			PlayerMovementController.Instance.SetNextPos();
			break;
		case ButtonAction.ForceStartMission:
			ScreenManager.Instance.SetScreen(ScreenManager.Screens.Ingame);
			break;
		case ButtonAction.BuyWeapon:
			// The check is inclusive: money 500 buys a 500 item and leaves 0.
			if(GamemodeManager.Instance.CurrentMoney >= ShopParam)
			{
				GamemodeManager.Instance.CurrentMoney -= ShopParam;
				GamemodeManager.Instance.ShopUpdate();
				GamemodeManager.Instance.SelectedWeapon = WeaponInt;
				PlayerManager.Instance.MoneyLabelUpdate();
				RifleManager.Instance.CurrentRifle = WeaponInt;
				RifleManager.Instance.ChangeRifle();
				// Only weapons 2 to 5 store a purchase flag and refresh the shop buttons; any
				// other WeaponInt is paid for and equipped without being recorded.
				switch(WeaponInt)
				{
					case 2:
						PlayerPrefs.SetInt("IsRifle1Buy", 1);
						ShopManager.Instance.UpdateButton();
						break;
					case 3:
						PlayerPrefs.SetInt("IsRifle2Buy", 1);
						ShopManager.Instance.UpdateButton();
						break;
					case 4:
						PlayerPrefs.SetInt("IsRifle3Buy", 1);
						ShopManager.Instance.UpdateButton();
						break;
					case 5:
						PlayerPrefs.SetInt("IsRifle4Buy", 1);
						ShopManager.Instance.UpdateButton();
						break;
				}
				
			}
			else
			{
				Debug.Log("No Money");
			}
			break;
		case ButtonAction.SelectWeapon:
			// Equips WeaponInt directly without touching money.
			RifleManager.Instance.CurrentRifle = WeaponInt;
			RifleManager.Instance.ChangeRifle();
			break;
		}
		
		
	}
}
