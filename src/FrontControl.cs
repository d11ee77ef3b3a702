/*
 * Plays the OpenFront animation, waits one second, then runs the action picked by the code passed
 * to MegaStart. Codes 0, 1, 3 and 6 start loading build scenes 1, 0, 3 and 2 asynchronously and
 * keep the operation in AS. Codes 5, 7, 8 and 9 change the current scene and play CloseFront. Any
 * other code only plays the opening animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class FrontControl : MonoBehaviour
{
    public Animation Front;
    public GameObject Load;

    public AsyncOperation AS;

    public void MegaStart(int x)
    {
        StartCoroutine(StartFrontina(x));
    }
    IEnumerator StartFrontina(int x)
    {
        Front.Play("OpenFront");
        yield return new WaitForSeconds(1);
        switch (x)
        {
            case 0:
                // Codes 0, 3 and 6 show the Load object while loading; code 1 loads scene 0
                // without it.
                Load.SetActive(true);
                AS=SceneManager.LoadSceneAsync(1);
                break;
            case 1:
                AS = SceneManager.LoadSceneAsync(0);
                break;
            case 3:
                Load.SetActive(true);
                AS = SceneManager.LoadSceneAsync(3);
                break;
            case 5:
                // Code 5 restarts a match in place: it clears the hand and active cards, calls
                // HealBalance, then GameStart.
                GetComponent<GameControl>().ClearHand();
                GetComponent<GameControl>().ClearActive();
                GetComponent<GameControl>().HealBalance();
                GetComponent<GameControl>().GameStart();
                Front.Play("CloseFront");
                break;
            case 6:
                Load.SetActive(true);
                AS = SceneManager.LoadSceneAsync(2);
                break;
            case 7:
                // Code 7 hides the game and heal bar objects and shows the novel view.
                GetComponent<GameControl>().Game.SetActive(false);
                GetComponent<GameControl>().HealBar.SetActive(false);
                GetComponent<GameControl>().Novel.SetActive(true);
                GetComponent<NovelControl>().AutoTuip(true);
                Front.Play("CloseFront");
                break;
            case 8:
                // Code 8 loads the sprites "BG/F5/1" to "BG/F5/5" from Resources into F1 to F5.
                GetComponent<NovelControl>().F1.sprite = Resources.Load<Sprite>("BG/F5/1");
                GetComponent<NovelControl>().F2.sprite = Resources.Load<Sprite>("BG/F5/2");
                GetComponent<NovelControl>().F3.sprite = Resources.Load<Sprite>("BG/F5/3");
                GetComponent<NovelControl>().F4.sprite = Resources.Load<Sprite>("BG/F5/4");
                GetComponent<NovelControl>().F5.sprite = Resources.Load<Sprite>("BG/F5/5");
                Front.Play("CloseFront");
                GetComponent<NovelControl>().AutoTuip(true);
                break;
            case 9:
                // Code 9 swaps two novel sprites for a prefab named by EventControl.Frend. It also
                // sets LauncherSelect to "Win" and act to -1, then reloads the text.
                Destroy(GetComponent<NovelControl>().Sprite2);
                Destroy(GetComponent<NovelControl>().Sprite3);
                EventControl.LauncherSelect = "Win";
                GetComponent<NovelControl>().act = -1;
                GetComponent<NovelControl>().Sprite3 = Instantiate(Resources.Load<GameObject>(EventControl.Frend));
                GetComponent<NovelControl>().Sprite3.transform.SetParent(GetComponent<NovelControl>().Sprite, false);
                GetComponent<NovelControl>().SpriteChange("3SN");
                Front.Play("CloseFront");
                GetComponent<NovelControl>().TextLoad();
                GetComponent<NovelControl>().AutoTuip(true);
                break;
        }

    }
}
