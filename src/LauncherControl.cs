/*
 * Handles the run-selection screen: choosing Story or Free mode, stepping between stages, picking
 * an opponent, and saving or resuming a story run. Its state lives in static EventControl fields.
 * The story save is a BinaryFormatter file, SaveStory.dat, in Application.persistentDataPath.
 * LauncherInicialization sets mode and stage, LauncherStart draws the screen, and UpDownControl
 * sets the stage arrows, default opponent and Start button. UpDownClick and CharacterClick change
 * the choice afterwards.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using System.Runtime.Serialization.Formatters.Binary;

public class LauncherControl : MonoBehaviour
{
    public Text TextMod;

    public GameObject Up;
    public GameObject Down;
    public GameObject Character;

    public Button B1;
    public Button B2;
    public Button B3;

    public Button ButtonStart;

    public GameObject S1;
    public GameObject S2;
    public GameObject S3;

    /// <summary>
    /// FileMode.Open throws if SaveStory.dat does not exist yet. A save with StoryModSave set opens
    /// message 1; otherwise a new story starts.
    /// </summary>
    public void StoryModClick()
    {
        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = new FileStream(Application.persistentDataPath + "/SaveStory.dat", FileMode.Open);
        EventControl.SaveStory data = bf.Deserialize(file) as EventControl.SaveStory;
        if (data.StoryModSave)
        {
            GetComponent<MessageControl>().MessageStart(1);
        }
        else LauncherInicialization(0);
        file.Close();
    }

    /// <summary>
    /// a = 0 starts a one-stage Story run, 1 a three-stage Free run, and 2 resumes the saved story.
    /// Every run starts at stage 1 with CR, JR, AR and BR cleared. Case 2 overwrites these with
    /// saved values and keeps the current LauncherStageCount.
    /// </summary>
    public void LauncherInicialization(int a)
    {
        EventControl.LauncherStage = 1;
        EventControl.CR = 0;
        EventControl.JR = 0;
        EventControl.AR = 0;
        EventControl.BR = 0;
        EventControl.Frend = "";

        switch (a)
        {
            case 0:
                EventControl.LauncherMod = "Story Mod";
                EventControl.LauncherStageCount = 1;
                GetComponent<DeckControl>().DeckInicialization();
                break;
            case 1:
                EventControl.LauncherMod = "Free Mod";
                EventControl.LauncherStageCount = 3;
                GetComponent<DeckControl>().DeckInicialization();
                break;
            case 2:
                EventControl.LauncherMod = "Story Mod";
                BinaryFormatter bf = new BinaryFormatter();
                FileStream file = new FileStream(Application.persistentDataPath + "/SaveStory.dat", FileMode.Open);
                EventControl.SaveStory data = bf.Deserialize(file) as EventControl.SaveStory;
                EventControl.YourDeck = data.StoryModDeck;
                EventControl.YourColection = data.StoryModColection;
                EventControl.LauncherStage = data.LauncherStage;
                EventControl.CR = data.CR;
                EventControl.JR = data.JR;
                EventControl.AR = data.AR;
                EventControl.BR = data.BR;
                file.Close();
                break;
        }
        LauncherStart();
    }

    public void LauncherStart()
    {
        TextMod.text = EventControl.LauncherMod;
        // Stage 1 uses the "Stage0" clip, while UpDownClick plays "Stage1". Stages outside 1 to 3
        // play nothing.
        switch (EventControl.LauncherStage)
        {
            case 1:
                Character.GetComponent<Animation>().Play("Stage0");
                break;
            case 2:
                Character.GetComponent<Animation>().Play("Stage2-1");
                break;
            case 3:
                Character.GetComponent<Animation>().Play("Stage3");
                break;
        }
        UpDownControl();
        GetComponent<MenuControl>().MenuClear();
        GetComponent<MenuControl>().Launcher.SetActive(true);

        // A nonzero JR, AR or BR switches the matching S1, S2 or S3 object to its looping anim3N
        // animation.
        if (EventControl.JR != 0)
        {
            S1.GetComponent<ListAnim>().Spine.AnimationState.SetAnimation(0, S1.GetComponent<ListAnim>().anim3N, true).TimeScale = 1;
        }
        if (EventControl.AR != 0)
        {
            S2.GetComponent<ListAnim>().Spine.AnimationState.SetAnimation(0, S2.GetComponent<ListAnim>().anim3N, true).TimeScale = 1;
        }
        if (EventControl.BR != 0)
        {
            S3.GetComponent<ListAnim>().Spine.AnimationState.SetAnimation(0, S3.GetComponent<ListAnim>().anim3N, true).TimeScale = 1;
        }
    }

    public void UpDownControl()
    {
        // Each stage sets its default opponent. Stage 2 disables Start when AR is nonzero but
        // never re-enables it.
        switch (EventControl.LauncherStage)
        {
            case 1:
                Down.SetActive(false);
                Up.SetActive(true);

                EventControl.LauncherSelect = "Claire";

                ButtonStart.interactable = true;

                break;
            case 2:
                Down.SetActive(true);
                Up.SetActive(true);

                EventControl.LauncherSelect = "Alia";
                if (EventControl.AR != 0)
                {
                    ButtonStart.interactable = false;
                }

                break;
            case 3:
                Down.SetActive(true);
                Up.SetActive(false);

                EventControl.LauncherSelect = "Eretria";

                ButtonStart.interactable = true;

                break;
        }
        // Free Mod with three stages shows only Up at stage 1, both arrows at stage 2 and only
        // Down at stage 3. Story Mod hides both arrows.
        if (EventControl.LauncherStageCount == EventControl.LauncherStage)
        {
            Up.SetActive(false);
        }
        if (EventControl.LauncherMod == "Story Mod")
        {
            Down.SetActive(false);
            Up.SetActive(false);
        }
    }

    /// <summary>
    /// x is added to the stage. Entering stage 2 plays "Stage2-" plus the stage just left, e.g.
    /// from stage 3 with x = -1 it plays "Stage2-3". Other stages play "Stage" plus their number.
    /// </summary>
    public void UpDownClick(int x)
    {
        EventControl.LauncherStage += x;
        if (EventControl.LauncherStage != 2)
        {
            Character.GetComponent<Animation>().Play("Stage" + EventControl.LauncherStage);
        }
        else
        {
            Character.GetComponent<Animation>().Play("Stage2-" + (EventControl.LauncherStage - x));
        }
        UpDownControl();
    }

    /// <summary>
    /// Re-enables all three buttons and Start, then disables the picked character's button (B1 Jyn,
    /// B2 Alia, B3 Brienne). Start is blocked when that character's JR, AR or BR is nonzero. Other
    /// names leave everything enabled.
    /// </summary>
    public void CharacterClick(string s)
    {
        B1.interactable = true;
        B2.interactable = true;
        B3.interactable = true;

        ButtonStart.interactable = true;

        EventControl.LauncherSelect = s;

        switch (s)
        {
            case "Jyn":
                B1.interactable = false;
                if (EventControl.JR != 0)
                {
                    ButtonStart.interactable = false;
                }
                break;
            case "Alia":
                B2.interactable = false;
                if (EventControl.AR != 0)
                {
                    ButtonStart.interactable = false;
                }
                break;
            case "Brienne":
                B3.interactable = false;
                if (EventControl.BR != 0)
                {
                    ButtonStart.interactable = false;
                }
                break;
        }
    }

    public void DeckClick()
    {
        GetComponent<MenuControl>().Launcher.SetActive(false);
        GetComponent<MenuControl>().Deck.SetActive(true);
        GetComponent<DeckControl>().DeckCreate();
    }

    /// <summary>
    /// Only Story Mod writes a save. It sets StoryModSave, so the next StoryModClick shows message
    /// 1, and stores the deck, collection, stage, CR, JR, AR and BR. Free Mod leaves the file as it
    /// is.
    /// </summary>
    public void LeaveClick()
    {
        if(EventControl.LauncherMod == "Story Mod")
        {
            EventControl.SaveStory data = new EventControl.SaveStory();
            BinaryFormatter bf = new BinaryFormatter();
            FileStream file = File.Create(Application.persistentDataPath + "/SaveStory.dat");
            data.StoryModSave = true;
            data.StoryModDeck = EventControl.YourDeck;
            data.StoryModColection = EventControl.YourColection;
            data.LauncherStage = EventControl.LauncherStage;
            data.CR = EventControl.CR;
            data.JR = EventControl.JR;
            data.AR = EventControl.AR;
            data.BR = EventControl.BR;
            bf.Serialize(file, data);
            file.Close();
        }
    }

    /// <summary>
    /// Stops the menu music and hands off to FrontControl.MegaStart(0).
    /// </summary>
    public void StartClick()
    {
        GetComponent<SoundControl>().MusicStop("Menu");
        GetComponent<FrontControl>().MegaStart(0);
    }
}
