// The editor's part, done in code: small helpers that create scene objects, attach components
// and store the persistent calls that Unity's scene and prefab files would hold.
using System.Reflection;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>Pointer enter and exit, as Unity's EventTrigger hands them to the calls set in the editor.</summary>
public class Pointer : MonoBehaviour
{
    /// <summary>
    /// Player.Drag invokes these, enter on the card and then on the target zone. Zone and
    /// Scenes.Card store which control methods they reach.
    /// </summary>
    public UnityEvent enter = new UnityEvent();
    public UnityEvent exit = new UnityEvent();
}

/// <summary>
/// Scenes builds every scene from these helpers. Each helper returns what it made, so calls chain;
/// for example, Listen(Button(...), ...) stores two calls on one button.
/// </summary>
static class Build
{
    /// <summary>
    /// A null parent leaves the object at the scene root, and Player.Show starts its walks from
    /// root objects.
    /// </summary>
    public static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        // Objects made inactive are skipped by Player.Show and refused by Player.Click. Panels
        // built hidden therefore stay out of the player's reach until something activates them.
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Each component gets its own child object: Add&lt;Text&gt;(m, "Title") makes a child named
    /// Title that carries a Text.
    /// </summary>
    public static T Add<T>(GameObject parent, string name, bool active = true) where T : Component, new() =>
        Obj(name, parent, active).AddComponent<T>();

    public static Text Text(GameObject parent, string name, string text = "")
    {
        var t = Add<Text>(parent, name);
        t.text = text;
        return t;
    }

    /// <summary>
    /// The extra args are stored with the call. For example, Button(l, "Up", launcher,
    /// "UpDownClick", 1) stores UpDownClick with 1. The method is named by a string, so a rename on
    /// the target is not caught when compiling.
    /// </summary>
    public static Button Button(GameObject parent, string name, Object target, string method, params object[] args) =>
        Listen(Add<Button>(parent, name), target, method, args);

    /// <summary>
    /// Adds one more stored call to an existing button. A button wired more than once, like
    /// AllCards in Scenes.Menu, holds its calls in the order they were added.
    /// </summary>
    public static Button Listen(Button b, Object target, string method, params object[] args)
    {
        b.onClick.AddPersistentListener(target, method, args);
        return b;
    }

    /// <summary>
    /// The starting state is set here, before Scenes adds any onValueChanged call, so no stored
    /// call reacts to it.
    /// </summary>
    public static Toggle Toggle(GameObject parent, string name, bool on = false)
    {
        var t = Add<Toggle>(parent, name);
        t.isOn = on;
        return t;
    }

    /// <summary>
    /// maxValue is set before value, so a slider that clamps to its range keeps the value.
    /// Slider(es, "HPP", 30, 30) ends at 30 of 30.
    /// </summary>
    public static Slider Slider(GameObject parent, string name, float max, float value, bool active = true)
    {
        var s = Add<Slider>(parent, name, active);
        s.maxValue = max;
        s.value = value;
        return s;
    }

    public static Animation Anim(GameObject parent, string name, bool active = true) => Add<Animation>(parent, name, active);

    /// <summary>
    /// A drop area for dragged cards. Entering stores GameControl.ZoneEnter with toOpen, and
    /// leaving stores ZoneExit with no argument. Player.Drag fires the zone's enter just before the
    /// drop.
    /// </summary>
    public static GameObject Zone(GameObject parent, string name, GameControl game, bool toOpen, bool active = true)
    {
        var zone = Obj(name, parent, active);
        var p = zone.AddComponent<Pointer>();
        p.enter.AddPersistentListener(game, "ZoneEnter", toOpen);
        p.exit.AddPersistentListener(game, "ZoneExit");
        return zone;
    }

    /// <summary>A Spine character: SkeletonGraphic and ListAnim on one object, animations "1N".."3S".</summary>
    public static ListAnim Character(string name, GameObject parent = null)
    {
        var go = Obj(name, parent);
        var list = go.AddComponent<ListAnim>();
        list.Spine = go.AddComponent<SkeletonGraphic>();
        // set is the digit and mood the letter. Set '2' with mood 'R' fills field anim2R with an
        // asset named "2R", giving nine fields in all. GetField yields null for a missing field,
        // so a ListAnim without one of these names throws here.
        foreach (var set in "123")
            foreach (var mood in "NRS")
                Set(list, "anim" + set + mood, new AnimationReferenceAsset { name = "" + set + mood });
        return list;
    }

