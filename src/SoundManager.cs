using UnityEngine;

/// <summary>
/// A plain class, so BackgroundMusic can use it in Awake. The music volume is saved under "Music".
/// </summary>
public class SoundManager
{
    public static SoundManager instance = new SoundManager();

    public delegate void MusicChangedHandler(float value);
    public event MusicChangedHandler MusicChanged;

    /// <summary>
    /// The saved music volume, 1 when none is saved.
    /// </summary>
    public float GetMusicValue()
    {
        return PlayerPrefs.GetFloat("Music", 1f);
    }

    public void SetMusicValue(float value)
    {
        PlayerPrefs.SetFloat("Music", value);
        if (MusicChanged != null)
            MusicChanged(value);
    }
}
