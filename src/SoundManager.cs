/*
 * Plays sounds through one instance that survives scene loads; a later scene's copy destroys its
 * own object before taking the static slot. Effects go through a list of audio sources that grows
 * on demand and reuses any source that has stopped. Music has its own looping source, which is
 * kept out of that list. Every static method returns quietly when no instance exists.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the clips named in Sounds on its own audio sources. One instance is kept across scenes; a
/// copy that a later scene brings is removed.
/// </summary>
public class SoundManager : MonoBehaviour
{
    private static SoundManager Instance;

    public AudioClip[] Clips;

    private AudioSource music;
    private List<AudioSource> sources = new List<AudioSource>();

    private void Awake()
    {
        // The check comes before Instance is set, so the first instance's sources and its music
        // keep playing.
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
        music = gameObject.AddComponent<AudioSource>();
        music.loop = true;
    }

    private AudioClip FindClip(string name)
    {
        foreach (AudioClip clip in Clips)
        {
            // The first clip with a matching name wins; null means no match, which PlaySound
            // ignores and PlayMusic assigns as the music clip.
            if (clip.name == name) return clip;
        }
        return null;
    }

    /// <summary>
    /// With single, the clip is not started again while it still plays.
    /// </summary>
    public static void PlaySound(string name, bool single = false, bool loop = false)
    {
        if (Instance == null) return;
        AudioClip clip = Instance.FindClip(name);
        if (clip == null) return;
        AudioSource free = null;
        // One pass both applies the single rule and finds the first idle source. With sources
        // [playing A, idle, idle], PlaySound("A", true) returns early, and PlaySound("B") reuses
        // the second source.
        foreach (AudioSource source in Instance.sources)
        {
            if (source.isPlaying)
            {
                if (single && source.clip == clip) return;
            }
            else if (free == null)
            {
                free = source;
            }
        }
        if (free == null)
        {
            // Sources are only ever added, never removed, so the list is as large as the most
            // sounds that played at once.
            free = Instance.gameObject.AddComponent<AudioSource>();
            Instance.sources.Add(free);
        }
        free.clip = clip;
        free.loop = loop;
        free.Play();
    }

    public static void StopCertainSound(string name)
    {
        if (Instance == null) return;
        foreach (AudioSource source in Instance.sources)
        {
            if (source.clip != null && source.clip.name == name) source.Stop();
        }
    }

    public static void PlayMusic(string name)
    {
        if (Instance == null) return;
        Instance.music.clip = Instance.FindClip(name);
        Instance.music.Play();
    }

    public static void StopMusic()
    {
        if (Instance != null) Instance.music.Stop();
    }
}
