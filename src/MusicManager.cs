/*
 * Crossfades looping music for each scene. Each call loads the scene's clip from Resources and
 * starts it on a new persistent object at zero volume, fading it in over FadeDuration seconds.
 * Every object from earlier calls fades out at the same time, and activeMusic then holds only the
 * new one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MusicManager
{
    private static float FadeDuration = 3f;

    private static List<GameObject> activeMusic;

    public static void StartMusicFor(string sceneName)
    {
        if (activeMusic == null)
        {
            activeMusic = new List<GameObject>();
        }
 
        string clipName = GetClipNameForScene(sceneName);

        AudioClip music = Resources.Load("music/" + clipName) as AudioClip;
        GameObject musicObject = new GameObject("music");
        UnityEngine.Object.DontDestroyOnLoad(musicObject);

        AudioSource source = musicObject.AddComponent<AudioSource>();
        source.playOnAwake = false;
        source.clip = music;
        // Both the source volume and the relative volume start at zero, so the fade-in begins from
        // silence.
        source.volume = 0;
        source.loop = true;
        source.Play();


        AudioVolumeControl control = musicObject.AddComponent<AudioVolumeControl>();
        control.isMusic = true;
        control.SetRelativeVolume(0);
        control.FadeIn(FadeDuration);

        // Earlier tracks fade out before the list is cleared, so the old and new tracks overlap
        // during the fade.
        activeMusic.ForEach(g => g.GetComponent<AudioVolumeControl>().FadeOut(FadeDuration, true));

        activeMusic.Clear();

        activeMusic.Add(musicObject);
    }

    private static string GetClipNameForScene(string sceneName)
    {
        string result = string.Empty;
        switch (sceneName)
        {
            case "CsParentsPageLandscape":
                result = "main_scene_banjo";
                break;
            case "shop":
                // The shop plays the opening track until ShopManager reports it has been run.
                if(!ShopManager.HasBeenRun()) {
                    result = "begin";
 
                } else {
                    result = "main_scene";
                }
                break;
            case "intro":
                result = "begin";
                break;
            default:
                // Picks background_music_1 or background_music_2 at random.
                int randomMusic = Mathf2.BetterRandomInt(1, 2);
                result = "background_music_"+randomMusic;
                break;
        }
 
        return result;
    }
}
