/*
 * Plays music and sound effects as a singleton. The first instance survives scene loads, and later
 * copies destroy themselves. It owns a looping music source, a second source whose volume follows
 * the music volume at a fifth, and a queue of effect sources. A scene load picks a track by scene
 * name, and PlayBGM fades the current track out before starting the new one. PlaySFX borrows a
 * free source, and a coroutine returns it when playback ends. Volume settings arrive through
 * Settings events, which are unhooked during a fade.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Audio;


using CTD;

public class SoundController : MonoBehaviour {

    private AudioSource videoSpeaker; 
    /// <summary>
    /// Scales the music volume for videoSpeaker: music at 0.5 gives 0.1.
    /// </summary>
    private float musicSpeakerOutputModifier = .2f;
    private AudioSource musicSpeaker;

    /// <summary>
    /// Free effect sources. PlaySFX moves one into playingSpeakers and Play moves it back, so each
    /// source sits in one collection at a time.
    /// </summary>
    private Queue<AudioSource> availableSpeakers;
    private List<AudioSource> playingSpeakers;

    public static SoundController instance;

    private AudioType currentBGMType;

    // Use this for initialization
    void Start () {
        // The first instance claims the static slot and persists, and the setup below runs only
        // for that instance.
        if (instance == null || instance == this) {
            instance = this;
            DontDestroyOnLoad(this);
        }
        else if (instance != this) {
            Destroy(this.gameObject);
            return;
        }
        
        availableSpeakers = new Queue<AudioSource>();
        playingSpeakers = new List<AudioSource>();

        videoSpeaker = gameObject.AddComponent<AudioSource>();
        videoSpeaker.loop = false;

        musicSpeaker = gameObject.AddComponent<AudioSource>();
        musicSpeaker.loop = true;

        // Only one effect source is created, so a second effect requested while one plays is
        // dropped.
        int source_count = 1;
        for (int i = 0; i < source_count; i++) {
            availableSpeakers.Enqueue( gameObject.AddComponent<AudioSource>() );
        }
        
        Settings.onMusicVolumeChanged += ModifyBGMSpeakerVolume;
        Settings.onSFXVolumeChanged += ModifySFXSpeakerVolumes;

        // Applies the current settings now rather than waiting for a change event.
        ModifyBGMSpeakerVolume(Settings.instance.volumeBGM);
        ModifySFXSpeakerVolumes(Settings.instance.volumeSFX);

        SceneManager.sceneLoaded += LoadFromScene;
    }


    void LoadFromScene(Scene scene, LoadSceneMode mode) {
        // Scenes not named below get the intro music.
        AudioType newBGM = AudioType.IntroMusic;
        switch (scene.name) {
            case "GameSplashOutro": newBGM = AudioType.IntroMusic; break;
            case "MainMenu": newBGM = AudioType.MenuMusic; break;
            case "Tutorial": newBGM = AudioType.GameMusic; break;
            case "DeckBuilder": newBGM = AudioType.BuildMusic; break;
            case "Gameplay": newBGM = AudioType.GameMusic; break;
        }

        StartCoroutine(PlayBGM(newBGM));
    }

    private string ConvertAudioEnumToFileName(AudioType type) {
        switch (type) {
            case AudioType.CardDraw: return "draw";
            case AudioType.CardPlayed: return "draw4";
            case AudioType.CardDiscarded: return "discard";
            case AudioType.ButtonClick: return "boop";
            case AudioType.IntroMusic: return "Fly_High";
            case AudioType.GameMusic: return "Beat_your_Competition";
            case AudioType.BuildMusic: return "Fly_High";
            case AudioType.MenuMusic: return "Move_Ya";
            default: return "success";
        }
    }

    bool fading = false;
    public IEnumerator PlayBGM(AudioType type) {
        if (musicSpeaker == null) { yield break; }

        // A track that is playing fades to zero before its clip is cleared.
        if (musicSpeaker.clip != null && musicSpeaker.volume != 0) {
            StartCoroutine(FadeBGM());
            yield return new WaitUntil(() => musicSpeaker.volume <= 0);

            musicSpeaker.clip = null;
        }

        // Waits out any fade already running, such as one started by an earlier call, so two fades
        // don't fight over the volume.
        yield return new WaitWhile(() => fading);

        // If a clip is still assigned at zero volume, a fade back up toward the setting is
        // started.
        if (musicSpeaker.volume <= 0 && musicSpeaker.clip != null) {
            StartCoroutine(FadeBGM());
        }

        ModifyBGMSpeakerVolume(Settings.instance.volumeBGM);
        musicSpeaker.clip = AudioLoader.GetAudioFromName(ConvertAudioEnumToFileName(type));
        musicSpeaker.Play();
        currentBGMType = type;
    }


    /// <summary>
    /// Moves the volume 0.05 per frame toward 0 when it is above 0, and otherwise up to the
    /// setting, so a fade from 1.0 to 0 takes 20 frames. The settings event is unhooked so that a
    /// volume change can't fight the ramp, and fading is raised for PlayBGM to wait on.
    /// </summary>
    private IEnumerator FadeBGM() {
        fading = true;

        Settings.onMusicVolumeChanged -= ModifyBGMSpeakerVolume;

        if (musicSpeaker.volume > 0) {
            while (musicSpeaker.volume > 0) {
                ModifyAudioBGMSpeakerVolume ( Mathf.MoveTowards(musicSpeaker.volume, 0f, .05f ));
                yield return null;
            }
        }
        else {
            Debug.Log("volume up");

            while (musicSpeaker.volume < Settings.instance.volumeBGM) {
                ModifyAudioBGMSpeakerVolume(Mathf.MoveTowards(musicSpeaker.volume, Settings.instance.volumeBGM, .05f));
                yield return null;
            }
        }

        Settings.onMusicVolumeChanged += ModifyBGMSpeakerVolume;
        fading = false;
    }

    public void ModifyAudioBGMSpeakerVolume(float newValue) { 
        musicSpeaker.volume = newValue;
    }

    /// <summary>
    /// Sets the music volume and scales videoSpeaker from it: 0.8 gives 0.16.
    /// </summary>
    public void ModifyBGMSpeakerVolume(float newValue) {
        ModifyAudioBGMSpeakerVolume( newValue);

        videoSpeaker.volume = newValue * musicSpeakerOutputModifier;
    }


    /// <summary>
    /// Reaches every effect source, both busy and free.
    /// </summary>
    public void ModifySFXSpeakerVolumes(float newValue) {
        foreach(var speaker in playingSpeakers) {
            speaker.volume = newValue;
        }

        foreach(var speaker in availableSpeakers) {
            speaker.volume = newValue;
        }
    }




    public void ResumeBGM() {
        if (musicSpeaker == null) {
            return;
        }
        // When the clip was cleared, PlayBGM restarts the last track it started.
        if (musicSpeaker.clip == null) {
            StartCoroutine(PlayBGM(currentBGMType));
            return;
        }

        musicSpeaker.Play();
    }


    public void PauseBGM() {
        if (musicSpeaker == null) {
            return;
        }
        if (musicSpeaker.isPlaying) {
            musicSpeaker.Pause();
        }
    }

    public void PlaySFX(AudioType type) {
        if (availableSpeakers == null) {
            return;
        }
        // With no free source, the effect is dropped rather than queued.
        if (availableSpeakers.Count == 0) {
            return;
        }

        AudioSource speaker = availableSpeakers.Dequeue(); //Mark the speaker as in use
        playingSpeakers.Add(speaker);

        speaker.clip = AudioLoader.GetAudioFromName(ConvertAudioEnumToFileName(type));

        StartCoroutine(Play(speaker));
    }

    /// <summary>
    /// The first isPlaying check comes after half a second and later checks poll every half second.
    /// A source therefore returns to the queue up to about half a second after its clip ends.
    /// </summary>
    private IEnumerator Play(AudioSource speaker) {
        speaker.Play();
        yield return new WaitForSeconds(.5f);

        while (speaker.isPlaying) {
            yield return new WaitForSeconds(.5f);
        }

        //Return to free status once complete
        playingSpeakers.Remove(speaker);
        availableSpeakers.Enqueue(speaker);
        yield return null;
    }
}
