/*
 * Enables the five gallery buttons and turns their images white based on PlayerPrefs flags, and
 * opens a chosen scene through FrontControl.
 */
using UnityEngine;
using UnityEngine.UI;

public class GalleryControl : MonoBehaviour
{
    public Button s1, s2, s3, s4, s5;

    public Image l1, l2, l3, l4,l5;

    public void GalleryCreate()
    {
        // All five keys are set to 1 just before they are read, so every button and image below
        // ends up enabled and white.
        PlayerPrefs.SetInt("Scene1", 1);
        PlayerPrefs.SetInt("Scene2", 1);
        PlayerPrefs.SetInt("Scene3", 1);
        PlayerPrefs.SetInt("Scene4", 1);
        PlayerPrefs.SetInt("Scene5", 1);
        if (PlayerPrefs.GetInt("Scene1") == 1)
        {
            s1.interactable = true;
            l1.color = new Color(1, 1, 1);
        }
        if (PlayerPrefs.GetInt("Scene2") == 1)
        {
            s2.interactable = true;
            l2.color = new Color(1, 1, 1);
        }
        if (PlayerPrefs.GetInt("Scene3") == 1)
        {
            s3.interactable = true;
            l3.color = new Color(1, 1, 1);
        }
        if (PlayerPrefs.GetInt("Scene4") == 1)
        {
            s4.interactable = true;
            l4.color = new Color(1, 1, 1);
        }
        if (PlayerPrefs.GetInt("Scene5") == 1)
        {
            s5.interactable = true;
            l5.color = new Color(1, 1, 1);
        }
    }

    public void SceneClick(string x)
    {
        // Stops the "Menu" music, stores the choice in LauncherSelect, then loads build scene 3
        // through MegaStart(3).
        GetComponent<SoundControl>().MusicStop("Menu");
        EventControl.LauncherSelect = x;
        GetComponent<FrontControl>().MegaStart(3);
    }
}
