// Stand-in for the community XMLParser script (XMLParser, XMLNode, XMLNodeList) that the game
// vendored; System.Xml does the parsing.
using System.Collections;
using System.Xml;

/// <summary>
/// An element as a table: "@name" holds an attribute value (string), "_text" the element's text,
/// and a child element name holds the XMLNodeList of the children with that name. The node that
/// Parse returns is the document: its only key is the root element's name.
/// </summary>
public class XMLNode : Hashtable
{
    /// <summary>
    /// Follows a path such as "root>0>apk>1": names pick a child list, numbers an item of it.
    /// </summary>
    private object Walk(string path)
    {
        object current = this;
        string[] parts = path.Split('>');
        for (int i = 0; i < parts.Length; i++)
        {
            if (current == null) return null;
            string part = parts[i];
            int index;
            if (current is XMLNodeList)
            {
                if (!int.TryParse(part, out index)) return null;
                XMLNodeList list = (XMLNodeList)current;
                current = index >= 0 && index < list.Count ? list[index] : null;
            }
            else if (current is XMLNode)
            {
                current = ((XMLNode)current)[part];
            }
            else
            {
                return null;
            }
        }
        return current;
    }

    public XMLNode GetNode(string path)
    {
        return Walk(path) as XMLNode;
    }

    public XMLNodeList GetNodeList(string path)
    {
        return Walk(path) as XMLNodeList;
    }

    public string GetValue(string path)
    {
        return Walk(path) as string;
    }
}

public class XMLNodeList : ArrayList
{
}

public class XMLParser
{
    /// <summary>
    /// Returns null when the text is not well-formed XML.
    /// </summary>
    public static XMLNode Parse(string content)
    {
        XmlDocument doc = new XmlDocument();
        try
        {
            doc.LoadXml(content);
        }
        catch (XmlException)
        {
            return null;
        }
        XMLNode document = new XMLNode();
        AddChild(document, doc.DocumentElement);
        return document;
    }

    private static void AddChild(XMLNode parent, XmlElement element)
    {
        XMLNode node = new XMLNode();
        foreach (XmlAttribute attribute in element.Attributes)
        {
            node["@" + attribute.Name] = attribute.Value;
        }
        string text = null;
        foreach (XmlNode child in element.ChildNodes)
        {
            if (child is XmlElement)
            {
                AddChild(node, (XmlElement)child);
            }
            else if (child is XmlText || child is XmlCDataSection || child is XmlWhitespace || child is XmlSignificantWhitespace)
            {
                text += child.Value;
            }
        }
        if (text != null)
        {
            node["_text"] = text;
        }
        XMLNodeList list = parent[element.Name] as XMLNodeList;
        if (list == null)
        {
            list = new XMLNodeList();
            parent[element.Name] = list;
        }
        list.Add(node);
    }
}
