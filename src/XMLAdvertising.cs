/*
 * Stores advertisement records in one XML file whose root element holds one Advertisement element
 * per ad, with every field kept as an attribute. GetAdEntries is the read path: when the file is
 * missing or has no root, it calls CreateAdXML, which saves an empty root and then seeds fixed
 * entries through CreateAdEntry. CreateAdEntry reloads the file from disk, skips a record whose
 * name and subtype already exist, and saves after each addition. Image records carry a link and an
 * image subtype, video records a video subtype.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System;
using System.IO;

public class XMLAdvertising : XMLUtility
{
    /// <summary>
    /// Passed to GetPathForXMLFile for both reading and writing, so changing it points every later
    /// call at another file.
    /// </summary>
    public static string advertisementFileName = ".advert";
    public static void CreateAdXML()
    {
        string filePath = GetPathForXMLFile(advertisementFileName);

        XmlDocument xmlDoc = new XmlDocument();

        XmlNode advertisingNode = xmlDoc.CreateElement(NodeType.Advertising.ToString());
        xmlDoc.AppendChild(advertisingNode);

        // The root must be on disk before seeding, because CreateAdEntry loads the file again
        // rather than using this document.
        Save(xmlDoc, filePath);
        InitializePlaceholderAdEntries();
    }

    /// <summary>
    /// Each seed uses weight 1, a display count of 0 and a window from now to one hundred years
    /// ahead; only image seeds pass a link.
    /// </summary>
    private static void InitializePlaceholderAdEntries()
    {
        // IMG
        CreateAdEntry(new AdData(
            AdImageType.GameBoardLarge, "RENDANOR_Ad-Promo",
            1, DateTime.Now, DateTime.Now.AddYears(100), 0,
            "http://www.center.example"));
        CreateAdEntry(new AdData(
            AdImageType.GameBoardLarge, "RENDANOR_SYVETO-Promo",
            1, DateTime.Now, DateTime.Now.AddYears(100), 0,
            "http://www.competition.example/"));

        CreateAdEntry(new AdData(
            AdImageType.GameBoardMedium, "RENDANOR_Ad-Promo2",
            1, DateTime.Now, DateTime.Now.AddYears(100), 0,
            "http://www.center.example"));
        CreateAdEntry(new AdData(
            AdImageType.GameBoardMedium, "RENDANOR_Panoply-Promo",
            1, DateTime.Now, DateTime.Now.AddYears(100), 0,
            "http://www.exercise.example/"));

        CreateAdEntry(new AdData(
            AdImageType.SetupLogo, "RENDANOR_XLarge_Logo",
            1, DateTime.Now, DateTime.Now.AddYears(100), 0,
            "http://www.center.example"));
        CreateAdEntry(new AdData(
            AdImageType.GameBoardLogo, "RENDANOR_Medium_Logo",
            1, DateTime.Now, DateTime.Now.AddYears(100), 0,
            "http://www.center.example"));

        // Video

        CreateAdEntry(new AdData(
            AdVideoType.CommercialMedium, "SYVETO_15secs",
            1, DateTime.Now, DateTime.Now.AddYears(100), 0));
        // Same file name as the entry above but a different video subtype, so the duplicate check,
        // which needs both to match, keeps both records.
        CreateAdEntry(new AdData(
            AdVideoType.IncentiveLong, "SYVETO_15secs",
            1, DateTime.Now, DateTime.Now.AddYears(100), 0));

        // owner provided

        CreateAdEntry(new AdData(
            AdImageType.GameBoardLarge, "PC-Game-MarketplaceAd",
            1, DateTime.Now, DateTime.Now.AddYears(100), 0,
            "https://shop.example/web/store_main.jsp?STOREID=11"));
        CreateAdEntry(new AdData(
            AdImageType.GameBoardMedium, "CT - Square Ad",
            1, DateTime.Now, DateTime.Now.AddYears(100), 0,
            "https://www.stateprogram.example/"));

        CreateAdEntry(new AdData(
            AdVideoType.IncentiveLong, "AirForceAd",
            1, DateTime.Now, DateTime.Now.AddYears(100), 0));
        CreateAdEntry(new AdData(
            AdVideoType.IncentiveLong, "LANVEVEX 15secs",
            1, DateTime.Now, DateTime.Now.AddYears(100), 0));
    }

    private static XmlDocument GetAdXML()
    {
        string filePath = GetPathForXMLFile(advertisementFileName);

        // A missing file gives null instead of an empty document; GetAdEntries takes null as the
        // cue to build and seed the file, while CreateAdEntry logs and stops.
        if (!System.IO.File.Exists(filePath))
        {
            Debug.Log("The advertisement data file does not exist.");
            return null;
        }

        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc = Load(filePath);

        return xmlDoc;
    }

    public static void CreateAdEntry(AdData data)
    {
        // Loaded fresh on each call so the duplicate check sees entries saved by earlier calls.
        XmlDocument xmlDoc = GetAdXML();

        if (xmlDoc == null)
        {
            Debug.LogError("Ad XML is not open, defined, or does not exist.");
            return;
        }

        XmlNode advertisingNode = 
            xmlDoc.SelectSingleNode(
                GetNodeTypeQuery(NodeType.Advertising));
        if (advertisingNode == null)
        {
            Debug.LogError("Malformed ad XML... no ad node [or the selector code is wrong].");
            return;
        }

        // Picks the subtype matching the ad type, so an image ad is keyed by its image subtype and
        // any other ad by its video subtype; the attribute written below makes the same choice.
        string subType = data.type == AdType.Image ? data.imageType.ToString() : data.videoType.ToString();

        // A path to Advertisement elements under the root plus two attribute filters, so a match
        // needs both name and subtype equal.
        string nodeSearch = 
            GetNodeTypeQuery(NodeType.Advertising, NodeType.Advertisement)
            + GetNodeAttributeQuery(AttributeType.Name, data.filename)
            + GetNodeAttributeQuery(AttributeType.AdSubType, subType);

        XmlNode entryNode = xmlDoc.SelectSingleNode(nodeSearch);
        if (entryNode != null)
        {
            Debug.Log("Advertisement \"" + data.filename + "\" already exists.");
            return;
        }

        entryNode = xmlDoc.CreateElement(NodeType.Advertisement.ToString());

        AddAttributeToNode(xmlDoc, entryNode, AttributeType.Name, data.filename);
        AddAttributeToNode(xmlDoc, entryNode, AttributeType.AdType, data.type.ToString());
        if (data.type == AdType.Image)
        {
            AddAttributeToNode(xmlDoc, entryNode, AttributeType.AdSubType, data.imageType.ToString());
        }
        else
        {
            AddAttributeToNode(xmlDoc, entryNode, AttributeType.AdSubType, data.videoType.ToString());
        }
        AddAttributeToNode(xmlDoc, entryNode, AttributeType.Weight, data.weight.ToString());
        // Dates are written with DateTime.ToString and read back with DateTime.TryParse, both
        // under the current culture, so reading depends on the culture that wrote the file.
        AddAttributeToNode(xmlDoc, entryNode, AttributeType.StartDate, data.startDate.ToString());
        AddAttributeToNode(xmlDoc, entryNode, AttributeType.EndDate, data.endDate.ToString());
        AddAttributeToNode(xmlDoc, entryNode, AttributeType.NumTimesDisplayed, data.numTimesDisplayed.ToString());
        AddAttributeToNode(xmlDoc, entryNode, AttributeType.URL, data.URL.ToString());

        advertisingNode.AppendChild(entryNode);
        Save(xmlDoc, GetPathForXMLFile(advertisementFileName));
    }

    /// <summary>
    /// Seeds the file with the defaults only when there is none yet, then reads back what is saved.
    /// </summary>
    public static List<AdData> GetAdEntries()
    {
        XmlDocument xmlDoc = GetAdXML();

        // On the first run the file is built and seeded, then loaded again to pick up the seeded
        // entries.
        if (xmlDoc == null)
        {
            // Build the XML file
            CreateAdXML();

            // Re-acquire the XML
            xmlDoc = GetAdXML();
        }

        XmlNode advertisingNode =
            xmlDoc.SelectSingleNode(
                GetNodeTypeQuery(NodeType.Advertising));
        // A file without the root is rebuilt and reloaded; null is returned only when the rebuilt
        // file still lacks it.
        if (advertisingNode == null)
        {
            Debug.LogError("Malformed ad XML... no ad node [or the selector code is wrong].");

            // make a new one
            CreateAdXML();

            // Re-acquire the XML
            xmlDoc = GetAdXML();

            XmlNode advertisingNode2 =
                xmlDoc.SelectSingleNode(
                    GetNodeTypeQuery(NodeType.Advertising));
            if (advertisingNode2 == null)
            {
                Debug.LogError("Confirmed internal issue: Malformed ad XML... no ad node [or the selector code is wrong].");

                return null;
            }            
        }

        XmlNodeList entryNodes = xmlDoc.SelectNodes(GetNodeTypeQuery(NodeType.Advertising, NodeType.Advertisement));

        List<AdData> ad = new List<AdData>();
        foreach (XmlNode advert in entryNodes)
        {
            string filename;
            AdType type;
            string subTypeString;
            // The subtype that does not match the ad type stays NULL in the resulting record.
            AdImageType imageType = AdImageType.NULL;
            AdVideoType videoType = AdVideoType.NULL;
            string url = "";

            filename = advert.Attributes[AttributeType.Name.ToString()].Value;
            type = EnumHelper.GetAdTypeEnumFromString(advert.Attributes[AttributeType.AdType.ToString()].Value);
            url = advert.Attributes[AttributeType.URL.ToString()].Value;

            subTypeString = advert.Attributes[AttributeType.AdSubType.ToString()].Value;
            if (type == AdType.Image)
            {
                imageType = EnumHelper.GetAdImageTypeEnumFromString(subTypeString);
            }
            else
            {
                videoType = EnumHelper.GetAdVideoTypeEnumFromString(subTypeString);
            }

            int Weight;
            int DisplayedNum;
            DateTime start;
            DateTime end;

            // A failed parse leaves the out value at its default, so a bad weight or count reads
            // as 0 and a bad date as DateTime.MinValue, without an error.
            int.TryParse(advert.Attributes[AttributeType.Weight.ToString()].Value, out Weight);
            int.TryParse(advert.Attributes[AttributeType.NumTimesDisplayed.ToString()].Value, out DisplayedNum);

            DateTime.TryParse(advert.Attributes[AttributeType.StartDate.ToString()].Value, out start);
            DateTime.TryParse(advert.Attributes[AttributeType.EndDate.ToString()].Value, out end);

            // Video records are built without the URL just read, so only image records carry it
            // back.
            AdData newAd = null;
            if (type == AdType.Image)
            {
                newAd = new AdData(imageType, filename, Weight, start, end, DisplayedNum, url);
            }
            else
            {
                newAd = new AdData(videoType, filename, Weight, start, end, DisplayedNum);
            }

            ad.Add(newAd);
        }

        // Records come back in document order; a root with no ads gives an empty list.
        return ad;
    }
}
