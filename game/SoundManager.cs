using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the button and table sounds of every scene; the on/off choice holds across scenes.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public static SoundManager instance;

    public static bool isSoundOff;

    public AudioSource efxSource;

    void Awake()
    {
        instance = this;
    }

    public void PlaySingle(AudioClip clip)
    {
        if (isSoundOff)
        {
            return;
        }
        efxSource.clip = clip;
        efxSource.Play();
    }

    public void SoundOnOff(Text soundText)
    {
        isSoundOff = !isSoundOff;
        soundText.text = isSoundOff ? "Sound Off" : "Sound On";
    }
}
