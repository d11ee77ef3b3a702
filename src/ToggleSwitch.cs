/*
 * Makes a Toggle look like a switch. On each change, the handle moves between its authored
 * anchored position (on) and that position's mirror image (off), the label shows ON or OFF, and
 * R's color is set.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ToggleSwitch : MonoBehaviour
{
	private void Awake()
	{
		this.toggle = base.GetComponent<Toggle>();
		this.handlePosition = this.uiHandleRectTransform.anchoredPosition;
		this.toggle.onValueChanged.AddListener(new UnityAction<bool>(this.OnSwitch));
		this.OnSwitch(this.toggle.isOn);
	}

	public void OnSwitch(bool on)
	{
		if (!on)
		{
			// Negating mirrors both axes, so (30, 0) becomes (-30, 0).
			this.uiHandleRectTransform.anchoredPosition = this.handlePosition * -1f;
			this.OnOff.text = "OFF";
			this.R.color = new Color(1f, 1f, 1f);
			return;
		}
		this.uiHandleRectTransform.anchoredPosition = this.handlePosition;
		this.OnOff.text = "ON";
		this.R.color = new Color(0.74f, 1f, 0.34f);
	}

	private void OnDestroy()
	{
		this.toggle.onValueChanged.RemoveListener(new UnityAction<bool>(this.OnSwitch));
	}

	[SerializeField]
	private RectTransform uiHandleRectTransform;

	private Toggle toggle;

	private Vector2 handlePosition;

	public Text OnOff;

	public Image R;
}
