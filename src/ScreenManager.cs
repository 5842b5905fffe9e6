using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GoogleMobileAds.Api;

public class ScreenManager : MonoBehaviour 
{
    public enum Screens
    {
        MainMenu,
        LevelSelection,
        Ingame,
        Loading,
        Options,
        LevelComplete,
        LevelFailed,
        Backscreen,
        ZombieModeEnd,
        AskRate,
        ModeSelection,
        Pregame,
        ShopScreen,
        PauseScreen,
		GamePauseScreen,
    }

    public List<GameObject> ScreenObjects = new List<GameObject>(); // List of screenobjects i.e. MainMenu, Ingame, LevelComplete

    public Screens CurrentScreen { get; private set; }

    List<bool> IsOverlayActive = new List<bool> (); // Used to see if overlays are on or not

    // True when the first interstitial has been popped
    // This allows is to determine whether or not to wait for the interstitial to download OR proceed to Ingame initiation on the first load
    public bool HasPoppedIntOnFirstLevelEntry { get; private set; }

    public bool IsInterstitialWanted { get; private set; } // True when the intersitial is wanted

    public static ScreenManager Instance;

    void Awake()
    {
        Instance = this;

        // Fill IsOverlayActive with observed items. All start off as false
        for (int a = 0; a < ScreenObjects.Count; a++) IsOverlayActive.Add (false);
    }
    
    void Start () 
    {
        SetScreen (Screens.MainMenu);
    }

    void Update()
    {
        if (Input.GetKeyDown (KeyCode.Escape))
        {
            SetOverlay (Screens.Backscreen, true, true);
        }
    }

    /// <summary>
    /// Sets the overlay. Overlays are on by default
    /// </summary>
    /// <param name="RequestedOverlay">Requested overlay selection.</param>
    /// <param name="ToggleState">If set to <c>true</c>, inverts the toggle state (ie. was off, becomes on and vice versa). Overrides SetState.</param>
    /// <param name="SetState">If set to <c>true</c>, will set the requested overlay to its toggled state when ToggleState is false.</param>
    public void SetOverlay (Screens RequestedOverlay, bool ToggleState = false, bool SetState = true)
    {        
        bool ActiveState = false; // The state of the overlay

        for (int a = 0; a < ScreenObjects.Count; a++) // Observe each of the screen objects
        {
            // A list index is tied to a screen only when it is a defined enum value, so
            // ScreenObjects must follow the order of Screens.
            if (System.Enum.IsDefined (typeof (Screens), a) && // These are the designated screen IDs
                (int) RequestedOverlay == a) // Only access the currently observed screen
            {
                // If the screen needs to be toggled, set the opposite of the current state
                ActiveState = ToggleState ? !ScreenObjects[a].activeSelf : SetState;
                
                ScreenObjects[a].SetActive(ActiveState); // Set the state of the screen in the inspector
                IsOverlayActive[a] = ActiveState;
                
                break;
            }
        }
        // This runs even when no screen object matched, and then ActiveState stays false, so
        // Backscreen shows the banner and the pause screens set timeScale back to 1.
        switch (RequestedOverlay)
        {
            case Screens.Backscreen:
                if (ActiveState) AdMob_Manager.Instance.HideBanner (true);
                else AdMob_Manager.Instance.ShowBanner();
                break;

            // Options, shop and both pause overlays freeze game time while open and set it back to
            // 1 when closed.
            case Screens.Options: Time.timeScale = ActiveState ? 0f : 1f;
                break;
            case Screens.ShopScreen:
                Time.timeScale = ActiveState ? 0f : 1f;
                break;
            case Screens.PauseScreen:
			Time.timeScale = ActiveState ? 0f : 1f;
			break;

		case Screens.GamePauseScreen:
			Time.timeScale = ActiveState ? 0f : 1f;
			break;

             
        }

        // Only opening an overlay is logged; closing one is not.
        if (ActiveState)
        {
            LogScreenOpen(RequestedOverlay);
        }
    }

