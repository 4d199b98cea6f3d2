/*
 * Keeps one object alive across scene loads so the chosen tutorial type reaches the tutorial
 * scene, which reads it from stringType.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BeginTutorial : MonoBehaviour {

    private string TutorialType;
    public string stringType;

    private static BeginTutorial instance;
    
    // Start is called before the first frame update
    void Start()
    {
        // A later instance replaces the kept one: the older object is destroyed and the newer one
        // survives, so its stringType is the one read.
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(instance);
        }
        else
        {
            if (instance != null)
            {
                Destroy(instance.gameObject);
                instance = this;
                DontDestroyOnLoad(instance);
            }
        }
    }

    /// <summary>
    /// The choice is stored before loading because the tutorial scene reads stringType in its
    /// Start.
    /// </summary>
    public void ChangeTutorialChoice(string newType)
    {
        stringType = newType;
        SceneManager.LoadScene(EnumHelper.GetSceneNameFromEnum(SceneType.Tutorial));
    }
}
