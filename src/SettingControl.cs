/*
 * Keeps the options menu and stored player settings in step. Start either loads the saved music,
 * effect, resolution and full-screen values into the widgets and into the SoundControl on the same
 * object, or, on a first run, seeds defaults and progress keys, picks a resolution from the screen
 * width and writes new deck and story save files. SetWindow, MusicChange and EffectChange store
 * each change with PlayerPrefs.Save and apply it at once. Volumes are stored as whole numbers from
 * 0 to 100 and divided by 100 to fit the AudioSource range of 0 to 1.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.UI;

public class SettingControl : MonoBehaviour
{
	private void Start()
	{
		// "Progres" is written in the first-run branch below, so once it exists the defaults are
		// not seeded again.
		if (PlayerPrefs.HasKey("Progres"))
		{
			this.Music.value = PlayerPrefs.GetInt("Music");
			base.GetComponent<SoundControl>().ASM.volume = PlayerPrefs.GetInt("Music") / 100f;
			this.Effect.value = PlayerPrefs.GetInt("Effect");
			base.GetComponent<SoundControl>().ASE.volume = PlayerPrefs.GetInt("Effect") / 100f;
			this.Resolution.value = PlayerPrefs.GetInt("Resolution");
			// Any stored value other than 0 counts as full screen.
			if (PlayerPrefs.GetInt("FullScreen") == 0)
			{
				this.FullScreen.isOn = false;
				return;
			}
			this.FullScreen.isOn = true;
			return;
		}
		else
		{
			PlayerPrefs.SetInt("Music", 50);
			PlayerPrefs.SetInt("Effect", 50);
			PlayerPrefs.SetInt("FullScreen", 1);
			PlayerPrefs.SetInt("Progres", 0);
			for (int i = 1; i <= 5; i++)
			{
				PlayerPrefs.SetInt("Scene" + i.ToString(), 0);
			}
			// This loop sets keys C0 through C43 to 0. It must run before the lines below, which
			// raise a few keys to 2 or 1 and would otherwise be overwritten.
			for (int j = 0; j < 44; j++)
			{
				PlayerPrefs.SetInt("C" + j.ToString(), 0);
			}
			PlayerPrefs.SetInt("C0", 2);
			PlayerPrefs.SetInt("C1", 2);
			PlayerPrefs.SetInt("C2", 2);
			PlayerPrefs.SetInt("C3", 2);
			PlayerPrefs.SetInt("C13", 2);
			PlayerPrefs.SetInt("C17", 1);
			PlayerPrefs.SetInt("C23", 1);
			PlayerPrefs.SetInt("C24", 1);
			PlayerPrefs.SetInt("C31", 1);
			PlayerPrefs.SetInt("C42", 1);
			base.GetComponent<SoundControl>().ASM.volume = 0.5f;
			base.GetComponent<SoundControl>().ASE.volume = 0.5f;
			// Picks the largest preset from SetWindow's table whose width is not above the
			// screen's. For example, a width of 1300 is at least 1280 but below 1366, so it gives
			// index 2, which is 1280x720.
			if (Screen.width < 1136)
			{
				PlayerPrefs.SetInt("Resolution", 0);
				this.Resolution.value = 0;
			}
			else if (Screen.width < 1280)
			{
				PlayerPrefs.SetInt("Resolution", 1);
				this.Resolution.value = 1;
			}
			else if (Screen.width < 1366)
			{
				PlayerPrefs.SetInt("Resolution", 2);
				this.Resolution.value = 2;
			}
			else if (Screen.width < 1536)
			{
				PlayerPrefs.SetInt("Resolution", 3);
				this.Resolution.value = 3;
			}
			else if (Screen.width < 1600)
			{
				PlayerPrefs.SetInt("Resolution", 4);
				this.Resolution.value = 4;
			}
			else if (Screen.width < 1920)
			{
				PlayerPrefs.SetInt("Resolution", 5);
				this.Resolution.value = 5;
			}
			else
			{
				PlayerPrefs.SetInt("Resolution", 6);
				this.Resolution.value = 6;
			}
			PlayerPrefs.Save();
			EventControl.SaveData saveData = new EventControl.SaveData();
			BinaryFormatter binaryFormatter = new BinaryFormatter();
			// File.Create replaces any file already at this path, so a new default SaveData and
			// SaveStory take the place of earlier saves.
			FileStream fileStream = File.Create(Application.persistentDataPath + "/SaveDeck.dat");
			binaryFormatter.Serialize(fileStream, saveData);
			fileStream.Close();
			EventControl.SaveStory saveStory = new EventControl.SaveStory();
			fileStream = File.Create(Application.persistentDataPath + "/SaveStory.dat");
			binaryFormatter.Serialize(fileStream, saveStory);
			fileStream.Close();
			return;
		}
	}

	/// <summary>
	/// When x is true, only the full-screen toggle is stored; when false, only the dropdown index
	/// is. In both cases the current index and toggle state are then applied together.
	/// </summary>
	public void SetWindow(bool x)
	{
		if (x)
		{
			if (this.FullScreen.isOn)
			{
				PlayerPrefs.SetInt("FullScreen", 1);
			}
			else
			{
				PlayerPrefs.SetInt("FullScreen", 0);
			}
		}
		else
		{
			PlayerPrefs.SetInt("Resolution", this.Resolution.value);
		}
		PlayerPrefs.Save();
		switch (this.Resolution.value)
		{
		case 0:
			Screen.SetResolution(1024, 576, this.FullScreen.isOn);
			return;
		case 1:
			Screen.SetResolution(1136, 640, this.FullScreen.isOn);
			return;
		case 2:
			Screen.SetResolution(1280, 720, this.FullScreen.isOn);
			return;
		case 3:
			Screen.SetResolution(1366, 768, this.FullScreen.isOn);
			return;
		case 4:
			Screen.SetResolution(1536, 864, this.FullScreen.isOn);
			return;
		case 5:
			Screen.SetResolution(1600, 900, this.FullScreen.isOn);
			return;
		case 6:
			Screen.SetResolution(1920, 1080, this.FullScreen.isOn);
			return;
		// An index outside 0 to 6 is still saved, but it does not change the screen.
		default:
			return;
		}
	}

	public void MusicChange(GameObject x)
	{
		// The cast to int drops any fraction, so a slider value of 49.9 is stored as 49.
		PlayerPrefs.SetInt("Music", (int)x.GetComponent<Slider>().value);
		PlayerPrefs.Save();
		base.GetComponent<SoundControl>().ASM.volume = PlayerPrefs.GetInt("Music") / 100f;
	}

	public void EffectChange(GameObject x)
	{
		PlayerPrefs.SetInt("Effect", (int)x.GetComponent<Slider>().value);
		PlayerPrefs.Save();
		base.GetComponent<SoundControl>().ASE.volume = PlayerPrefs.GetInt("Effect") / 100f;
	}

	public Slider Music;

	public Slider Effect;

	public Dropdown Resolution;

	public Toggle FullScreen;
}
