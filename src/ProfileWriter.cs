using System.Collections.Generic;
using System.Linq;
using System.Xml;
using CTD;
using StringUtility;
using UnityEngine;

public class ProfileWriter : MonoBehaviour
{
    /// <summary>
    /// New offline accounts always start with this balance.
    /// </summary>
    static int bytesForNewAccount = 0;
    public static Color32 defaultPlayerColor = new Color32(255, 140, 0, 255);

    /// <summary>
    /// Creates a local profile named LocalPlayer and writes its XML to the local directory.
    /// </summary>
    /// <returns>
    /// Returns null if the local player profile is created.
    /// 
    /// If a profile named LocalPlayer already exists and overwriteExisting is false, nothing is written and the message that must be displayed to the player is returned.
    /// </returns>
    public static string CreateOfflineProfile(bool overwriteExisting = false)
    {
        // Find the existing local profiles; an existing LocalPlayer is only replaced when overwriting is requested.
        var localPlayerNames = XML.GetPlayerNames();

        // The name LocalPlayer is fixed, so there is at most one offline profile per machine
        // unless it is overwritten.
        if (localPlayerNames.Contains("LocalPlayer") && overwriteExisting == false)
            return "Player name already exists on this machine.";

        // Passing overwriteExisting through lets the XML layer replace an existing LocalPlayer
        // file when asked.
        XML.CreateLocalPlayer("LocalPlayer", defaultPlayerColor, bytesForNewAccount, overwriteExisting, "Mascot2.0");

        // Null signals success; callers must treat any non-null string as a message to show the
        // player.
        return null;
    }

    /// <summary>
    /// Intended for creating accounts online.  Currently creates nothing and always returns null.
    /// </summary>
    public static string CreateProfile(string playerName, string encryptedPassword, Color color, string avatarFilename, Dictionary<int,string> securityAnswers)
    {  
        return null;
    }

    public static XmlDocument CreateXMLForDatabase(PlayerData playerData)
    {
        return XML.CreateXMLFileForDatabase(playerData);
    }

    /// <summary>
    /// Writes the recently edited deck to local storage.  Deck title is the key, which should be unique per profile. 
    /// </summary>
    public static void UpdatePlayerDeck(Dictionary<CardName, int> cardData, string deckName)
    {
        // Every update edits the XML held by the current player and then writes the whole document
        // back.
        XmlDocument documentToSave = XML.UpdateDeckXML(ProfileManager.instance.GetCurrentPlayer().xml, cardData, deckName);
        Save(documentToSave, ProfileManager.instance.GetCurrentPlayer());
    }

    public static void UpdatePlayerProfile(PlayerData data, PlayerAttribute changedAttribute)
    {
        // The XML comes from the current player but the save path uses the name in data, so the
        // two must refer to the same profile.
        XmlDocument documentToSave = XML.UpdatePlayerXML(ProfileManager.instance.GetCurrentPlayer().xml, data, changedAttribute);
        Save(documentToSave, data);
    }

    public static void InsertPlayerShopData(CardName card)
    {
        XmlDocument documentToSave = XML.InsertCardNodeForShop(ProfileManager.instance.GetCurrentPlayer().xml, card);
        Save(documentToSave, ProfileManager.instance.GetCurrentPlayer());
    }

    public static void UpdatePlayerShopData(CardName card, int numOwned)
    {
        XmlDocument documentToSave = XML.UpdateShopXML(ProfileManager.instance.GetCurrentPlayer().xml, card, numOwned);
        Save(documentToSave, ProfileManager.instance.GetCurrentPlayer());
    }

    /// <summary>
    /// Removes the deck with the specified name from the currently loaded player profile.
    /// </summary>
    /// <param name="deckName"></param>
    public static void DeletePlayerDeck(string deckName)
    {
        XmlDocument documentToSave = XML.DeleteDeckXML(ProfileManager.instance.GetCurrentPlayer().xml, deckName);
        Save(documentToSave, ProfileManager.instance.GetCurrentPlayer());
    }

    private static void Save(XmlDocument document, PlayerData playerData)
    {
        // While playing online nothing is written to disk, so these edits stay in memory only.
        if (Settings.instance.isPlayingOnline == false)
        {
            string path = XMLUtility.GetPathForXMLFile(playerData.name);
            XMLUtility.Save(document, path, true);
        }
    }
}
