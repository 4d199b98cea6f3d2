/*
 * Loads every AudioClip under the BGM and SFX Resources folders into one map on the first lookup,
 * then reuses that map for later calls. Lookups ignore case because both stored and requested
 * names are upper-cased.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AudioLoader
{
    protected static Dictionary<string, AudioClip> stringToAudioMap { private get; set; }

    private static string audioBGMPath = "AudioClips/BGM";
    private static string audioSFXPath = "AudioClips/SFX";
    private static bool isLoaded = false;

    protected static void LoadAudio(string directoryPath)
    {
        AudioClip[] audioClips = Resources.LoadAll<AudioClip>(directoryPath);
        foreach (AudioClip audioClip in audioClips)
        {
            // SFX loads after BGM, so an SFX clip whose upper-cased name matches a BGM clip
            // replaces it.
            stringToAudioMap[audioClip.name.ToUpper()] = audioClip;
        }
    }

    public static AudioClip GetAudioFromName(string clipName)
    {
        if (!isLoaded)
        {
            Initialize();
        }

        // A name with no loaded clip makes the indexer throw KeyNotFoundException.
        return stringToAudioMap[clipName.ToUpper()];
    }

    private static void Initialize()
    {
        stringToAudioMap = new Dictionary<string, AudioClip>();

        LoadAudio(audioBGMPath);
        LoadAudio(audioSFXPath);

        isLoaded = true;
    }

}
