/*
 * Plays music through the ASM AudioSource and one-shot effects through ASE; SettingControl sets
 * the volume of each. MusicStart runs a coroutine that plays a start clip, queues the main clip
 * and plays it after a delay set for each name. MusicUP switches a character's music to its second
 * clip, and MusicStop halts everything and plays the matching end clip. Names must match exactly,
 * case included.
 */
using System;
using System.Collections;
using UnityEngine;

public class SoundControl : MonoBehaviour
{
	public void ButtonClick()
	{
		this.ASE.PlayOneShot(this.ZCLICK);
	}

	public void MusicStart(string Name)
	{
		// The coroutine belongs to this component, so it ends early if the GameObject is
		// deactivated or the component is destroyed.
		base.StartCoroutine(this.MusicStartina(Name));
	}

	/// <summary>
	/// Switches at once, with no start clip, to C2, A2, B2, J2 or E2 and plays it from the
	/// beginning. Menu, scene, win and "+" names are ignored here.
	/// </summary>
	public void MusicUP(string Name)
	{
		if (Name != null)
		{
			if (Name == "Claire")
			{
				this.ASM.clip = this.C2;
				this.ASM.Play();
				return;
			}
			if (Name == "Alia")
			{
				this.ASM.clip = this.A2;
				this.ASM.Play();
				return;
			}
			if (Name == "Brienne")
			{
				this.ASM.clip = this.B2;
				this.ASM.Play();
				return;
			}
			if (Name == "Jyn")
			{
				this.ASM.clip = this.J2;
				this.ASM.Play();
				return;
			}
			if (Name == "Eretria")
			{
				this.ASM.clip = this.E2;
				this.ASM.Play();
			}
		}
	}

	public void MusicStop(string Name)
	{
		// Stop runs before the name check, so null or unknown names still silence the music, just
		// without an ending clip. A start still waiting out its opening clip is cancelled too.
		base.StopAllCoroutines();
		this.ASM.Stop();
		if (Name != null)
		{
			switch (Name)
			{
			case "Menu":
				this.ASM.PlayOneShot(this.MenuE);
				return;
			case "Scene":
				this.ASM.PlayOneShot(this.SceneE);
				return;
			case "Win":
				this.ASM.PlayOneShot(this.WinE);
				return;
			case "Claire":
				this.ASM.PlayOneShot(this.CE);
				return;
			case "Alia":
				this.ASM.PlayOneShot(this.AE);
				return;
			case "Brienne":
				this.ASM.PlayOneShot(this.BE);
				return;
			case "Jyn":
				this.ASM.PlayOneShot(this.JE);
				return;
			case "Eretria":
				this.ASM.PlayOneShot(this.EE);
				return;
			case "Claire+":
				this.ASM.PlayOneShot(this.C_E);
				return;
			case "Alia+":
				this.ASM.PlayOneShot(this.A_E);
				return;
			case "Brienne+":
				this.ASM.PlayOneShot(this.B_E);
				return;
			case "Jyn+":
				this.ASM.PlayOneShot(this.J_E);
				return;
			case "Eretria+":
				this.ASM.PlayOneShot(this.E_E);
				return;
			default:
				return;
			}
		}
	}

	/// <summary>
	/// Each branch fires the start clip as a one-shot on ASM, then sets the main clip. The wait
	/// lets the start clip sound before Play begins the main clip. The delay differs by name:
	/// "Claire" waits 3.82 seconds and "Eretria+" waits 0.444. An unmatched name ends the coroutine
	/// at once.
	/// </summary>
	private IEnumerator MusicStartina(string Name)
	{
		if (Name != null)
		{
			if (Name == "Menu")
			{
				this.ASM.PlayOneShot(this.MenuS);
				this.ASM.clip = this.Menu;
				yield return new WaitForSeconds(1.875f);
				this.ASM.Play();
			}
			else if (Name == "Scene")
			{
				this.ASM.PlayOneShot(this.SceneS);
				this.ASM.clip = this.Scene;
				yield return new WaitForSeconds(1.875f);
				this.ASM.Play();
			}
			else if (Name == "Win")
			{
				this.ASM.PlayOneShot(this.WinS);
				this.ASM.clip = this.Win;
				yield return new WaitForSeconds(1.875f);
				this.ASM.Play();
			}
			else if (Name == "Claire")
			{
				this.ASM.PlayOneShot(this.CS);
				this.ASM.clip = this.C1;
				yield return new WaitForSeconds(3.82f);
				this.ASM.Play();
			}
			else if (Name == "Alia")
			{
				this.ASM.PlayOneShot(this.AS);
				this.ASM.clip = this.A1;
				yield return new WaitForSeconds(3.636f);
				this.ASM.Play();
			}
			else if (Name == "Brienne")
			{
				this.ASM.PlayOneShot(this.BS);
				this.ASM.clip = this.B1;
				yield return new WaitForSeconds(3.75f);
				this.ASM.Play();
			}
			else if (Name == "Jyn")
			{
				this.ASM.PlayOneShot(this.JS);
				this.ASM.clip = this.J1;
				yield return new WaitForSeconds(3.556f);
				this.ASM.Play();
			}
			else if (Name == "Eretria")
			{
				this.ASM.PlayOneShot(this.ES);
				this.ASM.clip = this.E1;
				yield return new WaitForSeconds(1.875f);
				this.ASM.Play();
			}
			else if (Name == "Claire+")
			{
				this.ASM.PlayOneShot(this.C_S);
				this.ASM.clip = this.C_;
				yield return new WaitForSeconds(1.875f);
				this.ASM.Play();
			}
			else if (Name == "Alia+")
			{
				this.ASM.PlayOneShot(this.A_S);
				this.ASM.clip = this.A_;
				yield return new WaitForSeconds(3.81f);
				this.ASM.Play();
			}
			else if (Name == "Brienne+")
			{
				this.ASM.PlayOneShot(this.B_S);
				this.ASM.clip = this.B_;
				yield return new WaitForSeconds(1.875f);
				this.ASM.Play();
			}
			else if (Name == "Jyn+")
			{
				this.ASM.PlayOneShot(this.J_S);
				this.ASM.clip = this.J_;
				yield return new WaitForSeconds(2.534f);
				this.ASM.Play();
			}
			else if (Name == "Eretria+")
			{
				this.ASM.PlayOneShot(this.E_S);
				this.ASM.clip = this.E_;
				yield return new WaitForSeconds(0.444f);
				this.ASM.Play();
			}
		}
	}

