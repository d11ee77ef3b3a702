/*
 * OnSkinUI runs in Awake and on every Update, in edit mode too, so subclass overrides are applied
 * again each frame; the base version does nothing.
 */
using System;
using UnityEngine;

namespace ValneTix.ModernMenu
{
	[ExecuteInEditMode]
	[Serializable]
	public class FlexibleUI : MonoBehaviour
	{
		public virtual void Awake()
		{
			this.OnSkinUI();
		}

		public virtual void Update()
		{
			this.OnSkinUI();
		}

		protected virtual void OnSkinUI()
		{
		}

		public FlexibleUIData themeController;
	}
}
