using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine;

/// <summary>
/// Player profiles, one file per profile named after it: a Player element holding the profile's
/// values as attributes, a Deck element per deck and one Shop element, each listing Card rows
/// (Name, Count). Numbers and dates are written in the invariant culture.
/// </summary>
public static class XML
{
    /// <summary>
    /// Names of the player profiles on disk, leaving out the computer opponents and other files.
    /// </summary>
    public static List<string> GetPlayerNames()
    {
        List<string> names = new List<string>();
        foreach (string path in Directory.GetFiles(Application.persistentDataPath, "*.xml"))
        {
            XmlElement player = XMLUtility.Load(path).DocumentElement;
            if (player.Name == NodeType.Player.ToString() && player.GetAttribute(PlayerAttribute.NPC.ToString()) != "true")
            {
                names.Add(Path.GetFileNameWithoutExtension(path));
            }
        }
        return names;
    }

    /// <summary>
    /// The profile's document, or null when it has no file.
    /// </summary>
    public static XmlDocument LoadPlayerXML(string name)
    {
        string path = XMLUtility.GetPathForXMLFile(name);
        return File.Exists(path) ? XMLUtility.Load(path) : null;
    }

    public static PlayerData GetPlayerData(string name)
    {
        return GetPlayerData(LoadPlayerXML(name));
    }

    /// <summary>
    /// Reads the profile's values, keeps the document in xml and loads the avatar sprite.
    /// </summary>
    public static PlayerData GetPlayerData(XmlDocument xmlDoc)
    {
        XmlElement player = xmlDoc.DocumentElement;
        string name = player.GetAttribute(PlayerAttribute.Name.ToString());
        float[] rgba = Array.ConvertAll(player.GetAttribute(PlayerAttribute.Color.ToString()).Split(','), XmlConvert.ToSingle);
        PlayerData data = new PlayerData(name, name, GetNumber(player, PlayerAttribute.Currency),
            new Color(rgba[0], rgba[1], rgba[2], rgba[3]), player.GetAttribute(PlayerAttribute.Avatar.ToString()),
            XmlConvert.ToDateTime(player.GetAttribute(PlayerAttribute.date.ToString()), XmlDateTimeSerializationMode.RoundtripKind),
            GetNumber(player, PlayerAttribute.Wins), GetNumber(player, PlayerAttribute.Losses),
            GetNumber(player, PlayerAttribute.Ties), GetNumber(player, PlayerAttribute.Forfeits),
            GetNumber(player, PlayerAttribute.AccumulatedScore), GetNumber(player, PlayerAttribute.RoundsPlayed),
            GetNumber(player, PlayerAttribute.GamesPlayed), GetNumber(player, PlayerAttribute.CardsPurchased),
            GetNumber(player, PlayerAttribute.TotalCurrencyEarned), GetNumber(player, PlayerAttribute.TotalCardsOwned));
        data.xml = xmlDoc;
        data.avatar = Resources.Load<Sprite>("Images/Avatars/" + data.avatarFilename);
        return data;
    }

    /// <summary>
    /// Writes a new profile dated now, with a StarterDeck of the base deck and a Shop of the initial
    /// availability. An existing file is kept unless overwriteExisting; npc marks a computer
    /// opponent.
    /// </summary>
    public static void CreateLocalPlayer(string name, Color32 color, int currency, bool overwriteExisting, string avatarFilename, bool npc = false)
    {
        XmlDocument xmlDoc = CreateXMLFileForDatabase(new PlayerData(name, name, currency, color, avatarFilename, DateTime.Now));
        xmlDoc.DocumentElement.SetAttribute(PlayerAttribute.NPC.ToString(), XmlConvert.ToString(npc));
        UpdateDeckXML(xmlDoc, CardFactory.baseDeck, "StarterDeck");
        foreach (KeyValuePair<CardName, int> card in CardFactory.initialShopAvailability)
        {
            UpdateShopXML(InsertCardNodeForShop(xmlDoc, card.Key), card.Key, card.Value);
        }
        XMLUtility.Save(xmlDoc, XMLUtility.GetPathForXMLFile(name), overwriteExisting);
    }

