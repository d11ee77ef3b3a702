/*
 * Escape toggles the Pause object, and the Setting menu animation plays only when it opens.
 */
using UnityEngine;

public class PauseControl : MonoBehaviour
{
    public GameObject Pause;
    public Animation Setting;

    void Update()
    {
        if (Input.GetKeyDown("escape"))
        {
            if (Pause.activeSelf == false)
            {
                Pause.SetActive(true);
                Setting.Play("Menu");
            }
            else
            {
                Pause.SetActive(false);
            }
        }
    }
}
