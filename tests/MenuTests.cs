/*
 * Drives the main menu through the Play helpers, which boot the game in a fresh temporary data
 * folder and feed it text commands such as click, set, drag and wait. Each test starts with Boot,
 * so PlayerPrefs, the printed log and EventControl's static fields begin cleared. Results are read
 * back through components on the EventSystem object, PlayerPrefs keys and the save files under
 * Application.persistentDataPath. Most tests end with NoErrors, which fails if the engine logged
 * any error during the run.
 */
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>
/// These tests share static state such as PlayerPrefs and EventControl fields, which is why Play
/// turns off parallel test runs and every test calls Boot first.
/// </summary>
public class MenuTests
{
    [Fact]
    public void FirstStartWritesDefaultsAndALaterStartReadsThemBack()
    {
        Boot();
        // The folder is kept so that the second Boot reopens this same data folder instead of a
        // new random one, which makes it a later start of the same install.
        var folder = Engine.DataPath;
        // Two seconds of simulated time let the start-up code finish writing its defaults before
        // anything is read.
        Run("wait 2");
        Assert.Equal("Menu", Get<SoundControl>().ASM.clip.name);
        Assert.Contains("music Menu", Printed);
        Assert.NotEqual("", At<Text>("TutorLoad").text);
        Assert.Equal(0, PlayerPrefs.GetInt("Progres"));
        // The C-prefixed keys are per-card values keyed by card index; the collection test below
        // relies on the same defaults.
        Assert.Equal(2, PlayerPrefs.GetInt("C13"));
        Assert.Equal(1, PlayerPrefs.GetInt("C42"));
        Assert.Equal(0, PlayerPrefs.GetInt("C4"));
        Assert.Equal(6, PlayerPrefs.GetInt("Resolution"));
        // The first start creates both save files.
        Assert.True(System.IO.File.Exists(File("SaveDeck.dat")) && System.IO.File.Exists(File("SaveStory.dat")));

        PlayerPrefs.SetInt("Music", 70);
        PlayerPrefs.SetInt("FullScreen", 0);
        // Save flushes the changed values to the prefs file, since Boot makes the next start read
        // PlayerPrefs back from disk.
        PlayerPrefs.Save();
        // With the deck file removed, the assertion below expects it to stay missing, so the later
        // start does not write defaults again.
        System.IO.File.Delete(File("SaveDeck.dat"));
        Boot(folder);
        Assert.Equal(70, Get<SettingControl>().Music.value);
        // A stored Music of 70 becomes a music source volume of 0.7, the integer divided by 100,
        // compared to three decimal places.
        Assert.Equal(0.7f, Get<SoundControl>().ASM.volume, 3);
        Assert.False(Get<SettingControl>().FullScreen.isOn);
        Assert.False(System.IO.File.Exists(File("SaveDeck.dat")));
        NoErrors();
    }

    [Fact]
    public void SettingsStoreVolumesResolutionAndFullScreen()
    {
        Boot();
        Run("click Settings");
        // The fullscreen toggle label starts as ON.
        Assert.Equal("ON", At<Text>("OnOff").text);
        // Commands run in order: two volume sliders, resolution index 2, then one click that turns
        // fullscreen off.
        Run("set Music 80", "set Effect 20", "set Resolution 2", "click FullScreen");
        Assert.Equal(80, PlayerPrefs.GetInt("Music"));
        Assert.Equal(0.8f, Get<SoundControl>().ASM.volume, 3);
        // Music 80 gives 0.8 on ASM and Effect 20 gives 0.2 on ASE, so the two sources follow
        // separate sliders.
        Assert.Equal(0.2f, Get<SoundControl>().ASE.volume, 3);
        Assert.Equal(2, PlayerPrefs.GetInt("Resolution"));
        Assert.Equal(0, PlayerPrefs.GetInt("FullScreen"));
        Assert.Equal("OFF", At<Text>("OnOff").text);
        // The latest printed screen line pairs resolution index 2 with 1280x720 and the windowed
        // state from the toggle.
        Assert.Equal("screen 1280x720 windowed", Printed.Last(l => l.StartsWith("screen")));
        Run("set Music 150");
        // A value above the slider's range is stored as 100, not as given.
        Assert.Equal(100, PlayerPrefs.GetInt("Music"));
        Run("click Setting/Back");
        Assert.True(Get<MenuControl>().MainMenu.activeSelf);
        Assert.False(Get<MenuControl>().Setting.activeSelf);
        NoErrors();
    }

