using UnityEngine;

// Used to control all the SFX in the game.

public class SetSFX : MonoBehaviour 
{
    public enum AudioClips
    {
        MissionStartDrum,
        Beep
    }

    public static SetSFX Instance; // Only a single instance of SetSFX should ever exist.

    public AudioSource SelfSource; // Reference to the AudioSource. This will play all SFX in the game.

    // Assign these in the inspector.
    public AudioClip MissionStartDrum;
    public AudioClip Beep;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Plays the specified clip. Allows you to set the pitch from the defualt of 1.
    /// </summary>
    public void PlaySFX (AudioClips Clip, float Pitch = 1f)
    {
        // Change the clip and play it
        switch (Clip)
        {
            case AudioClips.MissionStartDrum:
                // The clip is only reassigned when it has changed.
                if (SelfSource.clip != MissionStartDrum)
                {
                    SelfSource.clip = MissionStartDrum;
                }
                break;

            case AudioClips.Beep:
                if (SelfSource.clip != Beep)
                {
                    SelfSource.clip = Beep;
                }
                break;
        }
        // Pitch is set again on every call, so a call without it resets any earlier pitch back to
        // 1.
        SelfSource.pitch = Pitch;
        // Play restarts the one shared source, so a new sound cuts off the one still playing.
        SelfSource.Play();
    }
}
