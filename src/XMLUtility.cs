using System.IO;
using System.Xml;
using UnityEngine;

/// <summary>
/// File and XPath helpers shared by the XML stores. Each named file is an XML document in
/// Application.persistentDataPath.
/// </summary>
public class XMLUtility
{
    /// <summary>
    /// The file of the given profile or store name, e.g. "LocalPlayer" or ".advert".
    /// </summary>
    public static string GetPathForXMLFile(string name)
    {
        return Path.Combine(Application.persistentDataPath, name + ".xml");
    }

    /// <summary>
    /// Writes the document, creating its folder if needed. An existing file is kept when
    /// overwriteExisting is false.
    /// </summary>
    public static void Save(XmlDocument xmlDoc, string path, bool overwriteExisting = true)
    {
        if (!overwriteExisting && File.Exists(path))
        {
            return;
        }
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        xmlDoc.Save(path);
    }

    public static XmlDocument Load(string path)
    {
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.Load(path);
        return xmlDoc;
    }

    /// <summary>
    /// Removes the file of the given name, if there is one.
    /// </summary>
    public static void Delete(string name)
    {
        File.Delete(GetPathForXMLFile(name));
    }

    /// <summary>
    /// The absolute path through the given elements, e.g. "/Advertising/Advertisement".
    /// </summary>
    public static string GetNodeTypeQuery(params NodeType[] nodeTypes)
    {
        return "/" + string.Join("/", nodeTypes);
    }

    /// <summary>
    /// A predicate on an attribute's value, e.g. "[@Name='Phishing']"; the value holds no quote.
    /// </summary>
    public static string GetNodeAttributeQuery(AttributeType attribute, string value)
    {
        return "[@" + attribute + "='" + value + "']";
    }

    /// <summary>
    /// Sets the attribute on the node, replacing any value it had.
    /// </summary>
    public static void AddAttributeToNode(XmlDocument xmlDoc, XmlNode node, AttributeType attribute, string value)
    {
        XmlAttribute xmlAttribute = xmlDoc.CreateAttribute(attribute.ToString());
        xmlAttribute.Value = value;
        node.Attributes.SetNamedItem(xmlAttribute);
    }
}