    [Fact]
    public void CollectionShowsOwnedCountsAndLocksAndBackClearsIt()
    {
        Boot();
        Run("click Collection");
        // The Content transform is kept across the Back click so the same object can be checked
        // once its children are gone.
        var content = Get<ColectionContol>().Content;
        Assert.Equal(44, content.childCount);
        // Child 0 shows a count of 2, child 4 shows its Close overlay and child 42 does not,
        // matching the start defaults C4 = 0 and C42 = 1.
        Assert.Equal("2", content.GetChild(0).GetComponent<CardControl>().Count.text);
        Assert.True(content.GetChild(4).GetComponent<CardControl>().Close.activeSelf);
        Assert.False(content.GetChild(42).GetComponent<CardControl>().Close.activeSelf);
        Run("click Colection/Back");
        // Leaving the collection empties the container.
        Assert.Equal(0, content.childCount);
        Assert.True(Get<MenuControl>().MainMenu.activeSelf);

        Run("click AllCards");
        Assert.Equal(44, content.childCount);
        // AllCards fills the same container with all 44 cards and none is shown as locked,
        // whatever the stored per-card values are.
        Assert.DoesNotContain(Enumerable.Range(0, 44), i => content.GetChild(i).GetComponent<CardControl>().Close.activeSelf);
        NoErrors();
    }

    [Fact]
    public void GalleryOpensAnEndingInSceneThree()
    {
        Boot();
        Run("click MainMenu/Gallery");
        Assert.True(At<Button>("s4").interactable);
        // On a fresh start the fourth gallery entry is already enabled and its l4 image has a full
        // red channel.
        Assert.Equal(1f, At<Image>("l4").color.r);
        // The 1.1 second wait covers the delay before the scene change, so SceneName is read after
        // it.
        Run("click s4", "wait 1.1");
        Assert.Equal("Scene", Engine.SceneName);
        Assert.Equal("Brienne", EventControl.LauncherSelect);
        // The ending scene for the selected name spawns that name's S-prefixed prefab clone.
        Assert.NotNull(GameObject.Find("SBrienne(Clone)"));
        NoErrors();
    }

    [Fact]
    public void MaxProgressUnlocksAllAndDeleteProgressWipesEveryKey()
    {
        Boot();
        Run("click MaxProgress");
        Assert.Equal(3, PlayerPrefs.GetInt("Progres"));
        // MaxProgress sets Progres to 3, every key C0 to C43 to 1 and the Scene5 flag.
        Assert.All(Enumerable.Range(0, 44), i => Assert.Equal(1, PlayerPrefs.GetInt("C" + i)));
        Assert.Equal(1, PlayerPrefs.GetInt("Scene5"));
        Run("click DeleteProgress");
        Assert.False(PlayerPrefs.HasKey("Progres"));
        // DeleteProgress removes settings such as Music too, not only progress keys.
        Assert.False(PlayerPrefs.HasKey("Music"));
        Run("click Free", "click Launcher/Deck");
        Assert.Equal(15, Get<DeckControl>().CardsD.Count);
        // After the wipe, the Free mode deck editor holds the 15-card deck and the collection list
        // beside it is empty.
        Assert.Empty(Get<DeckControl>().CardsC);
        NoErrors();
    }

    [Fact]
    public void ExitAsksFirstAndQuitsOnlyOnYes()
    {
        Boot();
        Run("click Exit");
        // Exit first opens a confirmation message instead of quitting.
        Assert.Equal("Quit the game?", At<Text>("Title").text);
        Run("click No");
        Assert.False(Engine.QuitRequested);
        // No closes the message and leaves QuitRequested false.
        Assert.False(Get<MessageControl>().Message.activeSelf);
        Run("click Exit", "click Yes");
        Assert.True(Engine.QuitRequested);
        // Yes both sets QuitRequested and prints "quit".
        Assert.Contains("quit", Printed);
    }

    [Fact]
    public void StoryModeStartsAtClaireOrAsksToResumeASavedStory()
    {
        Boot();
        Run("click Story");
        Assert.Equal("Story Mod", At<Text>("TextMod").text);
        Assert.Equal("Claire", EventControl.LauncherSelect);
        Assert.Equal(EventControl.DefultDeck, EventControl.YourDeck);
        // Story mode fixes the opponent to Claire, the deck to DefultDeck and hides the Up arrow,
        // so the stage cannot be chosen freely.
        Assert.False(Player.Find("Launcher/Up").activeSelf);

        EventControl.LauncherStage = 2;
        EventControl.AR = 1;
        // Setting the statics by hand stands for earlier story progress: stage 2, AR at 1 and an
        // extra card 7 at the end of the deck.
        EventControl.YourDeck += " 7";
        // Leave saves the story, so the next Story click finds an unfinished game and asks about
        // it.
        Run("click Leave", "click Story");
        Assert.Equal("There is an unfinished game. Click «Yes» to continue or «No» to start over.", At<Text>("Title").text);
        Run("click Yes");
        Assert.Equal(2, EventControl.LauncherStage);
        Assert.Equal("Alia", EventControl.LauncherSelect);
        Assert.EndsWith(" 7", EventControl.YourDeck);
        // Yes restores stage 2, Alia, and the deck with the extra card, and keeps ButtonStart
        // disabled.
        Assert.False(At<Button>("ButtonStart").interactable);

        Run("click Leave", "click Story", "click No");
        Assert.Equal(1, EventControl.LauncherStage);
        // No starts over at stage 1 with the default deck.
        Assert.Equal(EventControl.DefultDeck, EventControl.YourDeck);
        NoErrors();
    }

