/*
 * Sets this object's AudioSource volume from the "MusicVolume" preference at Start and on each
 * UpdateVolume call.
 */
using UnityEngine;

namespace ValneTix.ModernMenu
{
	public class CheckMusicVolume : MonoBehaviour
	{
		public void Start()
		{
			base.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("MusicVolume");
		}

		public void UpdateVolume()
		{
			base.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("MusicVolume");
		}
	}
}
