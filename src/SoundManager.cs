using UnityEngine;

public class SoundManager : MonoBehaviour
{
    // Every scene holds one; the newest scene's SoundManager is the one the buttons reach.
    public static SoundManager instance;
    public AudioSource ButtonSound;

    void Awake()
    {
        instance = this;
    }

    public void OnButtonPressedSound()
    {
        ButtonSound.Play();
    }
}
