/*
 * Keeps the list of bought wordgroup names in save.xml under Application.persistentDataPath.
 * LoadWordgroups writes a default file with four Globals paths when none exists, then deserializes
 * it. AddWordgroup reloads the list, appends a name, rewrites the file and raises
 * OnNewWordgroupBought for listeners such as WordgroupLoader.
 */
using UnityEngine;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

public class Saver : MonoBehaviour
{
    public delegate void BoughtWordgroupEvent(string name);

    public string destination
    {
        get;
        private set;
    }
    public BoughtWordgroupEvent OnNewWordgroupBought;

    void InitFile()
    {
        destination = Application.persistentDataPath + "/save.xml";
        BoughtWordgroupsInfo data = new BoughtWordgroupsInfo();
        data.BoughtWordgroups.Add(Globals.WEATHER_PATH);
        data.BoughtWordgroups.Add(Globals.HEALTH_PATH);
        data.BoughtWordgroups.Add(Globals.SCHOOL_PATH);
        data.BoughtWordgroups.Add(Globals.SPORTS_PATH);

        FileStream file;
        if (File.Exists(destination))
        {
            file = File.OpenWrite(destination);
        }
        else
        {
            file = File.Create(destination);
        }

        XmlSerializer serializer = new XmlSerializer(typeof(BoughtWordgroupsInfo));
        serializer.Serialize(file, data);
        file.Close();
    }

    public BoughtWordgroupsInfo LoadWordgroups()
    {
        // This sets destination before anything else, which AddWordgroup relies on, since it
        // writes to destination after calling this method.
        destination = Application.persistentDataPath + "/save.xml";
        if (!File.Exists(destination))
        {
            InitFile();
        }

        FileStream file;
        if (File.Exists(destination))
        {
            file = File.OpenRead(destination);
        }
        else
        {
            Debug.LogError("File not found");
            return null;
        }

        XmlSerializer serializer = new XmlSerializer(typeof(BoughtWordgroupsInfo));
        // DTD processing is prohibited, so a save file that carries a document type definition
        // fails to load instead of having it expanded.
        XmlReader reader = XmlReader.Create(file, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit });
        BoughtWordgroupsInfo data = (BoughtWordgroupsInfo)serializer.Deserialize(reader);
        reader.Close();
        file.Close();

        return data;
    }

    public void AddWordgroup(string name)
    {
        BoughtWordgroupsInfo data = LoadWordgroups();
        // The name is appended as given; the list is not checked for duplicates.
        data.BoughtWordgroups.Add(name);
        FileStream file;
        if (File.Exists(destination))
        {
            file = File.OpenWrite(destination);
        }
        else
        {
            file = File.Create(destination);
        }


        XmlSerializer serializer = new XmlSerializer(typeof(BoughtWordgroupsInfo));
        serializer.Serialize(file, data);
        file.Close();

        // The event fires only after the file is closed, so handlers that call LoadWordgroups see
        // the new name.
        if (OnNewWordgroupBought != null)
        {
            OnNewWordgroupBought(name);
        }
    }
}