    /// <summary>Fills a field by name, as the inspector does, private [SerializeField] ones included.</summary>
    public static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);

    public static void Cursor()
    {
        // A root object with its own Canvas holds the cursor image. raycastTarget false keeps the
        // image from catching pointer events meant for what lies under it.
        var plus = Obj("CardCursor++");
        plus.AddComponent<Canvas>();
        Add<Image>(plus, "CardCursor").raycastTarget = false;
    }

    public static SoundControl Sound(GameObject es)
    {
        var sound = es.AddComponent<SoundControl>();
        // Every public AudioClip field gets a blank clip named after that field. A clip played
        // through ASM then shows under that field's name in Player.Show's music line.
        foreach (var f in typeof(SoundControl).GetFields())
            if (f.FieldType == typeof(AudioClip)) f.SetValue(sound, new AudioClip { name = f.Name });
        // Player.Show reports ASM's clip and volume as the music and ASE's volume as the effects.
        // Both are children of the object passed in.
        sound.ASM = Add<AudioSource>(es, "ASM");
        sound.ASE = Add<AudioSource>(es, "ASE");
        return sound;
    }

    public static void Front(FrontControl front)
    {
        front.Front = Anim(null, "Front");
        // Load starts inactive, while Front is an active root animation object.
        front.Load = Obj("Load", null, false);
    }

    public static void Message(MessageControl message)
    {
        // The message box starts hidden at the root. Yes and No store MessageControl.YesClick and
        // NoClick, and Title and Panel are handed to its fields.
        var m = Obj("Message", null, false);
        message.Message = m;
        message.Title = Text(m, "Title");
        Button(m, "Yes", message, "YesClick");
        Button(m, "No", message, "NoClick");
        message.Panel = Anim(m, "Panel");
    }

    public static void Tutorial(TutorialControl tutorial)
    {
        var t = Obj("Tutorial", null, false);
        tutorial.Tutorial = t;
        tutorial.Name = Text(t, "Name");
        tutorial.Effect = Text(t, "Effect");
        // Close stores a call to the panel's own SetActive(false), so closing it needs no script
        // method.
        Button(t, "Close", t, "SetActive", false);
    }

    /// <summary>The settings widgets; values are set before the calls are stored, as a saved scene holds them.</summary>
    public static void Settings(GameObject parent, SettingControl setting)
    {
        setting.Music = Slider(parent, "Music", 100, 50);
        setting.Music.onValueChanged.AddPersistentListener(setting, "MusicChange", setting.Music.gameObject);
        setting.Effect = Slider(parent, "Effect", 100, 50);
        setting.Effect.onValueChanged.AddPersistentListener(setting, "EffectChange", setting.Effect.gameObject);
        setting.Resolution = Add<Dropdown>(parent, "Resolution");
        // SetWindow gets false from the resolution list and true from the full-screen toggle
        // below, so one method serves both widgets.
        setting.Resolution.onValueChanged.AddPersistentListener(setting, "SetWindow", false);
        setting.FullScreen = Toggle(parent, "FullScreen", true);
        // The handle is placed at x 30 while FullScreen starts on. ToggleSwitch only reaches it
        // through its private uiHandleRectTransform field.
        var handle = Obj("Handle", setting.FullScreen.gameObject).GetComponent<RectTransform>();
        handle.anchoredPosition = new Vector2(30, 0);
        var toggleSwitch = setting.FullScreen.gameObject.AddComponent<ToggleSwitch>();
        Set(toggleSwitch, "uiHandleRectTransform", handle);
        toggleSwitch.OnOff = Text(setting.FullScreen.gameObject, "OnOff");
        toggleSwitch.R = Add<Image>(setting.FullScreen.gameObject, "R");
        setting.FullScreen.onValueChanged.AddPersistentListener(setting, "SetWindow", true);
    }
}
