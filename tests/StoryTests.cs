/*
 * Plays story mode through Play's boot and commands: Stage enters the Game scene against a chosen
 * opponent, and Advance clicks through dialogue lines. Tests follow a stage from its script lines
 * through the duel, the player's reply and the new cards, back into the launcher, then on to the
 * ending scene and GameOver. One test reads the script text assets directly to check their line
 * format. Spine reads the name of the current Spine animation on a sprite's ListAnim, or null when
 * none plays.
 */
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text.RegularExpressions;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class StoryTests
{
    /// <summary>Story mode against the opponent, into the Game scene.</summary>
    static NovelControl Stage(string opponent)
    {
        Boot();
        Run("click Story");
        EventControl.LauncherSelect = opponent;
        // The 1.1 second wait covers the scene change before NovelControl is read.
        Run("click ButtonStart", "wait 1.1");
        return Get<NovelControl>();
    }

    /// <summary>Clicks through the dialogue until the script stops at a command.</summary>
    static void Advance(int clicks)
    {
        // Each click is followed by 0.4 seconds so the next line has appeared before the next
        // click.
        for (int i = 0; i < clicks; i++)
            Run("click BGButton", "wait 0.4");
    }

    static string Spine(GameObject sprite) => sprite.GetComponent<ListAnim>().Spine.AnimationState.Current?.Animation.name;

    [Fact]
    public void StoryStagePlaysTheOpponentsScriptLineByLineUpToTheDuel()
    {
        var novel = Stage("Alia");
        // This wait lets the opponent sprite fade in to full alpha and the first line show.
        Run("wait 1.6");
        Assert.Equal(1f, novel.Sprite3.GetComponent<ListAnim>().Spine.color.a);
        Assert.Equal("Blade! I was hoping you would come by.", novel.DT3.text);
        Assert.Equal("Dialog", novel.D3.Playing);
        Assert.True(novel.BGButton.interactable);
        Run("click BGButton", "wait 0.4");
        Assert.Equal("I heard you play a mean hand of cards.", novel.DT1.text);
        // Once the player's line is shown, the opponent's dialog box animation stops.
        Assert.Null(novel.D3.Playing);
        Run("click BGButton", "wait 0.4");
        Assert.Equal("1S", Spine(novel.Sprite3));
        Run("click Re", "wait 1.5");
        Assert.True(Get<GameControl>().Game.activeSelf);
        // After Re the duel panel is shown, the toggle is off again and the stage music plays.
        Assert.False(novel.Re.isOn);
        Assert.Equal("A2", Get<SoundControl>().ASM.clip.name);
        NoErrors();
    }

    [Fact]
    public void ClaireTutorialKeepsTheFirstCardsAndGivesHints()
    {
        var novel = Stage("Claire");
        Run("click Re", "wait 8");
        var game = Get<GameControl>();
        Assert.Equal("0 0 1 1 2", string.Join(" ", game.HandPlayer.Select(c => c.GetComponent<CardControl>().ID)));
        // The tutorial keeps a fixed opening hand and the next card to draw, so the hints match
        // what is held.
        Assert.Equal(2, game.DeckPlayer[0].GetComponent<CardControl>().ID);
        Assert.StartsWith("You have already drawn 5 cards", novel.DT3.text);
        Assert.Equal("TLeft", game.TutorAnim.GetComponent<Animation>().Playing);
        Run("drag Hand/0 PlayerZone");
        // Each play in the tutorial changes the hint shown in DT3.
        Assert.StartsWith("Because of effect of the card", novel.DT3.text);
        Run("drag Hand/0 OpponentZone", "wait 0.3");
        Assert.StartsWith("You reduced my HEAL POINTS", novel.DT3.text);
        NoErrors();
    }

    [Fact]
    public void WinningAStoryDuelGoesOnWithTheScriptAndTheAnswerGivesNewCards()
    {
        var novel = Stage("Jyn");
        Run("click Re", "wait 8", "click Boom", "wait 3.6");
        var game = Get<GameControl>();
        Assert.True(game.Novel.activeSelf && !game.Game.activeSelf);
        // Boom ends the duel in the player's favour and returns to the novel panel.
        Assert.Equal('3', novel.S3D);
        Run("wait 1.4");
        Assert.Equal("You play better than I expected.", novel.DT3.text);
        // Three clicks bring the script to the reply choice.
        Advance(3);
        Assert.True(novel.Replic.activeSelf);
        Assert.Equal("I'm sorry. I'll make Eretria change her mind.", novel.Rep1.text);
        var deck = EventControl.YourDeck.Split(' ').Length;
        Run("click Rep1", "wait 7");
        Assert.Equal(1, EventControl.JR);
        // Choosing Rep1 sets JR to 1 and adds two cards to YourDeck, one shown under each NewCard
        // holder.
        Assert.Equal(deck + 2, EventControl.YourDeck.Split(' ').Length);
        Assert.Equal((1, 1), (novel.NewCard1.childCount, novel.NewCard2.childCount));
        Assert.Equal("NewCard", Get<IIControl>().Table.GetComponent<Animation>().Playing);

        Run("click Table/Next", "wait 1.1", "wait 0.1");
        Assert.True(Get<MenuControl>().Launcher.activeSelf);
        Assert.Equal("3N", Spine(Get<LauncherControl>().S1));
        // The two new cards stay in the deck after the return to the launcher.
        Assert.Equal(deck + 2, EventControl.YourDeck.Split(' ').Length);
        NoErrors();
    }

    [Theory]
    [InlineData(1)]
    [InlineData(0)]
    public void EretriasFinaleReachesTheEndingWithOrWithoutAnAlly(int claireAnswer)
    {
        Boot();
        Run("click Story");
        EventControl.LauncherSelect = "Eretria";
        // CR is set before the start so the finale follows the chosen answer, with 1 and 0 as the
        // two cases.
        EventControl.CR = claireAnswer;
        Run("click ButtonStart", "wait 1.1", "click Re", "wait 25");
        var game = Get<GameControl>();
        Assert.True(game.Game.activeSelf);
        Assert.Equal("BG/F5/1", Get<NovelControl>().F1.sprite.name);
        if (claireAnswer == 1)
        {
            Assert.Equal("Claire", EventControl.Frend);
            // With Claire as ally, hand and deck together hold 25 cards and her sprite is fully
            // visible.
            Assert.Equal(25, game.HandPlayer.Count + game.DeckPlayer.Count);
            Assert.Equal(1f, Get<NovelControl>().Sprite2.GetComponent<ListAnim>().Spine.color.a);
        }
        Run("click Boom", "wait 4.7", "click Re", "wait 10");
        if (claireAnswer == 1)
        {
            // With an ally, winning leads to another dialogue where LauncherSelect is Win and
            // Claire takes Sprite3, which needs one more Re before the ending.
            Assert.Equal("Win", EventControl.LauncherSelect);
            Assert.Equal("Claire(Clone)", Get<NovelControl>().Sprite3.name);
            Run("click Re", "wait 10");
        }
        Assert.Equal("Scene", Engine.SceneName);
        Assert.Equal("Win", EventControl.LauncherSelect);
        Assert.NotNull(GameObject.Find("SEretria(Clone)"));
        Assert.Equal(1, PlayerPrefs.GetInt("Scene5"));
        // Both paths reach the Eretria ending scene, set Scene5 and grant FinEretria.
        Assert.Contains("FinEretria", Steamworks.SteamUserStats.Achievements);
        Run("click Exit", "wait 1.1");
        Assert.Equal("GameOver", Engine.SceneName);
        NoErrors();
    }

    [Fact]
    public void EveryScriptHoldsOnlyCommandsAndSpokenLinesAndEndsEachPath()
    {
        // A spoken line is one of 1 to 3, a digit, one of N, S or R, then ": " and text; all other
        // lines must be one of the listed commands.
        var spoken = new Regex("^[123][0-9][NSR]: .+$");
        foreach (var name in new[] { "Claire", "Alia", "Brienne", "Jyn", "Eretria" })
        {
            var lines = Resources.Load<TextAsset>("Text/Con" + name).text.TrimEnd('\n').Split('\n');
            Assert.All(lines, l => Assert.True(spoken.IsMatch(l) || new[] { "@3", "@2", "@@", "*", "!", "%", "#", "$" }.Contains(l), l));
            Assert.Equal("@3", lines[0]);
            if (name != "Eretria")
            {
                Assert.Equal("!", lines[^1]);
                Assert.Single(lines, "*");
                continue;
            }
            // Eretria's script has "%" at index 41, and "@@" must come before it.
            Assert.Equal(41, System.Array.IndexOf(lines, "%"));
            Assert.InRange(System.Array.IndexOf(lines, "@@"), 1, 40);
            // Four branches run between these indices, end exclusive, so the first one covers
            // indices 42 to 53.
            int[] starts = { 42, 54, 67, 82, 99 };
            for (int b = 0; b < 4; b++)
            {
                var branch = lines[starts[b]..starts[b + 1]];
                Assert.Equal("@2", branch[0]);
                Assert.Equal("#", branch[^1]);
                Assert.Single(branch, "*");
                Assert.Contains(branch, l => l.StartsWith("2"));
            }
            // Lines from index 99 on form the path without an ally: it opens with "*", ends with
            // "$" and has no line starting with 2.
            var alone = lines[99..];
            Assert.Equal("*", alone[0]);
            Assert.Equal("$", alone[^1]);
            Assert.DoesNotContain(alone, l => l.StartsWith("2"));
        }
        foreach (var ally in new[] { "Claire", "Alia", "Brienne", "Jyn" })
        {
            var lines = Resources.Load<TextAsset>("Text/Fin" + ally).text.TrimEnd('\n').Split('\n');
            Assert.Equal("$", lines[^1]);
            // Each ally's finale ends with "$" and all its earlier lines are spoken lines starting
            // with 1 or 3.
            Assert.All(lines[..^1], l => Assert.Matches("^[13][0-9][NSR]: .+$", l));
        }
    }

    [Fact]
    public void GameOverCountsNewCardsResetsTheStoryAndKeepsProgress()
    {
        Boot();
        Run("click MaxProgress", "click Story");
        // Three copies are added to the collection during the story, two of card 5 and one of card
        // 30.
        EventControl.YourColection += " 5 5 30";
        EventControl.LauncherStage = 2;
        Run("click Leave", "click Story", "click Yes", "click Finish", "click Yes", "wait 1.1", "wait 0.1");
        Assert.Equal("GameOver", Engine.SceneName);
        Assert.Equal("You get 3 new cards", At<Text>("Message").text);
        Assert.Equal(3, Get<GameOverControl>().Content.childCount);
        // C5 was 1 after MaxProgress and gains the two new copies, giving 3.
        Assert.Equal(3, PlayerPrefs.GetInt("C5"));
        Assert.Equal(3, PlayerPrefs.GetInt("Progres"));
        Assert.Contains("FullCards", Steamworks.SteamUserStats.Achievements);
        Assert.Equal("2S", Spine(GameObject.Find("Lis")));
        using (var file = new FileStream(File("SaveStory.dat"), FileMode.Open))
            Assert.False(((EventControl.SaveStory)new BinaryFormatter().Deserialize(file)).StoryModSave);
        Run("click Menu", "wait 1.1");
        Assert.Equal("Menu", Engine.SceneName);
        NoErrors();
    }

    [Fact]
    public void EndingSetsItsFlagAndAchievementsAndItsArtAnimates()
    {
        Boot();
        foreach (var (name, flag) in new[] { ("Claire", "Scene1"), ("Alia", "Scene2"), ("Brienne", "Scene4"), ("Win", "Scene5"), ("Jyn", "Scene3") })
        {
            Assert.DoesNotContain("FullScene", Steamworks.SteamUserStats.Achievements);
            EventControl.LauncherSelect = name;
            Engine.LoadScene(3);
            Run("wait 0.1");
            // Loading scene 3 directly with each name set sets that ending's flag.
            Assert.Equal(1, PlayerPrefs.GetInt(flag));
        }
        // Each ending adds its own achievement in order, and FullScene comes only after all five.
        Assert.Equal(new[] { "FinClaire", "FinAlia", "FinBrienne", "FinEretria", "FinJyn", "FullScene" }, Steamworks.SteamUserStats.Achievements);
        Assert.Equal("BG", GameObject.Find("SJyn(Clone)").transform.parent.name);
        Run("click SJyn(Clone)/b2");
        Assert.Equal("1R", Spine(GameObject.Find("SJyn(Clone)")));
        // b2 starts animation 1R and disables itself, and b4 starts 2N and enables b2 again.
        Assert.False(At<Button>("SJyn(Clone)/b2").interactable);
        Run("click SJyn(Clone)/b4");
        Assert.Equal("2N", Spine(GameObject.Find("SJyn(Clone)")));
        Assert.True(At<Button>("SJyn(Clone)/b2").interactable);
        Run("click Exit", "wait 1.1");
        // Exit from this scene goes back to Menu.
        Assert.Equal("Menu", Engine.SceneName);
        NoErrors();
    }
}
