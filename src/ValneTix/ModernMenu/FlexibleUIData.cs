using UnityEngine;

namespace ValneTix.ModernMenu
{
	/// <summary>
	/// The menu pack's theme asset that FlexibleUI skins from; nothing reads a member of it.
	/// </summary>
	public class FlexibleUIData : ScriptableObject
	{
	}
}
