// A player's typed input (shared/scenes.md): show, click, drag, set, key, wait and quit, one
// command a line. Every command but show and wait plays one frame after it acts.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Spine.Unity;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Player
{
    /// <summary>Starts the game as a player would: scenes registered, scene 0 loaded, its first frame played.</summary>
    public static void Boot(string dataFolder)
    {
        // The path is made absolute so later file access does not depend on the working directory.
        // Application.persistentDataPath returns it, and PlayerPrefs keeps its file there.
        Engine.DataPath = System.IO.Path.GetFullPath(dataFolder);
        Scenes.Register();
        Engine.LoadScene(0);
        Engine.Frame();
    }

    /// <summary>Runs one command; false once the player quits or the game has.</summary>
    public static bool Run(string line)
    {
        // The line splits at the first space into the command word and the rest. "drag Hand/0
        // PlayerZone" gives "drag" and "Hand/0 PlayerZone". A blank line does nothing and keeps
        // the loop going.
        var word = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (word.Length == 0) return true;
        var rest = word.Length > 1 ? word[1].Trim() : "";
        switch (word[0])
        {
            // show, wait, quit and unknown commands return before the frame at the end, so looking
            // or mistyping never advances the game.
            case "show":
                Show();
                return true;
            case "click":
                Click(rest);
                break;
            case "drag":
                var parts = rest.Split(' ');
                // Without a second word the drop targets "none", and no zone's enter is invoked.
                Drag(parts[0], parts.Length > 1 ? parts[1] : "none");
                break;
            case "set":
                var pair = rest.Split(' ');
                // The number is read with '.' as the decimal point, whatever the machine's
                // culture.
                Set(pair[0], float.Parse(pair[1], CultureInfo.InvariantCulture));
                break;
            case "key":
                Engine.Press(rest);
                break;
            case "wait":
                Engine.Wait(double.Parse(rest, CultureInfo.InvariantCulture));
                // wait lets Engine.Wait pass the given time in place of the single frame, then
                // reports quitting the same way.
                return !Engine.QuitRequested;
            case "quit":
                return false;
            default:
                Engine.Print("unknown command " + word[0]);
                return true;
        }
        Engine.Frame();
        return !Engine.QuitRequested;
    }

    /// <summary>Finds an object by name, or names joined by '/', where a number picks that child.</summary>
    public static GameObject Find(string path)
    {
        // The first step is matched against every object. Later steps match only below the current
        // object, at any depth, so "Deck/Save" finds Save anywhere under Deck. A number step picks
        // the direct child at that index, and an index out of range gives null.
        var steps = path.Split('/');
        GameObject at = Best(Engine.Objects.Where(o => o.name == steps[0]));
        foreach (var step in steps.Skip(1))
        {
            if (at == null) break;
            at = int.TryParse(step, out var i)
                ? (i < at.transform.childCount ? at.transform.GetChild(i).gameObject : null)
                : Best(Below(at).Where(o => o.name == step));
        }
        if (at == null) Engine.Print("nothing at " + path);
        return at;
    }

    /// <summary>
    /// Among objects of the same name, the first active one wins, else the first of all. Names like
    /// Back and Content repeat across panels.
    /// </summary>
    static GameObject Best(IEnumerable<GameObject> found) =>
        found.FirstOrDefault(o => o.activeInHierarchy) ?? found.FirstOrDefault();

    /// <summary>
    /// Walks depth first: each child is yielded, then all its descendants, then the next sibling.
    /// </summary>
    static IEnumerable<GameObject> Below(GameObject go)
    {
        for (int i = 0; i < go.transform.childCount; i++)
        {
            var child = go.transform.GetChild(i).gameObject;
            yield return child;
            foreach (var deeper in Below(child)) yield return deeper;
        }
    }

    static void Click(string path)
    {
        var go = Find(path);
        if (go == null) return;
        var button = go.GetComponent<Button>();
        var toggle = go.GetComponent<Toggle>();
        // Inactive objects and non-interactable buttons are refused first. A toggle is not checked
        // for interactable; it is only flipped.
        if (!go.activeInHierarchy || (button != null && !button.interactable))
            Engine.Print(path + " can't be pressed");
        else if (button != null)
            button.onClick.Invoke();
        else if (toggle != null)
            toggle.isOn = !toggle.isOn;
        else
            Engine.Print(path + " is not a button");
    }

    /// <summary>Hovers the card, drags its enlarged copy over the zone (or none) and drops it.</summary>
    static void Drag(string path, string zonePath)
    {
        // Only objects with a Pointer can be dragged. The hover (enter, then one frame) is
        // expected to fill CardControl.Clone, and a null Clone ends the drag with a message.
        var card = Find(path);
        if (card == null || card.GetComponent<Pointer>() == null) return;
        card.GetComponent<Pointer>().enter.Invoke();
        Engine.Frame();
        var copy = card.GetComponent<CardControl>().Clone;
        if (copy == null)
        {
            Engine.Print(path + " can't be dragged");
            return;
        }
        // One drag event with delta (10, 10) moves the copy once. The zone's enter runs between
        // drag and drop, so ZoneEnter has run before OnEndDrag.
        var data = new PointerEventData { delta = new Vector2(10, 10) };
        copy.GetComponent<DragAndDrop>().OnDrag(data);
        var zone = zonePath == "none" ? null : Find(zonePath);
        // A zone that is not found, or has no Pointer, is passed over without a message, and the
        // card is still dropped.
        zone?.GetComponent<Pointer>()?.enter.Invoke();
        copy.GetComponent<DragAndDrop>().OnEndDrag(data);
    }

    static void Set(string path, float value)
    {
        var go = Find(path);
        // Dropdown values are truncated: "set Resolution 2.9" picks index 2.
        if (go?.GetComponent<Slider>() is Slider slider) slider.value = value;
        else if (go?.GetComponent<Dropdown>() is Dropdown dropdown) dropdown.value = (int)value;
        else if (go != null) Engine.Print(path + " can't be set");
    }

    /// <summary>One line per visible element, then the music.</summary>
    public static void Show()
    {
        foreach (var root in Engine.Objects.Where(o => o.transform.parent == null).ToArray())
            Show(root, root.name);
        // The music line comes from the SoundControl on the object named EventSystem, which every
        // scene in Scenes creates at its root.
        var sound = GameObject.Find("EventSystem")?.GetComponent<SoundControl>();
        if (sound != null)
            Engine.Print(FormattableString.Invariant($"music {sound.ASM.clip?.name ?? "-"} volume {sound.ASM.volume:0.##} effects {sound.ASE.volume:0.##}"));
    }

    static void Show(GameObject go, string path)
    {
        if (!go.activeInHierarchy) return;
        var anim = go.GetComponent<Animation>();
        // An object with an Animation that plays nothing and has x scale 0 counts as hidden, and
        // so do all its children.
        if (anim != null && anim.Playing == null && go.transform.localScale.x == 0) return;
        var card = go.GetComponent<CardControl>();
        // A card with its Visible part prints one line and lists no children. Count "2" with Glow
        // active gives "Hand/0  card Name / Type / Effect x2 glow".
        if (card != null && card.Visible != null)
        {
            Engine.Print($"{path}  card {card.Name.text} / {card.Type.text} / {card.Effect.text.Replace("\n", " ")}"
                + (card.Count.text != "" ? " x" + card.Count.text : "")
                + (card.Close.activeSelf ? " locked" : "") + (card.Glow.activeSelf ? " glow" : ""));
            return;
        }
        if (go.GetComponent<ParamControl>() is ParamControl row)
        {
            // A stat row prints its label and N out of 5, leaving out its five toggles.
            Engine.Print($"{path}  {row.Name.text} {row.N}/5");
            return;
        }
        // Deck piles and the opponent's hand print only how many children they hold, so their
        // cards stay unlisted.
        if (go.name == "DeckP" || go.name == "DeckO" || go.name == "HandO")
        {
            Engine.Print($"{path}  {go.transform.childCount} cards");
            return;
        }
        var line = new List<string>();
        if (go.GetComponent<Text>() is Text text && text.text != "") line.Add("\"" + text.text.Replace("\n", " | ") + "\"");
        if (go.GetComponent<Button>() is Button button) line.Add(button.interactable ? "[button]" : "[button, off]");
        if (go.GetComponent<Toggle>() is Toggle toggle) line.Add(toggle.isOn ? "[on]" : "[off]");
        if (go.GetComponent<Slider>() is Slider slider) line.Add(FormattableString.Invariant($"[{slider.value:0.##}/{slider.maxValue:0.##}]"));
        if (go.GetComponent<Dropdown>() is Dropdown dropdown) line.Add($"[{dropdown.value}]");
        if (anim?.Playing != null) line.Add("anim " + anim.Playing);
        if (go.GetComponent<SkeletonGraphic>() is SkeletonGraphic spine)
            line.Add(FormattableString.Invariant($"spine {spine.AnimationState.Current?.Animation.name ?? "-"} alpha {spine.color.a:0.#}"));
        if (line.Count > 0) Engine.Print(path + "  " + string.Join(" ", line));
        for (int i = 0; i < go.transform.childCount; i++)
        {
            var child = go.transform.GetChild(i).gameObject;
            // Children that share a name are shown by index. Three children named Card under Hand
            // become Hand/0, Hand/1 and Hand/2, which Find accepts back as number steps.
            var twins = Enumerable.Range(0, go.transform.childCount).Count(j => go.transform.GetChild(j).gameObject.name == child.name);
            Show(child, path + "/" + (twins > 1 ? i.ToString() : child.name));
        }
    }
}
