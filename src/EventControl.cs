/*
 * Holds static state shared across scenes: the deck and collection as card ids separated by
 * spaces, with repeats for copies, plus launcher mode, stage and selection values. It also defines
 * the serializable classes used for deck and story saves.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class EventControl : MonoBehaviour
{
    public static EventControl Inst = new EventControl();

    public static UnityEvent EventEndTurn = new UnityEvent();

    /// <summary>
    /// Starting deck of 15 ids, repeated as the default of SaveData.SaveDeck, so a fresh save holds
    /// the same deck.
    /// </summary>
    public static string DefultDeck = "0 0 1 1 2 2 3 3 13 13 17 23 24 31 42";

    public static string YourDeck;
    public static string YourColection;

    [System.Serializable]
    public class SaveData
    {
        public string SaveDeck = "0 0 1 1 2 2 3 3 13 13 17 23 24 31 42";
    }

    public static string LauncherMod;

    public static int LauncherStage;
    public static int LauncherStageCount;

    public static string LauncherSelect;

    public static bool LauncherStart;

    [System.Serializable]
    public class SaveStory
    {
        public bool StoryModSave=false;
        public int CR;
        public int JR;
        public int AR;
        public int BR;
        public string StoryModDeck="" ;
        public string StoryModColection="";
        public int LauncherStage = 1;
    }

    public static int CR;
    public static int JR;
    public static int AR;
    public static int BR;

    public static string Frend;
}
