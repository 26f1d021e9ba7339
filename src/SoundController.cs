/*
 * Plays sound effects by clip index on request and mirrors a global mute flag into the attached
 * AudioSource every frame. Requests arrive as named notifications registered in Awake.
 */
using UnityEngine;

public enum SplashType {
    VIDEO,
    SPLASH_ANIMATION,
    NONE = -1
    }

public class SoundController : MonoBehaviour {

   
    public AudioClip[] asList;
    public static bool IsMute = false;
    static bool isPlaying;

    void Awake()
    {
        NotificationCentre.AddObserver(this, "SetSFXVolume");
        NotificationCentre.AddObserver(this, "AudioPlaySFX");

    }

    // Update is called once per frame
    void Update()
    {
        // A static copy, refreshed once per frame, so IsPlaying reports the last frame's state.
        // With several instances, the last to update wins.
        isPlaying = audio.isPlaying;
        audio.mute = IsMute;
    }

    void SetSFXVolume(float volume)
    {
        // Expects volume on a 0 to 100 scale. For example, 40 becomes 0.4.
        audio.volume = volume / 100f;
    }

    public void AudioPlaySFX(int clipNo)
    {
        // Indices at or past the array length and empty slots are ignored. Each play replaces the
        // current clip.
        if (asList.Length > clipNo)
        {
            if (asList[clipNo] != null)
            {
                audio.clip = asList[clipNo];
                audio.Play();
            }
        }
    }

    public static bool IsPlaying() { return isPlaying; }
}
