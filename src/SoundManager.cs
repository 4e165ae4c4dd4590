using UnityEngine;

/// <summary>
/// Stores the sound preference on SoundOff and SoundOn, and mutes or unmutes the game to match.
/// </summary>
public class SoundManager : MonoBehaviour
{
    private void Awake()
    {
        SetSound(PlayerPrefs.GetInt("sound", 1));
        EventManager.SoundOff.Subscribe( () => SetSound(0) );
        EventManager.SoundOn.Subscribe( () => SetSound(1) );
    }

    void SetSound(int sound)
    {
        PlayerPrefs.SetInt("sound", sound);
        AudioListener.volume = sound;
    }
}
