// Part of the host, which does the Unity engine's part: the Gameplay scene, where the Setup panel
// picks an opponent and a deck and a match against the computer (or a simulated one) is played.
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static partial class Scenes
{
    static void BuildGameplay()
    {
        Build.Obj("EventSystem").AddComponent<EventSystem>().gameObject.AddComponent<CustomStandaloneInputModule>();
        Canvas canvas = Build.Obj("GameplayCanvas").AddComponent<Canvas>();
        Transform board = canvas.transform;

        GameObject controlObject = Build.Obj("GameControl");
        AdManager ads = Board(canvas, controlObject, Build.Obj("UIManager", board));
        GameControl control = controlObject.GetComponent<GameControl>();

        Setup setup = Build.Obj("Setup", board).AddComponent<Setup>();
        setup.control = control;
        setup.AITypes = new List<GameObject>();
        setup.deckButtonPrefab = Build.Prefab("DeckButton");
        setup.deckButtonPrefab.AddComponent<Button>();
        Part<TextMeshProUGUI>("Text", setup.deckButtonPrefab.transform);
        Build.Fill(setup);

        ads.setupLogoImageObjects.Add(AdSlot("SetupLogoAd", setup.transform));
    }

    /// <summary>
    /// The board the Gameplay and Tutorial scenes share: GameControl and the scripts beside it on
    /// controlObject, UIManager with its windows on uiObject, the two players and the board ads.
    /// </summary>
    static AdManager Board(Canvas canvas, GameObject controlObject, GameObject uiObject)
    {
        Transform board = canvas.transform;
        GameControl control = controlObject.AddComponent<GameControl>();
        controlObject.AddComponent<CardEffects>();
        controlObject.AddComponent<GlowEffect>();
        controlObject.AddComponent<Rules>();
        controlObject.AddComponent<CardTriggers>();
        controlObject.AddComponent<EventManager>();
        controlObject.AddComponent<CardFactory>().cardPrefab = CardPrefab();

        UIManager ui = control.UI = uiObject.AddComponent<UIManager>();
        ui.gameplayUICanvas = canvas;
        ui.tabletopUI = Build.Obj<TabletopUI>("TabletopUI", board);
        ui.tabletopUI.scoreUI = Build.Obj<ScoreUI>("ScoreUI", ui.tabletopUI.transform);
        ui.Player1DeckSize = ui.tabletopUI.playerDeckCountText;
        ui.Player2DeckSize = ui.tabletopUI.enemyDeckCountText;
        ui.endOfRoundUI = Build.Obj<EndOfRoundUI>("EndOfRoundUI", board, false);
        ui.cardViewerUI = CardViewer(board);
        ui.cardViewer = ui.cardViewerUI.gameObject;
        ui.playerTurnPopup = Part<Animator>("playerTurnPopup", ui.transform).gameObject;
        Part<TextMeshProUGUI>("Text", ui.playerTurnPopup.transform);
        Build.Fill(ui).endTurnButton.gameObject.AddComponent<Animator>();
        ClickToLoadAsync quit = Loader("QuitLoader", ui.transform);
        Build.OnClick(ui.quitGameButton, () => quit.ClickAsync((int)SceneType.MainMenu));

        control.playerOwner = GameplayPlayer("Player", board);
        control.enemyOwner = GameplayPlayer("Opponent", board);
        control.enemyOwner.gameObject.AddComponent<PlayerSimulator>();

        AdManager ads = Build.Obj("AdManager").AddComponent<AdManager>();
        ads.largeImageObjects = new List<ClickableAd> { AdSlot("LargeAd", board) };
        ads.mediumImageObjects = new List<ClickableAd> { AdSlot("MediumAd", board) };
        ads.gameplayLogoImageObjects = new List<ClickableAd> { AdSlot("LogoAd", board) };
        ads.setupLogoImageObjects = new List<ClickableAd>();
        return ads;
    }

    /// <summary>
    /// The card CardFactory.CreateCard instantiates: a draggable, clickable image on the CardsUI
    /// layer (where the card choices look for it), with its highlight, hiding image and score text.
    /// </summary>
    public static GameObject CardPrefab()
    {
        GameObject prefab = Build.Prefab("Card");
        prefab.layer = LayerMask.NameToLayer("CardsUI");
        prefab.AddComponent<CanvasGroup>();
        prefab.AddComponent<LayoutElement>();
        Card card = prefab.AddComponent<Card>();
        card.image = prefab.AddComponent<Image>();
        prefab.AddComponent<Draggable>();
        Build.Fill(card).highlight.gameObject.AddComponent<Animator>();
        card.highlight.gameObject.SetActive(false);
        return prefab;
    }

    /// <summary>
    /// The card viewer, with the card shown and its buttons in one window and the deck search in
    /// the other.
    /// </summary>
    static CardViewerUI CardViewer(Transform board)
    {
        CardViewerUI viewer = Build.Obj("CardViewerUI", board).AddComponent<CardViewerUI>();
        Transform window = (viewer.viewerWindow = Build.Obj("viewerWindow", viewer.transform)).transform;
        viewer.cardImage = Part<Image>("cardImage", window);
        viewer.cardNameText = Part<TextMeshProUGUI>("cardNameText", window);
        BootButton("closeButton", window, viewer.CloseView);
        viewer.chooseCardButton = Part<Button>("chooseCardButton", window);
        viewer.optionalEffectButton = Part<Button>("optionalEffectButton", window);
        Transform search = (viewer.searchedDeckWindow = Build.Obj("searchedDeckWindow", viewer.transform)).transform;
        viewer.searchedDeckObjectContainer = Build.Obj("searchedDeckObjectContainer", search);
        viewer.chooseFromDeckButton = Part<Button>("chooseFromDeckButton", search);
        return viewer;
    }

    /// <summary>
    /// A side of the board: its drop zones for hand, attacks, defenses and assets, deck and
    /// discard pile.
    /// </summary>
    static Player GameplayPlayer(string name, Transform board)
    {
        Player player = Build.Obj(name, board).AddComponent<Player>();
        player.handZone = Part<DropZone>("Hand", player.transform);
        player.attackZone = Part<DropZone>("Attack", player.transform);
        player.defenseZone = Part<DropZone>("Defense", player.transform);
        player.assetZone = Part<DropZone>("Asset", player.transform);
        player.handZone.zoneType = ZoneType.Hand;
        player.attackZone.zoneType = ZoneType.Attack;
        player.defenseZone.zoneType = ZoneType.Defense;
        player.assetZone.zoneType = ZoneType.Asset;
        player.deckObject = Build.Obj("Deck", player.transform);
        player.discardObject = Build.Obj("Discard", player.transform);
        return player;
    }

    static ClickableAd AdSlot(string name, Transform parent)
    {
        ClickableAd ad = Build.Obj(name, parent).AddComponent<ClickableAd>();
        ad.cursorTexture = new Texture2D(32, 32);
        return ad;
    }

    static T Part<T>(string name, Transform parent, bool active = true) where T : Component
    {
        return Build.Obj(name, parent, active).AddComponent<T>();
    }
}