    /// <summary>
    /// A profile document holding the data's values and an empty Shop.
    /// </summary>
    public static XmlDocument CreateXMLFileForDatabase(PlayerData data)
    {
        XmlDocument xmlDoc = new XmlDocument();
        XmlElement player = xmlDoc.CreateElement(NodeType.Player.ToString());
        xmlDoc.AppendChild(player);
        player.AppendChild(xmlDoc.CreateElement(NodeType.Shop.ToString()));
        foreach (PlayerAttribute attribute in Enum.GetValues(typeof(PlayerAttribute)))
        {
            string value = GetAttributeValue(data, attribute);
            if (value != null)
            {
                player.SetAttribute(attribute.ToString(), value);
            }
        }
        return xmlDoc;
    }

    /// <summary>
    /// Writes one changed value of the data; date is set to the current time.
    /// </summary>
    public static XmlDocument UpdatePlayerXML(XmlDocument xmlDoc, PlayerData data, PlayerAttribute changedAttribute)
    {
        string value = changedAttribute == PlayerAttribute.date
            ? XmlConvert.ToString(DateTime.Now, XmlDateTimeSerializationMode.RoundtripKind)
            : GetAttributeValue(data, changedAttribute);
        xmlDoc.DocumentElement.SetAttribute(changedAttribute.ToString(), value);
        return xmlDoc;
    }

    public static List<string> GetDeckNames(this XmlDocument xmlDoc)
    {
        List<string> names = new List<string>();
        foreach (XmlElement deck in xmlDoc.SelectNodes(XMLUtility.GetNodeTypeQuery(NodeType.Player, NodeType.Deck)))
        {
            names.Add(deck.GetAttribute(AttributeType.Name.ToString()));
        }
        return names;
    }

    /// <summary>
    /// The count of each card in the named deck, or null when there is no such deck.
    /// </summary>
    public static Dictionary<CardName, int> GetDeckFromXML(XmlDocument xmlDoc, string deckName)
    {
        XmlNode deck = GetDeckNode(xmlDoc, deckName);
        return deck == null ? null : GetCards(deck.ChildNodes);
    }

    /// <summary>
    /// Creates the named deck, or replaces its cards in place.
    /// </summary>
    public static XmlDocument UpdateDeckXML(XmlDocument xmlDoc, Dictionary<CardName, int> cards, string deckName)
    {
        XmlElement deck = xmlDoc.CreateElement(NodeType.Deck.ToString());
        deck.SetAttribute(AttributeType.Name.ToString(), deckName);
        foreach (KeyValuePair<CardName, int> card in cards)
        {
            SetCount(deck.AppendChild(CreateCardNode(xmlDoc, card.Key)), card.Value);
        }
        XmlNode oldDeck = GetDeckNode(xmlDoc, deckName);
        if (oldDeck == null)
        {
            xmlDoc.DocumentElement.AppendChild(deck);
        }
        else
        {
            xmlDoc.DocumentElement.ReplaceChild(deck, oldDeck);
        }
        return xmlDoc;
    }

    public static XmlDocument DeleteDeckXML(XmlDocument xmlDoc, string deckName)
    {
        xmlDoc.DocumentElement.RemoveChild(GetDeckNode(xmlDoc, deckName));
        return xmlDoc;
    }

    /// <summary>
    /// The number of copies owned of each card in the named profile's file; empty when it has no
    /// file.
    /// </summary>
    public static Dictionary<CardName, int> GetShopFromXML(string xmlName)
    {
        XmlDocument xmlDoc = LoadPlayerXML(xmlName);
        return xmlDoc == null ? new Dictionary<CardName, int>()
            : GetCards(xmlDoc.SelectNodes(XMLUtility.GetNodeTypeQuery(NodeType.Player, NodeType.Shop, NodeType.Card)));
    }

    /// <summary>
    /// Adds the card to the Shop with none owned.
    /// </summary>
    public static XmlDocument InsertCardNodeForShop(XmlDocument xmlDoc, CardName card)
    {
        XmlNode shop = xmlDoc.SelectSingleNode(XMLUtility.GetNodeTypeQuery(NodeType.Player, NodeType.Shop));
        SetCount(shop.AppendChild(CreateCardNode(xmlDoc, card)), 0);
        return xmlDoc;
    }

