/*
 * Writes the serialized version number and welcome message into two TextMeshPro text fields once,
 * when the object starts.
 */
using UnityEngine;
using TMPro;

public class VersionNumber : MonoBehaviour
{
    [SerializeField] private string versionNumber = "v1.0.0b";
    [SerializeField] private string versionString = "Welcome to the beta release of Cyber Threat Defender! Thank you for playing.";

    // Start is called before the first frame update
    public TextMeshProUGUI versionDisplay, versionMessage;
    void Start()
    {
        versionDisplay.text = versionNumber;
        versionMessage.text = versionString;
    }
}