    /// <summary>
    /// Sets the current screen.
    /// </summary>
    /// <param name="RequestedScreen">Requested screen</param>
    public void SetScreen (Screens RequestedScreen)
    {
        for (int a = 0; a < ScreenObjects.Count; a++) // Observe each of the screen objects
        {
            // Screens marked as open overlays are left as they are, so an overlay stays up across
            // screen changes.
            if (IsOverlayActive[a]) continue; // Don't want to disable screens if certain overlays are up

            if (System.Enum.IsDefined (typeof (Screens), a) && // These are the enum available "ScreenObjects" IDs
                (int) RequestedScreen == a) // Only enter the currently observed screen
            {
                ScreenObjects[a].SetActive(true);
            }
            else // Make sure all other screens are off
            {
                ScreenObjects[a].SetActive(false);
            }
        }
        // Set the current screen
        CurrentScreen = RequestedScreen;

        // Things that happen when a screen is opened
        switch (RequestedScreen)
        {
            case Screens.LevelComplete:
                PlayerManager.Instance.PlayerExitLevel();
                IsInterstitialWanted = true;
                AdMob_Manager.Instance.LoadBanner(AdSize.SmartBanner, AdPosition.Bottom, true);
                if (!GamemodeManager.Instance.HasBeenAskedRate)
                {
                    // CurrentLevel is zero-based; the rate prompt first shows on completing the
                    // fifth level (index 4) and only once, saved in PlayerPrefs.
                    if (GamemodeManager.Instance.CurrentLevel + 1 >= 5)
                    {
                        SetOverlay(Screens.AskRate);
                        GamemodeManager.Instance.HasBeenAskedRate = true;
                        PlayerPrefs.SetInt("HasBeenAskedRate", 1);
                    }
                }

                switch (GamemodeManager.Instance.CurrentMode)
                {
                    case GamemodeManager.Modes.Soldier:
                        // Finishing the highest unlocked level unlocks one more; replaying an
                        // older level changes nothing.
                        if (GamemodeManager.Instance.CurrentLevel + 1 > GamemodeManager.Instance.TotalLevelsUnlocked)
                        {
                            GamemodeManager.Instance.TotalLevelsUnlocked++;
                            PlayerPrefs.SetInt("LevelsUnlocked", GamemodeManager.Instance.TotalLevelsUnlocked);
                            
                        }
                        break;

                    case GamemodeManager.Modes.Beach:
                        if (GamemodeManager.Instance.CurrentLevel + 1 > GamemodeManager.Instance.TotalBeachLevelsUnlocked)
                        {
                            GamemodeManager.Instance.TotalBeachLevelsUnlocked++;
                            PlayerPrefs.SetInt("BeachLevelsUnlocked", GamemodeManager.Instance.TotalBeachLevelsUnlocked);
                        }
                        break;
                }

                break;

			case Screens.LevelFailed:
                PlayerManager.Instance.PlayerExitLevel();
                IsInterstitialWanted = true;
                AdMob_Manager.Instance.LoadBanner(AdSize.SmartBanner, AdPosition.Bottom, true);
                break;

            case Screens.MainMenu:
                AdMob_Manager.Instance.LoadBanner(AdSize.SmartBanner, AdPosition.Bottom, true);
                break;

            case Screens.ModeSelection:
                AdMob_Manager.Instance.LoadBanner(AdSize.SmartBanner, AdPosition.Bottom, true);
                break;

			case Screens.LevelSelection:
            
                AdMob_Manager.Instance.LoadBanner(AdSize.SmartBanner, AdPosition.Bottom, true);
                break;

            case Screens.ZombieModeEnd:
                PlayerManager.Instance.PlayerExitLevel();
                IsInterstitialWanted = true;
                AdMob_Manager.Instance.LoadBanner(AdSize.SmartBanner, AdPosition.Bottom, true);
                // Only a strictly higher score is saved; a tie keeps the stored highscore.
                if (PlayerManager.Instance.CurLevelScore > GamemodeManager.Instance.ZombieHighscore)
                {
                    GamemodeManager.Instance.ZombieHighscore = PlayerManager.Instance.CurLevelScore;
                    PlayerPrefs.SetInt("ZombieHighscore", PlayerManager.Instance.CurLevelScore);
                }
                break;

            case Screens.Loading:
                GamemodeManager.Instance.UpdateBossLevelState();
                AdMob_Manager.Instance.HideBanner(false);

                // The coroutine polls each frame until the mode map is active, then leads on to
                // the interstitial or the game.
                StartCoroutine(WaitForMapLoad());
                break;

            case Screens.Ingame:
                AdMob_Manager.Instance.CancelInterstitial();
                AdMob_Manager.Instance.HideBanner(false);
			
                PlayerManager.Instance.PlayerEnterLevel();
                break;

            case Screens.Pregame:
                GameCameraManager.Instance.SetCutsceneCamera ();
                break;

            default:
                AdMob_Manager.Instance.CancelInterstitial();
                AdMob_Manager.Instance.HideBanner(false);
                break;
        }

        LogScreenOpen(RequestedScreen);
    }

