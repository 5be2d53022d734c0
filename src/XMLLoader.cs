/*
 * Fills the per-level tables in GameEnums once per run from level XML, preferring a downloaded
 * copy and falling back to the one bundled in Resources. Awake clears the tables and starts
 * LoadXMLData, which checks reachability, downloads the file and parses it through
 * ReadDownloadedXML. A request error, a missing connection or a parse failure leads to
 * LoadLocalXML and ReadLocalXML instead. Both readers build the same shapes for levels 1 to 100: a
 * dash-joined string of eleven animal counts, a dash-joined string of kill targets together with
 * their sum, a time, an attack mode and a hit-type string. Whichever reader completes sets
 * GameEnums.DoneDownloadingXML.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System.IO;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Linq;

public class XMLLoader : MonoBehaviour
{
    /// <summary>
    /// Holds the parsed download; LoadLocalXML replaces it with an empty document because the local
    /// path reads the asset text with a streaming reader.
    /// </summary>
    internal static XmlDocument xmlDoc;
    int currentLev = 2;
    XmlTextReader reader;
    int tempInt;
    int tempInt1;
    TextAsset asset;
    /// <summary>
    /// Being static, it survives scene reloads: only the first Awake in the process loads data, and
    /// later XMLLoader instances leave the tables as they are.
    /// </summary>
    public static bool onlyOnce;
    /// <summary>
    /// The tables are cleared before the coroutine starts so both readers append onto empty slots,
    /// and onlyOnce is set at once even though loading finishes frames later.
    /// </summary>
    void Awake()
    {
        if (onlyOnce)
            return;

        currentLev = GameEnums.CurrentLevelNo;
        InitializeGameEnumData();
        if (!GameEnums.DoneDownloadingXML)
        {
            StartCoroutine(LoadXMLData());
        }

        onlyOnce = true;
    }

    public IEnumerator LoadXMLData()
    {
        
        // Yields once, so the reachability check runs in a later frame than Awake.
        yield return new WaitForSeconds(0.0f);
        if (IsInternetAvailable())
        {
            print("Internet...taking from site....");
            // Any request error, or a download that is not the level XML, falls back to the
            // bundled copy.
            WWW www = new WWW("https://belrovo.s3.amazonaws.com/Hunter3DLevels.xml");
            // Suspends the coroutine until the request completes or fails.
            yield return www;
            if (www.error == null)
            {
                xmlDoc = new XmlDocument();
                // With no resolver, a DTD or external entity named in the downloaded text is not
                // fetched while parsing.
                xmlDoc.XmlResolver = null;
                try
                {
                    xmlDoc.LoadXml(www.text);
                    ReadDownloadedXML();
                }
                catch (Exception)
                {
                    print("Error reading from site..");
                    // ReadDownloadedXML may have appended some levels before it threw, and the
                    // bundled read appends after whatever is there, so the tables are cleared
                    // again first.
                    InitializeGameEnumData();
                    LoadLocalXML();
                }
            }
            else
            {
                print("Error loading from site..");
                // Nothing was appended on this path, so no second clear is needed.
                LoadLocalXML();
            }

        }
        else
        {
            print("No Internet...taking local..");
            LoadLocalXML();
        }
    }
    /// <summary>
    /// Any failure in the bundled read is only logged, which leaves DoneDownloadingXML false. A
    /// missing resource leaves asset null and surfaces as a NullReferenceException in ReadLocalXML,
    /// which the second catch handles.
    /// </summary>
    void LoadLocalXML()
    {
        try
        {
            xmlDoc = new XmlDocument();
            asset = Resources.Load("Hunter3DLevels") as TextAsset;
            ReadLocalXML();
        }
        catch (XmlException)
        {
            print("Error");
        }
        catch (Exception)
        {
            Debug.Log("Exception ");
        }
    }

    /// <summary>
    /// Both readers append with +=, so every slot must start empty.
    /// </summary>
    void InitializeGameEnumData()
    {
        // The loop runs to TargetList.Length, so the other four arrays must be at least that long.
        // AttackMode is not cleared because both readers assign it with = rather than appending.
        for (int i = 0; i < GameEnums.TargetList.Length; i++)
        {
            GameEnums.TargetList[i] = 0;
            GameEnums.LevelTime[i] = 0;
            GameEnums.loadingAnimalsList[i] = string.Empty;
            GameEnums.requiredClassOfHits[i] = string.Empty;
            GameEnums.TargetListString[i] = string.Empty;
        }
    }
    /// <summary>
    /// Walks the bundled XML node by node and compares each node name with every level suffix from
    /// 1 to 100. A Lev or TargetsToKillLev node fills only its own slot. A single LevelTime,
    /// AnimalAttack or HitTypeRequired node fills all 100 slots from its attributes L1 to L100.
    /// Names must match exactly, so Lev1 never picks up Lev10.
    /// </summary>
    void ReadLocalXML()
    {
        reader = new XmlTextReader(new StringReader(asset.text));
        while (reader.Read())
        {

            for (int j = 1; j <= 100; j++)
            {

                if (reader.Name == "Lev" + j)
                {
                    // Appends eleven counts joined by dashes in the order AnimalLoader indexes
                    // them, such as "2-0-1-0-0-0-0-0-0-0-0". A missing attribute returns null and
                    // adds nothing, leaving that part empty between its dashes.
                    GameEnums.loadingAnimalsList[j - 1] += reader.GetAttribute("Elephant");
                    GameEnums.loadingAnimalsList[j - 1] += "-";
                    GameEnums.loadingAnimalsList[j - 1] += reader.GetAttribute("Bear");
                    GameEnums.loadingAnimalsList[j - 1] += "-";
                    GameEnums.loadingAnimalsList[j - 1] += reader.GetAttribute("Fox");
                    GameEnums.loadingAnimalsList[j - 1] += "-";
                    GameEnums.loadingAnimalsList[j - 1] += reader.GetAttribute("Goat");
                    GameEnums.loadingAnimalsList[j - 1] += "-";
                    GameEnums.loadingAnimalsList[j - 1] += reader.GetAttribute("Lion");
                    GameEnums.loadingAnimalsList[j - 1] += "-";
                    GameEnums.loadingAnimalsList[j - 1] += reader.GetAttribute("Dino");
                    GameEnums.loadingAnimalsList[j - 1] += "-";
                    GameEnums.loadingAnimalsList[j - 1] += reader.GetAttribute("Sheep");
                    GameEnums.loadingAnimalsList[j - 1] += "-";
                    GameEnums.loadingAnimalsList[j - 1] += reader.GetAttribute("Stag");
                    GameEnums.loadingAnimalsList[j - 1] += "-";
                    GameEnums.loadingAnimalsList[j - 1] += reader.GetAttribute("Wolf");
                    GameEnums.loadingAnimalsList[j - 1] += "-";
                    GameEnums.loadingAnimalsList[j - 1] += reader.GetAttribute("Zebra");
                    GameEnums.loadingAnimalsList[j - 1] += "-";
                    GameEnums.loadingAnimalsList[j - 1] += reader.GetAttribute("Eagle");

                }
                else if (reader.Name == "TargetsToKillLev" + j)
                {
                    // TargetList gets the level's total: targets 1, 0 and 2 for the first three
                    // species, with zeros elsewhere, sum to 3. A missing attribute passes null to
                    // int.Parse, which throws and ends the read in LoadLocalXML's catch.
                    GameEnums.TargetList[j - 1] += int.Parse(reader.GetAttribute("Elephant"));
                    GameEnums.TargetList[j - 1] += int.Parse(reader.GetAttribute("Bear"));
                    GameEnums.TargetList[j - 1] += int.Parse(reader.GetAttribute("Fox"));
                    GameEnums.TargetList[j - 1] += int.Parse(reader.GetAttribute("Goat"));
                    GameEnums.TargetList[j - 1] += int.Parse(reader.GetAttribute("Lion"));
                    GameEnums.TargetList[j - 1] += int.Parse(reader.GetAttribute("Dino"));
                    GameEnums.TargetList[j - 1] += int.Parse(reader.GetAttribute("Sheep"));
                    GameEnums.TargetList[j - 1] += int.Parse(reader.GetAttribute("Stag"));
                    GameEnums.TargetList[j - 1] += int.Parse(reader.GetAttribute("Wolf"));
                    GameEnums.TargetList[j - 1] += int.Parse(reader.GetAttribute("Zebra"));
                    GameEnums.TargetList[j - 1] += int.Parse(reader.GetAttribute("Eagle"));

                    // The per-species targets are also kept in the same dash format, which
                    // AnimalLoader splits to decide which species gets the intro camera.
                    GameEnums.TargetListString[j - 1] += reader.GetAttribute("Elephant"); ;
                    GameEnums.TargetListString[j - 1] += "-";
                    GameEnums.TargetListString[j - 1] += reader.GetAttribute("Bear"); ;
                    GameEnums.TargetListString[j - 1] += "-";
                    GameEnums.TargetListString[j - 1] += reader.GetAttribute("Fox"); ;
                    GameEnums.TargetListString[j - 1] += "-";
                    GameEnums.TargetListString[j - 1] += reader.GetAttribute("Goat"); ;
                    GameEnums.TargetListString[j - 1] += "-";
                    GameEnums.TargetListString[j - 1] += reader.GetAttribute("Lion"); ;
                    GameEnums.TargetListString[j - 1] += "-";
                    GameEnums.TargetListString[j - 1] += reader.GetAttribute("Dino"); ;
                    GameEnums.TargetListString[j - 1] += "-";
                    GameEnums.TargetListString[j - 1] += reader.GetAttribute("Sheep"); ;
                    GameEnums.TargetListString[j - 1] += "-";
                    GameEnums.TargetListString[j - 1] += reader.GetAttribute("Stag"); ;
                    GameEnums.TargetListString[j - 1] += "-";
                    GameEnums.TargetListString[j - 1] += reader.GetAttribute("Wolf"); ;
                    GameEnums.TargetListString[j - 1] += "-";
                    GameEnums.TargetListString[j - 1] += reader.GetAttribute("Zebra"); ;
                    GameEnums.TargetListString[j - 1] += "-";
                    GameEnums.TargetListString[j - 1] += reader.GetAttribute("Eagle"); ;
                }
                else if (reader.Name == "LevelTime")
                {
                    GameEnums.LevelTime[j - 1] = int.Parse(reader.GetAttribute("L" + j));
                }
                else if (reader.Name == "AnimalAttack")
                {
                    GameEnums.AttackMode[j - 1] = int.Parse(reader.GetAttribute("L" + j));
                }
                else if (reader.Name == "HitTypeRequired")
                {
                    // Stored as raw text; its format is not checked here.
                    GameEnums.requiredClassOfHits[j - 1] = reader.GetAttribute("L" + j);
                }
            }
        }
        // Reached only when the whole walk finished without throwing.
        GameEnums.DoneDownloadingXML = true;
    }
    /// <summary>
    /// Reads the downloaded document by XPath under the root element Hunter3DLevels and uses only
    /// the first match of each path.
    /// </summary>
    void ReadDownloadedXML()
    {
        if (xmlDoc == null)
        {
            print("XML not loaded...!!!");
            return;
        }

        // These three tables come from single elements whose attributes L1 to L100 hold one value
        // per level, so they are looked up once, outside the loop.
        XmlNodeList timeNodeList = xmlDoc.SelectNodes("Hunter3DLevels/LevelTime");
        XmlNodeList attackNodeList = xmlDoc.SelectNodes("Hunter3DLevels/AnimalAttack");
        XmlNodeList hitTypeNodeList = xmlDoc.SelectNodes("Hunter3DLevels/HitTypeRequired");
        // Levels 1 to 100 must all exist with every animal attribute. A missing node or attribute
        // throws a NullReferenceException before the flag below is set, and LoadXMLData falls back
        // to the bundled copy.
        for (int j = 1; j <= 100; j++)
        {
            XmlNodeList animalNodeList = xmlDoc.SelectNodes("Hunter3DLevels/Lev" + j);
            XmlNodeList targetNodeList = xmlDoc.SelectNodes("Hunter3DLevels/TargetsToKillLev" + j);

            GameEnums.loadingAnimalsList[j - 1] += animalNodeList[0].Attributes["Elephant"].Value;
            GameEnums.loadingAnimalsList[j - 1] += "-";
            GameEnums.loadingAnimalsList[j - 1] += animalNodeList[0].Attributes["Bear"].Value;
            GameEnums.loadingAnimalsList[j - 1] += "-";
            GameEnums.loadingAnimalsList[j - 1] += animalNodeList[0].Attributes["Fox"].Value;
            GameEnums.loadingAnimalsList[j - 1] += "-";
            GameEnums.loadingAnimalsList[j - 1] += animalNodeList[0].Attributes["Goat"].Value;
            GameEnums.loadingAnimalsList[j - 1] += "-";
            GameEnums.loadingAnimalsList[j - 1] += animalNodeList[0].Attributes["Lion"].Value;
            GameEnums.loadingAnimalsList[j - 1] += "-";
            GameEnums.loadingAnimalsList[j - 1] += animalNodeList[0].Attributes["Dino"].Value;
            GameEnums.loadingAnimalsList[j - 1] += "-";
            GameEnums.loadingAnimalsList[j - 1] += animalNodeList[0].Attributes["Sheep"].Value;
            GameEnums.loadingAnimalsList[j - 1] += "-";
            GameEnums.loadingAnimalsList[j - 1] += animalNodeList[0].Attributes["Stag"].Value;
            GameEnums.loadingAnimalsList[j - 1] += "-";
            GameEnums.loadingAnimalsList[j - 1] += animalNodeList[0].Attributes["Wolf"].Value;
            GameEnums.loadingAnimalsList[j - 1] += "-";
            GameEnums.loadingAnimalsList[j - 1] += animalNodeList[0].Attributes["Zebra"].Value;
            GameEnums.loadingAnimalsList[j - 1] += "-";
            GameEnums.loadingAnimalsList[j - 1] += animalNodeList[0].Attributes["Eagle"].Value;
            
            // This is the same sum as in ReadLocalXML, so targets 1, 0 and 2 give 3. A non-numeric
            // value throws FormatException, which also triggers the fallback.
            GameEnums.TargetList[j - 1] += int.Parse(targetNodeList[0].Attributes["Elephant"].Value);
            GameEnums.TargetList[j - 1] += int.Parse(targetNodeList[0].Attributes["Bear"].Value);
            GameEnums.TargetList[j - 1] += int.Parse(targetNodeList[0].Attributes["Fox"].Value);
            GameEnums.TargetList[j - 1] += int.Parse(targetNodeList[0].Attributes["Goat"].Value);
            GameEnums.TargetList[j - 1] += int.Parse(targetNodeList[0].Attributes["Lion"].Value);
            GameEnums.TargetList[j - 1] += int.Parse(targetNodeList[0].Attributes["Dino"].Value);
            GameEnums.TargetList[j - 1] += int.Parse(targetNodeList[0].Attributes["Sheep"].Value);
            GameEnums.TargetList[j - 1] += int.Parse(targetNodeList[0].Attributes["Stag"].Value);
            GameEnums.TargetList[j - 1] += int.Parse(targetNodeList[0].Attributes["Wolf"].Value);
            GameEnums.TargetList[j - 1] += int.Parse(targetNodeList[0].Attributes["Zebra"].Value);
            GameEnums.TargetList[j - 1] += int.Parse(targetNodeList[0].Attributes["Eagle"].Value);

            GameEnums.TargetListString[j - 1] += targetNodeList[0].Attributes["Elephant"].Value; ;
            GameEnums.TargetListString[j - 1] += "-";
            GameEnums.TargetListString[j - 1] += targetNodeList[0].Attributes["Bear"].Value; ;
            GameEnums.TargetListString[j - 1] += "-";
            GameEnums.TargetListString[j - 1] += targetNodeList[0].Attributes["Fox"].Value; ;
            GameEnums.TargetListString[j - 1] += "-";
            GameEnums.TargetListString[j - 1] += targetNodeList[0].Attributes["Goat"].Value; ;
            GameEnums.TargetListString[j - 1] += "-";
            GameEnums.TargetListString[j - 1] += targetNodeList[0].Attributes["Lion"].Value; ;
            GameEnums.TargetListString[j - 1] += "-";
            GameEnums.TargetListString[j - 1] += targetNodeList[0].Attributes["Dino"].Value; ;
            GameEnums.TargetListString[j - 1] += "-";
            GameEnums.TargetListString[j - 1] += targetNodeList[0].Attributes["Sheep"].Value; ;
            GameEnums.TargetListString[j - 1] += "-";
            GameEnums.TargetListString[j - 1] += targetNodeList[0].Attributes["Stag"].Value; ;
            GameEnums.TargetListString[j - 1] += "-";
            GameEnums.TargetListString[j - 1] += targetNodeList[0].Attributes["Wolf"].Value; ;
            GameEnums.TargetListString[j - 1] += "-";
            GameEnums.TargetListString[j - 1] += targetNodeList[0].Attributes["Zebra"].Value; ;
            GameEnums.TargetListString[j - 1] += "-";
            GameEnums.TargetListString[j - 1] += targetNodeList[0].Attributes["Eagle"].Value;

            // Assigned rather than appended, so these three tables need no clearing before a
            // second pass.
            GameEnums.LevelTime[j - 1] = int.Parse(timeNodeList[0].Attributes["L" + j].Value);
            GameEnums.AttackMode[j - 1] = int.Parse(attackNodeList[0].Attributes["L" + j].Value);
            GameEnums.requiredClassOfHits[j - 1] = hitTypeNodeList[0].Attributes["L" + j].Value;
        }
        print("XML  loaded...!!!");
        GameEnums.DoneDownloadingXML = true;
    }



    /// <summary>
    /// Returns true for a local-area or carrier-data route and false when the reachability is
    /// NotReachable. It reports only that a route may exist, so the download can still fail and
    /// take the error branch in LoadXMLData.
    /// </summary>
    public static bool IsInternetAvailable()
    {
        if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork
            || Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
        {
            return true;
        }
        else
        {
            return false;
        }
    }


}
