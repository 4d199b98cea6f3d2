// Part of the host, which does the Unity engine's part: the three splash scenes, and the four
// global prefabs that GlobalObjectManager instantiates (sound, settings, video ads, profiles).
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.Video;

public static partial class Scenes
{
    /// <summary>
    /// Builds the SplashBoot scene. GlobalObjectManager is an ordinary scene object, but each of
    /// its four fields points at an object made by Build.Prefab, under the inactive Prefabs root,
    /// so none of them gets messages until it is instantiated.
    /// </summary>
    static void BuildSplashBoot()
    {
        GlobalObjectManager globals = Build.Obj("GlobalObjectManager").AddComponent<GlobalObjectManager>();
        // Build.Add fills the component's unset UI fields with child objects before the prefab's
        // GameObject is stored, so each instance carries those children.
        globals.soundController = Build.Add<SoundController>(Build.Prefab("SoundController")).gameObject;
        globals.settingsManager = Build.Add<CTD.Settings>(Build.Prefab("Settings")).gameObject;
        // VideoAdManagerOn returns the component, and .gameObject stores the prefab object that
        // holds it.
        globals.videoAdManager = VideoAdManagerOn(Build.Prefab("VideoAdManager")).gameObject;
        globals.profileManager = ProfileManagerPrefab();
        // WWWQuery and GameSplashBoot are active scene objects whose UI fields Obj<T> fills.
        Build.Obj<WWWQuery>("WWWQuery");
        Build.Obj<GameSplashBoot>("GameSplashBoot");
    }

    /// <summary>
    /// Unlike SplashBoot, the VideoAdManager here is a plain active scene object, and the handler
    /// holds the component itself rather than a prefab.
    /// </summary>
    static void BuildSplashIntro()
    {
        TempSplashVideoHandler handler = Build.Obj("TempSplashVideoHandler").AddComponent<TempSplashVideoHandler>();
        handler.videoAdManager = VideoAdManagerOn(Build.Obj("VideoAdManager"));
    }

    /// <summary>
    /// The two video children are created inactive, and each holds only a bare VideoPlayer, with no
    /// AudioSource as VideoAdManagerOn adds.
    /// </summary>
    static void BuildSplashOutro()
    {
        IntroVid intro = Build.Obj("IntroVid").AddComponent<IntroVid>();
        // sceneToLoad holds a scene name taken from the enum through EnumHelper, not a build
        // index.
        intro.sceneToLoad = EnumHelper.GetSceneNameFromEnum(SceneType.MainMenu);
        intro.introVid = Build.Obj("introVid", intro.transform, false);
        intro.introVid.AddComponent<VideoPlayer>();
        intro.AdVid = Build.Obj("AdVid", intro.transform, false);
        intro.AdVid.AddComponent<VideoPlayer>();
    }

    /// <summary>
    /// A VideoAdManager on go: its display, background and a hidden player with its speaker.
    /// </summary>
    static VideoAdManager VideoAdManagerOn(GameObject go)
    {
        VideoAdManager video = go.AddComponent<VideoAdManager>();
        // The player's child object starts inactive; the AudioSource goes on that same child.
        video.videoPlayer = Build.Obj("videoPlayer", go.transform, false).AddComponent<VideoPlayer>();
        video.videoPlayer.gameObject.AddComponent<AudioSource>();
        // Fill runs last: it skips any field that already holds a live object, and gives each
        // remaining unset UI field a child object.
        return Build.Fill(video);
    }