    IEnumerator WaitForMapLoad()
    {
        while (!GamemodeManager.Instance.IsCurModeMapActive())
        {
            yield return null;
        }

        // The first level entry always goes through the interstitial wait, even if none was
        // requested.
        if (IsInterstitialWanted || !HasPoppedIntOnFirstLevelEntry)
        {
            StartCoroutine(WaitForInterstitial());
        }
        else
        {
            if (GamemodeManager.Instance.IsBossLevel)
            {
                SetScreen(Screens.Pregame);
            }
            else
            {
                SetScreen(Screens.Ingame);
            }
        }
    }

    IEnumerator WaitForInterstitial()
    {
        if (!HasPoppedIntOnFirstLevelEntry)
        {
            // Forcing the flag makes the wait loop below run on the first entry.
            IsInterstitialWanted = true; // Initial interstitial ALWAYS open
        }

        AdMob_Manager.Instance.LoadInterstitial (true); // Get an interstitial on standby

        // The state is saved before the loop sets HasPoppedIntOnFirstLevelEntry, so the analytics
        // below can tell the first entry from later ones.
        bool InitialIntState = HasPoppedIntOnFirstLevelEntry;

        float TotalWaitTime = 0f;
        // The loop leaves once the ad is ready or no longer loading, or after about 3 seconds of
        // frame time.
        while (TotalWaitTime < 3f && IsInterstitialWanted) // No interstitial for at least about 3 seconds      
        {
            // IF the game interstitial isn't loading (or can't be loaded) or the interstitial is ready
            if (!AdMob_Manager.Instance.IntIsLoading ||  AdMob_Manager.Instance.IntIsReady)
            {
                HasPoppedIntOnFirstLevelEntry = true;
                IsInterstitialWanted = false;
            }

            TotalWaitTime += Time.deltaTime;

            yield return null;
        }

        // Only a ready interstitial is shown; a timeout or a failed load is logged as a failure.
        if (AdMob_Manager.Instance.IntIsReady)
        {
            if (!InitialIntState)
            {
                GoogleAnalytics.Instance.LogEvent("Initial interstitial", "Sucessfully displayed");
            }
            else
            {
                GoogleAnalytics.Instance.LogEvent("Level entry interstitial", "Successfully displayed");               
            }
        }
        else
        {
            if (!InitialIntState)
            {
                GoogleAnalytics.Instance.LogEvent("Initial interstitial", "Failed to display");
            }
            else
            {
                GoogleAnalytics.Instance.LogEvent("Level entry interstitial", "Failed to display");
            }
        }

        yield return new WaitForSeconds(0.3f); // Wait a little bit longer (to prevent abrupt switches between screens)

        AdMob_Manager.Instance.CancelInterstitial(); // Resets the interstitial

        yield return new WaitForEndOfFrame(); // Wait before opening the next screen

        // As after a direct map load, a boss level opens its briefing and any other level the game.
        if (GamemodeManager.Instance.IsBossLevel)
        {
            SetScreen(Screens.Pregame);
        }
        else
        {
            SetScreen(Screens.Ingame);
        }
    }