    public static XmlDocument UpdateShopXML(XmlDocument xmlDoc, CardName card, int numOwned)
    {
        SetCount(xmlDoc.SelectSingleNode(XMLUtility.GetNodeTypeQuery(NodeType.Player, NodeType.Shop, NodeType.Card)
            + XMLUtility.GetNodeAttributeQuery(AttributeType.Name, card.ToString())), numOwned);
        return xmlDoc;
    }

    /// <summary>
    /// Compares names here rather than in the XPath, so a deck name may hold any quote mark.
    /// </summary>
    private static XmlElement GetDeckNode(XmlDocument xmlDoc, string deckName)
    {
        foreach (XmlElement deck in xmlDoc.SelectNodes(XMLUtility.GetNodeTypeQuery(NodeType.Player, NodeType.Deck)))
        {
            if (deck.GetAttribute(AttributeType.Name.ToString()) == deckName)
            {
                return deck;
            }
        }
        return null;
    }

    private static Dictionary<CardName, int> GetCards(XmlNodeList cardNodes)
    {
        Dictionary<CardName, int> cards = new Dictionary<CardName, int>();
        foreach (XmlElement card in cardNodes)
        {
            cards.Add((CardName)Enum.Parse(typeof(CardName), card.GetAttribute(AttributeType.Name.ToString())),
                XmlConvert.ToInt32(card.GetAttribute(AttributeType.Count.ToString())));
        }
        return cards;
    }

    private static XmlNode CreateCardNode(XmlDocument xmlDoc, CardName card)
    {
        XmlNode cardNode = xmlDoc.CreateElement(NodeType.Card.ToString());
        XMLUtility.AddAttributeToNode(xmlDoc, cardNode, AttributeType.Name, card.ToString());
        return cardNode;
    }

    private static void SetCount(XmlNode cardNode, int count)
    {
        XMLUtility.AddAttributeToNode(cardNode.OwnerDocument, cardNode, AttributeType.Count, XmlConvert.ToString(count));
    }

    private static int GetNumber(XmlElement player, PlayerAttribute attribute)
    {
        return XmlConvert.ToInt32(player.GetAttribute(attribute.ToString()));
    }

    /// <summary>
    /// The data's value for the attribute as written to the file; null for NPC and LastTimeUpdated,
    /// which PlayerData does not hold.
    /// </summary>
    private static string GetAttributeValue(PlayerData data, PlayerAttribute attribute)
    {
        switch (attribute)
        {
            case PlayerAttribute.Name: return data.name;
            case PlayerAttribute.Color: return string.Join(",", XmlConvert.ToString(data.color.r), XmlConvert.ToString(data.color.g),
                XmlConvert.ToString(data.color.b), XmlConvert.ToString(data.color.a));
            case PlayerAttribute.Wins: return XmlConvert.ToString(data.gamesWon);
            case PlayerAttribute.Losses: return XmlConvert.ToString(data.gamesLost);
            case PlayerAttribute.Ties: return XmlConvert.ToString(data.gamesTied);
            case PlayerAttribute.Forfeits: return XmlConvert.ToString(data.gamesForfeit);
            case PlayerAttribute.Currency: return XmlConvert.ToString(data.currentBalance);
            case PlayerAttribute.Avatar: return data.avatarFilename;
            case PlayerAttribute.AccumulatedScore: return XmlConvert.ToString(data.accumulatedTotalScore);
            case PlayerAttribute.GamesPlayed: return XmlConvert.ToString(data.gamesPlayed);
            case PlayerAttribute.RoundsPlayed: return XmlConvert.ToString(data.accumulatedRoundsPlayed);
            case PlayerAttribute.CardsPurchased: return XmlConvert.ToString(data.cardsPurchased);
            case PlayerAttribute.TotalCardsOwned: return XmlConvert.ToString(data.cardsOwned);
            case PlayerAttribute.TotalCurrencyEarned: return XmlConvert.ToString(data.totalEarnings);
            case PlayerAttribute.date: return XmlConvert.ToString(data.date, XmlDateTimeSerializationMode.RoundtripKind);
            default: return null;
        }
    }
}
