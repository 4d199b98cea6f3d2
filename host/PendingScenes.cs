// Part of the host, which does the Unity engine's part: scene builders not written yet.
// Temporary: empty builders until their scenes are written.
public static partial class Scenes
{
    static void BuildGameplay() { }
    static void BuildTutorial() { }
}