    void LogScreenOpen (Screens OpenedScreen)
    {
        switch (OpenedScreen)
        {
            case Screens.Backscreen: GoogleAnalytics.Instance.LogScreen("Backscreen"); break;
            case Screens.Ingame: 
                switch (GamemodeManager.Instance.CurrentMode)
                {
                    case GamemodeManager.Modes.Soldier:
                        // CurrentLevel is zero-based, so level 0 is logged as "Level 1".
                        GoogleAnalytics.Instance.LogScreen("SoldierMode - Level " + (GamemodeManager.Instance.CurrentLevel + 1));
                        break;
                    case GamemodeManager.Modes.Zombie:
                        GoogleAnalytics.Instance.LogScreen("ZombieMode - Level " + (GamemodeManager.Instance.CurrentLevel + 1));
                        break;

                    case GamemodeManager.Modes.Beach:
                        GoogleAnalytics.Instance.LogScreen("BeachMode - Level " + (GamemodeManager.Instance.CurrentLevel + 1));
                        break;
                }
                break;

            case Screens.LevelComplete:
                switch (GamemodeManager.Instance.CurrentMode)
                {
                    case GamemodeManager.Modes.Soldier:
                        GoogleAnalytics.Instance.LogScreen("SoldierMode - Level complete " + (GamemodeManager.Instance.CurrentLevel + 1));
                        break;
                    case GamemodeManager.Modes.Zombie:
                        GoogleAnalytics.Instance.LogScreen("ZombieMode - Level complete " + (GamemodeManager.Instance.CurrentLevel + 1));
                        break;

                    case GamemodeManager.Modes.Beach:
                        GoogleAnalytics.Instance.LogScreen("BeachMode - Level complete " + (GamemodeManager.Instance.CurrentLevel + 1));
                        break;
                }
                break;

            case Screens.LevelFailed:
                switch (GamemodeManager.Instance.CurrentMode)
                {
                    case GamemodeManager.Modes.Soldier:
                        GoogleAnalytics.Instance.LogScreen("SoldierMode - Level failed " + (GamemodeManager.Instance.CurrentLevel + 1));
                        break;
                    case GamemodeManager.Modes.Zombie:
                        GoogleAnalytics.Instance.LogScreen("ZombieMode - Level failed " + (GamemodeManager.Instance.CurrentLevel + 1));
                        break;

                    case GamemodeManager.Modes.Beach:
                        GoogleAnalytics.Instance.LogScreen("BeachMode - Level failed " + (GamemodeManager.Instance.CurrentLevel + 1));
                        break;
                }
                break;

            case Screens.LevelSelection:
                switch (GamemodeManager.Instance.CurrentMode)
                {
                    case GamemodeManager.Modes.Soldier:
                        GoogleAnalytics.Instance.LogScreen("SoldierMode - Level Selection");
                        break;
                    case GamemodeManager.Modes.Zombie:
                        GoogleAnalytics.Instance.LogScreen("ZombieMode - Level Selection");
                        break;
                
                    case GamemodeManager.Modes.Beach:
                        GoogleAnalytics.Instance.LogScreen("BeachMode - Level Selection");
                        break;
                }
                break;

            case Screens.ModeSelection: GoogleAnalytics.Instance.LogScreen("Mode Selection"); break;
            case Screens.MainMenu: GoogleAnalytics.Instance.LogScreen("Main Menu"); break;
            case Screens.Options: GoogleAnalytics.Instance.LogScreen("Options"); break;
            case Screens.ZombieModeEnd: GoogleAnalytics.Instance.LogScreen("ZombieMode - EndScreen"); break;
            case Screens.Loading: GoogleAnalytics.Instance.LogScreen("Loading"); break;
            case Screens.Pregame: GoogleAnalytics.Instance.LogScreen("Brief"); break;
            case Screens.ShopScreen: GoogleAnalytics.Instance.LogScreen("ShopScreen"); break;
            // Screens with no case here, such as AskRate and the pause screens, are logged under
            // this shared name.
            default: GoogleAnalytics.Instance.LogScreen("Unknown screen!"); break;
        }
    }
}
