/*
 * Shows a yes/no confirmation dialog and carries out the chosen action. MessageStart stores a mode
 * number in mod and sets the question text, and YesClick and NoClick read that same mod later. So
 * MessageStart must run first, and each mode number must mean the same thing in all three methods.
 * Most actions are handed to sibling components on this GameObject. Mode 6 instead rebuilds the
 * player's draw pile here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class MessageControl : MonoBehaviour
{
	public UnityEngine.GameObject Message;
    public UnityEngine.Animation Panel;
    public UnityEngine.UI.Text Title;
     /// <summary>
     /// mod holds the pending question; data is not read in this class.
     /// </summary>
     public int mod, data;
   public void MessageStart(int x)
    {
     Message.SetActive(true);
     Panel.Play("Menu");
     mod = x;
     // Modes outside 0–6 open the dialog still showing the previous title text.
     switch(mod)
       {
       case 0:
          Title.text = "Quit the game?";
       break;
        case 1:
          Title.text = "There is an unfinished game. Click «Yes» to continue or «No» to start over.";
        break;
         case 2:
         Title.text = "Exit to the main menu?";
        break;
        case 3:
          Title.text = "Skip the text and go to select a replica?";
        break;
        case 4:
          Title.text = "Current story mode progress will be lost. Proceed?";
        break;
          case 5:
          Title.text = "Exit without deck changes?";
        break;
          case 6:
          Title.text = "Your deck is out. Rebuild your deck by sacrificing half your health?";
        break;
       }
    }
    public void YesClick()
    {
    Message.SetActive(false);
    // The dialog is hidden before the action runs, so an action can open it again. Mode 3 only
    // closes it.
    switch(mod)
      {
      case 0:
        Application.Quit();
      break;
       case 1:
        GetComponent<LauncherControl>().LauncherInicialization(2);
      break;
       case 2:
       GetComponent<LauncherControl>().LeaveClick();
       GetComponent<FrontControl>().MegaStart(1);
      break;
      case 4:
      GetComponent<FrontControl>().MegaStart(6);
      break;
       case 5:
      GetComponent<DeckControl>().DeckDestroy();
      break;
       case 6:
// Собираем два списка в один
List<string> RebuildCards = EventControl.YourDeck.Split(' ').ToList();
// Any friend name other than Claire, Alia or Brienne adds JynDeck.
if(EventControl.Frend != "")
 {
  switch (EventControl.Frend)
    {
    case "Claire":
      RebuildCards.AddRange(GetComponent<GameControl>().ClaireDeck.Split(' ').ToList());
    break;
     case "Alia":
      RebuildCards.AddRange(GetComponent<GameControl>().AliaDeck.Split(' ').ToList());
    break;
     case "Brienne":
      RebuildCards.AddRange(GetComponent<GameControl>().BrienneDeck.Split(' ').ToList());
    break;
     case "Jyn":
      RebuildCards.AddRange(GetComponent<GameControl>().JynDeck.Split(' ').ToList());
    break;
     default:
      RebuildCards.AddRange(GetComponent<GameControl>().JynDeck.Split(' ').ToList());
    break;
    }
 }
//Убираем карты игрока на руках
for(int i = 0; i < GetComponent<GameControl>().HandPlayer.Count; i++)
 {
  // For each card in hand, only the first matching ID is removed, so extra copies stay. With a
  // deck of "3 3 7" and one card 3 in hand, the list becomes "3 7".
  for(int n = 0; n < RebuildCards.Count; n++)
   {
    if(GetComponent<GameControl>().HandPlayer[i].GetComponent<CardControl>().ID.ToString() == RebuildCards[n])
     {
      RebuildCards.RemoveAt(n);
      break;
     }
   }
 }
//Перемешиваем
   for(int z = 0; z < RebuildCards.Count; z++)
     {
     // Each position is swapped with a random index anywhere in the list, so cards already placed
     // can still be moved by later steps.
     string temp = RebuildCards[z];
     // Range with ints excludes the upper bound, so Count lets every index be a swap target.
     int randomIndex = UnityEngine.Random.Range(0, RebuildCards.Count);
     RebuildCards[z] = RebuildCards[randomIndex];
     RebuildCards[randomIndex] = temp;
     }

//Создаем карты
  for(int x = 0; x < RebuildCards.Count; x++)
   {
    // Each remaining ID gets a fresh Card prefab loaded from Resources. It is parented under DeckP
    // with worldPositionStays false, then initialized with the ID string. New cards are appended
    // after any already in DeckPlayer.
    GetComponent<GameControl>().DeckPlayer.Add(Instantiate(Resources.Load<GameObject>("Card")));
    GetComponent<GameControl>().DeckPlayer[GetComponent<GameControl>().DeckPlayer.Count-1].transform.SetParent(GetComponent<GameControl>().DeckP.transform, false);
    GetComponent<GameControl>().DeckPlayer[GetComponent<GameControl>().DeckPlayer.Count-1].GetComponent<CardControl>().Inicialization(RebuildCards[x]);
   }
    // The rebuild costs half the HPP slider value; for example, 40 becomes 20.
    GetComponent<GameControl>().HPP.value = GetComponent<GameControl>().HPP.value/2;
      break;
       case 3:
       break;
      }
    }
    public void NoClick()
    {
    Message.SetActive(false);
      // Only mode 1 has a No action: it initializes the launcher with 0 instead of the 2 used for
      // Yes.
      if(mod == 1)
    {
        GetComponent<LauncherControl>().LauncherInicialization(0);
    }

    }
}
