// Part of the host, which does the Unity engine's part: the MainMenu scene, with the buttons to
// play, build decks and start each tutorial, the version text, the settings window and the
// video ad menu (videos watched for currency). The profile header and windows come with the
// ProfileManager prefab (BootScenes.cs).
using UnityEngine;

public static partial class Scenes
{
    static void BuildMainMenu()
    {
        ClickToLoadAsync loader = Loader("ClickToLoadAsync", null);
        BootButton("PlayButton", null, () => loader.ClickAsync((int)SceneType.Gameplay));
        BootButton("DeckBuilderButton", null, () => loader.ClickAsync((int)SceneType.DeckBuilder));

        BeginTutorial tutorial = Build.Obj<BeginTutorial>("TutorialObject");
        foreach (string type in new[] { "basic", "gain", "defend", "attack", "event" })
        {
            BootButton(type + "TutorialButton", null, () => tutorial.ChangeTutorialChoice(type));
        }

        Build.Obj<VersionNumber>("VersionNumber");

        SettingsView settings = Build.Obj<SettingsView>("SettingsView", null, false);
        settings.aiSpeedSlider.maxValue = 2;
        settings.aiSpeedSlider.wholeNumbers = true;
        BootButton("closeButton", settings.transform, () => settings.gameObject.SetActive(false));
        BootButton("SettingsButton", null, () => settings.gameObject.SetActive(true));

        VideoAdMenu videoAds = Build.Obj<VideoAdMenu>("VideoAdMenu", null, false);
        videoAds.videoAdManager = VideoAdManagerOn(Build.Obj("VideoAdManager", videoAds.transform));
        videoAds.videoAdManager.adMenu = videoAds;
        BootButton("VideoAdButton", null, () => videoAds.gameObject.SetActive(true));
    }

    /// <summary>
    /// A scene loader whose loading image, holding its bar, shows only while it loads.
    /// </summary>
    static ClickToLoadAsync Loader(string name, Transform parent)
    {
        ClickToLoadAsync loader = Build.Obj<ClickToLoadAsync>(name, parent);
        loader.loadingBar.transform.SetParent(loader.loadingImage.transform, false);
        loader.loadingImage.SetActive(false);
        return loader;
    }
}
