/*
 * Drives the computer opponent's turn. It builds and shuffles the opponent deck from a fixed id
 * list chosen by EventControl.LauncherSelect, draws up to five cards, and plays them one at a time
 * while the Action parameter on GameControl stays above zero. IIStart begins a turn, IIGo picks
 * the next card by rotating the hand until its front card passes a per-id condition, and Turn
 * plays that card and calls IIGo again. IIEnd applies end-of-turn effects and hands control back
 * through YourTurnStart. HandOpponent and DeckOpponent hold the live card objects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class IIControl : MonoBehaviour
{
    /// <summary>
    /// Each deck string holds 15 space-separated card ids; NewDeck turns one of them into the
    /// opponent deck.
    /// </summary>
    public string ClaireDeck = "0 0 1 1 2 3 13 13 20 20 19 27 27 21 21";
    public string AliaDeck = "1 1 5 5 5 9 9 15 16 17 22 22 12 12 21";
    public string JynDeck = "3 3 4 4 4 8 8 12 12 13 13 22 22 31 21";
    public string BrienneDeck = "0 0 7 7 7 11 11 14 21 23 23 24 26 32 21";
    public string EretiaDeck = "0 0 3 3 6 7 10 11 25 28 29 34 34 13 13";

    public List<GameObject> HandOpponent;
    public List<GameObject> DeckOpponent;

    public Transform HandO;
    public Transform Table;

    /// <summary>
    /// Only "Claire", "Alia", "Brienne" and "Eretria" pick their own list; any other selection,
    /// "Jyn" included, gets JynDeck. New cards are appended to DeckOpponent without clearing it
    /// first.
    /// </summary>
    public void NewDeck()
    {
        List<string> buf;
        switch (EventControl.LauncherSelect)
        {
            case "Claire":
                buf = ClaireDeck.Split(' ').ToList();
                break;
            case "Alia":
                buf = AliaDeck.Split(' ').ToList();
                break;
            case "Brienne":
                buf = BrienneDeck.Split(' ').ToList();
                break;
            case "Eretria":
                buf = EretiaDeck.Split(' ').ToList();
                break;
            default:
                buf = JynDeck.Split(' ').ToList();
                break;
        }
        // Swaps each position with a random index in [0, Count), since Random.Range with int
        // arguments excludes the upper bound.
        for (var i = 0; i < buf.Count; i++)
        {
            var temp = buf[i];
            var randomIndex = Random.Range(0, buf.Count);
            buf[i] = buf[randomIndex];
            buf[randomIndex] = temp;
        }
        for (var i = 0; i < buf.Count; i++)
        {
            DeckOpponent.Add(Instantiate(Resources.Load<GameObject>("Card")));
            // Count - 1 indexes the card just appended, so this holds even when DeckOpponent
            // already had cards.
            DeckOpponent[GetComponent<IIControl>().DeckOpponent.Count - 1].transform.SetParent(GetComponent<GameControl>().DeckO.transform, false);
            DeckOpponent[GetComponent<IIControl>().DeckOpponent.Count - 1].GetComponent<CardControl>().Inicialization(buf[i]);
        }
    }

    /// <summary>
    /// Destroys every hand and deck object and empties both lists, so later Count checks see no
    /// destroyed entries.
    /// </summary>
    public void ClearCard()
    {
        for (var i = 0; i < HandOpponent.Count; i++)
        {
            Destroy(HandOpponent[i]);
        }
        HandOpponent.Clear();
        for (var i = 0; i < DeckOpponent.Count; i++)
        {
            Destroy(DeckOpponent[i]);
        }
        DeckOpponent.Clear();
    }

    /// <summary>
    /// An opponent active effect with ID 44 stuns the opponent: feedback plays and IIEnd runs at
    /// once, skipping the draw and all card play.
    /// </summary>
    public void IIStart()
    {
        for (var i = 0; i < GetComponent<GameControl>().ListActiveOpponent.Count; i++)
        {
            if (GetComponent<GameControl>().ListActiveOpponent[i].GetComponent<ActiveControl>().ID == 44)
            {
                GetComponent<SoundControl>().ButtonClick();
                GetComponent<GameControl>().AttackO.text = "STUN";
                GetComponent<GameControl>().AttackO.color = new Color(1, 0.25f, 0.25f);
                GetComponent<GameControl>().Attack2.Play("AttackO");
                IIEnd();
                return;
            }
        }
        // Tops the hand up to five, e.g. 2 cards in hand draw 3. Draw can stop early when it
        // rebuilds the deck, so the hand may still be short or even empty.
        if (HandOpponent.Count < 5){
            Draw(5 - HandOpponent.Count);
        }
        if(HandOpponent.Count != 0){ 
            IIGo();
        }
        else{ 
            IIEnd();
        }
    }
    
    /// <summary>
    /// Lowers Action by 5, lets effects tick, then calls YourTurnStart to pass control to the
    /// player.
    /// </summary>
    public void IIEnd()
    {
        GetComponent<NovelControl>().DialogClear();
        GetComponent<GameControl>().Action.GetComponent<ParamControl>().Change(-5);
        for (var i = 0; i < GetComponent<GameControl>().ListActiveOpponent.Count; i++)
        {
            // Only the first opponent effect with ID 14 counts; it heals the opponent by 1 + T / 4
            // with integer division, e.g. T = 7 gives 2.
            if (GetComponent<GameControl>().ListActiveOpponent[i].GetComponent<ActiveControl>().ID == 14)
            {
                GetComponent<GameControl>().Heal(false, 1 + GetComponent<GameControl>().ListActiveOpponent[i].GetComponent<ActiveControl>().T / 4);
                break;
            }
        }
        for (var i = 0; i < GetComponent<GameControl>().ListActivePlayer.Count; i++)
        {
            // The first player effect with ID 45 applies a negative heal of -1 - T / 4 to the
            // player, e.g. T = 8 gives -3, but not once the player's HP is 0.
            if (GetComponent<GameControl>().ListActivePlayer[i].GetComponent<ActiveControl>().ID == 45 && GetComponent<GameControl>().HPP.value != 0)
            {
                GetComponent<GameControl>().Heal(true, -1 - GetComponent<GameControl>().ListActivePlayer[i].GetComponent<ActiveControl>().T / 4);
                break;
            }
        }
        GetComponent<GameControl>().YourTurnStart();
    }

    /// <summary>
    /// Turn calls this again after each play, so it repeats until Action or the hand runs out. If
    /// either HP is 0 it returns without calling IIEnd.
    /// </summary>
    public void IIGo()
    {
        int tries = 0;
        if (GetComponent<GameControl>().HPO.value == 0 || GetComponent<GameControl>().HPP.value == 0)
        {
            return;
        }
        if (GetComponent<GameControl>().Action.GetComponent<ParamControl>().N != 0 && HandOpponent.Count != 0)
        {
            bool skip = true;
            // Each pass tests the front card and moves a failing card to the back. Example: hand
            // [4, 13, 0] with OPow N = 4, HPO = 20 and Action N = 2 rotates 4 and 13 away and
            // plays 0 on the third try.
            while (skip)
            {
                skip = true;
                // Ids without a case, such as 30 or 33, always stay skipped. Cards 4 to 7 play
                // only while the matching opponent parameter is below 4. Cards 8 to 11 need one
                // parameter above 0 and another below 3.
                switch (HandOpponent[0].GetComponent<CardControl>().ID)
                {
                    case 0: skip = false;
                        break;
                    case 1: skip = false;
                        break;
                    case 2: skip = false;
                        break;
                    case 3: skip = false;
                        break;
                    case 4: if (GetComponent<GameControl>().OPow.GetComponent<ParamControl>().N < 4) skip = false;
                        break;
                    case 5: if (GetComponent<GameControl>().ODex.GetComponent<ParamControl>().N < 4) skip = false;
                        break;
                    case 6: if (GetComponent<GameControl>().ODef.GetComponent<ParamControl>().N < 4) skip = false;
                        break;
                    case 7: if (GetComponent<GameControl>().OEne.GetComponent<ParamControl>().N < 4) skip = false;
                        break;
                    
                    case 8: if (GetComponent<GameControl>().OEne.GetComponent<ParamControl>().N > 0 && GetComponent<GameControl>().OPow.GetComponent<ParamControl>().N < 3) skip = false;
                        break;
                    case 9: if (GetComponent<GameControl>().ODef.GetComponent<ParamControl>().N > 0 && GetComponent<GameControl>().ODex.GetComponent<ParamControl>().N < 3) skip = false;
                        break;
                    case 10: if (GetComponent<GameControl>().ODex.GetComponent<ParamControl>().N > 0 && GetComponent<GameControl>().ODef.GetComponent<ParamControl>().N < 3) skip = false;
                        break;
                    case 11: if (GetComponent<GameControl>().OPow.GetComponent<ParamControl>().N > 0 && GetComponent<GameControl>().OEne.GetComponent<ParamControl>().N < 3) skip = false;
                        break;

                    // Card 12 plays only while Action is below the hand size.
                    case 12: if (GetComponent<GameControl>().Action.GetComponent<ParamControl>().N < HandOpponent.Count) skip = false;
                        break;
                    case 13: if (GetComponent<GameControl>().HPO.value < 14 || GetComponent<GameControl>().Action.GetComponent<ParamControl>().N == 1) skip = false;
                        break;
                    case 14: if (GetComponent<GameControl>().HPO.value < 14 || GetComponent<GameControl>().Action.GetComponent<ParamControl>().N == 1) skip = false;
                        break;
                    case 15: if (GetComponent<GameControl>().ODex.GetComponent<ParamControl>().N > 2) skip = false;
                        break;
                    case 16: if (GetComponent<GameControl>().ODex.GetComponent<ParamControl>().N > 2) skip = false;
                        break;
                    case 17: if (GetComponent<GameControl>().ODex.GetComponent<ParamControl>().N > 2) skip = false;
                        break;
                    case 18: skip = false;
                        break;
                    // Card 19 plays only if the hand also holds 13, 14 or 27 and HPO is below 14.
                    case 19: for (var i = 0; i < HandOpponent.Count; i++)
                        {
                            if (HandOpponent[i].GetComponent<CardControl>().ID == 13 || HandOpponent[i].GetComponent<CardControl>().ID == 14 || HandOpponent[i].GetComponent<CardControl>().ID == 27)
                            {
                                if (GetComponent<GameControl>().HPO.value < 14)
                                {
                                    skip = false;
                                    break;
                                }
                            }
                        }
                        break;
                    case 20: skip = false;
                        break;
                    case 21: skip = false;
                        break;
                    case 22: skip = false;
                        break;
                    // Cards 23 to 29 all need OEne above 0. Except for 24 they play on the last
                    // action or with OEne above 2, while 24 needs the last action. Cards 28 and 29
                    // also check player parameters.
                    case 23: if (GetComponent<GameControl>().OEne.GetComponent<ParamControl>().N > 0 && (GetComponent<GameControl>().Action.GetComponent<ParamControl>().N == 1 || GetComponent<GameControl>().OEne.GetComponent<ParamControl>().N > 2)) skip = false;
                        break;
                    case 24: if (GetComponent<GameControl>().OEne.GetComponent<ParamControl>().N > 0 && GetComponent<GameControl>().Action.GetComponent<ParamControl>().N == 1) skip = false;
                        break;
                    case 25: if (GetComponent<GameControl>().OEne.GetComponent<ParamControl>().N > 0 && (GetComponent<GameControl>().Action.GetComponent<ParamControl>().N == 1 || GetComponent<GameControl>().OEne.GetComponent<ParamControl>().N > 2)) skip = false;
                        break;
                    case 26: if (GetComponent<GameControl>().OEne.GetComponent<ParamControl>().N > 0 && (GetComponent<GameControl>().Action.GetComponent<ParamControl>().N == 1 || GetComponent<GameControl>().OEne.GetComponent<ParamControl>().N > 2)) skip = false;
                        break;
                    case 27: if (GetComponent<GameControl>().OEne.GetComponent<ParamControl>().N > 0 && (GetComponent<GameControl>().Action.GetComponent<ParamControl>().N == 1 || GetComponent<GameControl>().OEne.GetComponent<ParamControl>().N > 2)) skip = false;
                        break;
                    case 28: if (GetComponent<GameControl>().OEne.GetComponent<ParamControl>().N > 0 && (GetComponent<GameControl>().Action.GetComponent<ParamControl>().N == 1 || GetComponent<GameControl>().OEne.GetComponent<ParamControl>().N > 2) && (GetComponent<GameControl>().PDef.GetComponent<ParamControl>().N > 1 || GetComponent<GameControl>().PEne.GetComponent<ParamControl>().N > 1)) skip = false;
                        break;
                    case 29: if (GetComponent<GameControl>().OEne.GetComponent<ParamControl>().N > 0 && (GetComponent<GameControl>().Action.GetComponent<ParamControl>().N == 1 || GetComponent<GameControl>().OEne.GetComponent<ParamControl>().N > 2) && (GetComponent<GameControl>().PDex.GetComponent<ParamControl>().N > 1 || GetComponent<GameControl>().PPow.GetComponent<ParamControl>().N > 1)) skip = false;
                        break;
                    case 31: if (GetComponent<GameControl>().Action.GetComponent<ParamControl>().N != 1) skip = false;
                        break;
                    // Card 32 needs at least one more action after it, a card with id 23 or 26
                    // right behind it, and OEne above 2.
                    case 32: if (GetComponent<GameControl>().Action.GetComponent<ParamControl>().N != 1 && HandOpponent.Count > 1 && (HandOpponent[1].GetComponent<CardControl>().ID == 23 || HandOpponent[1].GetComponent<CardControl>().ID == 26) && GetComponent<GameControl>().OEne.GetComponent<ParamControl>().N > 2) skip = false;
                        break;
                    case 34: if (GetComponent<GameControl>().Action.GetComponent<ParamControl>().N != 1 && GetComponent<GameControl>().HPO.value < GetComponent<GameControl>().HPP.value && GetComponent<GameControl>().HPO.value < 5) skip = false;
                        break;
                }
                if (skip)
                {
                    HandOpponent.Add(HandOpponent[0]);
                    HandOpponent.RemoveAt(0);
                }
                tries++;
                // After five skipped checks in a row, MassAttackina spends the remaining actions
                // instead. With fewer than five cards, the same cards are tested more than once.
                if (skip && tries == 5)
                {
                    StartCoroutine(MassAttackina());
                    return;
                }
            }
            // The chosen card now sits at HandOpponent[0], which Turn relies on.
            StartCoroutine(Turn());
        }
        else
        {
            StartCoroutine(Pause());
        }
    }

    /// <summary>
    /// Runs when no card passes IIGo's conditions. Each pass of the first phase turns the first
    /// card whose Type text is neither "Attack" nor "Invasion" into an attack and returns its id to
    /// the bottom of DeckOpponent. The phase stops when no such card is left.
    /// </summary>
    IEnumerator MassAttackina()
    {
        int s = 0;
        while (GetComponent<GameControl>().Action.GetComponent<ParamControl>().N != 0)
        {
            yield return new WaitForSeconds(0.5f);
            s = -1;
            for (var i = 0; i < HandOpponent.Count; i++)
            {
                if (HandOpponent[i].GetComponent<CardControl>().Type.text != "Attack" && HandOpponent[i].GetComponent<CardControl>().Type.text != "Invasion")
                {
                    HandOpponent[i].transform.SetParent(Table, false);
                    HandOpponent[i].GetComponent<Animation>().Play("OpponentAttack");

                    // s keeps the index across the wait, so the same card is recycled and removed
                    // afterwards.
                    s = i;
                    yield return new WaitForSeconds(1.5f);

                    GetComponent<GameControl>().AttackinaStart(true);
                    DeckOpponent.Add(Instantiate(Resources.Load<GameObject>("Card")));
                    DeckOpponent[DeckOpponent.Count - 1].transform.SetParent(GetComponent<GameControl>().DeckO.transform, false);
                    DeckOpponent[DeckOpponent.Count - 1].GetComponent<CardControl>().Inicialization(HandOpponent[s].GetComponent<CardControl>().ID.ToString());

                    Destroy(HandOpponent[s]);
                    HandOpponent.RemoveAt(s);
                    GetComponent<GameControl>().Action.GetComponent<ParamControl>().Change(-1);
                    break;
                }
            }
            if (s == -1) break;
            // When either HP reaches 0, Action is lowered by 5 before the loop condition is tested
            // again.
            if (GetComponent<GameControl>().HPO.value == 0 || GetComponent<GameControl>().HPP.value == 0)
            {
                GetComponent<GameControl>().Action.GetComponent<ParamControl>().Change(-5);
            }
        }
        // If actions and OEne remain, the second phase plays at most one "Attack" card through
        // CardActive. If no Attack card is found or the fight is over, Action is lowered by 5.
        // Pause then ends the turn.
        if (GetComponent<GameControl>().Action.GetComponent<ParamControl>().N != 0 && GetComponent<GameControl>().OEne.GetComponent<ParamControl>().N != 0)
        {
            yield return new WaitForSeconds(0.5f);
            s = -1;
            for (var i = 0; i < HandOpponent.Count; i++)
            {
                if (HandOpponent[i].GetComponent<CardControl>().Type.text == "Attack")
                {
                    HandOpponent[i].transform.SetParent(Table, false);
                    HandOpponent[i].GetComponent<Animation>().Play("OpponentActive");

                    s = i;
                    yield return new WaitForSeconds(1.5f);

                    HandOpponent[s].GetComponent<CardControl>().CardActive(true);
                    Destroy(HandOpponent[s]);
                    HandOpponent.RemoveAt(s);
                    GetComponent<GameControl>().Action.GetComponent<ParamControl>().Change(-1);
                    break;
                }
            }
            if (s == -1 || GetComponent<GameControl>().HPO.value == 0 || GetComponent<GameControl>().HPP.value == 0)
            {
                GetComponent<GameControl>().Action.GetComponent<ParamControl>().Change(-5);
            }
        }
        StartCoroutine(Pause());
    }

    /// <summary>
    /// Delays IIEnd by one second of game time.
    /// </summary>
    IEnumerator Pause()
    {
        yield return new WaitForSeconds(1f);
        IIEnd();
    }
    
    /// <summary>
    /// On the last action with OEne above 2, the first "Attack" card anywhere in the hand is
    /// played. Otherwise s stays 0 and the front card chosen by IIGo is used.
    /// </summary>
    IEnumerator Turn()
    {
        int s = 0;
        yield return new WaitForSeconds(0.5f);
        bool f = false;

        if (GetComponent<GameControl>().Action.GetComponent<ParamControl>().N == 1 && GetComponent<GameControl>().OEne.GetComponent<ParamControl>().N > 2)
        {
            for (var i = 0; i < HandOpponent.Count; i++)
            {
                if (HandOpponent[i].GetComponent<CardControl>().Type.text == "Attack")
                {
                    f = true;
                    HandOpponent[i].transform.SetParent(Table, false);
                    HandOpponent[i].GetComponent<Animation>().Play("OpponentActive");
                    s = i;
                    break;
                }
            }
        }
        if (!f)
        {
            HandOpponent[0].transform.SetParent(Table, false);
            // On the last action, a front card that is not an Attack is used as an attack rather
            // than activated. The resolve step below repeats this test, so the animation matches
            // what happens.
            if (GetComponent<GameControl>().Action.GetComponent<ParamControl>().N != 1 || HandOpponent[0].GetComponent<CardControl>().Type.text == "Attack")
            {
                HandOpponent[0].GetComponent<Animation>().Play("OpponentActive");
            }
            else
            {
                HandOpponent[0].GetComponent<Animation>().Play("OpponentAttack");
            }
        }
        yield return new WaitForSeconds(1.5f);

        // Activated cards are destroyed after CardActive. Attacked cards go through AttackinaStart
        // and their id is appended to DeckOpponent, so they can be drawn again later. Either way
        // one action is spent.
        if (GetComponent<GameControl>().Action.GetComponent<ParamControl>().N != 1 || HandOpponent[s].GetComponent<CardControl>().Type.text == "Attack")
        {
            HandOpponent[s].GetComponent<CardControl>().CardActive(true);
            Destroy(HandOpponent[s]);
            HandOpponent.RemoveAt(s);
        }
        else
        {
            GetComponent<GameControl>().AttackinaStart(true);
            DeckOpponent.Add(Instantiate(Resources.Load<GameObject>("Card")));
            DeckOpponent[DeckOpponent.Count - 1].transform.SetParent(GetComponent<GameControl>().DeckO.transform, false);
            DeckOpponent[DeckOpponent.Count - 1].GetComponent<CardControl>().Inicialization(HandOpponent[s].GetComponent<CardControl>().ID.ToString());
            Destroy(HandOpponent[s]);
            HandOpponent.RemoveAt(s);
        }
        GetComponent<GameControl>().Action.GetComponent<ParamControl>().Change(-1);
        IIGo();
    }

    /// <summary>
    /// Each draw creates a fresh card with the id of DeckOpponent[0] and destroys the deck object.
    /// An empty deck is rebuilt with NewDeck at the cost of halving HPO.value (e.g. 20 becomes 10),
    /// and the loop then stops, so the rest of that draw is lost.
    /// </summary>
    public void Draw(int a)
    {
        for (int i = 0; i < a; i++)
        {
            if (DeckOpponent.Count == 0)
            {
                NewDeck();
                GetComponent<GameControl>().HPO.value = GetComponent<GameControl>().HPO.value / 2;
                GetComponent<NovelControl>().OpponentTalk("I restore my deck, at the cost of health.");
                break;
            }
            HandOpponent.Add(Instantiate(Resources.Load<GameObject>("Card")));
            HandOpponent[HandOpponent.Count - 1].GetComponent<CardControl>().Inicialization(DeckOpponent[0].GetComponent<CardControl>().ID.ToString());
            HandOpponent[HandOpponent.Count - 1].transform.SetParent(HandO.transform, false);
            HandOpponent[HandOpponent.Count - 1].GetComponent<Animation>().Play("CardCreate");
            Destroy(DeckOpponent[0]);
            DeckOpponent.RemoveAt(0);
        }
    }
}
