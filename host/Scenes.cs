// The four build scenes and the Resources prefabs, built in code in place of the editor's scene
// and prefab files (shared/scenes.md): objects, scripts, filled fields and wired calls, no more.
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static class Scenes
{
    /// <summary>
    /// Each name becomes a character prefab. Every name after the first also becomes an ending-art
    /// prefab named "S" plus the name, such as "SClaire".
    /// </summary>
    static readonly string[] Characters = { "Blade", "Claire", "Alia", "Brienne", "Jyn", "Eretria" };

    /// <summary>
    /// The numbers given here are the indices LoadScene takes, and Player.Boot loads 0, Menu.
    /// Prefabs are built on demand by name; Resources.Load asks Engine.Prefab for them.
    /// </summary>
    public static void Register()
    {
        Engine.AddScene(0, "Menu", Menu);
        Engine.AddScene(1, "Game", Game);
        Engine.AddScene(2, "GameOver", GameOver);
        Engine.AddScene(3, "Scene", Ending);
        Engine.AddPrefab("Card", Card);
        Engine.AddPrefab("Active", Active);
        foreach (var name in Characters)
            Engine.AddPrefab(name, () => Character(name).gameObject);
        foreach (var name in Characters[1..])
            Engine.AddPrefab("S" + name, () => EndingArt("S" + name));
    }

    static void Menu()
    {
        // Every scene keeps its control scripts on one root object named EventSystem, which is
        // also where Player.Show looks for the SoundControl.
        var es = Obj("EventSystem");
        var menu = es.AddComponent<MenuControl>();
        Sound(es);
        var setting = es.AddComponent<SettingControl>();
        var launcher = es.AddComponent<LauncherControl>();
        var deck = es.AddComponent<DeckControl>();
        var colection = es.AddComponent<ColectionContol>();
        var gallery = es.AddComponent<GalleryControl>();
        var message = es.AddComponent<MessageControl>();
        var front = es.AddComponent<FrontControl>();
        var tutorial = es.AddComponent<TutorialControl>();
        // Menu holds a GameControl too, with hidden HPP and HPO sliders at 30 of 30. Here only the
        // deck zones store calls to it.
        var game = es.AddComponent<GameControl>();
        game.HPP = Slider(es, "HPP", 30, 30, false);
        game.HPO = Slider(es, "HPO", 30, 30, false);
        Cursor();

        // Each panel is built inactive at the root and handed to a MenuControl field.
        menu.Setting = Obj("Setting", null, false);
        Settings(menu.Setting, setting);
        Button(menu.Setting, "Back", menu, "BackClick");

        menu.Colection = Obj("Colection", null, false);
        colection.Content = Obj("Content", menu.Colection).transform;
        Button(menu.Colection, "Back", colection, "ColectionBack");

        menu.MainMenu = Obj("MainMenu", null, false);
        menu.TutorLoad = Text(menu.MainMenu, "TutorLoad");
        Button(menu.MainMenu, "Story", launcher, "StoryModClick");
        Button(menu.MainMenu, "Free", launcher, "LauncherInicialization", 1);
        Button(menu.MainMenu, "Collection", menu, "ColectionClick");
        // AllCards stores three calls in this order: hide MainMenu, show Colection, then
        // ColectionContol.AllCard.
        var all = Button(menu.MainMenu, "AllCards", menu.MainMenu, "SetActive", false);
        Listen(all, menu.Colection, "SetActive", true);
        Listen(all, colection, "AllCard");
        Button(menu.MainMenu, "Gallery", menu, "GalleryClick");
        Button(menu.MainMenu, "Settings", menu, "SettingClick");
        Button(menu.MainMenu, "MaxProgress", menu, "MaxProgress");
        Button(menu.MainMenu, "DeleteProgress", menu, "DelitProgress");
        Button(menu.MainMenu, "Exit", menu, "ExitClick");

        var l = menu.Launcher = Obj("Launcher", null, false);
        launcher.TextMod = Text(l, "TextMod");
        // Up and Down share UpDownClick, passing 1 and -1.
        launcher.Up = Button(l, "Up", launcher, "UpDownClick", 1).gameObject;
        launcher.Down = Button(l, "Down", launcher, "UpDownClick", -1).gameObject;
        launcher.Character = Anim(l, "Character").gameObject;
        // B1 to B3 name their character by string: Jyn, Alia and Brienne.
        launcher.B1 = Button(l, "B1", launcher, "CharacterClick", "Jyn");
        launcher.B2 = Button(l, "B2", launcher, "CharacterClick", "Alia");
        launcher.B3 = Button(l, "B3", launcher, "CharacterClick", "Brienne");
        launcher.ButtonStart = Button(l, "ButtonStart", launcher, "StartClick");
        Button(l, "Deck", launcher, "DeckClick");
        // Leave stores LauncherControl.LeaveClick and then MenuControl.BackClick on the same
        // button.
        Listen(Button(l, "Leave", launcher, "LeaveClick"), menu, "BackClick");
        // Finish calls MessageStart with 4; the pause panel's Menu button passes 2.
        Button(l, "Finish", message, "MessageStart", 4);
        launcher.S1 = Character("S1", l).gameObject;
        launcher.S2 = Character("S2", l).gameObject;
        launcher.S3 = Character("S3", l).gameObject;

        var g = menu.Gallery = Obj("Gallery", null, false);
        string[] endings = { "Claire", "Alia", "Jyn", "Brienne", "Eretria" };
        for (int i = 1; i <= 5; i++)
        {
            // Slot i calls SceneClick with endings[i - 1], so s2 passes "Alia". Every slot starts
            // non-interactable with a grey lock image l1..l5, and both reach GalleryControl's
            // fields by name.
            var s = Button(g, "s" + i, gallery, "SceneClick", endings[i - 1]);
            s.interactable = false;
            Set(gallery, "s" + i, s);
            var lock_ = Add<Image>(g, "l" + i);
            lock_.color = new Color(0.5f, 0.5f, 0.5f);
            Set(gallery, "l" + i, lock_);
        }
        Button(g, "Back", menu, "BackClick");

        var d = menu.Deck = Obj("Deck", null, false);
        deck.Content = Obj("Content", d).transform;
        deck.Deck = Obj("Deck", d).transform;
        // Both deck zones start inactive and store ZoneEnter(false) on the GameControl.
        deck.ZoneDeck = Zone(d, "ZoneDeck", game, false, false);
        deck.ZoneColection = Zone(d, "ZoneColection", game, false, false);
        deck.Save = Button(d, "Save", deck, "ConfirmClick");
        Button(d, "Back", deck, "BackClick");

        Message(message);
        Tutorial(tutorial);
        Front(front);
    }

    static void Game()
    {
        var es = Obj("EventSystem");
        var game = es.AddComponent<GameControl>();
        var novel = es.AddComponent<NovelControl>();
        var ii = es.AddComponent<IIControl>();
        Sound(es);
        var front = es.AddComponent<FrontControl>();
        var message = es.AddComponent<MessageControl>();
        var tutorial = es.AddComponent<TutorialControl>();
        var setting = es.AddComponent<SettingControl>();
        var pause = es.AddComponent<PauseControl>();
        es.AddComponent<LauncherControl>();
        es.AddComponent<CardControl>();
        Cursor();

        // In the Game scene the Novel object is active from the start, while Game, HealBar and
        // Pause are built hidden.
        var nv = game.Novel = Obj("Novel");
        for (int i = 1; i <= 5; i++)
            Set(novel, "F" + i, Add<Image>(nv, "F" + i));
        novel.BGButton = Button(nv, "BGButton", novel, "AutoTuip", false);
        novel.Re = Toggle(nv, "Re");
        novel.Re.onValueChanged.AddPersistentListener(novel, "RewindClick");
        novel.Rewind = Anim(nv, "Rewind");
        novel.Sprite = Obj("Sprite").transform;
        for (int i = 1; i <= 3; i++)
        {
            // Three speech bubbles D1..D3 sit at the root, each 400 by 140. Their text DTi and
            // image DIi are children, filled into NovelControl by name.
            var bubble = Anim(null, "D" + i);
            bubble.GetComponent<RectTransform>().sizeDelta = new Vector2(400, 140);
            Set(novel, "D" + i, bubble);
            Set(novel, "DT" + i, Text(bubble.gameObject, "DT" + i));
            Set(novel, "DI" + i, Add<Image>(bubble.gameObject, "DI" + i));
        }
        novel.Replic = Obj("Replic", null, false);
        novel.Rep1 = Text(novel.Replic, "Rep1");
        // The reply texts get Buttons of their own: Rep1 calls ReplicClick(1) and Rep2 calls
        // ReplicClick(-1).
        Listen(novel.Rep1.gameObject.AddComponent<Button>(), novel, "ReplicClick", 1);
        novel.Rep2 = Text(novel.Replic, "Rep2");
        Listen(novel.Rep2.gameObject.AddComponent<Button>(), novel, "ReplicClick", -1);
        // Table is one root animation object shared by IIControl, as its Table, and NovelControl,
        // whose NewCard1..3 slots sit under it.
        var table = Anim(null, "Table").gameObject;
        ii.Table = table.transform;
        novel.NewCard1 = Obj("NewCard1", table).transform;
        novel.NewCard2 = Obj("NewCard2", table).transform;
        novel.NewCard3 = Obj("NewCard3", table).transform;
        // Next calls FrontControl.MegaStart(1), as the GameOver Menu button does.
        Button(table, "Next", front, "MegaStart", 1);

        var gp = game.Game = Obj("Game", null, false);
        game.DeckP = Obj("DeckP", gp);
        game.DeckO = Obj("DeckO", gp);
        ii.HandO = Obj("HandO", gp).transform;
        game.Hand = Obj("Hand", gp);
        game.Hand.AddComponent<HorizontalLayoutGroup>();
        game.EndTurn = Button(gp, "EndTurn", game, "EndTurnClick");
        // EndTurn first stores EndTurnClick and then its own property setter by name,
        // set_interactable(false). It also starts non-interactable.
        Listen(game.EndTurn, game.EndTurn, "set_interactable", false);
        game.EndTurn.interactable = false;
        game.End = Add<Image>(gp, "End");
        game.End.gameObject.AddComponent<Animation>();
        game.Clock = Anim(gp, "Clock", false).gameObject;
        game.ActivePlayer = Obj("ActivePlayer", gp);
        game.ActiveOpponent = Obj("ActiveOpponent", gp);
        // Action is a stat row built like the four rows per side below. Its three strings are the
        // effect lines kept on ParamControl.
        game.Action = Param(gp, "Action", "ACTION", "Each card played costs 1 ACTION.", "Every turn starts with 3 ACTIONs.", "Five at most.");
        Zone(gp, "PlayerZone", game, false);
        Zone(gp, "OpponentZone", game, true);
        game.TutorAnim = Anim(gp, "TutorAnim", false).gameObject;
        Button(gp, "Boom", game, "BOOM");

        var hb = game.HealBar = Obj("HealBar", null, false);
        game.HPP = Slider(hb, "HPP", 30, 30);
        // A change to either HP slider calls EndGame.
        game.HPP.onValueChanged.AddPersistentListener(game, "EndGame");
        game.HPO = Slider(hb, "HPO", 30, 30);
        game.HPO.onValueChanged.AddPersistentListener(game, "EndGame");
        game.PT1 = Toggle(hb, "PT1");
        game.PT2 = Toggle(hb, "PT2");
        game.OT1 = Toggle(hb, "OT1");
        game.OT2 = Toggle(hb, "OT2");
        // side is 'P' and then 'O', so the rows fill PPow, PDef, PDex, PEne and then OPow, ODef,
        // ODex, OEne by name.
        foreach (var side in "PO")
        {
            Set(game, side + "Pow", Param(hb, side + "Pow", "POWER", "A hit deals POWER + 1 less the enemy's DEFENSE.", "A CRITICAL hit deals one and a half times that.", "Each hit that lands costs 1 POWER."));
            Set(game, side + "Def", Param(hb, side + "Def", "DEFENSE", "Lowers the BATTLE DAMAGE taken by DEFENSE.", "Each hit taken costs 1 DEFENSE.", "Five at most."));
            Set(game, side + "Dex", Param(hb, side + "Dex", "DEXTERITY", "Each point gives 20% to DODGE a hit", "and 20% to hit CRITICAL.", "A DODGE or a CRITICAL costs 1 DEXTERITY."));
            Set(game, side + "Ene", Param(hb, side + "Ene", "ENERGY", "ATTACK cards cost 1 ENERGY", "and grow stronger with it.", "Five at most."));
        }
        game.TE = Text(hb, "TE");
        game.NameO = Text(hb, "NameO");
        game.AttackP = Text(hb, "AttackP");
        game.AttackO = Text(hb, "AttackO");
        game.Effect = Anim(hb, "Effect");
        game.Damage = Anim(hb, "Damage");
        game.Attack1 = Anim(hb, "Attack1");
        game.Attack2 = Anim(hb, "Attack2");

        pause.Pause = Obj("Pause", null, false);
        Settings(pause.Pause, setting);
        // Continue hides the pause panel by storing the panel's own SetActive(false).
        Button(pause.Pause, "Continue", pause.Pause, "SetActive", false);
        Button(pause.Pause, "Menu", message, "MessageStart", 2);
        pause.Setting = Anim(pause.Pause, "Setting");

        Message(message);
        Tutorial(tutorial);
        Front(front);
    }

    /// <summary>
    /// A stat row holds five toggles S1..S5, the label Text and three effect strings. A Button on
    /// the row itself calls ParamControl.Click, and Player.Show prints the row as label and N out
    /// of 5.
    /// </summary>
    static GameObject Param(GameObject parent, string name, string label, string effect1, string effect2, string effect3)
    {
        var row = Obj(name, parent);
        var param = row.AddComponent<ParamControl>();
        for (int i = 1; i <= 5; i++)
            Set(param, "S" + i, Toggle(row, "S" + i));
        param.Name = Text(row, "Name", label);
        param.Effect1 = effect1;
        param.Effect2 = effect2;
        param.Effct3 = effect3;
        Listen(row.AddComponent<Button>(), param, "Click");
        return row;
    }

    static void GameOver()
    {
        var es = Obj("EventSystem");
        var over = es.AddComponent<GameOverControl>();
        Sound(es);
        var front = es.AddComponent<FrontControl>();
        Cursor();
        over.Content = Obj("Content").transform;
        // GameOver has a root Message text, a Lis character and a Menu button that calls
        // MegaStart(1).
        over.Message = Text(null, "Message");
        over.Lis = Character("Lis").gameObject;
        Button(null, "Menu", front, "MegaStart", 1);
        Front(front);
    }

    static void Ending()
    {
        var es = Obj("EventSystem");
        var scene = es.AddComponent<SceneControl>();
        Sound(es);
        var front = es.AddComponent<FrontControl>();
        // The ending scene, registered as "Scene" at index 3, holds only a BG object and an Exit
        // button.
        scene.BG = Obj("BG");
        Button(null, "Exit", scene, "ExitClick");
        Front(front);
    }

    static GameObject Card()
    {
        var card = Obj("Card");
        // Cards are built at 0.7 scale. Pointer enter and exit call CardControl.EvEnter and
        // EvExit, which is how Player.Drag's hover reaches the card.
        card.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
        var control = card.AddComponent<CardControl>();
        card.AddComponent<DragAndDrop>();
        card.AddComponent<Animation>();
        var pointer = card.AddComponent<Pointer>();
        pointer.enter.AddPersistentListener(control, "EvEnter");
        pointer.exit.AddPersistentListener(control, "EvExit");
        // Everything Player.Show prints for a card lives under Visible. Glow and Close start
        // inactive and show as "glow" and "locked" once active.
        var v = control.Visible = Obj("Visible", card);
        control.BG = Add<Image>(v, "BG");
        control.Icon = Add<Image>(v, "Icon");
        control.Name = Text(v, "Name");
        control.Type = Text(v, "Type");
        control.Effect = Text(v, "Effect");
        control.Count = Text(v, "Count");
        control.Glow = Obj("Glow", v, false);
        control.Close = Obj("Close", v, false);
        return card;
    }

    static GameObject Active()
    {
        var icon = Obj("Active");
        var active = icon.AddComponent<ActiveControl>();
        active.Icon = Add<Image>(icon, "Icon");
        // The Button goes on the icon image itself and calls ActiveControl.Click.
        Listen(active.Icon.gameObject.AddComponent<Button>(), active, "Click");
        active.Inf = Text(icon, "Inf");
        return icon;
    }

    static GameObject EndingArt(string name)
    {
        // Ending art is a Character plus five buttons b1..b5 calling AnimChange with 1 to 5. Each
        // button fills the ListAnim field of the same name.
        var art = Character(name);
        for (int i = 1; i <= 5; i++)
            Set(art, "b" + i, Button(art.gameObject, "b" + i, art, "AnimChange", i));
        return art.gameObject;
    }
}
