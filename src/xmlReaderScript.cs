/*
 * Loads dialogue data from two XML TextAssets in Resources and returns it as value types, where
 * objectEvent bundles the three PlayerOption reactions for one object. GameController asks for a
 * random object name and then for that object's options, and the news screen asks for random
 * ticker lines. Every query parses the whole XML text again and treats the children of the element
 * after the document's first child as the entries. Start must have run before any query, since the
 * assets are loaded only there.
 */
using System.Xml;
using UnityEngine;


/// <summary>
/// Serializable lets Unity show and store these structs, such as GameController.currentEvt, in the
/// Inspector.
/// </summary>
[System.Serializable]
public struct PlayerOption //represents 1 of 3 possible reaction with an object
{

    public string objectName;
    public string optionId;
    public string optionText;
    public string radioText;
    public string mailText;

    /// <summary>
    /// Default option with id -1 and placeholder texts, which stay visible wherever the XML lacks
    /// an element.
    /// </summary>
    public PlayerOption(string name)
    {
        objectName = name;
        optionId = "-1";
        optionText = "MISSING TEXT";
        radioText = "MISSING TEXT";
        mailText = "MISSING TEXT";
    }

    public PlayerOption(string name, string opId, string opText, string radioTxt, string mailTxt)
    {
        objectName = name;
        optionId = opId;
        optionText = opText;
        radioText = radioTxt;
        mailText = mailTxt;
    }
}
[System.Serializable]
public struct objectEvent //reaction options for a new object
{
    public string objectName;
    public string objectAssetName;
    public PlayerOption option1;
    public PlayerOption option2;
    public PlayerOption option3;

    /// <summary>
    /// All three options start as copies of one default value, so an option id missing from the XML
    /// leaves that slot with DEFAULT as its object name and placeholder texts.
    /// </summary>
    public objectEvent(string name)
    {
        objectName = name;
        PlayerOption defaultOption = new PlayerOption("DEFAULT");
        objectAssetName = "DEFAULT";
        option1 = defaultOption;
        option2 = defaultOption;
        option3 = defaultOption;
    }

}

public class xmlReaderScript : MonoBehaviour
{
    // Start is called before the first frame update

    TextAsset xmlAsset;
    TextAsset xmlTickerAsset;


    void Start()
    {
        // Both assets are looked up by name under a Resources folder and cast to TextAsset.
        xmlAsset = (TextAsset)Resources.Load("ObjectsXml");
        xmlTickerAsset = (TextAsset)Resources.Load("NewstickkerXml");
    }


    public objectEvent GetOptionsForObject(string objectName)
    {
        objectEvent loadedEvent = new objectEvent(objectName);

        XmlDocument doc = new XmlDocument();
        // A null XmlResolver keeps the parser from fetching external DTDs or entities.
        doc.XmlResolver = null;
        doc.LoadXml(xmlAsset.text);

        // The node after the first child is taken as the root element, which fits a document that
        // begins with an XML declaration.
        XmlNode rootNode = doc.FirstChild.NextSibling; //objects
        bool foundObject = false;

        for (int i = 0; i < rootNode.ChildNodes.Count; i++)
        {
            var loadedObjAttributes = rootNode.ChildNodes[i].Attributes;

            // The loop does not stop at a match, so if several entries share objName, later ones
            // overwrite the asset name and options.
            if (loadedObjAttributes["objName"].Value == objectName)
            {
                XmlNode objNode = rootNode.ChildNodes[i];
                foundObject = true;
                loadedEvent.objectAssetName = loadedObjAttributes["objAssetName"].Value;

                for (int j = 0; j < objNode.ChildNodes.Count; j++)
                {
                    loadedObjAttributes = objNode.ChildNodes[j].Attributes;
                    XmlNode optionNode = objNode.ChildNodes[j];

                    // Each option starts with placeholder texts; only OptionText, RadioText and
                    // MailText children replace them, and other children are ignored. Example: an
                    // option with opId 2 and only an OptionText child fills option2.optionText and
                    // leaves its radio and mail text as MISSING TEXT.
                    PlayerOption loadedOption = new PlayerOption(objectName);
                    loadedOption.optionId = loadedObjAttributes["opId"].Value;



                    for (int k = 0; k < optionNode.ChildNodes.Count; k++)
                    {
                        XmlNode optionElementNode = optionNode.ChildNodes[k];
                        string elementName = optionElementNode.Name;
                        string elementInfo = optionElementNode.InnerText;

                        if (elementName == "OptionText")
                        {
                            loadedOption.optionText = elementInfo;
                        }
                        else if (elementName == "RadioText")
                        {
                            loadedOption.radioText = elementInfo;
                        }
                        else if (elementName == "MailText")
                        {
                            loadedOption.mailText = elementInfo;
                        }
                    }

                    // opId chooses the slot; any other id is logged and written into option3,
                    // replacing what was there.
                    switch (loadedOption.optionId)
                    {
                        case "1":
                            loadedEvent.option1 = loadedOption;
                            break;
                        case "2":
                            loadedEvent.option2 = loadedOption;
                            break;

                        case "3":
                            loadedEvent.option3 = loadedOption;
                            break;
                        default:
                            Debug.LogError("INVALID OPTION ID: " + loadedOption.optionId + " !! For object with name: " + objectName);
                            loadedEvent.option3 = loadedOption;
                            break;
                    }


                }


            }

        }


        // An unknown name is logged, and the returned event keeps the DEFAULT asset name and
        // placeholder options.
        if (!foundObject)
        {
            Debug.LogError("Object Not found: " + objectName + " !!  -Sytatix");

        }
        return loadedEvent;


    }


    public string GetRandomObjectName()
    {
        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        doc.LoadXml(xmlAsset.text);

        XmlNode rootNode = doc.FirstChild.NextSibling; //objects

        int numberOfObjects = rootNode.ChildNodes.Count;
        // The upper bound is exclusive: with 4 object entries the index is 0 to 3, each equally
        // likely.
        int rnd = Random.Range(0, numberOfObjects);

        var loadedObjAttributes = rootNode.ChildNodes[rnd].Attributes;

        return loadedObjAttributes["objName"].Value;

    }

    /// <summary>
    /// Uses the same approach as GetRandomObjectName on the ticker asset and returns the whole
    /// inner text of a random entry.
    /// </summary>
    public string GetRandomNewsText()
    {
        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        doc.LoadXml(xmlTickerAsset.text);

        XmlNode rootNode = doc.FirstChild.NextSibling; //news entries

        int numberOfEntries = rootNode.ChildNodes.Count;
        int rnd = Random.Range(0, numberOfEntries);

        return rootNode.ChildNodes[rnd].InnerText;

    }

}
