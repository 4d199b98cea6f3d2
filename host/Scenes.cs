// Part of the host, which does the Unity engine's part: the scenes of the build, in the order of
// their build indexes (the SceneType order), each with the builder that creates what it held.
using System;
using UnityEngine.SceneManagement;

/// <summary>
/// Registers one builder per scene. The builders themselves stand in the files named after
/// their scenes.
/// </summary>
public static partial class Scenes
{
    public static void Register()
    {
        Action[] builders = { BuildSplashBoot, BuildSplashIntro, BuildSplashOutro, BuildMainMenu, BuildGameplay, BuildDeckBuilder, BuildTutorial };
        foreach (SceneType scene in Enum.GetValues(typeof(SceneType)))
        {
            SceneManager.AddScene(EnumHelper.GetSceneNameFromEnum(scene), builders[(int)scene]);
        }
    }
}