    /// <summary>
    /// The ProfileManager prefab: the header (ProfileView, with the stats window and the cheat
    /// code field shown to a signed-in player), the sign-in buttons and the three profile windows.
    /// </summary>
    static GameObject ProfileManagerPrefab()
    {
        GameObject prefab = Build.Prefab("ProfileManager");
        ProfileManager manager = prefab.AddComponent<ProfileManager>();

        // Obj<ProfileView> fills the view's UI fields first, so headerProfileName,
        // currentProfileDisplay and the four parts moved below already exist.
        ProfileView view = manager.profileView = Build.Obj<ProfileView>("ProfileView", prefab.transform);
        view.headerProfileName.text = "[No Player Profile Loaded]";
        Transform display = view.currentProfileDisplay.transform;
        // Hidden, so the header starts with only the name text.
        display.gameObject.SetActive(false);
        foreach (Component part in new Component[] { view.profileCurrency, view.avatar, view.signOutButton, view.viewStatsButton })
        {
            // The four filled children move under the display, so hiding the display hides them
            // too; passing false keeps their local transform values.
            part.transform.SetParent(display, false);
        }
        // The stats window starts inactive, and its close button only deactivates it again.
        ProfileStatsUI stats = view.profileStatsUI = Build.Obj<ProfileStatsUI>("ProfileStatsUI", prefab.transform, false);
        BootButton("closeButton", stats.transform, () => stats.gameObject.SetActive(false));
        // Placed under the display, so the cheat UI shows only when the display does.
        CheaterUI cheater = Build.Obj<CheaterUI>("CheaterUI", display);
        // The input field is nested in cheatInputObject, and that object is then hidden, so the
        // field starts hidden with it.
        cheater.cheatInputField.transform.SetParent(cheater.cheatInputObject.transform, false);
        cheater.cheatInputObject.SetActive(false);

        // The creator window starts inactive; the createProfileButton in the SignIn block opens
        // it.
        ProfileCreatorView creator = manager.createProfileWindow = Build.Obj("ProfileCreatorView", prefab.transform, false).AddComponent<ProfileCreatorView>();
        Transform namePage = Build.Obj("NamePage", creator.transform).transform;
        Transform accountPage = Build.Obj("AccountPage", creator.transform).transform;
        // NamePage is the list's first entry and AccountPage its second.
        creator.profilePageObjects = new List<GameObject> { namePage.gameObject, accountPage.gameObject };
        creator.playerNameInput = Build.Obj<ValidatedInputField>("playerNameInput", namePage);
        creator.colorPicker = Build.Obj<ColorPicker>("colorPicker", namePage);
        creator.colorPickerStatus = Build.Obj("colorPickerStatus", namePage).AddComponent<Image>();
        creator.passwordControlContainer = Build.Obj("passwordControlContainer", accountPage);
        // Each control sits inside its container, so toggling a container shows or hides the
        // control with it.
        creator.playerPasswordInput = Build.Obj<ValidatedInputField>("playerPasswordInput", creator.passwordControlContainer.transform);
        creator.passwordVerificationControlContainer = Build.Obj("passwordVerificationControlContainer", accountPage);
        creator.playerPasswordVerifyInput = Build.Obj<ValidatedInputField>("playerPasswordVerifyInput", creator.passwordVerificationControlContainer.transform);
        creator.avatarControlContainer = Build.Obj("avatarControlContainer", accountPage);
        creator.avatarIcon = Build.Obj("avatarIcon", creator.avatarControlContainer.transform).AddComponent<Image>();
        // With a null call, BootButton adds no click listener to either avatar button.
        creator.prevAvatarButton = BootButton("prevAvatarButton", creator.avatarControlContainer.transform, null);
        creator.nextAvatarButton = BootButton("nextAvatarButton", creator.avatarControlContainer.transform, null);
        creator.question1 = Build.Obj<ValidatedDropdownInputField>("question1", accountPage);
        creator.question2 = Build.Obj<ValidatedDropdownInputField>("question2", accountPage);
        creator.question3 = Build.Obj<ValidatedDropdownInputField>("question3", accountPage);
        // The fields set above are skipped here; only the creator's still-unset UI fields get
        // children.
        Build.Fill(creator);

        ProfileOfflineLoginView offline = manager.loginOfflineView = Build.Obj("ProfileOfflineLoginView", prefab.transform, false).AddComponent<ProfileOfflineLoginView>();
        // The profile button is its own prefab under the Prefabs root, with its Button and its
        // text on the same object.
        offline.profileButtonPrefab = Build.Prefab("ProfileButton");
        offline.profileButtonPrefab.AddComponent<Button>();
        offline.profileButtonPrefab.AddComponent<TextMeshProUGUI>();
        Build.Fill(offline);

        ProfileOnlineLoginView online = manager.loginOnlineView = Build.Obj("ProfileOnlineLoginView", prefab.transform, false).AddComponent<ProfileOnlineLoginView>();
        // viewObject is the view's own object, so toggling it toggles the whole login window.
        online.viewObject = online.gameObject;
        online.usernameInput = Build.Obj<ValidatedInputField>("usernameInput", online.transform);
        online.passwordInput = Build.Obj<ValidatedInputField>("passwordInput", online.transform);
        Build.Fill(online);

        Transform signIn = Build.Obj("SignIn", prefab.transform).transform;
        // Each sign-in button gets a persistent listener, so the listener is kept when the
        // ProfileManager prefab is instantiated; the lambdas keep the creator and online views
        // they capture.
        BootButton("offlineSignInButton", signIn, manager.OnOfflineProfileSignIn);
        BootButton("createProfileButton", signIn, () => creator.SetActive(true));
        BootButton("loadProfileButton", signIn, offline.OpenProfileLoaderWindow);
        BootButton("onlineSignInButton", signIn, () => online.SetLoginWindowActive(true));
        return prefab;
    }

    /// <summary>
    /// A button under parent, with the Inspector's click listener when call is given.
    /// </summary>
    static Button BootButton(string name, Transform parent, UnityAction call)
    {
        Button button = Build.Obj(name, parent).AddComponent<Button>();
        if (call != null)
        {
            // Build.OnClick adds the listener as a persistent one, like one set in the Inspector.
            Build.OnClick(button, call);
        }
        return button;
    }
}
