using UnityEngine;

/// <summary>
/// Each instance counts once. The third one to start shows the button.
/// </summary>
public class TutDefControl : MonoBehaviour
{
    public GameObject ButtonToActivate;
    public TutorialSetup TutorialSetup;
    // Start is called before the first frame update
    void Start()
    {
        TutorialSetup.ActivateNextButton(ButtonToActivate);
    }
}
