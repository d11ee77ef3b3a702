/*
 * Runs the deck editor, where the collection and the deck are strings of card ids separated by
 * spaces, with repeats for copies. DeckInicialization fills EventControl.YourColection and
 * YourDeck and must run before DeckCreate, which turns them into card objects in the collection
 * panel (Content, CardsC) and the deck panel (Deck, CardsD). DragAndDrop moves cards between the
 * two lists. ConfirmClick rebuilds both strings from the live cards, saves the deck in free mode
 * and finishes in DeckDestroy, which releases the cards and returns to the launcher.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DeckControl : MonoBehaviour
{
    public Transform Content;
    public Transform Deck;

    public GameObject CardCursor;

    public GameObject ZoneDeck;
    public GameObject ZoneColection;

    public List<string> bufD;
    public List<string> bufC;

    public List<GameObject> CardsC;
    public List<GameObject> CardsD;
    public Button Save;

    public void DeckInicialization()
    {
        EventControl.YourDeck = "";
        EventControl.YourColection = "";
        if (EventControl.LauncherMod == "Story Mod")
        {
            EventControl.YourColection = EventControl.DefultDeck;
            EventControl.YourDeck = EventControl.DefultDeck;
        }
        else
        {
            // Outside story mode the collection comes from PlayerPrefs keys "C0" to "C43", each
            // holding how many copies of that id are owned: C0=2 and C5=1 build " 0 0 5".
            for (int i = 0; i < 44; i++)
            {
                for (int r = 0; r < PlayerPrefs.GetInt("C" + i.ToString()); r++)
                {
                    EventControl.YourColection= EventControl.YourColection + " " + i.ToString();
                }
            }
            // Drops the leading space; with no copies stored the string stays empty.
            if (EventControl.YourColection != "")
                EventControl.YourColection = EventControl.YourColection.Substring(1);

            FileStream file;
            var bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            // The binder is set before Deserialize, so it is consulted for every type the stream
            // names.
            bf.Binder = new SaveDataBinder();
            string path = Application.persistentDataPath + "/SaveDeck.dat";
            // FileMode.Open needs SaveDeck.dat, which SettingControl writes on the first start and
            // ConfirmClick rewrites in free mode.
            file = new FileStream(path, FileMode.Open);
            EventControl.SaveData data = (bf.Deserialize(file) as EventControl.SaveData);
            EventControl.YourDeck = data.SaveDeck;
            file.Close();
        }
    }

    public void DeckCreate()
    {

        bufD = EventControl.YourDeck.Split(' ').ToList();
        bufC = EventControl.YourColection.Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries).ToList();
        // Each deck entry removes one matching copy from bufC, so the collection panel shows only
        // spare copies: collection "0 0 1" with deck "0" leaves "0 1".
        for (int i=0;i<bufD.Count();i++)
        {
            for (int s=0;s<bufC.Count();s++)
            {
                if (bufC[s] == bufD[i])
                {
                    bufC.RemoveAt(s);
                    break;
                }
            }  
        }
        
        for (int i=0;i<bufC.Count();i++)
        {
            CardsC.Add(Instantiate(Resources.Load<GameObject>("Card")));
            CardsC[i].transform.SetParent(Content, false);
            CardsC[i].GetComponent<CardControl>().Inicialization(bufC[i]);
            // DeckColection 2 marks collection cards and 1 marks deck cards, and DragAndDrop reads
            // it to pick the target zone and list.
            CardsC[i].GetComponent<CardControl>().DeckColection = 2;
        }

        for (int i = 0; i < bufD.Count(); i++)
        {
            CardsD.Add(Instantiate(Resources.Load<GameObject>("Card")));
            CardsD[i].transform.SetParent(Deck, false);
            CardsD[i].GetComponent<CardControl>().Inicialization(bufD[i]);
            CardsD[i].GetComponent<CardControl>().DeckColection = 1;
        }
    }

    public void BackClick()
    {
        // Only opens message 5 through MessageControl; nothing is saved or destroyed here.
        GetComponent<MessageControl>().MessageStart(5);
    }

    public void ConfirmClick()
    {
        EventControl.YourDeck = "";
        EventControl.YourColection = "";

        // Scanning ids 0 to 43 in order writes both strings sorted by id, whatever order the cards
        // are in. Deck cards go into both strings, which is the form DeckCreate expects.
        for (int i=0;i<44;i++)
        {
            for (int j = 0; j < CardsD.Count(); j++)
            {
                if (CardsD[j].GetComponent<CardControl>().ID==i)
                {
                    EventControl.YourDeck = EventControl.YourDeck + " " + i.ToString();
                    EventControl.YourColection = EventControl.YourColection + " " + i.ToString();
                }
            }

            for (int j = 0; j < CardsC.Count(); j++)
            {
                if (CardsC[j].GetComponent<CardControl>().ID == i)
                {
                    EventControl.YourColection = EventControl.YourColection + " " + i.ToString();
                }
            }
        }
        // Substring(1) drops the leading space and needs each string to hold at least one id.
        EventControl.YourDeck = EventControl.YourDeck.Substring(1);
        EventControl.YourColection = EventControl.YourColection.Substring(1);

        // Only free mode writes SaveDeck.dat; this method does not write a story mode deck to
        // disk.
        if (EventControl.LauncherMod == "Free Mod")
        {
            EventControl.SaveData data = new EventControl.SaveData();
            var bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            string path = Application.persistentDataPath + "/SaveDeck.dat";
            // File.Create overwrites any earlier save with a single SaveData object, the form
            // DeckInicialization reads back.
            FileStream file = File.Create(path);
            data.SaveDeck = EventControl.YourDeck;
            bf.Serialize(file, data);
            file.Close();
        }
        
        DeckDestroy();
        
    }

    public void DeckDestroy()
    {
        // Each clone is destroyed and its reference cleared before the cards that hold those
        // references are destroyed.
        for (int i = 0; i < CardsC.Count; i++)
        {
            if (CardsC[i].GetComponent<CardControl>().Clone != null)
            {
                Destroy(CardsC[i].GetComponent<CardControl>().Clone);
                CardsC[i].GetComponent<CardControl>().Clone = null;
            }
        }

        for (int i = 0; i < CardsD.Count; i++)
        {
            if (CardsD[i].GetComponent<CardControl>().Clone != null)
            {
                Destroy(CardsD[i].GetComponent<CardControl>().Clone);
                CardsD[i].GetComponent<CardControl>().Clone = null;
            }
        }

        bufD.Clear();
        bufC.Clear();

        for (int i = 0; i < CardsC.Count(); i++)
        {
            Destroy(CardsC[i]);
        }
        CardsC.Clear();

        for (int i = 0; i < CardsD.Count(); i++)
        {
            Destroy(CardsD[i]);
        }
        CardsD.Clear();

        // ConfirmClick ends here too, so confirming always closes the Deck panel and shows
        // Launcher.
        GetComponent<MenuControl>().Deck.SetActive(false);
        GetComponent<MenuControl>().Launcher.SetActive(true);
    }

    /// <summary>
    /// Limits BinaryFormatter to EventControl.SaveData when SaveDeck.dat is read. It matches on the
    /// full type name only, whatever assembly name the stream records, and any other name throws
    /// SerializationException.
    /// </summary>
    private sealed class SaveDataBinder : System.Runtime.Serialization.SerializationBinder
    {
        public override System.Type BindToType(string assemblyName, string typeName)
        {
            if (typeName == typeof(EventControl.SaveData).FullName)
            {
                return typeof(EventControl.SaveData);
            }
            throw new System.Runtime.Serialization.SerializationException("Unexpected type in deck save: " + typeName);
        }
    }
}
