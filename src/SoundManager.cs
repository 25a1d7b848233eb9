using UnityEngine;

/// <summary>
/// Plays the music on one looping source and the effects on another. Named clips are loaded from
/// Resources. The sources live on one object that is kept across scenes.
/// </summary>
public class SoundManager : MonoBehaviour {

    static SoundManager instance;
    AudioSource music;
    AudioSource sfx;

    static SoundManager Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject holder = new GameObject("SoundManager");
                DontDestroyOnLoad(holder);
                instance = holder.AddComponent<SoundManager>();
                instance.music = holder.AddComponent<AudioSource>();
                instance.music.loop = true;
                instance.sfx = holder.AddComponent<AudioSource>();
            }
            return instance;
        }
    }

    public static void PlayMusic(string name)
    {
        Instance.music.clip = Resources.Load<AudioClip>(name);
        Instance.music.Play();
    }

    public static void PlaySfx(string name)
    {
        PlaySfx(name, 1);
    }

    public static void PlaySfx(string name, float volume)
    {
        Instance.sfx.PlayOneShot(Resources.Load<AudioClip>(name), volume);
    }

    public static void PlaySfx(AudioClip clip)
    {
        Instance.sfx.PlayOneShot(clip);
    }

    public static void PlaySfxClip(AudioClip clip)
    {
        PlaySfx(clip);
    }

    public static void StopSfx()
    {
        Instance.sfx.Stop();
    }
}
