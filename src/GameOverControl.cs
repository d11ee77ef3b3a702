/*
 * Runs once when the end-of-run screen opens. It finds which collection cards are not part of the
 * default deck, shows them as cards with a count message, and records progress. That leftover list
 * (bufC) drives the display, the per-card PlayerPrefs counters and the full-collection achievement
 * check. The story save file is overwritten with a freshly constructed SaveStory that has none of
 * its fields set here.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Steamworks;

public class GameOverControl : MonoBehaviour
{
    public List<string> bufD; 
    public List<string> bufC;

    public List<GameObject> CardsC;
    public Transform Content;

    public Text Message;

    public GameObject Lis;

    void Start()
    {
        GetComponent<SoundControl>().MusicStart("Win");
        if (EventControl.LauncherSelect != "Win")
        Lis.GetComponent<ListAnim>().Spine.AnimationState.SetAnimation(0, Lis.GetComponent<ListAnim>().anim2S, true).TimeScale = 1;
        bufD = EventControl.DefultDeck.Split(' ').ToList();
        bufC = EventControl.YourColection.Split(' ').ToList();
        // Each default-deck id removes only one matching collection entry, e.g. deck "0 0 1" and
        // collection "0 0 0 1 5" leave "0 5".
        for (var i = 0; i < bufD.Count(); i++)
        {
            for (var j = 0; j < bufC.Count(); j++)
            {
                if (bufC[j] == bufD[i])
                {
                    bufC.RemoveAt(j);
                    break;
                }
            }
        }

        for (var i = 0; i < bufC.Count(); i++)
        {
            CardsC.Add(Instantiate(Resources.Load<GameObject>("Card")));
            // CardsC[i] addresses the card just added only while CardsC starts empty.
            CardsC[i].transform.SetParent(Content, false);
            CardsC[i].GetComponent<CardControl>().Inicialization(bufC[i]);
            CardsC[i].GetComponent<CardControl>().DeckColection = 2;
        }

        if (CardsC.Count == 0)
        {
            Message.text = "You don't have new cards";
        }
        else
        {
            Message.text = "You get " + CardsC.Count + " new cards";
        }

        EventControl.SaveStory data = new EventControl.SaveStory();
        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = File.Create(Application.persistentDataPath + "/SaveStory.dat");
        bf.Serialize(file, data);
        file.Close();

        for (var i = 0; i < bufC.Count(); i++)
        {
            // Duplicates count separately: two leftover "5" entries raise the C5 counter by 2.
            PlayerPrefs.SetInt("C" + bufC[i], PlayerPrefs.GetInt("C" + bufC[i]) + 1);
        }
        if (PlayerPrefs.GetInt("Progres") < EventControl.LauncherStage)
        {
            PlayerPrefs.SetInt("Progres", EventControl.LauncherStage);
        }
        PlayerPrefs.Save();

        var achievement = 0;
        // Counts ids 0 to 43 owned at least once; the Steam achievement needs all 44 and an
        // initialized Steam client.
        for (var i = 0; i < 44; i++)
        {
            if (PlayerPrefs.GetInt("C" + i.ToString()) > 0)
            {
                achievement++;
            }
        }
        if (achievement == 44 && SteamManager.Initialized)
        {
            SteamUserStats.SetAchievement("FullCards");
        }
    }
}
