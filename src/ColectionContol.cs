/*
 * Builds and removes a list of 44 card objects, each made from the "Card" resource and parented
 * under Content. ColectionCreate and AllCard both give each card its index as its id, and only
 * ColectionCreate also calls Colection(i). ColectionBack destroys each card's Clone, then the
 * cards, and swaps MenuControl's Colection panel for MainMenu.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ColectionContol : MonoBehaviour
{
    public Transform Content;

    public GameObject CardCursor;

    public List<GameObject> Cards;

    public void ColectionCreate()
    {
        for (int i = 0; i < 44; i++)
        {
            // Expects Cards to start empty, so that Cards[i] is the object just added and the id
            // strings run from "0" to "43".
            Cards.Add(Instantiate(Resources.Load<GameObject>("Card")));
            Cards[i].transform.SetParent(Content, false);
            Cards[i].GetComponent<CardControl>().Inicialization(i.ToString());
            Cards[i].GetComponent<CardControl>().Colection(i);
        }
    }

    public void ColectionBack()
    {
        for (int i = 0; i < Cards.Count; i++)
        {
            if (Cards[i].GetComponent<CardControl>().Clone != null)
            {
                Destroy(Cards[i].GetComponent<CardControl>().Clone);
                Cards[i].GetComponent<CardControl>().Clone = null;
            }
        }

        // Destroys a fixed 44 entries, so Cards must hold at least 44 from an earlier
        // ColectionCreate or AllCard call.
        for (int i = 0; i < 44; i++)
        {
            Destroy(Cards[i]);
        }

        Cards.Clear();

        GetComponent<MenuControl>().Colection.SetActive(false);
        GetComponent<MenuControl>().MainMenu.SetActive(true);
    }

    public void AllCard()
    {
        for (int i = 0; i < 44; i++)
        {
            Cards.Add(Instantiate(Resources.Load<GameObject>("Card")));
            Cards[i].transform.SetParent(Content, false);
            Cards[i].GetComponent<CardControl>().Inicialization(i.ToString());
        }
    }
}
