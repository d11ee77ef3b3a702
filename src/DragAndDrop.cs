/*
 * Drags a card object with the pointer and decides what the drop does. The dragged object's
 * CardControl.Clone points at a source card; on release that card is either consumed or has its
 * Visible child switched back on. In the menu deck editor, a drop on a glowing zone moves the card
 * between DeckControl's CardsD and CardsC. In the Game scene it spends one action and then either
 * returns the card to the player's deck with an attack or activates it. OnDrag sets
 * GameControl.CardCursor and the CardCursor raycast flag, which OnEndDrag and OnDestroy clear.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DragAndDrop : MonoBehaviour, IDragHandler, IEndDragHandler
{
    /// <summary>
    /// Canvas scale factor that converts pointer deltas in pixels into anchored-position units. In
    /// the Menu scene it is divided by 1.2: a factor of 1.5 becomes 1.25, and a 10 pixel drag moves
    /// the card 8 units.
    /// </summary>
    public float Space;
    public bool drag;
    void Start()
    {
        Space = GameObject.Find("CardCursor++").GetComponent<Canvas>().scaleFactor;
        if (SceneManager.GetActiveScene().name=="Menu")
        {
            Space /= 1.2f;
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        // Removes every child of CardCursor except the last, after turning each one's source card
        // Visible again, so those cards reappear.
        for (int i = 0; i < GetComponent<CardControl>().CardCursor.transform.childCount - 1; i++)
        {
            GetComponent<CardControl>().CardCursor.transform.GetChild(i).gameObject.GetComponent<CardControl>().Clone.GetComponent<CardControl>().Visible.SetActive(true);
            Destroy(GetComponent<CardControl>().CardCursor.transform.GetChild(i).gameObject);
        }

        // Only a card at nearly full scale (x above 0.9) moves or claims the cursor; smaller cards
        // ignore both drag and release.
        if (transform.localScale.x > 0.9)
        {
            GetComponent<RectTransform>().anchoredPosition += eventData.delta / Space;
            drag = true;

            GetComponent<CardControl>().EventSystem.GetComponent<GameControl>().CardCursor = gameObject;
            // The raycast target stays on while a card is held, and OnDestroy turns it off again.
            GetComponent<CardControl>().CardCursor.GetComponent<Image>().raycastTarget = true;
            if (SceneManager.GetActiveScene().name == "Menu")
            {
                // A deck card (1) lights the collection zone and a collection card (2) lights the
                // deck zone, so only the opposite list can receive it.
                switch (GetComponent<CardControl>().DeckColection)
                {
                    case 1:
                        GetComponent<CardControl>().EventSystem.GetComponent<DeckControl>().ZoneColection.SetActive(true);
                        break;
                    case 2:
                        GetComponent<CardControl>().EventSystem.GetComponent<DeckControl>().ZoneDeck.SetActive(true);
                        break;
                }
            }
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // Outside the Game scene, only the editor branch runs, and it returns early. A card at
        // scale 0.9 or less falls through, and the same scale test below skips it.
        if (SceneManager.GetActiveScene().name != "Game"&&transform.localScale.x>0.9)
        {
            // An active Glow means the card was released over an accepted zone; otherwise the
            // source card is shown again and nothing moves.
            if (GetComponent<CardControl>().Glow.activeSelf)
            {
                // A deck card becomes a new collection card with the same ID and its source leaves
                // CardsD; the else branch does the reverse into CardsD.
                if (GetComponent<CardControl>().DeckColection==1)
                {
                    GetComponent<CardControl>().EventSystem.GetComponent<DeckControl>().CardsC.Add(Instantiate(Resources.Load<GameObject>("Card")));
                    GetComponent<CardControl>().EventSystem.GetComponent<DeckControl>().CardsC[GetComponent<CardControl>().EventSystem.GetComponent<DeckControl>().CardsC.Count - 1].transform.SetParent(GetComponent<CardControl>().EventSystem.GetComponent<DeckControl>().Content, false);
                    GetComponent<CardControl>().EventSystem.GetComponent<DeckControl>().CardsC[GetComponent<CardControl>().EventSystem.GetComponent<DeckControl>().CardsC.Count - 1].GetComponent<CardControl>().Inicialization(GetComponent<CardControl>().ID.ToString());
                    GetComponent<CardControl>().EventSystem.GetComponent<DeckControl>().CardsC[GetComponent<CardControl>().EventSystem.GetComponent<DeckControl>().CardsC.Count - 1].GetComponent<CardControl>().DeckColection = 2;
                    GetComponent<CardControl>().EventSystem.GetComponent<DeckControl>().CardsD.Remove(GetComponent<CardControl>().Clone);

                }
                else
                {
                    GetComponent<CardControl>().EventSystem.GetComponent<DeckControl>().CardsD.Add(Instantiate(Resources.Load<GameObject>("Card")));
                    GetComponent<CardControl>().EventSystem.GetComponent<DeckControl>().CardsD[GetComponent<CardControl>().EventSystem.GetComponent<DeckControl>().CardsD.Count - 1].transform.SetParent(GetComponent<CardControl>().EventSystem.GetComponent<DeckControl>().Deck, false);
                    GetComponent<CardControl>().EventSystem.GetComponent<DeckControl>().CardsD[GetComponent<CardControl>().EventSystem.GetComponent<DeckControl>().CardsD.Count - 1].GetComponent<CardControl>().Inicialization(GetComponent<CardControl>().ID.ToString());
                    GetComponent<CardControl>().EventSystem.GetComponent<DeckControl>().CardsD[GetComponent<CardControl>().EventSystem.GetComponent<DeckControl>().CardsD.Count - 1].GetComponent<CardControl>().DeckColection = 1;
                    GetComponent<CardControl>().EventSystem.GetComponent<DeckControl>().CardsC.Remove(GetComponent<CardControl>().Clone);
                }
                Destroy(GetComponent<CardControl>().Clone);
                // Save stays usable only while the deck holds 15 to 25 cards inclusive, so 14 or
                // 26 disables it.
                if (GetComponent<CardControl>().EventSystem.GetComponent<DeckControl>().CardsD.Count<15|| GetComponent<CardControl>().EventSystem.GetComponent<DeckControl>().CardsD.Count>25)
                {
                    GetComponent<CardControl>().EventSystem.GetComponent<DeckControl>().Save.interactable = false;
                }
                else
                {
                    GetComponent<CardControl>().EventSystem.GetComponent<DeckControl>().Save.interactable = true;
                }
            }
            else
            {
                GetComponent<CardControl>().Clone.GetComponent<CardControl>().Visible.SetActive(true);
            }

            GetComponent<CardControl>().EventSystem.GetComponent<DeckControl>().ZoneColection.SetActive(false);
            GetComponent<CardControl>().EventSystem.GetComponent<DeckControl>().ZoneDeck.SetActive(false);

            // After the cursor is cleared and this object is queued for destruction, the method
            // returns, so menu drops never reach the game block.
            GetComponent<CardControl>().EventSystem.GetComponent<GameControl>().CardCursor = null;
            Destroy(this.gameObject);
            return;
        }

        if (transform.localScale.x>0.9)
        {
            if (GetComponent<CardControl>().Glow.activeSelf)
            {
                // Each accepted play costs one Action point, and reaching exactly 0 turns the End
                // button yellow and plays its EndTurn animation.
                GetComponent<CardControl>().EventSystem.GetComponent<GameControl>().Action.GetComponent<ParamControl>().Change(-1);
                if (GetComponent<CardControl>().EventSystem.GetComponent<GameControl>().Action.GetComponent<ParamControl>().N == 0)
                {
                    GetComponent<CardControl>().EventSystem.GetComponent<GameControl>().End.sprite = Resources.Load<Sprite>("EndYellow");
                    GetComponent<CardControl>().EventSystem.GetComponent<GameControl>().End.GetComponent<Animation>().Play("EndTurn");
                }
                // With OpenClose set, the card goes back into the player's deck as a new card
                // under DeckP and starts an attack; otherwise CardActive(false) activates it.
                if (GetComponent<CardControl>().OpenClose)
                {
                    GetComponent<CardControl>().EventSystem.GetComponent<GameControl>().DeckPlayer.Add(Instantiate(Resources.Load<GameObject>("Card")));
                    GetComponent<CardControl>().EventSystem.GetComponent<GameControl>().DeckPlayer[GetComponent<CardControl>().EventSystem.GetComponent<GameControl>().DeckPlayer.Count - 1].transform.SetParent(GetComponent<CardControl>().EventSystem.GetComponent<GameControl>().DeckP.transform, false);
                    GetComponent<CardControl>().EventSystem.GetComponent<GameControl>().DeckPlayer[GetComponent<CardControl>().EventSystem.GetComponent<GameControl>().DeckPlayer.Count - 1].GetComponent<CardControl>().Inicialization(GetComponent<CardControl>().ID.ToString());
                    bool Lightning=false;
                    // Searches the player's active cards for any with ID 18; one match is enough.
                    for (int i=0;i< GetComponent<CardControl>().EventSystem.GetComponent<GameControl>().ListActivePlayer.Count;i++)
                    {
                        if (GetComponent<CardControl>().EventSystem.GetComponent<GameControl>().ListActivePlayer[i].GetComponent<ActiveControl>().ID==18)
                        {
                            Lightning = true;
                            break;
                        }
                    }
                    // With a match, DirectDamage gets PEne's current value and PEne then drops by
                    // 1, so a value of 3 deals 3 and leaves 2; without one, AttackinaStart(false)
                    // runs instead.
                    if(Lightning)
                    {
                        GetComponent<CardControl>().EventSystem.GetComponent<GameControl>().DirectDamage(false, GetComponent<CardControl>().EventSystem.GetComponent<GameControl>().PEne.GetComponent<ParamControl>().N);
                        GetComponent<CardControl>().EventSystem.GetComponent<GameControl>().PEne.GetComponent<ParamControl>().Change(-1);
                    }
                    else
                    {
                        GetComponent<CardControl>().EventSystem.GetComponent<GameControl>().AttackinaStart(false);
                    }
                }
                else
                {
                    GetComponent<CardControl>().CardActive(false);
                }
                // The source card leaves HandPlayer before it is destroyed, so HandFit below lays
                // out only the remaining cards.
                GetComponent<CardControl>().EventSystem.GetComponent<GameControl>().HandPlayer.Remove(GetComponent<CardControl>().Clone);
                Destroy(GetComponent<CardControl>().Clone);
                
            }
            else
            {
                GetComponent<CardControl>().Clone.GetComponent<CardControl>().Visible.SetActive(true);
            }
            GetComponent<CardControl>().EventSystem.GetComponent<GameControl>().CardCursor = null;
            // Unity defers Destroy to the end of the frame, so the GetComponent calls after it
            // still find this card.
            Destroy(this.gameObject);
            GetComponent<CardControl>().EventSystem.GetComponent<GameControl>().HandFit();
            GetComponent<CardControl>().EventSystem.GetComponent<GameControl>().TutorComent();
        }
        
    }

    private void OnDestroy()
    {
        // Runs whenever a card carrying this component is destroyed, dragged or not, and clears
        // the raycast flag OnDrag set.
        GetComponent<CardControl>().CardCursor.GetComponent<Image>().raycastTarget = false;
    }
}
