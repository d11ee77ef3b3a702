/*
 * Sets this object's AudioSource volume from the "SFXVolume" preference at Start, where it also
 * logs the value, and on each UpdateVolume call.
 */
using UnityEngine;

namespace ValneTix.ModernMenu
{
	public class CheckSFXVolume : MonoBehaviour
	{
		public void Start()
		{
			base.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
			Debug.Log(PlayerPrefs.GetFloat("SFXVolume"));
		}

		public void UpdateVolume()
		{
			base.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
		}
	}
}
