/*
 * Keeps one music player alive across scene loads unless DestroyOnLoad is set. It sets its
 * AudioSource volume from SoundManager's music value at start and again on every later
 * MusicChanged event.
 */
using UnityEngine;

public class BackgroundMusic : MonoBehaviour
{
    private static BackgroundMusic instance = null;

    public bool DestroyOnLoad = false;

    public AudioClip MenuMusic;
    public AudioClip GameMusic;

    void Awake()
    {
        if (instance == null)
        {
            if (!DestroyOnLoad)
                DontDestroyOnLoad(this);

            if (audio != null)
                audio.volume = SoundManager.instance.GetMusicValue();

            SoundManager.instance.MusicChanged += (value) =>
            {
                if (audio != null)
                    audio.volume = value;
            };

            instance = this;
        }
        else
        {
            // Any later copy destroys its whole GameObject, so only the first player plays.
            Destroy(gameObject);
        }
    }
}
