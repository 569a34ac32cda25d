// Stand-in for the sound asset (SoundManager): plays nothing; keeps the volumes, the music clip and
// whether it loops, the paused state and the last sound effect asked for.
using System;
using UnityEngine;

public static class SoundManager
{
    public static float volumeMusic { get; private set; } = 1f;
    public static float volumeSFX { get; private set; } = 1f;
    public static AudioClip music { get; private set; }
    public static bool loop { get; private set; }
    public static bool paused { get; private set; }
    public static string lastSFX { get; private set; }

    public static void PlaySFX(string name) => lastSFX = name;

    public static void Play(AudioClip clip, bool loop, Action onEnd)
    {
        music = clip;
        SoundManager.loop = loop;
    }

    public static void StopMusic() => music = null;
    public static void Pause() => paused = true;
    public static void UnPause() => paused = false;
    public static void SetVolumeMusic(float volume) => volumeMusic = volume;
    public static void SetVolumeSFX(float volume) => volumeSFX = volume;
}