	public void NormalAttack()
	{
		// Random.Range with int arguments excludes the upper bound, so this gives 1 or 2 and the
		// default case is never reached.
		switch (UnityEngine.Random.Range(1, 3))
		{
		case 1:
			this.ASE.PlayOneShot(this.NAt1);
			return;
		case 2:
			this.ASE.PlayOneShot(this.NAt2);
			return;
		default:
			return;
		}
	}

	public void SpecialAttack()
	{
		// Range(1, 4) gives 1, 2 or 3, one value for each SAt clip.
		switch (UnityEngine.Random.Range(1, 4))
		{
		case 1:
			this.ASE.PlayOneShot(this.SAt1);
			return;
		case 2:
			this.ASE.PlayOneShot(this.SAt2);
			return;
		case 3:
			this.ASE.PlayOneShot(this.SAt3);
			return;
		default:
			return;
		}
	}

	/// <summary>
	/// For each track, the bare name is the main clip, S is the start one-shot and E is the end
	/// one-shot, as MusicStartina and MusicStop use them.
	/// </summary>
	public AudioClip Menu;

	public AudioClip MenuS;

	public AudioClip MenuE;

	public AudioClip Scene;

	public AudioClip SceneS;

	public AudioClip SceneE;

	public AudioClip Win;

	public AudioClip WinS;

	public AudioClip WinE;

	/// <summary>
	/// For each character, 1 is the main clip started by MusicStartina and 2 is the clip MusicUP
	/// switches to; the underscore clips serve the "+" names.
	/// </summary>
	public AudioClip C1;

	public AudioClip C2;

	public AudioClip CS;

	public AudioClip CE;

	public AudioClip A1;

	public AudioClip A2;

	public AudioClip AS;

	public AudioClip AE;

	public AudioClip B1;

	public AudioClip B2;

	public AudioClip BS;

	public AudioClip BE;

	public AudioClip J1;

	public AudioClip J2;

	public AudioClip JS;

	public AudioClip JE;

	public AudioClip E1;

	public AudioClip E2;

	public AudioClip ES;

	public AudioClip EE;

	public AudioClip C_;

	public AudioClip C_S;

	public AudioClip C_E;

	public AudioClip A_;

	public AudioClip A_S;

	public AudioClip A_E;

	public AudioClip B_;

	public AudioClip B_S;

	public AudioClip B_E;

	public AudioClip J_;

	public AudioClip J_S;

	public AudioClip J_E;

	public AudioClip E_;

	public AudioClip E_S;

	public AudioClip E_E;

	public AudioClip NAt1;

	public AudioClip NAt2;

	public AudioClip SAt1;

	public AudioClip SAt2;

	public AudioClip SAt3;

	public AudioClip ZCLICK;

	public AudioClip ZDRAMA;

	public AudioClip ZFIRE;

	public AudioClip ZHEAL;

	public AudioClip ZACTIVE;

	/// <summary>
	/// Music source. MusicStartina and MusicUP replace its clip, and its volume follows the "Music"
	/// preference.
	/// </summary>
	public AudioSource ASM;

	/// <summary>
	/// Effects source for clicks and attacks; its volume follows the "Effect" preference.
	/// </summary>
	public AudioSource ASE;
}
