/*
 * Shows the tutorial panel and fills its two text fields with the given name and effect strings.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialControl : MonoBehaviour
{
	public void TutorialStart(string N, string E)
	{
		this.Tutorial.SetActive(true);
		this.Name.text = N;
		this.Effect.text = E;
	}

	public GameObject Tutorial;

	public Text Name;

	public Text Effect;
}
