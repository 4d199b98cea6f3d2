// Part of the host, which does the Unity engine's part: the Tutorial scene, a board where
// TutorialSetup deals the lesson the main menu picked and the lesson pages walk through it. The
// pages' words were in the scene and are lost, so a page is an object with its name and buttons.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static partial class Scenes
{
    static void BuildTutorial()
    {
        Build.Obj("EventSystem").AddComponent<EventSystem>().gameObject.AddComponent<CustomStandaloneInputModule>();
        Canvas canvas = Build.Obj("TutorialCanvas").AddComponent<Canvas>();
        Transform board = canvas.transform;

        GameObject controlObject = Build.Obj("Control", board);
        Board(canvas, controlObject, controlObject);
        GameControl control = controlObject.GetComponent<GameControl>();
        UIManager ui = control.UI;
        Build.Obj("Hand Blocker Player1", board);

        TutorialSetup setup = Build.Obj("TutorialSetup", board).AddComponent<TutorialSetup>();
        setup.Control = controlObject;
        setup.BeginButton = Part<Button>("BeginButton", setup.transform).gameObject;
        setup.PlayersHand = control.playerOwner.handZone.gameObject;
        setup.PlayersAsset = control.playerOwner.assetZone.gameObject;
        setup.EnemyHand = control.enemyOwner.handZone.gameObject;
        setup.EnemyAsset = control.enemyOwner.assetZone.gameObject;
        setup.EnemyAttack = control.enemyOwner.attackZone.gameObject;
        setup.EnemyDefense = control.enemyOwner.defenseZone.gameObject;
        UnityAction unlock = () => setup.DraggableHand(true);

        setup.BasicPage1 = Page("BasicPage1", Pages("BasicPages", setup), null);
        setup.BasicButtonPage1 = Page("BasicButtonPage1", Pages("BasicButtonPages", setup), null);

        setup.AssetPage1 = CardLesson("Asset", setup, control, unlock);
        setup.AttackPage1 = CardLesson("Attack", setup, control, unlock);

        DefenseTutorial defense = Pages("DefensePages", setup).gameObject.AddComponent<DefenseTutorial>();
        defense.Control = controlObject;
        defense.EndTurn = ui.endTurnButton;
        defense.CurrentPage = setup.DefensePage1 = Page("DefensePage1", defense.transform, null, unlock);
        defense.PageF = DefensePage("DefensePageFirewall", setup);
        defense.PageE = DefensePage("DefensePageEncryption", setup);
        defense.PageA = DefensePage("DefensePageAntiMalware", setup);
        defense.NewPage = Page("DefensePageEnd", defense.transform, null);

        Transform events = Pages("EventPages", setup);
        setup.EventPage1 = Page("EventPage1", events, Page("EventPage2", events, null), unlock);
        Build.Fill(setup);
    }

    /// <summary>
    /// A lesson's inactive group of pages, which Begin shows with its first page.
    /// </summary>
    static Transform Pages(string name, TutorialSetup setup)
    {
        return Build.Obj(name, setup.transform, false).transform;
    }

    /// <summary>
    /// An inactive page whose button closes it and opens the next page, if any, after its extra
    /// call. The button is named after the page, so the screen tells which page is open.
    /// </summary>
    static GameObject Page(string name, Transform parent, GameObject next, UnityAction call = null)
    {
        GameObject page = Build.Obj(name, parent, false);
        Build.OnClick(Part<Button>(name + "Button", page.transform), () =>
        {
            call?.Invoke();
            page.SetActive(false);
            next?.SetActive(true);
        });
        return page;
    }

    /// <summary>
    /// The asset or attack lesson's three pages: the first unlocks the hand, the second shows its
    /// button once the turn's three cards are played. Returns the first.
    /// </summary>
    static GameObject CardLesson(string name, TutorialSetup setup, GameControl control, UnityAction unlock)
    {
        Transform pages = Pages(name + "Pages", setup);
        GameObject second = Page(name + "Page2", pages, Page(name + "Page3", pages, null));
        AttAssTutorial waiting = second.AddComponent<AttAssTutorial>();
        waiting.GameControl = control;
        waiting.CardCount = 3;
        waiting.NextButton = second.transform.GetChild(0).gameObject;
        waiting.NextButton.SetActive(false);
        return Page(name + "Page1", pages, second, unlock);
    }

    /// <summary>
    /// The page a played defense opens; the third of them to open shows its button.
    /// </summary>
    static GameObject DefensePage(string name, TutorialSetup setup)
    {
        GameObject page = Page(name, setup.DefensePage1.transform.parent, null);
        TutDefControl counter = page.AddComponent<TutDefControl>();
        counter.TutorialSetup = setup;
        counter.ButtonToActivate = page.transform.GetChild(0).gameObject;
        counter.ButtonToActivate.SetActive(false);
        return page;
    }
}
