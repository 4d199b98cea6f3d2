/*
 * Shows NextButton once the shared card counter equals this component's CardCount.
 */
using UnityEngine;

public class AttAssTutorial : MonoBehaviour
{
    public GameControl GameControl;
    public GameObject NextButton;
    public int CardCount;

    // Update is called once per frame
    void Update()
    {
        // This is checked every frame, and nothing here hides the button again.
        if(GameData.cardCounter == CardCount)
        {
            NextButton.SetActive(true);
        }
    }
}
