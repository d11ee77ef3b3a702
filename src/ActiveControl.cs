/*
 * Shows one timed effect (a module, a shared effect or a status) as an icon with a turn counter.
 * Inicialization turns a numeric ID into a name, icon, type and description. Start subscribes
 * TimeChange to the end-turn event, which counts the effect down each turn. When the counter reads
 * "0", the effect is removed from GameControl's player and opponent lists and destroyed. Click
 * passes the name and description to TutorialControl. Destroyed and Click both rely on the
 * EventSystem object found in Start.
 */
using System;
using System.Collections.Generic;


using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Random = UnityEngine.Random;
using Text = UnityEngine.UI.Text;


public class ActiveControl : MonoBehaviour
{
    public GameObject EventSystem;
    public Image Icon;
    public Text Inf;
    public string Name = "";
    public string Effect = "";
    public string Type = "";
    public int ID; 
    public int T; 
    void Start()
    {
        EventSystem = GameObject.Find("EventSystem");

        EventControl.EventEndTurn.AddListener(new UnityAction(TimeChange));
    }
    public void Inicialization(string x, int p)
    {
        // ID and T both come from the inputs, and T is also shown on the label. IDs without a case
        // keep an empty Name, Effect and Type.
        ID = Convert.ToInt32(x);
        Inf.text = "" + p;
        T = p;
        switch (Convert.ToInt32(x))
        {
            case 14: SetIcon("Regeneration");  Type = "Module"; Effect = "HEALING by 1 and +1 for every 4th activation turn"; break;
            case 15: SetIcon("Adrenaline");  Type = "Module"; Effect = "Each CRITICAL DAMAGE HEAL you for half inflict DAMAGE"; break;
            case 16: SetIcon("Mine");  Type = "Module"; Effect = "Each CRITICAL DAMAGE inflicts a STUN"; break;
            case 17: SetIcon("Infection");  Type = "Module"; Effect = "Each CRITICAL DAMAGE inflicts a POISON equal to 3"; break;
            case 18: SetIcon("Lightning");  Type = "Module"; Effect = "Your attacks deal DIRECT DAMAGE and equal to ENERGY"; break;
            case 19: SetIcon("Fix");  Type = "Module"; Effect = "Double HEALING received"; break;
            case 20: SetIcon("Electrical Armour");  Type = "Module"; Effect = "Enemy takes DIRECT DAMAGE a half of the DAMAGE you taking"; break;
            case 21: SetIcon("Clone");  Type = "Module"; Effect = "CRITICAL DAMAGE protection"; break;
            case 22: SetIcon("Invisible");  Type = "Module"; Effect = "Your attacks cannot be DODGED"; break;

            case 31: SetIcon("Mass Attack"); Effect = "You and enemy take double DAMAGE"; break;
            case 32: SetIcon("Radar"); Effect = "You and enemy take double DIRECT DAMAGE"; break;
            case 33: SetIcon("Swarm"); Effect = "HEAL deals DIRECT DAMAGE and POISON restores health"; break;

            case 44: SetIcon("Stun"); Effect = "Player skip next TURN"; break;
            case 45: SetIcon("Poision"); Effect = "Player take 1 DIRECT DAMAGE and +1 for every 4th activation turn"; break;

            default: break;
        }
    }

    public void SetIcon(string s)
    {
        Name = s;
        // Loads from a Resources folder, with "0" put in front of the name.
        Icon.sprite = Resources.Load<Sprite>("Illustration/0" + s);
    }
    public void Destroyed()
    {
        // The object is removed from both lists because it does not record which side owns it.
        EventSystem.GetComponent<GameControl>().ListActivePlayer.Remove(gameObject);
        EventSystem.GetComponent<GameControl>().ListActiveOpponent.Remove(gameObject);
        Destroy(gameObject);
    }

    public void TimeChange()
    {
        // An empty label stops the countdown.
        if (Inf.text != "")
        {
            switch (ID)
            {
                // A stun always ends at the first end of turn, whatever T was.
                case 44: Inf.text = "0"; break;
                case 14:
                // Each step also takes off a quarter of T, using integer division, so the count
                // falls faster at first: 8 becomes 5, then 3, 2, 1 and 0.
                case 45: T = T - 1 - T / 4; Inf.text = "" + T; break;
                default: T--; Inf.text = "" + T; break;
            }

            if (Inf.text == "0")
            {
                Destroyed();
            }
        }
    }
    public void Click()
    {
        EventSystem.GetComponent<TutorialControl>().TutorialStart(Name, Effect);

    }
}
