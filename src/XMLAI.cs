using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The computer opponents: NPC profiles in the player format, each with a StarterDeck, the colour
/// of the card type it favours and an avatar named after it.
/// </summary>
public static class XMLAI
{
    private static readonly string[] names = { "ChaoticBot", "AttackerBot", "DefenderBot", "BuilderBot" };
    private static readonly Color32[] colors =
    {
        new Color32(250, 250, 125, 255), new Color32(200, 100, 100, 255),
        new Color32(100, 200, 100, 255), new Color32(75, 100, 225, 255)
    };

    /// <summary>
    /// The opponents' profile names; writes the profile of any whose file is missing.
    /// </summary>
    public static List<string> GetAINames()
    {
        for (int i = 0; i < names.Length; i++)
        {
            XML.CreateLocalPlayer(names[i], colors[i], 0, false, names[i], true);
        }
        return new List<string>(names);
    }
}
