using UnityEngine;
using System.Collections;

// Used to play the soundscape of the game on the device memory (not loaded into the scene). Soundscape changes depending on the mode playing.

public class SetSoundscapeSFX : MonoBehaviour 
{
    public static SetSoundscapeSFX Instance; // Only one instance of the SetSoundscapeSFX should exist.

    public AudioSource SelfSource; // Reference to the AudioSource. Used to play all of the ambient sounds.

    // Assign these in the inspector.
    public AudioClip MenuSFX;
    public AudioClip SoldierModeSFX;
    public AudioClip ZombieModeSFX;
	public AudioClip BeachModeSFX;

    public Transform SoliderModeTransform;
    public Transform ZombieModeTransform;
	public Transform BeachModeTransform;

    void Awake()
    {
        Instance = this;
    }
    /// <summary>
    /// Updates the soundscape with a fade to black then up again.
    /// </summary>
    public void UpdateSFXSoundscape ()
    {
        // Calls that come before a fade ends start a second coroutine, and both set the volume at
        // once.
        StartCoroutine(FadeSwitchAudio());
    }

    /// <summary>
    /// Fades down, switches the audio and fades up.
    /// </summary>
    IEnumerator FadeSwitchAudio ()
    {
        float VolumeSet = 1f;

        // Fade down to 0
        while (VolumeSet > 0f)
        {
            // Time.deltaTime per frame makes each fade take about one second, and Clamp01 makes
            // the loop stop at exactly 0.
            VolumeSet = Mathf.Clamp01 (VolumeSet - Time.deltaTime);

            SelfSource.volume = VolumeSet;

            yield return null;
        }

        // The clip is changed while the volume is at 0, so the switch cannot be heard.
        SwitchAudio ();

        // Fade up to a 1
        while (VolumeSet < 1f)
        {
            VolumeSet = Mathf.Clamp01(VolumeSet + Time.deltaTime);

            SelfSource.volume = VolumeSet;

            yield return null;
        }
    }

    /// <summary>
    /// Switches the audio according to mode type and relative position (mode type names are equal to in-game scene name).
    /// </summary>
    void SwitchAudio ()
    {
        switch (GamemodeManager.Instance.CurrentMode)
        {
            case GamemodeManager.Modes.None:
                // A clip that is already playing is left as is, so it does not restart from the
                // beginning.
                if (SelfSource.clip != MenuSFX)
                {
                    SelfSource.clip = MenuSFX;
                    SelfSource.Play();
                }
                break;

            case GamemodeManager.Modes.Soldier:
                // The source is moved to the mode's own point in the scene before its clip plays.
                transform.position = SoliderModeTransform.position;
                if (SelfSource.clip != SoldierModeSFX)
                {
                    SelfSource.clip = SoldierModeSFX;
                    SelfSource.Play();
                }
                break;

            case GamemodeManager.Modes.Zombie:
                transform.position = ZombieModeTransform.position;
                if (SelfSource.clip != ZombieModeSFX)
                {
                    SelfSource.clip = ZombieModeSFX;
                    SelfSource.Play();
                }
                break;

            case GamemodeManager.Modes.Beach:
                transform.position = BeachModeTransform.position;
                if (SelfSource.clip != BeachModeSFX)
                {
                    SelfSource.clip = BeachModeSFX;
                    SelfSource.Play();
                }
                break;
        }
    }
}
