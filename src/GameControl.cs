/*
 * Runs one round of a two-sided card duel and the best-of-three match around it. GameStart builds
 * and shuffles the player's deck, spawns card objects and starts the player's turn coroutine,
 * which refills the hand to five; EndTurnClick then starts a coroutine that hands play to
 * IIControl. Attacks, direct damage and heals change the two health sliders and the ParamControl
 * stat counters, and effect objects in ListActivePlayer and ListActiveOpponent alter each result
 * by their ActiveControl ID. Every damage or heal ends in Damageina, which swaps Spine animations
 * for one second. EndGame reads the sliders, and the win or defeat coroutines record the round on
 * PT1/PT2 or OT1/OT2 and call FrontControl.MegaStart.
 */
using Spine;
using Spine.Unity;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class GameControl : MonoBehaviour
{
    public GameObject Game, HealBar, Novel, DeckP, DeckO, Hand;
    public Button EndTurn;
    public GameObject Clock, ActivePlayer, ActiveOpponent;
    public Image End;
    /// <summary>
    /// DeckPlayer is ordered top first: GameStart fills it in shuffled order, and Draw always takes
    /// index 0 and removes it. HandPlayer holds the card objects under Hand. The two active lists
    /// hold effect objects whose ActiveControl ID the combat methods scan.
    /// </summary>
    public List<GameObject> DeckPlayer = new List<GameObject>(), HandPlayer = new List<GameObject>(), ListActivePlayer = new List<GameObject>(), ListActiveOpponent = new List<GameObject>();
    /// <summary>
    /// Stat counters read through ParamControl.N; the P set belongs to the side whose health is
    /// HPP, the O set to HPO. A landed hit lowers the attacker's Pow and the defender's Def by one,
    /// a dodge costs the defender a Dex point and a critical costs the attacker one.
    /// </summary>
    public GameObject PPow, PDef, PDex, PEne, OPow, ODef, ODex, OEne;
    public GameObject Action, CardCursor, Gallery;
    public Animation Effect, Damage, Attack1, Attack2;
    public GameObject TutorAnim;
    /// <summary>
    /// Shows the round number that GameStart derives from PT1 and OT1.
    /// </summary>
    public Text TE;
    /// <summary>
    /// HPP reaching 0 sends EndGame to the defeat path and HPO reaching 0 to the win path. Both are
    /// Unity sliders, so every write is clamped to their min and max.
    /// </summary>
    public Slider HPP, HPO;
    public Text NameO, AttackP, AttackO;
    /// <summary>
    /// Round markers: TogleWin(1) fills PT1 and then PT2 for each round the player wins, and
    /// TogleWin(2) does the same with OT1 and OT2. PT2 or OT2 on means that side has two wins.
    /// </summary>
    public Toggle PT1, PT2, OT1, OT2;
    /// <summary>
    /// Increased only by EndTurnClick and never reset in this class; the tutorial reads the values
    /// 0 and 1.
    /// </summary>
    int Turn;
    /// <summary>
    /// Companion decks as space-separated card IDs. GameStart appends one of them to the player's
    /// own deck when EventControl.Frend is set, and each entry goes unchanged to
    /// CardControl.Inicialization.
    /// </summary>
    public string AliaDeck = "5 5 5 9 9 15 16 17 12 12";
    public string BrienneDeck = "7 7 7 11 11 23 23 24 26 32";
    public string ClaireDeck = "0 0 1 1 2 3 13 19 27 27";
    public string JynDeck = "4 4 4 8 8 12 12 13 13 31";
    /// <summary>
    /// 0 clears all four markers; 1 and 2 add a win for the player or the opponent, filling the
    /// first toggle before the second. Example: with PT1 already on, TogleWin(1) turns PT2 on. Any
    /// other value does nothing.
    /// </summary>
    public void TogleWin(int x)
    {
        switch (x)
        {
            case 0:
                PT1.isOn = false;
                PT2.isOn = false;
                OT1.isOn = false;
                OT2.isOn = false;
                break;
            case 1:
                if (PT1.isOn == true)
                    PT2.isOn = true;
                else
                    PT1.isOn = true;
                break;
            case 2:
                if (OT1.isOn == true)
                    OT2.isOn = true;
                else
                    OT1.isOn = true;
                break;
        }
    }
    /// <summary>
    /// Must run with the toggles already holding the match score, because the music choice, the
    /// round number in TE and the tutorial shuffle rule all read PT1 and OT1. The deck list is
    /// shuffled in place, turned into Card objects under DeckP in that order, and the first turn
    /// starts after a 1.5 second lead-in.
    /// </summary>
    public void GameStart()
    {
        // Plain story rounds call MusicUP with the selected name. Once either side has a first
        // win, the "+" track starts instead. A first free-mode round matches neither branch and
        // leaves the music as it is.
        if (EventControl.LauncherMod == "Story Mod" && PT1.isOn == false && OT1.isOn == false)
            GetComponent<SoundControl>().MusicUP(EventControl.LauncherSelect);
        else if (PT1.isOn == true || OT1.isOn == true)
            GetComponent<SoundControl>().MusicStart(EventControl.LauncherSelect + "+");
        // Resets Sprite3's Spine tint to opaque white before the round.
        GetComponent<NovelControl>().Sprite3.GetComponent<ListAnim>().Spine.color = new Color(1f, 1f, 1f, 1f);
        Game.SetActive(true);
        HealBar.SetActive(true);
        Novel.SetActive(false);
        GetComponent<NovelControl>().Re.isOn = false;
        NameO.text = EventControl.LauncherSelect;
        // Round number: both first markers on gives 3, one of them gives 2, none gives 1.
        if (PT1.isOn == true && OT1.isOn == true)
            TE.text = "3";
        else if (PT1.isOn == true || OT1.isOn == true)
            TE.text = "2";
        else
            TE.text = "1";
        Effect.Play("Effect");
        // YourDeck is split on single spaces, so each entry reaches Inicialization as written.
        List<string> List = EventControl.YourDeck.Split(' ').ToList();
        // An empty Frend adds nothing. Any non-empty name not listed falls back to JynDeck.
        if (EventControl.Frend != "")
        {
            List<string> FrendDeck;
            switch (EventControl.Frend)
            {
                case "Claire":
                    FrendDeck = ClaireDeck.Split(' ').ToList();
                    break;
                case "Alia":
                    FrendDeck = AliaDeck.Split(' ').ToList();
                    break;
                case "Brienne":
                    FrendDeck = BrienneDeck.Split(' ').ToList();
                    break;
                case "Jyn":
                    FrendDeck = JynDeck.Split(' ').ToList();
                    break;
                default:
                    FrendDeck = JynDeck.Split(' ').ToList();
                    break;
            }
            List.AddRange(FrendDeck);
        }
        int k;
        string j;
        int FirstP;
        // In Claire's story tutorial round the first eight entries of the combined list stay
        // unshuffled, so the opening draws are fixed. With eight entries or fewer nothing is
        // shuffled. Elsewhere the whole list is shuffled.
        if (EventControl.LauncherSelect == "Claire" && EventControl.LauncherMod == "Story Mod" && PT1.isOn == false && OT1.isOn == false)
            FirstP = 8;
        else
            FirstP = 0;
        // Each position i is swapped with a random k; k can lie before i as well as after, and k
        // == i leaves the card in place.
        for (int i = FirstP; i < List.Count; i++)
        {
            j = List[i];
            // UnityEngine.Random.Range with int arguments excludes the upper bound, so k runs up to
            // the last index. Starting at FirstP keeps the first cards of the list in their given
            // order.
            k = UnityEngine.Random.Range(FirstP, List.Count);
            List[i] = List[k];
            List[k] = j;
        }
        // Creates one Card per entry in the shuffled order, so DeckPlayer[0] is the card Draw
        // takes next.
        for (int i = 0; i < List.Count; i++)
        {
            DeckPlayer.Add(Instantiate(Resources.Load<GameObject>("Card")));
            DeckPlayer[DeckPlayer.Count - 1].transform.SetParent(DeckP.transform, false);
            DeckPlayer[DeckPlayer.Count - 1].GetComponent<CardControl>().Inicialization(List[i]);
        }
        GetComponent<IIControl>().NewDeck();
        StartCoroutine(YourTurn(true));
    }
    public void YourTurnStart()
    {
        StartCoroutine(YourTurn());
    }
    /// <summary>
    /// b adds a 1.5 s wait and is set only by GameStart. After the turn banner plays for one
    /// second, a player effect with ID 44 stuns the turn: it shows STUN and calls EndTurnClick at
    /// once, which skips the action grant and the draw.
    /// </summary>
    IEnumerator YourTurn(bool b = false)
    {
        if (b == true) yield return new WaitForSeconds(1.5f);
        Clock.SetActive(true);
        Clock.GetComponent<Animation>().Play("YourTurn");
        yield return new WaitForSeconds(1f);
        bool c = false;
        for (int i = 0; i < GetComponent<GameControl>().ListActivePlayer.Count; i++)
        {
            if (GetComponent<GameControl>().ListActivePlayer[i].GetComponent<ActiveControl>().ID == 44)
            {
                GetComponent<SoundControl>().ButtonClick();
                GetComponent<GameControl>().AttackP.text = "STUN";
                AttackP.color = new Color(1f, .25f, .25f);
                GetComponent<GameControl>().Attack1.Play("AttackP");
                c = true;
                EndTurnClick();
                break;
            }
        }
        // Fires after any stun handling. When stunned, EndTurnClick has already started the
        // opponent's turn coroutine before the listeners run.
        EventControl.EventEndTurn.Invoke();
        if (c == false)
        {
            EndTurn.interactable = true;
            Action.GetComponent<ParamControl>().Change(3);
            // Refills the hand to five only while the player still has health. With five or more
            // cards nothing is drawn.
            if (HandPlayer.Count < 5 && HPP.value > 0)
                Draw(5 - HandPlayer.Count);
            yield return new WaitForSeconds(1f);
            Clock.SetActive(false);
        }
        // Tutorial lines keyed to Turn: 0 is the first player turn and 1 the second, since
        // EndTurnClick adds one per turn. On a stunned turn Turn has already been raised by the
        // EndTurnClick call above.
        if (EventControl.LauncherSelect == "Claire" && EventControl.LauncherMod == "Story Mod" && PT1.isOn == false && OT1.isOn == false)
        {
            switch (Turn)
            {
                case 0:
                    TutorAnim.SetActive(true);
                    GetComponent<NovelControl>().OpponentTalk("You have already drawn 5 cards from your deck, now choose any card and move it to yourself to activate the effect.");
                    TutorAnim.GetComponent<Animation>().Play("TLeft");
                    break;
                case 1:
                    GetComponent<NovelControl>().OpponentTalk("I told you all basics of the game, you can figure out the rest yourself. To find out what this or that characteristic is responsible for, just click on it.");
                    break;
            }
        }
    }
    /// <summary>
    /// Tutorial follow-up for the first turn of Claire's story round. The line shown depends on the
    /// N value of the Action counter, and values other than 0, 1 and 2 show nothing.
    /// </summary>
    public void TutorComent()
    {
        if (EventControl.LauncherSelect == "Claire" && EventControl.LauncherMod == "Story Mod" && PT1.isOn == false && OT1.isOn == false && Turn == 0)
        {
            switch (Action.GetComponent<ParamControl>().N)
            {
                case 0:
                    GetComponent<NovelControl>().OpponentTalk("At the beginning of each turn, you draw cards until there are 5 of them. Also, for 1 turn you get 3 ACTIONs, that is, you can play 3 cards. When the ACTION ends, all you have to do is finish your turn.");
                    TutorAnim.GetComponent<Animation>().Play("TMid");
                    break;
                case 2:
                    GetComponent<NovelControl>().OpponentTalk("Because of effect of the card, your stats have increased. Now attack me. Also choose any card, but move it to me.");
                    TutorAnim.GetComponent<Animation>().Play("TRight");
                    break;
                case 1:
                    GetComponent<NovelControl>().OpponentTalk("You reduced my HEAL POINTS and the card went back to the bottom of your deck. Pay attention to the amount of ACTION on the mid, you can play one more card. Do this.");
                    TutorAnim.GetComponent<Animation>().Play("TLR");
                    break;
            }
        }
    }
    /// <summary>
    /// Shows the opponent banner, waits one second, grants three actions on the same Action counter
    /// the player's turn uses, then hands play to IIControl.IIStart.
    /// </summary>
    IEnumerator OpponentsTurn()
    {
        Clock.SetActive(true);
        Clock.GetComponent<Animation>().Play("OpponentsTurn");
        yield return new WaitForSeconds(1f);
        Action.GetComponent<ParamControl>().Change(3);
        GetComponent<IIControl>().IIStart();
    }
    /// <summary>
    /// Up to four cards use a fixed spacing of -70; from five cards on, the overlap grows with the
    /// count. The division is on integers: with 5 cards 636/4 = 159, so spacing is -70 - (212 -
    /// 159) = -123; with 6 cards 636/5 = 127, giving -155. The count is at least 5 in that branch,
    /// so the divisor is never zero.
    /// </summary>
    public void HandFit()
    {
        if (HandPlayer.Count < 5)
            Hand.GetComponent<HorizontalLayoutGroup>().spacing = -70;
        else
            Hand.GetComponent<HorizontalLayoutGroup>().spacing = -70 - (212 - (636 / (HandPlayer.Count - 1)));
        // Destroys any Clone left on a hand card and reactivates that card's Visible child.
        for (int i = 0; i < HandPlayer.Count; i++)
        {
            if (HandPlayer[i].GetComponent<CardControl>().Clone != null)
            {
                Destroy(HandPlayer[i].GetComponent<CardControl>().Clone);
                HandPlayer[i].GetComponent<CardControl>().Clone = null;
                HandPlayer[i].GetComponent<CardControl>().Visible.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Takes up to x cards from the top of DeckPlayer. Each draw builds a fresh Card in Hand from
    /// the top card's ID and destroys the deck object, so hand and deck never share objects. An
    /// empty deck stops the loop early, refits the hand and shows message 6. An x of zero or less
    /// draws nothing and only refits.
    /// </summary>
    public void Draw(int x)
    {
        for (int i = 0; i < x; i++)
        {
            if (DeckPlayer.Count == 0)
            {
                HandFit();
                GetComponent<MessageControl>().MessageStart(6);
                return;
            }
            HandPlayer.Add(Instantiate(Resources.Load<GameObject>("Card")));
            HandPlayer[HandPlayer.Count - 1].GetComponent<CardControl>().Inicialization(DeckPlayer[0].GetComponent<CardControl>().ID.ToString());
            HandPlayer[HandPlayer.Count - 1].transform.SetParent(Hand.transform, false);
            HandPlayer[HandPlayer.Count - 1].GetComponent<Animation>().Play("CardCreate");
            Destroy(DeckPlayer[0]);
            DeckPlayer.RemoveAt(0);
            // This hint checks only the selected name and mode, not the toggles, so it also
            // appears in later rounds of that match.
            if (EventControl.LauncherSelect == "Claire" && EventControl.LauncherMod == "Story Mod")
                switch (HandPlayer[HandPlayer.Count - 1].GetComponent<CardControl>().ID)
                {
                    case 23:
                    case 24:
                        GetComponent<NovelControl>().OpponentTalk("You drew an ATTACK card. This card cannot be played on yourself, only on your opponent, provided you have ENERGY.");
                        break;
                    case 31:
                        GetComponent<NovelControl>().OpponentTalk("You drew an INVASION card. This card cannot be played for BATLE DAMAGE. Its effect will always work on both players.");
                        break;
                }
        }
        HandFit();
    }
    /// <summary>
    /// Destroys every hand card, any hand clones and the whole deck, empties both lists, then calls
    /// IIControl.ClearCard.
    /// </summary>
    public void ClearHand()
    {
        for (int i = 0; i < HandPlayer.Count; i++)
        {
            if (HandPlayer[i].GetComponent<CardControl>().Clone != null)
                Destroy(HandPlayer[i].GetComponent<CardControl>().Clone);
            Destroy(HandPlayer[i]);
        }
        HandPlayer.Clear();
        for (int i = 0; i < DeckPlayer.Count; i++)
            Destroy(DeckPlayer[i]);
        DeckPlayer.Clear();
        GetComponent<IIControl>().ClearCard();
    }
    /// <summary>
    /// Destroys every effect object on both sides and empties both lists.
    /// </summary>
    public void ClearActive()
    {
        for (int i = 0; i < ListActivePlayer.Count; i++)
            Destroy(ListActivePlayer[i]);
        ListActivePlayer.Clear();
        for (int i = 0; i < ListActiveOpponent.Count; i++)
            Destroy(ListActiveOpponent[i]);
        ListActiveOpponent.Clear();
    }
    /// <summary>
    /// B false means the player attacks (HPO, AttackO, Attack2), and B true means the opponent
    /// attacks (HPP, AttackP, Attack1); the two branches mirror each other. The order is: dodge
    /// roll on the defender's Dex, crit roll on the attacker's Dex, damage, ID 31 doubling, health
    /// loss, stat loss, then ID 20 reflection. The damage animation runs last, even on a dodge.
    /// </summary>
    public void NormalAttack(bool B)
    {
        float F;
        // Random.Range(1, 99) gives 1 to 98. A roll succeeds when R < 20 * N, so N = 2 succeeds on
        // 39 of the 98 values. The value 101 set below rules out success for any N up to 5.
        int R = UnityEngine.Random.Range(1, 99);
        GetComponent<SoundControl>().NormalAttack();
        if (B == false)
        {
            // An attacker effect with ID 22 forces R to 101, which blocks the dodge.
            for (int i = 0; i < ListActivePlayer.Count; i++)
                if (ListActivePlayer[i].GetComponent<ActiveControl>().ID == 22)
                {
                    R = 101;
                    break;
                }
            if (R < 20 * ODex.GetComponent<ParamControl>().N)
            {
                AttackO.text = "DODGED";
                AttackO.color = new Color(.5f, 1f, .5f);
                Attack2.Play("AttackO");
                // A dodge costs the defender one Dex and deals no damage.
                ODex.GetComponent<ParamControl>().Change(-1);
            }
            else
            {
                // A fresh roll for the critical check; a defender effect with ID 21 blocks it in
                // the same way.
                R = UnityEngine.Random.Range(1, 99);
                for (int i = 0; i < ListActiveOpponent.Count; i++)
                    if (ListActiveOpponent[i].GetComponent<ActiveControl>().ID == 21)
                    {
                        R = 101;
                        break;
                    }
                if (R < 20 * PDex.GetComponent<ParamControl>().N)
                {
                    PDex.GetComponent<ParamControl>().Change(-1);
                    // Critical damage is (Pow + 1) * 1.5 - Def, floored at 0. With Pow 2 and Def 1
                    // this gives 3 * 1.5 - 1 = 3.5, where a normal hit gives 2.
                    F = (PPow.GetComponent<ParamControl>().N + 1) * 1.5f - ODef.GetComponent<ParamControl>().N;
                    if (F < 0) F = 0;
                    AttackO.text = "CRITICAL\n" + F.ToString();
                    AttackO.color = new Color(1f, .25f, .25f);
                    // Attacker effects on a critical: ID 15 heals the attacker by half the damage
                    // before any doubling, and IDs 16 and 17 call ActiveCreate with IDs 44 and 45.
                    // Every matching entry acts, so two ID 15 effects heal twice.
                    for (int i = 0; i < ListActivePlayer.Count; i++)
                    {
                        if (ListActivePlayer[i].GetComponent<ActiveControl>().ID == 15)
                            Heal(true, F / 2);
                        if (ListActivePlayer[i].GetComponent<ActiveControl>().ID == 16)
                            GetComponent<CardControl>().ActiveCreate(true, 1, 44);
                        if (ListActivePlayer[i].GetComponent<ActiveControl>().ID == 17)
                            GetComponent<CardControl>().ActiveCreate(true, 3, 45);
                    }
                }
                else
                {
                    F = PPow.GetComponent<ParamControl>().N + 1 - ODef.GetComponent<ParamControl>().N;
                    if (F < 0) F = 0;
                    AttackO.text = "BATTLE\n" + F.ToString();
                    AttackO.color = new Color(1f, .25f, .25f);
                }
                // A defender effect with ID 31 doubles the damage after the critical or normal
                // value is fixed, so a 3.5 critical becomes 7. Only the first match counts.
                for (int i = 0; i < ListActiveOpponent.Count; i++)
                    if (ListActiveOpponent[i].GetComponent<ActiveControl>().ID == 31)
                    {
                        F = F * 2;
                        AttackO.text = "DOUBLE\n" + F.ToString();
                        AttackO.color = new Color(1f, .25f, .25f);
                        break;
                    }
                HPO.value -= F;
                Attack2.Play("AttackO");
                // Every hit that lands, including one for 0 damage, costs these two stat points.
                PPow.GetComponent<ParamControl>().Change(-1);
                ODef.GetComponent<ParamControl>().Change(-1);
                // Only while the defender still has health does a defender effect with ID 20 send
                // half the final damage back to the attacker as direct damage; 7 damage returns
                // 3.5.
                if (HPO.value != 0)
                {
                    for (int i = 0; i < ListActiveOpponent.Count; i++)
                        if (ListActiveOpponent[i].GetComponent<ActiveControl>().ID == 20)
                        {
                            DirectDamage(true, F / 2);
                            break;
                        }
                }
            }
        }
        else
        {
            // Mirror of the branch above with the roles swapped: the opponent's effects act as the
            // attacker's, and the player's effects act as the defender's.
            for (int i = 0; i < ListActiveOpponent.Count; i++)
                if (ListActiveOpponent[i].GetComponent<ActiveControl>().ID == 22)
                {
                    R = 101;
                    break;
                }
            if (R < 20 * PDex.GetComponent<ParamControl>().N)
            {
                AttackP.text = "DODGED";
                AttackP.color = new Color(.5f, 1f, .5f);
                Attack1.Play("AttackP");
                PDex.GetComponent<ParamControl>().Change(-1);
            }
            else
            {
                R = UnityEngine.Random.Range(1, 99);
                for (int i = 0; i < ListActivePlayer.Count; i++)
                    if (ListActivePlayer[i].GetComponent<ActiveControl>().ID == 21)
                    {
                        R = 101;
                        break;
                    }
                if (R < 20 * ODex.GetComponent<ParamControl>().N)
                {
                    ODex.GetComponent<ParamControl>().Change(-1);
                    F = (OPow.GetComponent<ParamControl>().N + 1) * 1.5f - PDef.GetComponent<ParamControl>().N;
                    if (F < 0) F = 0;
                    AttackP.text = "CRITICAL\n" + F.ToString();
                    AttackP.color = new Color(1f, .25f, .25f);
                    for (int i = 0; i < ListActiveOpponent.Count; i++)
                    {
                        if (ListActiveOpponent[i].GetComponent<ActiveControl>().ID == 15)
                            Heal(false, F / 2);
                        if (ListActiveOpponent[i].GetComponent<ActiveControl>().ID == 16)
                            GetComponent<CardControl>().ActiveCreate(false, 1, 44);
                        if (ListActiveOpponent[i].GetComponent<ActiveControl>().ID == 17)
                            GetComponent<CardControl>().ActiveCreate(false, 3, 45);
                    }
                }
                else
                {
                    F = OPow.GetComponent<ParamControl>().N + 1 - PDef.GetComponent<ParamControl>().N;
                    if (F < 0) F = 0;
                    AttackP.text = "BATTLE\n" + F.ToString();
                    AttackP.color = new Color(1f, .25f, .25f);
                }
                for (int i = 0; i < ListActivePlayer.Count; i++)
                    if (ListActivePlayer[i].GetComponent<ActiveControl>().ID == 31)
                    {
                        F = F * 2;
                        AttackP.text = "DOUBLE\n" + F.ToString();
                        AttackP.color = new Color(1f, .25f, .25f);
                        break;
                    }
                HPP.value -= F;
                Attack1.Play("AttackP");
                OPow.GetComponent<ParamControl>().Change(-1);
                PDef.GetComponent<ParamControl>().Change(-1);
                if (HPP.value != 0)
                {
                    for (int i = 0; i < ListActivePlayer.Count; i++)
                        if (ListActivePlayer[i].GetComponent<ActiveControl>().ID == 20)
                        {
                            DirectDamage(false, F / 2);
                            break;
                        }
                }
            }
        }
        DamageinaStart(B);
    }
    /// <summary>
    /// b false hits HPO and b true hits HPP; d defaults to 1. An ID 32 effect in the opponent's
    /// list doubles d whichever side is hit, so 1 becomes 2. Both labels get the same colour, but
    /// only the hit side's text and animation change.
    /// </summary>
    public void DirectDamage(bool b, float d = 1)
    {
        GetComponent<SoundControl>().SpecialAttack();
        for (int i = 0; i < ListActiveOpponent.Count; i++)
            if (ListActiveOpponent[i].GetComponent<ActiveControl>().ID == 32)
            {
                d = d * 2;
                break;
            }
        AttackO.color = new Color(.5f, .5f, 1f);
        AttackP.color = new Color(.5f, .5f, 1f);
        if (b == false)
        {
            HPO.value -= d;
            AttackO.text = "DIRECT\n" + d.ToString();
            Attack2.Play("AttackO");
        }
        else
        {
            HPP.value -= d;
            AttackP.text = "DIRECT\n" + d.ToString();
            Attack1.Play("AttackP");
        }
        DamageinaStart(b);
    }
    /// <summary>
    /// Does nothing once either health is 0. An ID 33 effect in the opponent's list flips the sign
    /// for either side, and then the healed side's ID 19 doubles it. Example: b false, d = 2, with
    /// the opponent holding 33 and 19: d goes to -2, then -4, HPO drops by 4 and the label reads
    /// DIRECT 4. A negative d works as damage the same way.
    /// </summary>
    public void Heal(bool b, float d)
    {
        if (HPO.value == 0 || HPP.value == 0) return;
        for (int i = 0; i < ListActiveOpponent.Count; i++)
            if (ListActiveOpponent[i].GetComponent<ActiveControl>().ID == 33)
            {
                d = -d;
                break;
            }
        if (b == false)
        {
            for (int i = 0; i < ListActiveOpponent.Count; i++)
                if (ListActiveOpponent[i].GetComponent<ActiveControl>().ID == 19)
                {
                    d = d * 2;
                    break;
                }
            HPO.value += d;
            if (d < 0)
            {
                GetComponent<SoundControl>().ASE.PlayOneShot(GetComponent<SoundControl>().ZFIRE);
                AttackO.text = "DIRECT\n" + (d * -1).ToString();
                AttackO.color = new Color(.5f, .5f, 1f);
            }
            else
            {
                GetComponent<SoundControl>().ASE.PlayOneShot(GetComponent<SoundControl>().ZHEAL);
                AttackO.text = "HEAL\n" + d.ToString();
                AttackO.color = new Color(.5f, 1f, .5f);
            }
            Attack2.Play("AttackO");
        }
        else
        {
            for (int i = 0; i < ListActivePlayer.Count; i++)
                if (ListActivePlayer[i].GetComponent<ActiveControl>().ID == 19)
                {
                    d = d * 2;
                    break;
                }
            HPP.value += d;
            if (d < 0)
            {
                GetComponent<SoundControl>().ASE.PlayOneShot(GetComponent<SoundControl>().ZFIRE);
                AttackP.text = "DIRECT\n" + (d * -1).ToString();
                AttackP.color = new Color(.5f, .5f, 1f);
            }
            else
            {
                GetComponent<SoundControl>().ASE.PlayOneShot(GetComponent<SoundControl>().ZHEAL);
                AttackP.text = "HEAL\n" + d.ToString();
                AttackP.color = new Color(.5f, 1f, .5f);
            }
            Attack1.Play("AttackP");
        }
        // With n set, Damageina uses the S animations on Sprite3 and leaves Sprite1 unchanged for
        // the first second.
        DamageinaStart(b, true);
    }
    /// <summary>
    /// Ends the player's turn, either from the button or from a stun in YourTurn. It counts the
    /// turn, resets the End button's look, lowers Action by five, applies end-of-turn effects and
    /// starts the opponent's turn. Player effect 14 heals the player by 1 + T/4, and opponent
    /// effect 45 deals that amount to the opponent through a negative Heal; with T = 8 either gives
    /// 3. Only the first match on each side acts.
    /// </summary>
    public void EndTurnClick()
    {
        TutorAnim.SetActive(false);
        Turn++;
        End.sprite = Resources.Load<Sprite>("EndBlue");
        End.GetComponent<Animation>().Stop();
        End.color = Color.white;
        Action.GetComponent<ParamControl>().Change(-5);
        for (int i = 0; i < ListActivePlayer.Count; i++)
            if (ListActivePlayer[i].GetComponent<ActiveControl>().ID == 14)
            {
                Heal(true, 1 + ListActivePlayer[i].GetComponent<ActiveControl>().T / 4);
                break;
            }
        // This goes through Heal, so an opponent ID 33 effect turns this damage into healing and
        // ID 19 doubles it.
        for (int i = 0; i < ListActiveOpponent.Count; i++)
            if (ListActiveOpponent[i].GetComponent<ActiveControl>().ID == 45)
            {
                Heal(false, -1 - ListActiveOpponent[i].GetComponent<ActiveControl>().T / 4);
                break;
            }
        GetComponent<NovelControl>().DialogClear();
        StartCoroutine(OpponentsTurn());
    }
    public void AttackinaStart(bool B = false)
    {
        StartCoroutine(Attackina(B));
    }
    /// <summary>
    /// B true plays PDamage and false plays ODamage. The method waits a quarter second, then
    /// resolves NormalAttack with the same B.
    /// </summary>
    IEnumerator Attackina(bool B = false)
    {
        if (B == true)
            Damage.Play("PDamage");
        else
            Damage.Play("ODamage");
        yield return new WaitForSeconds(0.25f);
        NormalAttack(B);
    }
    /// <summary>
    /// Acts only while a card is held in CardCursor. Glow follows ToOpen for every type, but Attack
    /// and Invasion cards return before OpenClose is set or any flip plays. With ToOpen true,
    /// FlipClose plays only while Close is inactive; with false, FlipOpen plays only while Close is
    /// active.
    /// </summary>
    public void ZoneEnter(bool ToOpen)
    {
        if (CardCursor != null)
        {
            CardCursor.GetComponent<CardControl>().GlowControl(ToOpen);
            if (CardCursor.GetComponent<CardControl>().Type.text == "Attack" || CardCursor.GetComponent<CardControl>().Type.text == "Invasion")
                return;

            CardCursor.GetComponent<CardControl>().OpenClose = ToOpen;

            if (ToOpen)
            {
                if (CardCursor.GetComponent<CardControl>().Close.activeInHierarchy == false)
                    CardCursor.GetComponent<Animation>().Play("FlipClose");
            }
            else
            {
                if (CardCursor.GetComponent<CardControl>().Close.activeInHierarchy == true)
                    CardCursor.GetComponent<Animation>().Play("FlipOpen");
            }
        }
    }
    /// <summary>
    /// Turns off the glow only; OpenClose and the card's face stay as ZoneEnter left them.
    /// </summary>
    public void ZoneExit()
    {
        if (CardCursor != null)
            CardCursor.GetComponent<CardControl>().Glow.SetActive(false);
    }
    /// <summary>
    /// Player defeat is checked first, so if both sliders are 0 the round counts as a loss. Either
    /// result resets the End button and disables EndTurn before its result coroutine starts. With
    /// both sliders above 0 nothing happens.
    /// </summary>
    public void EndGame()
    {
        if (HPP.value == 0)
        {
            End.sprite = Resources.Load<Sprite>("EndBlue");
            End.GetComponent<Animation>().Stop();
            End.color = Color.white;
            EndTurn.interactable = false;
            StartCoroutine(Defeatina());
        }
        else if (HPO.value == 0)
        {
            End.sprite = Resources.Load<Sprite>("EndBlue");
            End.GetComponent<Animation>().Stop();
            End.color = Color.white;
            EndTurn.interactable = false;
            StartCoroutine(Winina());
        }
    }
    /// <summary>
    /// The music name is picked from OT2 before TogleWin(2) runs, so it reflects the score before
    /// this loss. After the win is recorded, OT2 on means a second loss, and both modes set
    /// LauncherStart and call MegaStart(1). Otherwise S1D is set and MegaStart(5) is called.
    /// </summary>
    IEnumerator Defeatina()
    {
        yield return new WaitForSeconds(1f);
        if (OT2.isOn == true)
            GetComponent<SoundControl>().MusicStop(EventControl.LauncherSelect + "+");
        else
            GetComponent<SoundControl>().MusicStop(EventControl.LauncherSelect);
        GetComponent<SoundControl>().ASE.PlayOneShot(GetComponent<SoundControl>().ZDRAMA);
        Effect.Play("Defeat");
        TogleWin(2);
        yield return new WaitForSeconds(1.5f);
        if (OT2.isOn == true)
        {
            if (EventControl.LauncherMod == "Free Mod")
            {
                EventControl.LauncherStart = true;
                GetComponent<FrontControl>().MegaStart(1);
            }
            else
            {
                EventControl.LauncherStart = true;
                GetComponent<FrontControl>().MegaStart(1);
            }
        }
        else
        {
            GetComponent<NovelControl>().S1D = '2';
            GetComponent<FrontControl>().MegaStart(5);
        }
    }
    /// <summary>
    /// The same sequence for a win, read from PT2. A second win in free mode calls MegaStart(1)
    /// and, when Steamworks is initialised, sets the Steam achievement named Win plus the selected
    /// name. In story mode the plain track restarts, S3D is set and MegaStart(7) runs. A first win
    /// calls MegaStart(5).
    /// </summary>
    IEnumerator Winina()
    {
        yield return new WaitForSeconds(1f);
        GetComponent<SoundControl>().ASE.PlayOneShot(GetComponent<SoundControl>().ZDRAMA);
        if (PT2.isOn == true)
            GetComponent<SoundControl>().MusicStop(EventControl.LauncherSelect + "+");
        else
            GetComponent<SoundControl>().MusicStop(EventControl.LauncherSelect);
        Effect.Play("Victory");
        TogleWin(1);
        yield return new WaitForSeconds(1.5f);
        if (PT2.isOn == true)
        {
            if (EventControl.LauncherMod == "Free Mod")
            {
                EventControl.LauncherStart = true;
                GetComponent<FrontControl>().MegaStart(1);
                if (SteamManager.Initialized)
                    Steamworks.SteamUserStats.SetAchievement("Win" + EventControl.LauncherSelect);
            }
            else
            {
                GetComponent<SoundControl>().MusicStart(EventControl.LauncherSelect); 
                GetComponent<NovelControl>().S3D = '3';
                GetComponent<FrontControl>().MegaStart(7);
            }
        }
        else
            GetComponent<FrontControl>().MegaStart(5);
    }
    /// <summary>
    /// Refills both sliders to max, writing the player's slider first when it is at 0 and the
    /// opponent's first otherwise; the end values are the same either way. It then lowers all eight
    /// stats and Action by five through ParamControl.Change.
    /// </summary>
    public void HealBalance()
    {
        if (HPP.value == 0)
        {
            HPP.value = HPP.maxValue;
            HPO.value = HPO.maxValue;
        }
        else
        {
            HPO.value = HPO.maxValue;
            HPP.value = HPP.maxValue;
        }
        OPow.GetComponent<ParamControl>().Change(-5);
        ODef.GetComponent<ParamControl>().Change(-5);
        ODex.GetComponent<ParamControl>().Change(-5);
        OEne.GetComponent<ParamControl>().Change(-5);
        PPow.GetComponent<ParamControl>().Change(-5);
        PDef.GetComponent<ParamControl>().Change(-5);
        PDex.GetComponent<ParamControl>().Change(-5);
        PEne.GetComponent<ParamControl>().Change(-5);
        Action.GetComponent<ParamControl>().Change(-5);
    }
    public void DamageinaStart(bool B, bool n = false)
    {
        StartCoroutine(Damageina(B, n));
    }
    /// <summary>
    /// Plays a reaction on one character, then a resting loop one second later. B true animates
    /// Sprite1 and B false animates Sprite3. On Sprite1, OT1 picks set 2 over set 1. On Sprite3,
    /// PT2 picks anim3R; otherwise PT1 picks set 2 over set 1.
    /// </summary>
    IEnumerator Damageina(bool B, bool n = false)
    {
        if (B == true)
        {
            if (OT1.isOn == true)
            {
                if (n == false)
                    GetComponent<NovelControl>().Sprite1.GetComponent<ListAnim>().Spine.AnimationState.SetAnimation(0, GetComponent<NovelControl>().Sprite1.GetComponent<ListAnim>().anim2R, true).TimeScale = 1f;
            }
            else
            {
                if (n == false)
                    GetComponent<NovelControl>().Sprite1.GetComponent<ListAnim>().Spine.AnimationState.SetAnimation(0, GetComponent<NovelControl>().Sprite1.GetComponent<ListAnim>().anim1R, true).TimeScale = 1f;
            }
        }
        else
        {
            if (PT1.isOn == true)
            {
                if (PT2.isOn == false)
                {
                    if (n == true)
                        GetComponent<NovelControl>().Sprite3.GetComponent<ListAnim>().Spine.AnimationState.SetAnimation(0, GetComponent<NovelControl>().Sprite3.GetComponent<ListAnim>().anim2S, true).TimeScale = 1f;
                    else
                        GetComponent<NovelControl>().Sprite3.GetComponent<ListAnim>().Spine.AnimationState.SetAnimation(0, GetComponent<NovelControl>().Sprite3.GetComponent<ListAnim>().anim2R, true).TimeScale = 1f;
                }
                else
                    GetComponent<NovelControl>().Sprite3.GetComponent<ListAnim>().Spine.AnimationState.SetAnimation(0, GetComponent<NovelControl>().Sprite3.GetComponent<ListAnim>().anim3R, true).TimeScale = 1f;
            }
            else
            {
                if (n == true)
                    GetComponent<NovelControl>().Sprite3.GetComponent<ListAnim>().Spine.AnimationState.SetAnimation(0, GetComponent<NovelControl>().Sprite3.GetComponent<ListAnim>().anim1S, true).TimeScale = 1f;
                else
                    GetComponent<NovelControl>().Sprite3.GetComponent<ListAnim>().Spine.AnimationState.SetAnimation(0, GetComponent<NovelControl>().Sprite3.GetComponent<ListAnim>().anim1R, true).TimeScale = 1f;
            }
        }
        yield return new WaitForSeconds(1f);
        if (B == true)
        {
            if (OT1.isOn == true)
                GetComponent<NovelControl>().Sprite1.GetComponent<ListAnim>().Spine.AnimationState.SetAnimation(0, GetComponent<NovelControl>().Sprite1.GetComponent<ListAnim>().anim2N, true).TimeScale = 1f;
            else
                GetComponent<NovelControl>().Sprite1.GetComponent<ListAnim>().Spine.AnimationState.SetAnimation(0, GetComponent<NovelControl>().Sprite1.GetComponent<ListAnim>().anim1N, true).TimeScale = 1f;
        }
        else
        {
            // With PT2 on, Sprite3 stays on anim3R after the second as well, since there is no N
            // variant for that case.
            if (PT2.isOn == false)
            {
                if (PT1.isOn == true)
                    GetComponent<NovelControl>().Sprite3.GetComponent<ListAnim>().Spine.AnimationState.SetAnimation(0, GetComponent<NovelControl>().Sprite3.GetComponent<ListAnim>().anim2N, true).TimeScale = 1f;
                else
                    GetComponent<NovelControl>().Sprite3.GetComponent<ListAnim>().Spine.AnimationState.SetAnimation(0, GetComponent<NovelControl>().Sprite3.GetComponent<ListAnim>().anim1N, true).TimeScale = 1f;
            }
            else
                GetComponent<NovelControl>().Sprite3.GetComponent<ListAnim>().Spine.AnimationState.SetAnimation(0, GetComponent<NovelControl>().Sprite3.GetComponent<ListAnim>().anim3R, true).TimeScale = 1f;
        }
    }

    /// <summary>
    /// Sets PT1 on and drops HPO to 0 without calling EndGame or TogleWin itself.
    /// </summary>
    public void BOOM()
    {
        PT1.isOn = true;
        HPO.value = 0;
    }
}
