/*
 * Checks single game rules inside a duel started by Play.Duel, which boots, starts Free mode with
 * the given deck and opponent and waits six seconds until the player's first turn. Components are
 * called directly rather than through clicks, so each test can set exact values and read the
 * outcome. Other tests cover card text and art, the music and sounds chosen per scene and play,
 * and menu components from ValneTix.ModernMenu.
 */
using System.Linq;
using UnityEngine;
using ValneTix.ModernMenu;
using Xunit;
using static Play;

public class RuleTests
{
    [Fact]
    public void ParamChangeClampsToZeroToFiveAndLightsExactlyThatManyStars()
    {
        var row = Duel("0 0 0 0 0").PPow.GetComponent<ParamControl>();
        bool[] Stars() => new[] { row.S1, row.S2, row.S3, row.S4, row.S5 }.Select(s => s.isOn).ToArray();
        row.Change(4);
        row.Change(3);
        // Whatever the row starts at, adding 4 and then 3 reaches at least 7, and the value stops
        // at 5 with every star lit.
        Assert.Equal(5, row.N);
        Assert.All(Stars(), Assert.True);
        row.Change(-9);
        Assert.Equal(0, row.N);
        // A change of -9 stops at 0 and turns off every star.
        Assert.All(Stars(), Assert.False);
        row.Change(2);
        // From 0, adding 2 lights the first two stars in order.
        Assert.Equal(new[] { true, true, false, false, false }, Stars());
    }

    [Fact]
    public void TimeChangeEndsStunsAtOnceAndDropsRegenerationAndPoisonFaster()
    {
        var game = Duel("0 0 0 0 0");
        var cards = Get<CardControl>();
        cards.ActiveCreate(true, 3, 44);
        cards.ActiveCreate(true, 9, 14);
        cards.ActiveCreate(false, 3, 45);
        // Going by the asserts, the middle argument is the starting count: ID 45 goes from 3 to 2
        // after one TimeChange, while ID 14 goes from 9 to 6.
        cards.ActiveCreate(false, 1, 21);
        // The short wait lets the new icons reach the player and opponent lists.
        Run("wait 0.1");
        ActiveControl Icon(int id) => game.ListActivePlayer.Concat(game.ListActiveOpponent).Select(i => i.GetComponent<ActiveControl>()).First(i => i.ID == id);
        var stun = Icon(44);
        // These references are taken before TimeChange so their removal can still be checked.
        var clone = Icon(21);
        foreach (var id in new[] { 44, 14, 45, 21 }) Icon(id).TimeChange();
        Assert.Equal("6", Icon(14).Inf.text);
        Assert.Equal(2, Icon(45).T);
        Assert.DoesNotContain(stun.gameObject, game.ListActiveOpponent);
        // Icons 44 and 21 leave their lists on the first TimeChange, whatever count they had.
        Assert.DoesNotContain(clone.gameObject, game.ListActivePlayer);
        Run("wait 0.1");
        // After one more wait both objects are destroyed, so Unity's equality reports them as
        // null, and two icons remain.
        Assert.True(stun == null && clone == null);
        Assert.Equal(2, game.ListActivePlayer.Count + game.ListActiveOpponent.Count);
        NoErrors();
    }

    [Fact]
    public void EachCardTypeIsInitializedWithItsTextAndArt()
    {
        Boot();
        Run("click AllCards");
        // Cards is indexed by card ID once AllCards has filled the collection.
        CardControl Card(int id) => Get<ColectionContol>().Cards[id].GetComponent<CardControl>();
        Assert.Equal(("Tonic", "Boost", "+1 POWER\n+1 DEXTERITY"), (Card(0).Name.text, Card(0).Type.text, Card(0).Effect.text));
        Assert.Equal("Illustration/0Tonic", Card(0).Icon.sprite.name);
        // Card 0 has text and an illustration but no background sprite.
        Assert.Null(Card(0).BG.sprite);
        Assert.Equal(("Regeneration", "Module"), (Card(14).Name.text, Card(14).Type.text));
        Assert.Equal(("Blaster", "Attack", "Yellow"), (Card(23).Name.text, Card(23).Type.text, Card(23).BG.sprite.name));
        // Attack and Invasion cards get a coloured background sprite.
        Assert.Equal(("Planet Destruction", "Invasion", "Red"), (Card(30).Name.text, Card(30).Type.text, Card(30).BG.sprite.name));
        Assert.Equal(("Reload Hand", "Search"), (Card(43).Name.text, Card(43).Type.text));
        // Inicialization parses its argument as a number, so a non-numeric string throws
        // FormatException.
        Assert.Throws<System.FormatException>(() => Card(1).Inicialization("x"));
    }

    [Fact]
    public void MusicAndSoundsFollowTheSceneTheOpponentAndThePlay()
    {
        Boot();
        // The menu plays the MenuS one-shot on start.
        Assert.Equal("MenuS", Get<SoundControl>().ASM.LastShot.name);
        var game = Duel("0 0 0 0 0");
        var sound = Get<SoundControl>();
        Assert.Equal("CS", sound.ASM.LastShot.name);
        Run("drag Hand/0 PlayerZone");
        // Playing a card into the player's zone plays ZACTIVE on the effect source.
        Assert.Equal("ZACTIVE", sound.ASE.LastShot.name);
        Run("drag Hand/0 OpponentZone", "wait 0.3");
        Assert.StartsWith("NAt", sound.ASE.LastShot.name);
        game.HPO.value = 0;
        // Dropping the opponent's HP slider to 0 ends the duel; 1.1 seconds later the end music
        // and ZDRAMA play.
        Run("wait 1.1");
        Assert.Equal("CE", sound.ASM.LastShot.name);
        Assert.Equal("ZDRAMA", sound.ASE.LastShot.name);
        Run("wait 3");
        Assert.Equal("C_S", sound.ASM.LastShot.name);
        // Three seconds on, the music source plays the C_S shot and then holds the C_ clip.
        Assert.Equal("C_", sound.ASM.clip.name);
    }

    class Skin : FlexibleUI
    {
        public int Skinned;
        /// <summary>
        /// Counts every OnSkinUI call so the test can see how often FlexibleUI runs it.
        /// </summary>
        protected override void OnSkinUI() => Skinned++;
    }

    [Fact]
    public void MenuPackVolumesComeFromTheStoredFloatsAndSkinsRunEveryFrame()
    {
        var folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "duel-tests", System.IO.Path.GetRandomFileName());
        System.IO.Directory.CreateDirectory(folder);
        // The prefs file holds tab-separated type, key and value lines, written before Boot so the
        // fresh start loads these floats.
        System.IO.File.WriteAllLines(System.IO.Path.Combine(folder, "PlayerPrefs.txt"), new[] { "f\tMusicVolume\t0.3", "f\tSFXVolume\t0.6" });
        Boot(folder);
        var go = new GameObject("Theme");
        var music = go.AddComponent<AudioSource>();
        go.AddComponent<CheckMusicVolume>();
        var effects = new GameObject("Effects").AddComponent<AudioSource>();
        effects.gameObject.AddComponent<CheckSFXVolume>();
        var skin = go.AddComponent<Skin>();
        // OnSkinUI runs once when the component is added.
        Assert.Equal(1, skin.Skinned);
        Run("wait 0.15");
        Assert.Equal(0.3f, music.volume);
        Assert.Equal(0.6f, effects.volume);
        Assert.Contains("log 0.6", Printed);
        // Three more calls during the 0.15 second wait show skinning repeats on later frames.
        Assert.Equal(4, skin.Skinned);
    }
}
