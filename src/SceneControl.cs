/*
 * Shows the ending scene for LauncherSelect and records it. Start plays the Scene music, writes a
 * PlayerPrefs flag, sets a Steam achievement when SteamManager is initialized and parents the
 * matching S prefab under BG. ExitClick stops the music and hands off to FrontControl.
 */
using UnityEngine;
using UnityEngine.UI;

public class SceneControl : MonoBehaviour
{
    public GameObject BG;
    public GameObject Scene;

    void Start()
    {
        GetComponent<SoundControl>().MusicStart("Scene");
        // The flag numbers are Claire 1, Alia 2, Jyn 3, Brienne 4, and 5 for both Eretria and Win,
        // which share the Eretria scene and achievement. The flag is always written, while an
        // achievement needs Steam.
        switch (EventControl.LauncherSelect)
        {
            case "Claire":
                PlayerPrefs.SetInt("Scene1", 1);
                if (SteamManager.Initialized)
                {
                    Steamworks.SteamUserStats.SetAchievement("Fin" + EventControl.LauncherSelect);
                }
                Scene = Instantiate(Resources.Load<GameObject>("S" + EventControl.LauncherSelect));
                break;
            case "Alia":
                PlayerPrefs.SetInt("Scene2", 1);
                if (SteamManager.Initialized)
                {
                    Steamworks.SteamUserStats.SetAchievement("Fin" + EventControl.LauncherSelect);
                }
                Scene = Instantiate(Resources.Load<GameObject>("S" + EventControl.LauncherSelect));
                break;
            case "Brienne":
                PlayerPrefs.SetInt("Scene4", 1);
                if (SteamManager.Initialized)
                {
                    Steamworks.SteamUserStats.SetAchievement("Fin" + EventControl.LauncherSelect);
                }
                Scene = Instantiate(Resources.Load<GameObject>("S" + EventControl.LauncherSelect));
                break;
            case "Jyn":
                PlayerPrefs.SetInt("Scene3", 1);
                if (SteamManager.Initialized)
                {
                    Steamworks.SteamUserStats.SetAchievement("Fin" + EventControl.LauncherSelect);
                }
                Scene = Instantiate(Resources.Load<GameObject>("S" + EventControl.LauncherSelect));
                break;
            case "Eretria":
            case "Win":
                PlayerPrefs.SetInt("Scene5", 1);
                if (SteamManager.Initialized)
                {
                    Steamworks.SteamUserStats.SetAchievement("FinEretria");
                }
                Scene = Instantiate(Resources.Load<GameObject>("SEretria"));
                break;
        }
        Scene.transform.SetParent(BG.transform, false);
        // Because PlayerPrefs persist, the flags can be collected over several runs, and FullScene
        // is set once all five equal 1.
        if (PlayerPrefs.GetInt("Scene1") == 1 && PlayerPrefs.GetInt("Scene2") == 1 && PlayerPrefs.GetInt("Scene3") == 1 &&
            PlayerPrefs.GetInt("Scene4") == 1 &&PlayerPrefs.GetInt("Scene5") == 1)
        {
            if (SteamManager.Initialized)
            {
                Steamworks.SteamUserStats.SetAchievement("FullScene");
            }
        }   
        
    }

    public void ExitClick()
    {
        GetComponent<SoundControl>().MusicStop("Scene");
        Debug.Log(EventControl.LauncherSelect);
        // Win, set by NovelControl when no friend was picked, leads to MegaStart(6), and every
        // other value leads to MegaStart(1).
        if (EventControl.LauncherSelect == "Win")
        {
            GetComponent<FrontControl>().MegaStart(6);
        }
        else
        {
            GetComponent<FrontControl>().MegaStart(1);
        }
        
    }
}
