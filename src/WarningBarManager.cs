using UnityEngine;

public class WarningBarManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; the last instance to wake wins.
    /// </summary>
    public static WarningBarManager Instance;

    //UI
    public GameObject WarningBarContainer;
    public UISprite WarningBarInnerBG;
    public UILabel WarningBarTimeRem;

    //Warning bar Vars
    private float PercentageComplete = 0;
    /// <summary>
    /// Seconds for the bar to fill. Must be nonzero, since Update divides by it.
    /// </summary>
    public float TotalTimeUntilFull = 7f;
    private bool IsBarRunning = false;
    /// <summary>
    /// Counts overlapping Start calls. The bar resets only on the first Start and hides only when
    /// the count drops back to zero.
    /// </summary>
    private int TotalWarningBarActivators = 0;






    //Awake
    void Awake()
    {
        Instance = this;
    }
    public void StartWarningBar()
    {
        if(TotalWarningBarActivators <= 0)
        {
            IsBarRunning = true;
            PercentageComplete = 0;
            WarningBarContainer.SetActive(true);
        }
        ++TotalWarningBarActivators;
    }
    public void StopWarningBar()
    {
        --TotalWarningBarActivators;
        if (TotalWarningBarActivators <= 0)
        {
            IsBarRunning = false;
            PercentageComplete = 0;
            WarningBarContainer.SetActive(false);
        }
    }



    //Stuff
    void Update()
    {
        if(IsBarRunning)
        {
            float PreviousPercent = PercentageComplete;
            // Fills linearly. With 7 seconds at 60 fps, each frame adds about 0.0024.
            PercentageComplete += (Time.deltaTime / TotalTimeUntilFull);
            PercentageComplete = Mathf.Clamp(PercentageComplete, 0, 1);

            //Seconds check for a beep!
            if (Mathf.RoundToInt(PercentageComplete * TotalTimeUntilFull) > Mathf.RoundToInt(PreviousPercent * TotalTimeUntilFull))
                SetSFX.Instance.PlaySFX(SetSFX.AudioClips.Beep, 1 + (0.1f * PercentageComplete));

            //UI
            WarningBarInnerBG.rightAnchor.Set(Mathf.Clamp(PercentageComplete + 0.0225f, 0, 1), -11f); //<- The 0.0225 is a little bit extra to cover up the edge a little bit
            // Rounded seconds left. At 0.3 complete with 7 seconds, this shows 5.
            WarningBarTimeRem.text = "Time until failure: " + (Mathf.RoundToInt((1 - PercentageComplete) * TotalTimeUntilFull)).ToString();

            //If 100%, game over!
            if(PercentageComplete >= 1)
            {
                // Stops the bar; its activators release it when the failed level clears them.
                IsBarRunning = false;

                //Set Reason for failing
                GamemodeManager.Instance.LastMissionFailedReason = "Soldiers invaded the bunker!";
                
                //Fail mission
                ScreenManager.Instance.SetScreen(ScreenManager.Screens.LevelFailed);
            }
        }
    }
}
