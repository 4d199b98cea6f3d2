/*
 * Runs the defense tutorial step by watching the player's defense list. It shows the help page for
 * each newly played defense card and unlocks the end-turn button once three distinct cards have
 * been seen. Start records the starting count, and Update calls CardChecker only when the list has
 * grown past that count.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DefenseTutorial : MonoBehaviour
{
    /// <summary>
    /// Cards already handled, so each card switches pages only once.
    /// </summary>
    private List<GameObject> Checked = new List<GameObject>();

    public GameObject Control;
    public Button EndTurn;

    private List<GameObject> Defense;
    public GameObject CurrentPage;
    public GameObject NewPage;

    //defense page
    public GameObject PageF;
    public GameObject PageE;
    public GameObject PageA;
    //defense page

    private int size;

    // Start is called before the first frame update
    void Start()
    {
        Defense = GameControl.Instance.playerOwner.defenses;
        size = Defense.Count;
        EndTurn.interactable = false;
        Debug.Log("End turn is not interactable");
    }

    // Update is called once per frame
    void Update()
    {
        // Comparing counts avoids scanning the list every frame; CardChecker raises size as it
        // records cards.
        if (Defense.Count > size)
        {
            CardChecker();
        }
    }

    void CardChecker()
    {
        foreach (GameObject card in Defense)
        {
            if (!Checked.Contains(card))
            {
                Checked.Add(card);
                // Raising size to the current count stops Update from calling again until another
                // card arrives.
                size = Defense.Count;

                // A card with a name not listed here is recorded but leaves the page unchanged.
                switch (card.name)
                {
                    case "Firewall":
                        CurrentPage.SetActive(false);
                        CurrentPage = PageF;
                        PageF.SetActive(true);
                        break;
                    case "Encryption":
                        CurrentPage.SetActive(false);
                        CurrentPage = PageE;
                        PageE.SetActive(true);
                        break;
                    case "AntiMalware__Virus":
                        CurrentPage.SetActive(false);
                        CurrentPage = PageA;
                        PageA.SetActive(true);
                        break;
                }
                // Reached only right after an Add, and Checked only grows, so the listener is
                // added a single time, when the third card is recorded.
                if (Checked.Count == 3)
                {
                    EndTurn.onClick.AddListener(LoadNext);
                    EndTurn.interactable = true;
                    Debug.Log("End turn is interactable");
                }
            }
        }
    }

    /// <summary>
    /// Shows the next page and hides whichever defense page was shown last.
    /// </summary>
    void LoadNext()
    {
        NewPage.SetActive(true);
        CurrentPage.SetActive(false);
    }
}
