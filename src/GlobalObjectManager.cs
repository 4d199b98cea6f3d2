/*
 * Keeps one manager alive across scene loads. On the first Awake it copies the sound, settings,
 * video ad and profile prefabs, takes each copy's component, and sets that type's static instance
 * to it. It then marks itself and all four copies to survive scene changes. A later duplicate
 * destroys its own GameObject before creating anything.
 */
using UnityEngine;

public class GlobalObjectManager : MonoBehaviour
{
    public GameObject soundController;
    public GameObject settingsManager;
    public GameObject videoAdManager;
    public GameObject profileManager;
    public static GlobalObjectManager instance;

    private GameObject soundInstance;
    private GameObject settingsInstance;
    private GameObject videoInstance;
    private GameObject profileInstance;

    private SoundController sound;
    private CTD.Settings settings;
    private VideoAdManager video;
    private ProfileManager profile;

    private void Awake()
    {
        if (instance != null && instance != this) 
        {
            // A second manager removes itself here, so the prefabs are copied only once.
            Destroy(gameObject);
            return;
        }
        else if (instance != null && instance == this)
        {
            // The registered manager running Awake again returns early, so no second set of prefab
            // copies is made.
            return;
        }
        else
        {
            instance = this;
        }
        soundInstance = Instantiate(soundController);
        sound = soundInstance.GetComponent<SoundController>();
        // The static instance is set from this new copy. Settings, video and profile follow the
        // same pattern.
        SoundController.instance = sound;

        settingsInstance = Instantiate(settingsManager);
        settings = settingsInstance.GetComponent<CTD.Settings>();
        CTD.Settings.instance = settings;

        videoInstance = Instantiate(videoAdManager);
        video = videoInstance.GetComponent<VideoAdManager>();
        VideoAdManager.instance = video;

        profileInstance = Instantiate(profileManager);
        profile = profileInstance.GetComponent<ProfileManager>();
        ProfileManager.instance = profile;

        DontDestroyOnLoad(this);
        DontDestroyOnLoad(soundInstance);
        DontDestroyOnLoad(settingsInstance);
        DontDestroyOnLoad(videoInstance);
        DontDestroyOnLoad(profileInstance);
    }

    void Start()
    {
        
    }

}
