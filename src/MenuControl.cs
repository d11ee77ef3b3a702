/*
 * Runs the main menu screen. On start it plays the menu music, opens either the main menu or the
 * launcher, and shows a random gameplay tip. Click handlers switch which panels are active and
 * hand off to sibling components on the same GameObject for settings, collection, gallery and the
 * quit prompt. Two further actions write or wipe saved progress in PlayerPrefs.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;


public class MenuControl : MonoBehaviour
{
    public UnityEngine.GameObject Setting, MainMenu, Launcher, Colection, Gallery, Deck;
    public UnityEngine.UI.Text TutorLoad;
    void Start()
    {
      GetComponent<SoundControl>().MusicStart("Menu");
      // The static LauncherStart flag opens the launcher instead of the main menu. Clearing it
      // right after means the next load shows the main menu, unless something sets the flag again.
      if(!EventControl.LauncherStart)
      {MainMenu.SetActive(true);}else{GetComponent<LauncherControl>().LauncherStart();}
      EventControl.LauncherStart = false;

      // Range(0, 8) yields 0–7, so each of the eight tips can appear.
      switch (UnityEngine.Random.Range(0, 8))
       {
         case 0:
          TutorLoad.text = "Try to always waste ACTION points.";
         break;
         case 1:
          TutorLoad.text = "Use all BOOST cards before attacking.";
         break;
                  case 2:
          TutorLoad.text = "The more ENERGY you have, the more effective the ATTACK of the card.";
         break;
                  case 3:
          TutorLoad.text = "When you run out of cards in your deck, you can restore them at the expense of HEALTH, but this is not always useful.";
         break;
                case 4:
          TutorLoad.text = "The fewer cards in the deck, the greater the chance to draw the desired card.";
         break;
                  case 5:
          TutorLoad.text = "In the level selection menu, you can change the deck.";
         break;
         case 6:
          TutorLoad.text = "If you can't win in any way, it's probably worth getting rid of extra cards from the deck.";
         break;
         case 7:
          TutorLoad.text = "If you forgot why you need this or that characteristic, just click on it.";
         break;
       }
    }

 /// <summary>
 /// Colection and Deck are not hidden here, and ColectionClick and GalleryClick hide only MainMenu.
 /// </summary>
 public void MenuClear()
    {
     MainMenu.SetActive(false);
     Setting.SetActive(false);
     Launcher.SetActive(false);
     Gallery.SetActive(false);
    }

    public void SettingClick()
    {

     GetComponent<MenuControl>().MenuClear();
     Setting.SetActive(true);
    // Passes the toggle's current state to its ToggleSwitch, so the switch graphic matches the
    // full-screen setting when the panel opens.
    GetComponent<SettingControl>().FullScreen.GetComponent<ToggleSwitch>().OnSwitch(GetComponent<SettingControl>().FullScreen.isOn);
    }
    public void ColectionClick()
    {
    GetComponent<MenuControl>().MainMenu.SetActive(false);
    GetComponent<MenuControl>().Colection.SetActive(true);
    GetComponent<ColectionContol>().ColectionCreate();

    }
    public void GalleryClick()
    {
    GetComponent<MenuControl>().MainMenu.SetActive(false);
    GetComponent<MenuControl>().Gallery.SetActive(true);
    GetComponent<GalleryControl>().GalleryCreate();
    
    }

    public void BackClick()
    {
     GetComponent<MenuControl>().MenuClear();
     MainMenu.SetActive(true);
    }

    /// <summary>
    /// Sets Progres to 3, Scene1 through Scene5 to 1, and the 44 card keys C0 through C43 to 1.
    /// Save then writes them out.
    /// </summary>
    public void MaxProgress()
     {
     PlayerPrefs.SetInt("Progres", 3);
     PlayerPrefs.SetInt("Scene1", 1);
     PlayerPrefs.SetInt("Scene2", 1);
     PlayerPrefs.SetInt("Scene3", 1);
     PlayerPrefs.SetInt("Scene4", 1);
     PlayerPrefs.SetInt("Scene5", 1);
     for(int c = 0; c < 44; c++)
      {
        PlayerPrefs.SetInt("C" + c, 1);
      }
     PlayerPrefs.Save();
     }
    public void DelitProgress()
     {
     // Removes every PlayerPrefs key, not only those that MaxProgress writes.
     PlayerPrefs.DeleteAll();
     }
     public void ExitClick()
    {
      // Mode 0 is the quit question; YesClick in MessageControl then calls Application.Quit.
      GetComponent<MessageControl>().MessageStart(0);
    }
}
