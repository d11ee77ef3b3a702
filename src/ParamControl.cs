/*
 * Shows a level from 0 to 5 as a row of five toggles and opens a tutorial text about it. Start
 * finds the EventSystem object, which Click needs for its TutorialControl.
 */
using UnityEngine;
using UnityEngine.UI;

public class ParamControl : MonoBehaviour
{
    public GameObject EventSystem;

    public Toggle S1;
    public Toggle S2;
    public Toggle S3;
    public Toggle S4;
    public Toggle S5;
    public int N;

    public string Effect1;
    public string Effect2;
    public string Effct3;
    public Text Name;

    void Start()
    {
        EventSystem = GameObject.Find("EventSystem");
    }


    /// <summary>
    /// N is clamped to 0 to 5, then all toggles are cleared and the first N are turned on. For
    /// example, N 4 with Change(3) becomes 5 with all on, and N 1 with Change(-3) becomes 0 with
    /// none on.
    /// </summary>
    public void Change(int x)
    {
        N += x;
        if (N < 0)
        {
            N = 0;
        }
        if (N > 5)
        {
            N = 5;
        }
        S1.isOn = false;
        S2.isOn = false;
        S3.isOn = false;
        S4.isOn = false;
        S5.isOn = false;
        for (int i = 1; i <= N; i++)
        {
            switch (i)
            {
                case 1:
                    S1.isOn = true;
                    break;
                case 2:
                    S2.isOn = true;
                    break;
                case 3:
                    S3.isOn = true;
                    break;
                case 4:
                    S4.isOn = true;
                    break;
                case 5:
                    S5.isOn = true;
                    break;
            }
        }
       
    }

    public void Click()
    {
        EventSystem.GetComponent<TutorialControl>().TutorialStart(Name.text, Effect1 + "\n" + Effect2 + "\n" + Effct3);
    }

}