    [Fact]
    public void FreeModeMovesThroughStagesAndPicksTheMiddleOpponent()
    {
        Boot();
        Run("click Free");
        Assert.Equal("Free Mod", At<Text>("TextMod").text);
        Assert.Equal("Claire", EventControl.LauncherSelect);
        // Free mode starts from these 15 card IDs.
        Assert.Equal("0 0 1 1 2 2 3 3 13 13 17 23 24 31 42", EventControl.YourDeck);
        // At stage 1 there is no lower stage, so Down is hidden.
        Assert.False(Player.Find("Launcher/Down").activeSelf);
        Run("click Up");
        Assert.Equal("Alia", EventControl.LauncherSelect);
        Run("click B1");
        // On the next stage Alia is selected first; B1 switches to Jyn and is disabled while Jyn
        // is the choice.
        Assert.Equal("Jyn", EventControl.LauncherSelect);
        Assert.False(At<Button>("B1").interactable);
        Run("click Up");
        Assert.Equal("Eretria", EventControl.LauncherSelect);
        // Eretria sits on the top stage, so Up is hidden there.
        Assert.False(Player.Find("Launcher/Up").activeSelf);
        Run("click Down", "click Down");
        Assert.Equal(1, EventControl.LauncherStage);
        // Two Down clicks go back to stage 1 and play that stage's animation.
        Assert.Equal("Stage1", Get<LauncherControl>().Character.GetComponent<Animation>().Playing);
        NoErrors();
    }

    [Fact]
    public void DeckEditorMovesCardsAndSavesTheDeckTheNextFreeStartReads()
    {
        Boot();
        // MaxProgress comes first so the collection has cards left to drag into the deck.
        Run("click MaxProgress", "click Free", "click Launcher/Deck");
        var deck = Get<DeckControl>();
        Assert.Equal(15, deck.CardsD.Count);
        var free = deck.CardsC.Count;
        Run("drag Deck/Content/0 ZoneDeck");
        Assert.Equal(16, deck.CardsD.Count);
        Assert.Equal(free - 1, deck.CardsC.Count);
        Assert.True(deck.Save.interactable);
        // Two drags to the collection zone take 16 down to 14; the drop on no zone leaves the
        // count unchanged. At 14 cards Save is disabled, and adding one back to 15 enables it
        // again.
        Run("drag Deck/Deck/0 ZoneColection", "drag Deck/Deck/0 ZoneColection", "drag Deck/Deck/0 none");
        Assert.Equal(14, deck.CardsD.Count);
        Assert.False(deck.Save.interactable);
        Run("drag Deck/Content/0 ZoneDeck");
        Assert.True(deck.Save.interactable);
        Run("click Save");
        Assert.True(Get<MenuControl>().Launcher.activeSelf);
        var saved = EventControl.YourDeck;
        Assert.NotEqual(EventControl.DefultDeck, saved);
        Run("click Leave", "click Free");
        // Saving stores the edited deck, and a later Free start reads that deck instead of the
        // default.
        Assert.Equal(saved, EventControl.YourDeck);

        Run("click Launcher/Deck", "click Deck/Back");
        Assert.Equal("Exit without deck changes?", At<Text>("Title").text);
        Run("click Yes");
        // Confirming the exit throws away the editor's deck list and returns to the launcher.
        Assert.Empty(deck.CardsD);
        Assert.True(Get<MenuControl>().Launcher.activeSelf);
        NoErrors();
    }

    [Fact]
    public void DeckSaveIsReadBackAndAForeignTypeIsRefused()
    {
        Boot();
        Run("click MaxProgress", "click Free", "click Launcher/Deck", "drag Deck/Content/0 ZoneDeck", "click Save");
        var saved = EventControl.YourDeck;
        // One card added to the 15 starting ones gives 16 IDs separated by spaces.
        Assert.Equal(16, saved.Split(' ').Length);
        EventControl.YourDeck = "";
        Get<DeckControl>().DeckInicialization();
        // With YourDeck cleared, DeckInicialization fills it again from SaveDeck.dat.
        Assert.Equal(saved, EventControl.YourDeck);

        using (var file = System.IO.File.Create(File("SaveDeck.dat")))
            new BinaryFormatter().Serialize(file, new EventControl.SaveStory());
        Assert.Throws<SerializationException>(() => Get<DeckControl>().DeckInicialization());
    }

    [Fact]
    public void LeavingSavesTheStoryAndGivingItUpEndsInSceneTwo()
    {
        Boot();
        Run("click Story", "click Leave");
        using (var file = new FileStream(File("SaveStory.dat"), FileMode.Open))
            Assert.True(((EventControl.SaveStory)new BinaryFormatter().Deserialize(file)).StoryModSave);
        Assert.True(Get<MenuControl>().MainMenu.activeSelf);
        // Yes continues the saved story, and Finish asks before giving it up.
        Run("click Story", "click Yes", "click Finish");
        Assert.Equal("Current story mode progress will be lost. Proceed?", At<Text>("Title").text);
        Run("click Yes", "wait 1.1");
        // Confirming drops the story and, after the scene delay, loads GameOver.
        Assert.Equal("GameOver", Engine.SceneName);
        NoErrors();
    }
}
